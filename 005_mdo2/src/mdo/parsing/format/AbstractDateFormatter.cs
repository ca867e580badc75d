using veldania.med.garrolor.util;

namespace veldania.med.mdo.parsing.format
{
    /// <summary>
    /// Description of AbstractDateFormatter.
    /// </summary>
    public abstract class AbstractDateFormatter : IFormat
    {

        //==================
        // INSTANCE DATA
        //==================

        protected string _datePattern;

        /// <summary>
        /// Null by default; each subclass decides what a null pattern means.
        /// </summary>
        public virtual string DatePattern
        {
            get
            {
                return _datePattern;
            }
            set
            {
                _datePattern = value;
            }
        }

        /// <summary>
        /// Protected, so only subclasses create instances.
        /// </summary>
        protected AbstractDateFormatter() { }

		#region IFormat member

        /// <summary>
        /// For formatting dates into server-consumable data.
        /// </summary>
        /// <param name="item">We need to pass in the actual ValueDateMeta type so that
        /// we know which date (early or late) we're formatting.</param>
        /// <returns></returns>
        public abstract string formatText(object item);

        /// <summary>
        /// Works in the opposite direction from formatText; the subclass picks the result type.
        /// </summary>
        public abstract object parse(string aString);

        #endregion
    }
}
