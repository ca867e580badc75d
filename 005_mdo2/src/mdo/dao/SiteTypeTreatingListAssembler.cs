using System;
using veldania.med.mdo.person;

namespace veldania.med.mdo.dao
{

	/// <summary> 
	/// <br><b style='color:blue;' >Description: </b>
	/// Removes SiteVisitData items from the list which
	/// are not wanted.
	/// </summary>
	public class SiteTypeTreatingListAssembler : AbstractRemovingTreatingListAssembler
	{
		/// <summary>
		/// Set the site ID patterns for remote sites that we would like to keep.
		/// Note that this is inclusive for sites of any type.  So, for
		/// example, if you wanted to keep all CAC remote locations for
		/// some reason, you would set the ExcludedSiteTypes to 'CAC'
		/// and the RemoteKeepPatterns to '598' because the Site IDs for
		/// all of the CAC are prefixed with 598.
		/// 
		/// In our usage of MDWS, we call the services for all remote
		/// sites, except remote site instances of "medical center"
		/// we wish to keep the medical center instances for documents
		/// since we need to be able to retrieve documents from remote
		/// sites.
		/// </summary>
		public virtual string[] RemoteKeepPatterns
		{
			set
			{
				// A null array is ignored and the previous patterns stay. The given array is
				// lowercased in place, so the caller's array changes too, and a null element
				// throws.
				if ( value == null ) return;
				_remoteKeepPatterns = value;
				for ( int i = 0; i < _remoteKeepPatterns.Length; i++ )
					_remoteKeepPatterns[i] = _remoteKeepPatterns[i].ToLower();
			}
			get { return this._remoteKeepPatterns; }
		}

		/// <summary>
		/// Set types that we would like to exclude remote sites
		/// of. The site types used in the model level are "Medical
		/// Center, CAC".  Setting them here assumes that we are
		/// currently using those types.  If IHS sites exist for the Java
		/// implementation, we can add them at a later time.
		///
		/// Types are used to remove SiteVisitData items raw data in the
		/// form of XML from the outside resources.  In our model we
		/// current wish to exclude from outside resources the remote Sites
		/// that are 'Medical Center'.  The reason is that we have functionality
		/// at the patient level to retrieve/process the site visit data
		/// individually.
		/// </summary>
		public virtual string[] ExcludedSiteTypes
		{
			set
			{
				// Same handling as RemoteKeepPatterns: null is ignored, and entries are lowercased
				// in place.
				if ( value == null ) return;
				_exSiteTypes = value;
				for ( int i = 0; i < _exSiteTypes.Length; i++ )
					_exSiteTypes[i] = _exSiteTypes[i].ToLower();
			}
			get { return _exSiteTypes; }
		}

		#region AbstractRemovingTreatingListAssembler
		/// <summary>
		/// A site is removed only when its type is excluded and its id matches no keep pattern.
		/// With types {"cac"} and patterns {"598"}, a CAC site "598A" is kept and a CAC site "640"
		/// is removed.
		/// </summary>
		protected override bool IsRemoveable( ISiteVisitData svData, IUser user, IPatient pt )
		{   return IsExcludedRemoteSiteType( svData.SiteType ) && ! IsKeptRemoteSite( svData.SiteId );
		}
		#endregion


		protected virtual bool IsExcludedRemoteSiteType( string siteType )
		{
			// A missing or empty type is never excluded. Matching is a whole-string comparison
			// after lowercasing both sides.
			if ( siteType == null || siteType.Length < 1 || this.ExcludedSiteTypes == null ) return false;
			siteType = siteType.ToLower();
			for ( int i = 0; i < ExcludedSiteTypes.Length; i++ )
			{   if ( this.ExcludedSiteTypes[i].Equals( siteType ) ) return true;
			}

			return false;
		}

		protected virtual bool IsKeptRemoteSite( string siteId )
		{
			// Prefix match, not whole string, so an empty pattern keeps every site id.
			if ( siteId== null || siteId.Length < 1 || this.RemoteKeepPatterns == null ) return false;
			siteId = siteId.ToLower();
			for( int i = 0; i < this.RemoteKeepPatterns.Length; i++ )
				if ( siteId.StartsWith( RemoteKeepPatterns[i] ) ) return true;

			return false;
		}

		protected string[] _exSiteTypes;
		protected string[] _remoteKeepPatterns;

	} // end class
} // end namespace
