using System;
using System.Web;
using veldania.med.garrolor.exceptions;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary> Defines data accessors for a patient's unit dose medication.</summary>
	public class UnitDose : AbstractClinicalData, IUnitDose
	{
		public System.String IEN
		{
			get
			{
				return ien;
			}
			
			set
			{
				this.ien = value;
			}
			
		}

        public System.String DrugName
        {
            get
            {
                return drugName;
            }

            set
            {
                this.drugName = value;
            }

        }

        public System.String Dose
        {
            get
            {
                return dose;
            }

            set
            {
                this.dose = value;
            }

        }

        public System.String Status
        {
            get
            {
                return status;
            }

            set
            {
                this.status = value;
            }

        }
		
		public IMdoDate StartDate
		{
			get
			{
				return startDate;
			}
			
			set
			{
				
				startDate = value;
				
			}
			
		}
		
		public IMdoDate StopDate
		{
			get
			{
				return stopDate;
			}
			
			set
			{
				stopDate = value;
			}
			
		}


		public System.String Route
		{
			get
			{
				return route;
			}
			
			set
			{
				route = value;
			}
			
		}
		
		/// <summary>                                                                           
        /// Provides the order number.
        /// </summary>
        protected System.String ien;
		
		/// <summary>                                                                           
		/// Provides the name of the drug.                                  
		/// </summary>                                                            
        protected System.String drugName;
		
		/// <summary>                                                                           
		/// Provides the amount issued in the unit dose.                     
		/// </summary>                                                            
        protected System.String dose;
		
		/// <summary>                                                                           
		/// Provides the status of the unit dose.                           
		/// </summary>                                                            
        protected System.String status;
		
		/// <summary>                                                                           
		/// Provides the date the associated unit dose was started.                       
		/// </summary>  
        protected IMdoDate startDate;
		
		/// <summary>                                                                           
		/// Provides the date the associated unit dose was ended.                         
		/// </summary>                                                            
        protected IMdoDate stopDate;
		
		/// <summary>                                                                           
		/// Provides the route of administration                                  
		/// </summary>                                                            
        protected System.String route;
	}
}
