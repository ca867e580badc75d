namespace veldania.med.mdo
{
	
	/// <summary> generic HealthSummary - this should basically represent one type of health summary</summary>
	public class HealthSummary : NamedIdentifiable, IHealthSummary
	{
		
		protected string _text;

        public HealthSummary()
        {
        }

        public HealthSummary(string id, string title) : base(id, title)
        {
        }

		/// <summary> To set the text of this health summary</summary>
		/// <param name="text">
		/// </param>
		/// <returns> String
		/// </returns>
		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				this._text = value;
			}
		}

	    /// <summary>
	    /// These hide the inherited Id and Name, and the setters write the protected fields
	    /// directly. Code holding a base-type reference uses the base members instead.
	    /// </summary>
	    public new string Id {
	        get { return base.Id; }
	        set { _id = value; }
	    }

	    public new string Name
	    {
            get { return base.Name; }
            set { _name = value; }
	    }
	}
}
