using System;
using veldania.med.garrolor.util;
using veldania.med.mdo.dao;

namespace veldania.med.mdo.version
{
	/// <summary> A VeriteUtil is container of methods directed towards extracting version
	/// information from the client and service object levels.
	/// </summary>
	public class VersionUtil
	{
		/// <summary>  /// Determines whether a group of versions have the same revision level (major.minor.revision)
		/// and considers a null array to be common as we can assume no version set.
		/// </summary>
		/// <param name="versions">list of versions to iterate on</param>
		/// <returns>true if the versions don't have a range, thus; are the same version numbers from the revision levelup</returns>
		public static bool isRevisionCommon(IVersion [] versions)
		{
            IVersionRange versionRange = getRange(versions);
            // A null or empty array, or one holding only nulls, leaves both ends null and counts
            // as common.
            if (versionRange.Lowest == null || versionRange.Highest == null)
			{
			    return true;
			}
			// Only Major, Minor and Revision are compared, so versions that differ in any other
			// part still count as common.
			return (versionRange.Highest.Major == versionRange.Lowest.Major)
					&& (versionRange.Highest.Minor == versionRange.Lowest.Minor)
					&& (versionRange.Highest.Revision == versionRange.Lowest.Revision);
		}
		
		/// <summary>
		/// Takes an array of versions and returns a range item that identifies the higest version
		/// and lowest version.
		/// </summary>
		/// <param name="vers">set of versions to check</param>
		/// <returns>VersionRange indicating highest version, lowest version and utilities to find difference between versions</returns>
		public static IVersionRange getRange(IVersion [] vers)
		{
			if (vers == null)
			{
				return new VersionRange(null, null);
			}
			
			IVersion highest = null;
			IVersion lowest = null;
			
			for (int i = 0; i < vers.Length; i++)
			{
			    if (vers[i] == null)
			    {
			        continue;
			    }
			    // The first non-null entry seeds both ends. A later entry equal to an end leaves
			    // that end unchanged.
			    if (highest == null)
			    {
			        highest = vers[i];
			        lowest = vers[i];
			    }
			    else if (vers[i].CompareTo(highest) > 0)
			    {
			        highest = vers[i];
			    }
			    else if (vers[i].CompareTo(lowest) < 0)
			    {
			        lowest = vers[i];
			    }
			}
			return new VersionRange(lowest, highest);
		}
		
		/// <param name="daos"> d
		/// </param>
		/// <returns> versions
		/// </returns>
		public static IVersion [] getVersions(System.Object [] daos)
		{
            // The result lines up with daos by index. Entries that are not IServerVersionable stay
            // null, which getRange skips.
            IVersion[] toReturn = new IVersion[daos.Length];
            for(int i = 0; i < toReturn.Length; i++){
                if (daos[i] is IServerVersionable)
                {
                    toReturn[i] = ((IServerVersionable) daos[i]).getServerVersion();
                }
            }
            return toReturn;
            
        }
	}
}
