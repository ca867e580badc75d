/*
 * Holds one medication type as fixed text in the inherited text field, so two instances compare,
 * hash and test equal by that text.
 */
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	/// <summary>Variable types of a particular medication</summary>
    public class MedicationType : AbstractTextField, IMedicationType
    {
        /// <summary>
        /// Writes the field directly, so a null argument gives a type with null text.
        /// </summary>
        public MedicationType(string medType) {
            this._text = medType;
        }
        #region ctor function methods
        /// <summary>
        /// Each call builds a new instance, so compare results with Equals, not by reference.
        /// </summary>
        public static IMedicationType createIv() { return new MedicationType("IV"); }
        public static IMedicationType createNonVa() { return new MedicationType("Non-VA"); }
        public static IMedicationType createRx() { return new MedicationType("Rx"); }
        public static IMedicationType createUnitDose() { return new MedicationType("Unit Dose"); }
        #endregion
	}
}
