/*
 * Serializable holder of principals, kept in an array that grows by one for each new name. Names
 * are matched case-insensitively, so adding a principal whose name matches an existing one
 * replaces it in place.
 */
using System;

namespace veldania.med.garrolor.security
{
    [Serializable]
    public class DefaultSubject : ISubject
    {
        protected IPrincipal[] _principals;
        #region ISubject Members

        // overwrite principal if given name already exists
        public virtual void addPrincipal(IPrincipal newPrincipal)
        {
            if (this._principals==null)
            {
                this._principals = new IPrincipal[] { newPrincipal };
                return;
            }
            // With "Role" stored, adding "ROLE" overwrites slot 0 and the length stays 1. A null
            // name never matches, so it is appended. The first add skips this check because the
            // array is still null.
            int foundInd = this.getPrincipalIndex(newPrincipal.Name);
            if (foundInd > -1)
            {
                _principals[foundInd]=newPrincipal;
                return;
            }
            IPrincipal[] newPs = new IPrincipal[_principals.Length+1];
            for (int i=0 ; i<_principals.Length ; i++)
            {
                newPs[i] = _principals[i];
                // Slots of the old array are cleared as they are copied, so a caller still holding
                // the old array from Principals sees nulls.
                _principals[i] = null;
            }
            newPs[newPs.Length-1]=newPrincipal;
            _principals = newPs;
        }
        protected virtual int getPrincipalIndex(string name)
        {
            if (_principals!=null && name!=null)
            {
                for (int i=0 ; i<_principals.Length ; i++)
                {
                    if (name.ToLower().Equals(_principals[i].Name.ToLower()))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
        public virtual IPrincipal[] Principals
        {
            get 
            {
                // An empty array is created lazily, so callers never get null.
                if (_principals==null) _principals = new IPrincipal[] { };
                return this._principals; 
            }
        }

        #endregion
    }
}
