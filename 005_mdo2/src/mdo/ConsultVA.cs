/*
 * Holds one consult or procedure row, built either empty or from a caret-delimited record whose
 * pieces supply the IEN, date, status, order IEN, service and type code. The type code given to
 * setConsultType picks an image index and is kept as ConsultType. The IsConsult, IsIFCConsult,
 * IsIFCProcedure and IsProcedure flags test the first letter of that code. Setting Text stores the
 * detail and marks the row as checked for detail.
 */
using System;
using veldania.med;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.text;
using veldania.med.garrolor.text;

namespace veldania.med.mdo
{
	/// <summary>
	/// Description of Consult.
	/// </summary>
	public class ConsultVA : AbstractClinicErrorAwareData, IConsultVA
	{
		/// <summary>
		/// Reads pieces 1, 2, 3, 8, 9, 5 and 4 of s split on "^". The date piece is parsed into
		/// ConsultDate, and the status piece is wrapped in parentheses by the Status setter.
		/// </summary>
		public ConsultVA(String s) {
			ConsultIEN    = StringUtils.piece(s, "^", 1);
			ConsultDateString = StringUtils.piece(s, "^", 2);
			Status        = StringUtils.piece(s, "^" , 3);
			OrderIEN      = StringUtils.piece(s, "^", 8);
			setConsultType(StringUtils.piece(s, "^", 9), StringUtils.piece(s, "^", 5));
			// Runs after setConsultType, so piece 4 is the final Service even when an empty type
			// code made setConsultType assign "Consult" or "Procedure".
			Service       = StringUtils.piece(s, "^", 4);
		}
		
		public ConsultVA() {
		}
		
		/// <summary>
		/// These are image index codes; the "P" and "C" values match the literals setConsultType
		/// assigns for procedure and consult codes.
		/// </summary>
		public const String IMG_GMRC_ALL_PROC   = "P";
		public const String IMG_GMRC_CONSULT    = "C";
		public const String IMG_GMRC_IFC_CONSULT= "IC";
		public const String IMG_GMRC_IFC_PROC   = "IP";
		
		
		
		private bool checkedForDetail;
		private IMdoDate consultDate;
		private String consultIEN = "";
		private String fmConsultDt = "";
		private String imageIdx = "";
		private String orderIEN = "";
		private String service = "";
		private String status = "";
		private String type = "";
		private string _detailConsultIndex = "";
		private string _text = "";

		public string DetailConsultIndex {
			get { return _detailConsultIndex; }
			set { _detailConsultIndex = value; }
		}

		protected string _alternateSiteId;
		protected string _name;
		public virtual string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		
		protected MdoDate _createTimeStamp;
		public virtual MdoDate CreationTimeStamp {
			get { return _createTimeStamp; }
			set { _createTimeStamp = value; }
		}
		
	
		protected MdoDate _serviceStartTimeStamp;
		public virtual MdoDate ServiceStartTimeStamp {
			get { return _serviceStartTimeStamp; }
			set { _serviceStartTimeStamp = value; }
		}
		
	
		protected MdoDate _serviceStopTimeStamp;
		public virtual MdoDate ServiceStopTimeStamp {
			get { return _serviceStopTimeStamp; }
			set { _serviceStopTimeStamp = value; }
		}
		
		public virtual string AlternateSiteId
		{
			get { return _alternateSiteId; }
			set { _alternateSiteId = value; }
		}
		
		public virtual IMdoDate ConsultDate {
			get { return consultDate; }
			set { consultDate = value; }
		}
		public virtual String ConsultIEN {
			get { return consultIEN; }
			set { consultIEN = value; }
		}
		public virtual String FmConsultDt {
			get { return fmConsultDt; }
			set { fmConsultDt = value; }
		}
		public virtual String ImageIdx {
			get { return imageIdx; }
			set { imageIdx = value; }
		}
		public virtual String OrderIEN {
			get { return orderIEN; }
			set { orderIEN = value; }
		}
		public virtual String Service {
			get { return service; }
			set { service = value; }
		}
		public virtual String Status {
			get { return status; }
			// Each assignment wraps the given value once, so "ACTIVE" reads back as "(ACTIVE)".
			// Reading Status and assigning it back adds a second pair.
			set { status = "(" + value + ")"; }
		}
		public virtual String ConsultType {
			get { return type; }
			set { type = value; }
		}
		public virtual bool IsCheckedForDetail {
			get { return checkedForDetail; }
			set { checkedForDetail = value; }
		}
		
		/// <summary>
		/// Only the first character of the stored code is tested, so "M" and "P" both count as
		/// procedures, and an empty code makes all four flags false.
		/// </summary>
		public virtual bool IsConsult {
			get { return ( type != null && type.StartsWith("C"));}
		}
		public virtual bool IsIFCConsult {
			get { return (type != null && type.StartsWith("I")); }
		}
		public virtual bool IsIFCProcedure {
			get { return (type != null && type.StartsWith("R")); }
		}
		public virtual bool IsProcedure {
			get { return (type != null && (type.StartsWith("P") || type.StartsWith("M")));}
		}
		
		
		
		
		

		/// <summary>
		/// Write-only: the string is converted by MdoDateUtil into ConsultDate, and FmConsultDt is
		/// left as it was.
		/// </summary>
		public virtual string ConsultDateString {
			set {
				this.consultDate = MdoDateUtil.DateTimeString2MDOTimestamp(value);
			}
		}
		
		public virtual void setConsultType(String aType,String s)
		{
			if (aType.Equals("C")) {
				type     = "Consult";
				imageIdx = "C";
			} else if (aType.Equals("P")) {
				type     = "Procedure";
				imageIdx = "P";
			} else if (aType.Equals("M")) {
				type     = "Procedure";
				imageIdx = "P";
			} else if (aType.Equals("I")) {
				type     = "Consult - Interfacility";
				imageIdx = IMG_GMRC_IFC_CONSULT;
			} else if (aType.Equals("R")) {
				type     = "Procedure - Interfacility";
				imageIdx = IMG_GMRC_IFC_PROC;
			} else if (aType == null || aType.Equals(""))   {
				if (s.Equals("Consult")) {
					Service = "Consult";
				} else {
					Service = "Procedure";
				}
			}
			// Replaces the label set above, so ConsultType ends as the raw code that the Is flags
			// read.
			type = aType;
		}
		
		public override string Text {
			get { return _text; }
			set {
				_text = value;
				checkedForDetail = true;
			}
		}
	}
}
