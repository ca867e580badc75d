/*
 * Declares a brief consult report that can be checked for detail and can flag detail errors. It
 * carries consult and order IENs, an index, a service, a type, an image index and date values. The
 * IsConsult, IsProcedure, IsIFCConsult and IsIFCProcedure flags are read-only, so they cannot be
 * assigned through this interface.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	public interface IConsultVA : IDetailCheckable, IDetailErrorAware, IBriefReport
    {
		string ConsultIEN
		{
			get;
            set;
		}
		string DetailConsultIndex
		{
			get;
            set;
		}
		IMdoDate ConsultDate
		{
			get;
            set;
		}
		string Status
		{
			get;
            set;
		}
		string OrderIEN
		{
			get;
            set;
		}
		string ConsultType
		{
			get;
			set;
		}
		/// <summary>
		/// Takes the type and the service in one call, in addition to the separate ConsultType and
		/// Service setters.
		/// </summary>
		void setConsultType(string type, string service);
		string Service
		{
			get;
            set;
		}
		string ImageIdx
		{
			get;
            set;
		}
        /// <summary>
        /// A string held beside the IMdoDate ConsultDate; nothing in this interface keeps the two
        /// in step.
        /// </summary>
        string FmConsultDt 
        { 
            get; 
            set;
        }
        bool IsConsult
        {
            get;
        }
        bool IsProcedure
        {
            get;
        }
        bool IsIFCConsult
        {
            get;
        }
        bool IsIFCProcedure
        {
            get;
        }
	}
}
