/*
 * Covers the NwHIN document path. DocQuery lists a patient's documents, and DocRetrieve fetches
 * one by the Id the query put into each row. The patient-data DAO for the NHIN site wraps both as
 * Report rows with C62 detail and also yields allergies. The helpers build a named visitor and
 * take the query and retrieve objects from the factory's application context, pointed at the NHIN
 * site's source. A last test drives NhinToMdoFactory directly through a small factory that makes
 * Report rows.
 */
using System;
using System.Collections;
using System.Web.Services.Protocols;
using Backend.Tests.Support;
using veldania.med.garrolor.util;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.dao.nhin.query;
using veldania.med.mdo.dao.nhin.retrieve;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using veldania.med.mdo.text;
using Xunit;

namespace Backend.Tests.Dao
{
	public class NhinTests
	{
		static readonly ITimeInterval YEARS = new TimeInterval(new MdoDate("20090101"), new MdoDate("20131231.235959"));

		/// <summary>A VistA user of site 500 with a name, as the requests' assertions carry it.</summary>
		static IUser user(Sites sites)
		{
			IUser user = sites.visitor("500", "666001234");
			user.addSiteId("500", "10958");
			user.PrimaryName = new PersonNameText("DOE,JANE");
			return user;
		}

		static T bean<T>(Sites sites, string name) where T : ISourceAware
		{
			// Takes the named object from the factory's application context and sets its Source to
			// the NHIN site's HIS source before returning it.
			T dao = (T)sites.Factory.ApplicationContext.GetObject(name);
			dao.Source = sites["NHIN"].HIS.Source;
			return dao;
		}

		[Fact]
		public void DocumentListNamesClassifiesAndDatesThePatientsDocuments()
		{
			using (Sites sites = new Sites("500", "NHIN"))
			{
				DocQuery query = bean<DocQuery>(sites, "nhinDocQuery");
				IList reports = query.getNwhinReports(new ReportRequest(user(sites), "NwhinReports", sites.selected("100"), YEARS));
				DocQueryReport ccd = (DocQueryReport)Assert.Single(reports);
				Assert.Equal("Continuity of Care Document", ccd.Name);
				Assert.Equal(new[] { "Summarization of Episode Note" }, ccd.ClassificationNames);
				// The creation time keeps seconds in the yyyyMMdd.HHmmss form, while the service
				// start carries only a date.
				Assert.Equal("20130726.173816", ccd.CreationTimeStamp.ToString());
				Assert.Equal("20100101", ccd.ServiceStartTimeStamp.Date);
				Assert.Equal("urn:oid:2.16.840.1.113883.3.1", ccd.AlternateSiteId);
				// The row Id embeds the community and repository IDs in tags; DocRetrieve later
				// reads the document's location from this Id.
				Assert.Contains("<communityId>urn:oid:2.16.840.1.113883.3.1</communityId><repositoryId>1.3.6.1.4.1.99.1</repositoryId>", ccd.Id);
				// With a null window the same patient gets both of their documents instead of one.
				Assert.Equal(2, query.getNwhinReports(new ReportRequest(user(sites), "NwhinReports", sites.selected("100"), null)).Count);

				DocQueryReport unknown = (DocQueryReport)Assert.Single(query.getNwhinReports(new ReportRequest(user(sites), "NwhinReports", sites.selected("101"), YEARS)));
				Assert.True(unknown.IsErrorEntry);
				// An unknown patient comes back as one error row whose Name starts with the
				// registry error code.
				Assert.StartsWith("Error code: XDSUnknownPatientId", unknown.Name);
				DocQueryReport fault = (DocQueryReport)Assert.Single(query.getNwhinReports(new ReportRequest(user(sites), "NwhinReports", sites.selected("103"), YEARS)));
				Assert.True(fault.IsErrorEntry);
				// A service fault for patient 103 becomes an error row named ERROR, with the fault
				// text put in Id.
				Assert.Equal("ERROR", fault.Name);
				Assert.Contains("PatientId is required", fault.Id);
				// Report types other than NwhinReports yield null rather than an empty list.
				Assert.Null(query.getNwhinReports(new ReportRequest(user(sites), "RadiologyReports", sites.selected("100"), YEARS)));
			}
		}

		[Fact]
		public void DocumentIsRetrievedByTheIdTheQueryGave()
		{
			using (Sites sites = new Sites("500", "NHIN"))
			{
				IPatient pt = sites.selected("100");
				IDocQueryReport ccd = (IDocQueryReport)bean<DocQuery>(sites, "nhinDocQuery").getNwhinReports(new ReportRequest(user(sites), "NwhinReports", pt, YEARS))[0];
				DocRetrieve retrieve = bean<DocRetrieve>(sites, "nhinDocRetrieve");
				string text = retrieve.GetReportText(new ReportRequest(user(sites), "NHIN", pt, "NwhinReports", ccd.Id));
				Assert.StartsWith("<ClinicalDocument", text);
				Assert.Contains("SHELLFISH", text);
				// Changing only the repository ID inside the Id points to a repository that the
				// retriever rejects with ArgumentException.
				string elsewhere = ccd.Id.Replace("1.3.6.1.4.1.99.1<", "1.3.6.1.4.1.77.2<");
				Assert.Throws<ArgumentException>(() => retrieve.GetReportText(new ReportRequest(user(sites), "NHIN", pt, "NwhinReports", elsewhere)));
			}
		}

		[Fact]
		public void NhinDaoGivesReportRowsTheirDetailAndDomainRows()
		{
			using (Sites sites = new Sites("500", "NHIN"))
			{
				IUser visitor = user(sites);
				IPatient pt = sites.selected("100");
				IPatientDataSourceDao dao = sites.Factory.getPatientDataDao(visitor, sites["NHIN"], pt);
				IList rows = ((IReportListDao)dao).getNwhinReports(new ReportRequest(visitor, "NwhinReports", pt, YEARS));
				Assert.Equal(2, rows.Count);
				Report ccd = (Report)rows[0];
				Assert.Equal("Summarization of Episode Note", ccd.Title);
				Assert.Equal("CONTOSO COMMUNITY HOSPITAL", ccd.Facility);
				Assert.Equal("NHIN", ccd.Protocol);
				// The second row has no institution name, so Facility is built from "NwHIN" and
				// the community ID in parentheses.
				Assert.Equal("NwHIN (urn:oid:2.16.840.1.113883.3.7)", ((Report)rows[1]).Facility);

				C62Report detail = (C62Report)((IList)((IDetailDao)dao).GetDetail(new ReportRequest(visitor, "NHIN", pt, "NwhinReports", ccd.Id)))[0];
				Assert.Equal("CONTOSO COMMUNITY HOSPITAL", detail.Author);
				Assert.Contains("Problems: Asthma", detail.Text);

				// A separate patient object starts with no DomainMessages, so the single message
				// can come only from this allergy call.
				IPatient other = sites.selected("100");
				IList allergies = dao.getAllergyRptMDOs(other, null);
				Assert.Equal(new[] { "CODEINE", "SHELLFISH" }, Array.ConvertAll(new ArrayList(allergies).ToArray(), a => ((AllergyRpt)a).Reactants));
				Assert.Equal("20110314", ((AllergyRpt)allergies[0]).Timestamp.Date);
				Assert.Equal("NHIN", ((AllergyRpt)allergies[0]).SiteId);
				Assert.Equal("No known allergies.", Assert.Single(other.DomainMessages).Message);
			}
		}

		/// <summary>
		/// IFactory given to NhinToMdoFactory so that each CreateObject call starts from a new
		/// Report.
		/// </summary>
		class Reports : IFactory
		{
			public object getInstance()
			{
				return new Report();
			}
		}

		[Fact]
		public void DocumentRowsSkipPropertyNamesTheRowLacks()
		{
			NhinToMdoFactory factory = new NhinToMdoFactory();
			factory.InstanceFactory = new Reports();
			// The names are tried in order; per the test name, a property the row lacks is
			// skipped, and Title takes the document name because IsDocNameFavored is on.
			factory.NamePropertyNames = "Subject,Title";
			factory.IsDocNameFavored = true;
			// The arguments are the document ID, the name, the classifications and the community
			// ID, with the rest left null.
			Report row = (Report)factory.CreateObject("d1", "Discharge Summary", new[] { "Summarization" }, "urn:oid:1", null, null, null);
			Assert.Equal("Discharge Summary", row.Title);
			Assert.Equal("urn:oid:1", row.AlternateSiteId);
		}
	}
}
