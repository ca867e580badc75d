using System;
using veldania.med.mdo.dates;
using veldania.med.mdo.dao;
using veldania.med.mdo.site;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	/// <remarks> * Represents a component field used to build up VistA(sm) record data, such as DD#76.1
	/// </remarks>
	public interface IObservation : IComparable, IMdoRow, ISiteIdentifiable
	{
		/// <summary>
		/// Devices, Methods, Qualifiers and Units are independent arrays; the interface ties none
		/// of their lengths together.
		/// </summary>
		string[] Devices
		{
			set;
			get;
		}
		string[] Methods
		{
			set;
			get;
		}
		string[] Qualifiers
		{
			set;
			get;
		}
		string Standardized
		{
			set;
			get;
		}
		/// <summary>
		/// Uses the concrete MdoDate type, unlike the IMdoDate used elsewhere.
		/// </summary>
		MdoDate Timestamp
		{
			set;
			get;
		}
		string TypeTitle
		{
			set;
			get;
		}
		string[] Units
		{
			set;
			get;
		}
        ObValue ObservationValue
        {
            set;
            get;
        }

        /// <summary>
        /// Id is declared here with a setter.
        /// </summary>
        string Id
        {
            set;
            get;
        }
	}
}
