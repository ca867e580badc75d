/*
 * Pairs an array of facilities with a map from string keys to last-seen dates. The public
 * constructors normalize their input: a null site array becomes an empty array, and the map is
 * always wrapped in an ImmutableDictionaryGeneric, which is given null when no map is passed. The
 * property setters store any value directly, null included. EMPTY is one shared instance built by
 * the protected parameterless constructor, so both of its fields are null, unlike instances from
 * the public constructors. ToString builds a one-line summary of both parts.
 */
using System;
using System.Collections;
using System.Text;
using veldania.med.garrolor;
using veldania.med.garrolor.util;
using veldania.med.garrolor.util.collections;
using veldania.med.mdo.dates;
using veldania.med.mdo.site;

namespace veldania.med.mdo
{


    /// <summary>
    /// Description of RemoteData.
    /// </summary>
    public class RemoteData : IRemoteData
    {

        /// <summary>
        /// Represents a RemoteData with empty site and last-seen-date info.  Please do
        /// not modify this value in any way.
        /// </summary>
        public static RemoteData EMPTY = new RemoteData();


        protected System.Collections.Generic.IDictionary<string, IMdoDate> _lastSeenMap;
        protected IFacility[] _sites;

        // Should never exist with SiteId null or empty string
        protected RemoteData() { }

        /// <summary>
        /// getFacilityArrayFromList turns a null or empty list into null, which the array
        /// constructor then replaces with an empty array.
        /// </summary>
        public RemoteData(IList sites, System.Collections.Generic.IDictionary<string, IMdoDate> lastSeenMap)
            : this(getFacilityArrayFromList(sites), lastSeenMap)
        { }

        public RemoteData(IFacility[] sites, System.Collections.Generic.IDictionary<string, IMdoDate> lastSeenMap)
            : this()
        {
            if (sites == null)
            {
                _sites = new IFacility[0];
            } else
            {
                _sites = sites;
            }

            if (lastSeenMap == null)
            {
                // With no map given, the field still gets a wrapper built from null rather than
                // staying null.
                _lastSeenMap = new ImmutableDictionaryGeneric<string, IMdoDate>(null);
            } else
            {
                _lastSeenMap = new ImmutableDictionaryGeneric<string, IMdoDate>(lastSeenMap);
            }
        }

        /// <summary>
        /// Strongly types a System.Collections.IList into an array of IFacility.
        /// </summary>
        /// <param name="aList">List of data.</param>
        /// <returns>Array of items cast as IFacility.</returns>
        protected static IFacility[] getFacilityArrayFromList(IList aList)
        {
            // Both null and empty lists give null, not an empty array.
            if ((aList == null) || (aList.Count < 1))
            {
                return null;
            }

            IFacility[] result = new IFacility[aList.Count];

            for (int i = 0; i < aList.Count; i++)
            {
                // Each element is cast to IFacility, so any other element type throws
                // InvalidCastException.
                result[i] = (IFacility)aList[i];
            }

            return result;
        }

        /// <summary>
        /// <see cref="IRemoteData.LastSeenDateMap" />
        /// </summary>
        public System.Collections.Generic.IDictionary<string, IMdoDate> LastSeenDateMap
        {
            get
            {
                return _lastSeenMap;
            }

            // Stores the value as given, without the wrapping the constructor applies, so it can
            // put a mutable map or null in place of the wrapper.
            set
            {
                _lastSeenMap = value;
            }
        }

        public IFacility[] Sites
        {
            get
            {
                return _sites;
            }
            set
            {
                _sites = value;
            }
        }

        public override string ToString()
        {
            StringBuilder buffy = new StringBuilder();

            buffy.Append("Remote data[");

            // "<empty>" appears only when both fields are null, as in EMPTY. An instance from a
            // public constructor has non-null fields and skips this branch.
            if ((_sites == null) && (_lastSeenMap == null))
            {
                buffy.Append("<empty>");
            } else
            {
                // A map with key "A" and one site with Id 1 and Name X would print as "Remote
                // data[last seen map:{(A,<date text>) } sites:{(1=X) }]".
                if ((_lastSeenMap != null) && (_lastSeenMap.Count > 0))
                {
                    buffy.Append("last seen map:{");

                    foreach (string key in _lastSeenMap.Keys)
                    {
                        buffy.Append('(');
                        buffy.Append(key);
                        buffy.Append(',');
                        // The date is appended through its ToString; a null date appends nothing.
                        buffy.Append(_lastSeenMap[key]);
                        buffy.Append(") ");
                    }

                    buffy.Append("}");
                }

                // now do sites
                if ((_sites != null) && (_sites.Length > 0))
                {
                    buffy.Append(" sites:{");

                    for (int i = 0; i < _sites.Length; i++)
                    {
                        buffy.Append('(');
                        buffy.Append(_sites[i].Id);
                        buffy.Append('=');
                        buffy.Append(_sites[i].Name);
                        buffy.Append(") ");
                    }

                    buffy.Append('}');
                }
            }

            buffy.Append("]");

            return buffy.ToString();
        }

        /// <summary>
        /// Returns the shared EMPTY instance, not a new one, so any change made to it is seen by
        /// every caller.
        /// </summary>
        public static RemoteData instanceOfEmpty()
        {
            return EMPTY;
        }
    }
}
