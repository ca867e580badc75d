/*
 * Serializable pair of a name and an optional value, exposed as an IPrincipal. Both are fixed at
 * construction, and the private parameterless constructor keeps callers from creating one without
 * passing a name.
 */
using System;

namespace veldania.med.garrolor.security
{
    [Serializable]
    public class DefaultPrincipal : IPrincipal
    {
        protected string _name;
        protected string _value;
        private DefaultPrincipal():base(){}
        public DefaultPrincipal(string name) : base() {
            _name = name;
        }
        public DefaultPrincipal(string name, string value) : this(name) {
            _value = value;
        }
        #region IPrincipal Members

        public virtual string Name
        {
            get { return this._name; }
        }

        public virtual string Value
        {
            get { return this._value; }
        }

        #endregion
    }
}
