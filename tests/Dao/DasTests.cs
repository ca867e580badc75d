/*
 * Reads progress notes, and their detail, from the DAS source that DoD site 200 exposes, through
 * the patient-data DAO the factory builds for a visitor from site 500. A note's Id is passed back
 * in a ReportRequest to IDetailDao.GetDetail, which returns a list whose first item is a
 * ReportDetail. Plain notes come back as a string and scanned ones as bytes with a media type. The
 * second test shows HTTP failures becoming error rows, both in the list call and in the detail
 * call.
 */
using System.Collections;
using System.Text;
using Backend.Tests.Support;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.person;
using Xunit;

namespace Backend.Tests.Dao
{
	public class DasTests
	{
		/// <summary>
		/// Shared window for every notes request; its end carries a time of day so that the whole
		/// last day falls inside.
		/// </summary>
		static readonly ITimeInterval YEARS = new TimeInterval(new MdoDate("20000101"), new MdoDate("20051231.235959"));

		[Fact]
		public void NotesAndTheirDetailComeFromDasThroughTheDodSite()
		{
			using (Sites sites = new Sites("500", "200", "DAS"))
			{
				IUser user = sites.visitor("500", "666001234");
				// Gives the visitor an ID at site 500 as well, before any request is built from
				// it.
				user.addSiteId("500", "10958");
				IPatient pt = sites.selected("100");
				IPatientDataSourceDao dao = sites.Factory.getPatientDataDao(user, sites["200"], pt);
				IList notes = dao.getProgressNotes(new ReportRequest(user, "ProgressNotes", pt, YEARS, 10));
				Assert.Equal(2, notes.Count);
				Report text = (Report)notes[0], scan = (Report)notes[1];
				Assert.Equal("OUTPATIENT NOTE", text.Title);
				Assert.Equal("20040315", text.Timestamp.Date);
				Assert.Equal("DAS", text.Protocol);
				Assert.Equal("200", text.SiteId);

				ReportDetail detail = (ReportDetail)((IList)((IDetailDao)dao).GetDetail(new ReportRequest(user, "200", pt, "ProgressNotes", text.Id, new object[] { text })))[0];
				Assert.Equal("Seen for follow-up of asthma. Doing well.", detail.ReportObject);
				detail = (ReportDetail)((IList)((IDetailDao)dao).GetDetail(new ReportRequest(user, "200", pt, "ProgressNotes", scan.Id, new object[] { scan })))[0];
				Assert.Equal("application/pdf", detail.MediaType);
				// The scan's ReportObject is a byte array. Its ASCII start must be the PDF
				// signature, which shows that raw file bytes are passed through rather than text.
				Assert.StartsWith("%PDF", Encoding.ASCII.GetString((byte[])detail.ReportObject));
				dao.disconnect();
			}
		}

		[Fact]
		public void AnHttpErrorStatusBecomesAnErrorNote()
		{
			using (Sites sites = new Sites("500", "200", "DAS"))
			{
				IUser user = sites.visitor("500", "666001234");
				user.addSiteId("500", "10958");
				IPatientDataSourceDao dao = sites.Factory.getPatientDataDao(user, sites["200"], sites.selected("100"));
				// Patient 101 draws an HTTP error. The list then holds one Report flagged
				// IsErrorEntry, and its Text joins the status name and reason with a colon.
				Report error = (Report)Assert.Single(dao.getProgressNotes(new ReportRequest(user, "ProgressNotes", sites.selected("101"), YEARS, 10)));
				Assert.True(error.IsErrorEntry);
				Assert.Equal("NotFound:Not Found", error.Text);

				Report gone = new Report();
				// The detail Id is the DAS source's address plus a notes path for an entry the
				// service does not have, so GetDetail meets an HTTP error.
				gone.Id = sites["200"].getDataSourceByProtocol("DAS")[0].Source + "/notes/DN9";
				gone.MimeType = "text/plain";
				gone.Protocol = "DAS";
				ReportDetail detail = (ReportDetail)((IList)((IDetailDao)dao).GetDetail(new ReportRequest(user, "200", sites.selected("100"), "ProgressNotes", gone.Id, new object[] { gone })))[0];
				Assert.True(detail.IsErrorEntry);
				// A failed detail call yields an error ReportDetail whose ReportObject is "ERROR -
				// Code " followed by the status name.
				Assert.Equal("ERROR - Code NotFound", detail.ReportObject);
				dao.disconnect();
			}
		}
	}
}
