/*
 * A History row that adds a family member's problem and relationship. Each is kept as display text
 * plus a separate id string. Every property is virtual and stores its value in its own protected
 * field with no checks. The entered date, onset, status and text are inherited from History and
 * EnteredDatedRow.
 */
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	/// <summary>
	/// Class Family History
	/// </summary>
	public class FamilyHistory:History, IFamilyHistory
	{
        protected string problem;
        protected string problemId;
        protected string relationship;
        protected string relationshipId;

        public virtual string Problem
        {
            get { return this.problem; }
            set { this.problem = value; }
        }

        public virtual string ProblemId
        {
            get { return this.problemId; }
            set { this.problemId = value; }
        }

        public virtual string Relationship
        {
            get { return this.relationship; }
            set { this.relationship = value; }
        }

        public virtual string RelationshipId
        {
            get { return this.relationshipId; }
            set { this.relationshipId = value; }
        }
        
		/// <summary>Constructor to create empty <code>FamilyHistory</code>.</summary>
		public FamilyHistory():base()
		{
		}
	}
}
