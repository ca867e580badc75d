/*
 * Declares a site's ID, name and type, together with the date and event code of when it was last
 * seen.
 */
using System;

using veldania.med.mdo.dates;

namespace veldania.med.mdo {
    public interface ISiteVisitData {

        String SiteId { get; set; }
        String Name { get; set; }
        String SiteType { get; set; }
        IMdoDate LastSeenDate { get; set; }
        String LastSeenEventCode { get; set; }
    }
}
