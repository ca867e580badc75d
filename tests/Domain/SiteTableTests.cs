/*
 * Loads the site table through SiteTableDao and checks its regions, lookup by sub-site id,
 * per-site protocol and source, and test sites. It then checks three ways of taking a subset and
 * two helpers that produce site names.
 */
using System;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.site;
using Xunit;

namespace Backend.Tests.Domain
{
	public class SiteTableTests
	{
		static string[] ids(IRegion[] regions)
		{
			return Array.ConvertAll(regions, r => r.Id);
		}

		[Fact]
		public void SiteListBuildsRegionsSitesSubSitesAndSubsets()
		{
			ISiteTable table = new SiteTableDao().getSiteTable();
			Assert.Equal(new[] { "2", "11", "99", "100" }, ids(table.Regions));
			ISite albany = table.getSite("500");
			// A sub-site id resolves to the same site object as its parent id.
			Assert.Same(albany, table.getSite("500GA"));
			Assert.Equal("SCHENECTADY CBOC", albany.SubSites[0].Name);
			Assert.Equal("VISTA", albany.HIS.Protocol);
			Assert.Equal("127.0.0.1", albany.HIS.Source);
			Assert.Equal("FHIE", table.getSite("200").HIS.Protocol);
			Assert.Equal(new[] { "998" }, table.TestSiteIds);

			// Unknown ids are ignored, and the subset keeps only the regions that hold a requested
			// site.
			Assert.Equal(new[] { "2", "99" }, ids(table.subsetBySite(new[] { "200", "500GA", "nowhere" }).Regions));
			Assert.Null(table.subsetByRegion(new[] { "11" }).getSite("500"));
			Assert.Equal(new[] { "11" }, ids(table.subsetSansRegions(new[] { "2", "99", "100" }).Regions));

			AllergyRpt row = new AllergyRpt();
			row.SiteId = "506";
			Assert.Equal("ANN ARBOR", SiteHelper.getFacilityOrSiteNameMF(row, table));
			Assert.Equal("ANN ARBOR VA MEDICAL CENTER", SiteHelper.GetSiteNameLF(table.getSite("506")));
		}
	}
}
