using System;
using System.Web;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	/// <summary> Defines data accessors for standard 'Tubefeeding information' encapsulating all
	/// associated with patient care with respect to tubefeeding.
	/// 
	/// </summary>
	public class TubeFeeding : AbstractClinicalData, ITubeFeeding
	{
		
		/// <summary>
        ///  Provides the date the order for this tubefeeding was placed.
        /// </summary>
		public IMdoDate OrderDate
		{
			get
			{
				return _orderDate;
			}
			
			set
			{
				
				_orderDate = value;
				
			}
			
		}

        /// <summary>                                                                           
        /// Provides the date the order for this tubefeeding was ended.
        /// </summary>
        public IMdoDate CancelDate
        {
             get
			{
				return _cancelDate;
			}
			
			set
			{
				_cancelDate = value;
			}
        }

        /// <summary>                                                                           
        /// Provides the name of the product being fed (TPN, Pablum, etc).
        /// </summary>
		public System.String Product
		{
			get
			{
				return _product;
			}
			
			set
			{
				_product = value;
			}
			
		}

        /// <summary>                                                                           
        /// Provides the strength of the product being fed.
        /// </summary>
        public System.String Strength
        {
            get
            {
                return _strength;
            }

            set
            {
                _strength = value;
            }

        }

        /// <summary>                                                                           
        /// Provides the quantity of the product being fed.
        /// </summary>
        public System.String Quantity
        {
            get
            {
                return _quantity;
            }

            set
            {
                _quantity = value;
            }

        }   
        
        /// <summary>                                                                           
        /// Provides the daily cc's of the product being fed.
        /// </summary>
        public System.String DailyCCs
        {
            get
            {
                return _dailyCCs;
            }

            set
            {
                _dailyCCs = value;
            }

        }

        /// <summary>                                                                           
        /// Provides the kcalorie of the product being fed.
        /// </summary>
        public System.String DailyKCals
        {
            get
            {
                return _dailyKCals;
            }

            set
            {
                _dailyKCals = value;
            }

        }
            
		/// <summary>                                                                           
		/// Provides additional information actors may have added.                          
		/// </summary>                                     
		public System.String Comment
		{
			get
			{
				return _comment;
			}
			
			set
			{
				_comment = value;
			}
			
		}

        protected IMdoDate _orderDate;
        protected IMdoDate _cancelDate;
		protected System.String _product;
        protected System.String _strength;
        protected System.String _quantity;
		protected System.String _dailyCCs;
        protected System.String _dailyKCals;
		protected System.String _comment;
	}
}
