/*
 * Adds the shared lab fields (collection date, specimen, accession number, exam, description and
 * version) on top of the clinical-data base. Each is a virtual pass-through property that
 * subclasses may override.
 */
using System;

using veldania.med.mdo.dates;
using veldania.med.mdo.text;
using veldania.med.mdo.version;

namespace veldania.med.mdo
{
	/// <summary>
	/// Common lab data.
	/// </summary>
	public abstract class AbstractBasicLab : AbstractClinicalData, IBasicLab
	{
		/// <summary>
		/// String fields default to empty, while the collection date and version stay null until
		/// assigned.
		/// </summary>
		protected string accessionNumber = "";
		protected IMdoDate collectionDate;
		protected string description = "";
		protected string exam = "";
		protected string specimen = "";
		protected IVersion version;


		/// <summary>
		/// Facility and site id are inherited fields that the base leaves null. Setting them to
		/// empty strings here means the base ToString prints their labels with empty values instead
		/// of skipping them.
		/// </summary>
		public AbstractBasicLab ()
		{
			facility = "";
			siteId = "";
		}


#region properties

		public virtual IMdoDate CollectionDate
		{
			get {
				return this.collectionDate;
			}
			set {
				this.collectionDate = value;
			}
		}
		
		public virtual string Specimen
		{
			get {
				return this.specimen;
			}
			set {
				this.specimen = value;
			}
		}


		public virtual string AccessionNumber
		{
			get {
				return this.accessionNumber;
			}
			set {
				this.accessionNumber = value;
			}
		}

		
		public virtual string Exam
		{
			get {
				return this.exam;
			}
			set {
				this.exam = value;
			}
		}

		
		public virtual IVersion Version
		{
			get {
				return this.version;
			}
			set {
				this.version = value;
			}
		}

		public virtual string Description
		{
			get {
				return this.description;
			}
			set {
				this.description = value;
			}
		}
#endregion
	}
}
