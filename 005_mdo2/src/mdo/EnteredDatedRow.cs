using veldania.med.mdo.dates;
using veldania.med.mdo.person;

namespace veldania.med.mdo
{
	/// <summary> Row object that carries the date it was entered and a person name.
	/// </summary>
	public class EnteredDatedRow:AbstractClinicalData, IEnteredDatedRow
	{
        protected IMdoDate dtEntered;
        protected IPersonName personName;

        /// <summary>
        /// Both properties store the reference as passed. Nothing is copied or checked.
        /// </summary>
        public IMdoDate DateEntered
        {
            get { return dtEntered; }
            set { dtEntered = value; }
        }

        public IPersonName PersonName
        {
            get { return personName; }
            set { personName = value; }
        }
		
		/// <summary>Constructor to create empty <code>EnteredDatedRow</code>.</summary>
		public EnteredDatedRow()
			: base()
		{
		}
	}
}
