using System;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	/// <summary>
	/// Title: Visit Type
	/// 
	/// Description: 
	/// Each visit type is extended from the Encounter data model and identifies
    /// a particular kind of visit.
	/// 
	/// @version 1.0
	/// </summary> 
	public class VisitType : AbstractTextField, IVisitType
	{
		// creates new VisitType object.
        public VisitType(string typeString)
        {
            _text = typeString;
        }

        /// <summary>
        /// Convenience factory treating "In" with care -- too many different contexts
        /// to deal with right off.
        /// </summary>
        public static IVisitType createInpatient()
        {
            return new VisitType ("In");
        }

        /// <summary>
        /// Convenience factory treating "Out" with care -- too many different contexts
        /// to deal with right off.
        /// </summary>
        public static IVisitType createOutpatient()
        {
            return new VisitType ("Out");
        }
}
}
