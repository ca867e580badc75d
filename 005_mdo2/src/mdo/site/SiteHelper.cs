using System;

namespace veldania.med.mdo.site
{


    /// <summary>
    /// Helpers for picking a display name for a facility or site.
    /// </summary>
    public class SiteHelper
    {
        /// <summary>
        /// Returns the item's facility name, otherwise the name, long name or moniker
        /// of its site, otherwise the empty string.
        /// </summary>
        public static string getFacilityOrSiteNameMF(IFacilityInfoAware facilityItem, ISiteTable siteTable)
        {
            if (facilityItem == null)
            {
                return "";
            }

            // A facility name on the item wins. The site table is used only when that name is null
            // or empty.
            if (!String.IsNullOrEmpty(facilityItem.Facility))
            {
                return facilityItem.Facility;
            }

            if (String.IsNullOrEmpty(facilityItem.SiteId))
            {
                return "";
            }

            // siteTable is first dereferenced here, so it may be null only when an earlier check
            // has already returned.
            ISite site = siteTable.getSite(facilityItem.SiteId);

            if (site == null)
            {
                return "";
            }

            // Site fallback order: Name, then LongName, then Moniker.
            if (!String.IsNullOrEmpty(site.Name))
            {
                return site.Name;
            }

            if (!String.IsNullOrEmpty(site.LongName))
            {
                return site.LongName;
            }

            if (!String.IsNullOrEmpty(site.Moniker))
            {
                return site.Moniker;
            }

            return "";
        }

        /// <summary>
        /// Returns the name, falling back to the long name.
        /// </summary>
        public static string GetSiteNameMF(IFacility facility)
        {
            if (facility == null)
            {
                return "";
            }

            // Never returns null. A null facility, or one with neither name, yields the empty
            // string.
            if (!String.IsNullOrEmpty(facility.Name))
            {
                return facility.Name;
            }

            if (!String.IsNullOrEmpty(facility.LongName))
            {
                return facility.LongName;
            }

            return "";
        }

        /// <summary>
        /// Returns the long name, falling back to the name.
        /// </summary>
        public static string GetSiteNameLF(IFacility facility)
        {
            if (facility == null)
            {
                return "";
            }

            if (!String.IsNullOrEmpty(facility.LongName))
            {
                return facility.LongName;
            }

            if (!String.IsNullOrEmpty(facility.Name))
            {
                return facility.Name;
            }

            return "";
        }
    }
}
