using veldania.med.garrolor.util;
using veldania.med.mdo.text;

namespace veldania.med.mdo.parsing.format
{
    public abstract class AbstractBoolFormatter : IFormat
    {
        /// <summary>
        /// Sets the <c>default</c> to return if the data being parsed
        /// is incompatible.  If the data to be parsed is insane, this field will be
        /// returned when the <c>parse</c> method is called to inform the caller that
        /// he has given us bogus data.
        /// </summary>
        /// <value> the "safe" bool to return in case there is a problem parsing</value>
        public bool Default
        {
            // Setting a value also raises _defaultSet, so a default of false can be told apart
            // from having no default. There is no getter, and the flag cannot be cleared.
            set
            {
                _defaultBool = value;
                _defaultSet = true;
            }
        }
        protected bool _defaultSet = false;
        protected bool _defaultBool = false;

        #region IFormat Members

        public abstract object parse(string data);
        public abstract string formatText(object anObject);

        #endregion
    }
}
