/*
 * Describes a set of remote facilities together with a map from a string key to a last-seen date.
 */
using veldania.med.mdo.site;
using veldania.med.mdo.dates;
using System.Collections;
using System.Collections.Generic;


namespace veldania.med.mdo
{
	public interface IRemoteData
	{    
        IDictionary<string, IMdoDate > LastSeenDateMap { get; set; }
        IFacility[] Sites { get; set; }
    }
}
