using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using Spring.Collections;
using veldania.med.mdo.person;

namespace veldania.med.mdo.dao
{
	/// <summary> 
	/// <br><b style='color:blue;' >Description: </b>
	/// When creating a Treating List, removes any SiteVisitData
	/// that has a matching siteId, that is the same user.
	/// </summary>
	public class RemoveByUserTreatingListAssm : ITreatingListAssembler
	{
		/// <summary>
		/// Set the current user exclusion map.  The map should use the primary 
		/// user name as the key.  The corresponding value should be a list
		/// of site IDs.
		/// </summary>
		public virtual IDictionary UserSiteIdExclusionMap 
		{ 
			set
			{
				IEnumerator iter = value.Keys.GetEnumerator();
				this.userSiteExclusionMap = new Dictionary<String, ISet>( value.Count );
				while ( iter.MoveNext() )
				{
					IList siteIds = (IList)value[ iter.Current ];
					ISet excludedIds = new HybridSet( siteIds.Count );
					foreach ( Object o in siteIds )
					{	excludedIds.Add( o );
					}
					userSiteExclusionMap.Add( iter.Current.ToString(), excludedIds );
				}
			}
		}


		#region ITreatingListAssembler impl
		/// <summary>
		/// Identiifies and removes any SiteVisitData instances that
		/// match any excluded result for the user.
		///
		/// Site Visit data that is for a site that the user was not logged into 
		/// and was at another site for the user will be removed from the set of
		/// site visit data.  The removal is only done for the specific user.
		/// </summary>
		/// <param name="siteData"> the list of SiteVisitData.</param>
		/// <param name="user">     the user to do the removal for.</param>
		/// <param name="pt">       the patient.</param>
		public virtual void AssembleRemoteData( IList<ISiteVisitData> siteData, IUser user, IPatient pt )
		{
			if ( siteData == null || siteData.Count < 1 ) return;

			int i = 0;
			if( this.userSiteExclusionMap.ContainsKey( user.PrimaryName.ToString() ) )
			{
				while ( i < siteData.Count )
				{
					if ( IsMatchToRemove( siteData[i], user) )
						siteData.RemoveAt( i );
					else
						i++;
				}
			}
		}
		#endregion


		protected virtual bool IsMatchToRemove( ISiteVisitData svData, IUser aUser )
		{
			if ( svData == null || svData.SiteId == null ) return false;

			return this.userSiteExclusionMap[aUser.PrimaryName.ToString()].Contains( svData.SiteId );
		}

		protected IDictionary<String, ISet > userSiteExclusionMap;

	} // end class
} // end namespace // veldania.med.mdo.dao
