/*
 * Marks a treating-list entry as removable when its site id matches one of the configured entries.
 * An entry starting with "@" is a regular expression taken from the rest of the string; any other
 * entry must equal the site id, ignoring case. A null site id is never removed.
 */
using System;
using System.Text.RegularExpressions;
using veldania.med.mdo.person;

namespace veldania.med.mdo.dao
{
    /// <summary>
    /// A <see cref="ITreatingListAssembler"/> that can be configured
    /// to remove items from the treating list based on site id.
    /// </summary>
    public class IgnoringTreatingListAssembler : AbstractRemovingTreatingListAssembler
    {
        /// <summary>
        /// Sites that should be ignored.
        /// </summary>
        protected string[] _siteIds;

        public virtual string[] SiteIdsToIgnore
        {
            get
            {
                return _siteIds;
            }

            set
            {
                _siteIds = value;
            }
        }

        protected virtual bool IgnoreSiteId(string siteId)
        {
            if (siteId == null)
            {
                return false;
            }

            // SiteIdsToIgnore must be set before this runs. Entries are tried in order and the
            // first match ends the loop.
            for (int k = 0; k < _siteIds.Length; k++)
            {
                if (_siteIds[k].StartsWith("@"))
                {
                    // IsMatch is not anchored, so "@5" matches "501" and also "150".
                    if (Regex.IsMatch(siteId, _siteIds[k].Substring(1)))
                    {
                        return true;
                    }
                }
                else if (siteId.ToLower().Equals(_siteIds[k].ToLower()))
                {
                    return true;
                }
            }

            return false;
        }

        protected override bool IsRemoveable(
            ISiteVisitData svData,
            IUser user,
            IPatient pt)
        {
            // The decision rests only on the site id; user and patient play no part.
            return IgnoreSiteId(svData.SiteId);
        }
    }
}
