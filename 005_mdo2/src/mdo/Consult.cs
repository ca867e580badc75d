/*
 * Models a consult request row with request and completion dates, consulting service, procedure
 * type, status and report text, over the clinical-data base.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.dao;
using veldania.med.mdo.site;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	public class Consult : AbstractClinicalData , IConsult , IMdoRow , IFacilityInfoAware , ISiteIdIdentifiable , IProtocolAware , IDetailAware , IIdentifiable , ITextField , IStatusAware
	{
		/// <summary>
		/// Both date fields, like every field here, have no default and start null.
		/// </summary>
		protected IMdoDate completionDate;
		protected string consultService;
		protected string procedureType;
		/// <summary>
		/// Backs the Text property, which exposes the consult's report text under the name the
		/// text-field contract expects.
		/// </summary>
		protected string reportText;
		protected IMdoDate requestDate;
		protected string status;


#region properties

		public virtual IMdoDate CompletionDate
		{
			get {
				return this.completionDate;
			}
			set {
				this.completionDate = value;
			}
		}
		
		
		public virtual string ConsultService
		{
			get {
				return this.consultService;
			}
			set {
				this.consultService = value;
			}
		}
		

		public virtual string ProcedureType
		{
			get {
				return this.procedureType;
			}
			set {
				this.procedureType = value;
			}
		}

		
		public virtual IMdoDate RequestDate
		{
			get {
				return this.requestDate;
			}
			set {
				this.requestDate = value;
			}
		}


		public virtual string Status
		{
			get {
				return this.status;
			}
			set {
				this.status = value;
			}
		}

		
		public virtual string Text
		{
			get {
				return this.reportText;
			}
			set {
				this.reportText = value;
			}
		}
#endregion
	}
}
