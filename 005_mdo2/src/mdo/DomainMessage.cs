namespace veldania.med.mdo
{
	/// <summary> A VO that encapsulates a message passed from a kernel system including
	/// the originating facility, the data domain, and the message itself.
	/// </summary>
	public class DomainMessage : IDomainMessage
	{
		/// <summary>
		/// Plain holder: nothing is validated and nulls are stored as given. The members are
		/// virtual so subclasses can override them.
		/// </summary>
		virtual public string Message
		{
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
		}
		virtual public string Facility
		{
            get
            {
                return facility;
            }
            set
            {
                facility = value;
            }
		}
		virtual public string Domain
		{
            get
            {
                return domain;
            }
            set
            {
                domain = value;
            }
        }
		
		private string message;
		private string facility;
		private string domain;
	}
}
