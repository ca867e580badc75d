/*
 * Exercises the patient-data DAO that the factory builds for the CDS site. One test reads
 * allergies, outpatient prescriptions and vitals for the patient from Sites.patient(), and checks
 * the detail text built for prescriptions. The other uses an ID the service does not know to show
 * that its error answer turns into error rows rather than exceptions. Both tests share the "caip"
 * xUnit collection, so they do not run in parallel with other classes in that collection.
 */
using System.Collections;
using Backend.Tests.Support;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.person;
using veldania.med.mdo.text;
using Xunit;

namespace Backend.Tests.Dao
{
	[Collection("caip")]
	public class CdsTests
	{
		[Fact]
		public void AllergiesPrescriptionsAndVitalsComeFromCdsWithTheEvaluatorsChanges()
		{
			using (Sites sites = new Sites("CDS"))
			{
				IUser user = sites.visitor("500", "666001234");
				IPatient patient = Sites.patient();
				IPatientDataSourceDao dao = sites.Factory.getPatientDataDao(user, sites["CDS"], patient);
				AllergyRpt peanuts = (AllergyRpt)Assert.Single(dao.getAllergyRptMDOs(patient, null));
				Assert.Equal("PEANUTS", peanuts.Reactants);
				Assert.Equal("20040312", peanuts.Timestamp.Date);
				Assert.Equal("CDS", peanuts.Protocol);

				IList rx = dao.getRxopMDOs(patient, null);
				// The rows are read by position, metformin first and atorvastatin second, so this
				// fails if the service returns fewer than two rows or changes their order.
				Rxop metformin = (Rxop)rx[0], atorvastatin = (Rxop)rx[1];
				Assert.Equal("3", metformin.Rem);
				Assert.Equal("1", atorvastatin.Rem);
				Assert.Equal(15.0, ((DoubleText)metformin.Cost).Double);
				((IPatientDetailDao)dao).setRxopDetailText(metformin);
				// setRxopDetailText builds Text from the row's own fields: name and sig,
				// verification, refills left (Rem, here 3) and Cost. A Cost of 15.0 prints as
				// "15".
				Assert.Equal("METFORMIN 500MG TAB: TAKE ONE TWICE DAILY. Verified: AUTO VERIFIED. Refills remaining: 3. Cost of fill: 15.", metformin.Text);
				((IPatientDetailDao)dao).setRxopDetailText(atorvastatin);
				// Atorvastatin's verification value goes into the text as the raw "1" rather than
				// a phrase.
				Assert.Contains("Verified: 1.", atorvastatin.Text);

				IList vitals = dao.getVitalsMDOs(patient, null, 10);
				Assert.Equal("PULSE", ((Observation)vitals[0]).TypeTitle);
				Assert.Equal("20040601.093000", ((Observation)vitals[1]).Timestamp.ToString());
			}
		}

		[Fact]
		public void AnErrorSectionFromTheServiceBecomesErrorRows()
		{
			using (Sites sites = new Sites("CDS"))
			{
				IUser user = sites.visitor("500", "666001234");
				Patient stranger = new Patient();
				stranger.Id = "1099999999V999999";
				IPatientDataSourceDao dao = sites.Factory.getPatientDataDao(user, sites["CDS"], stranger);
				// Each domain answers with a single row flagged IsErrorEntry, so callers must
				// check that flag instead of catching an exception.
				Assert.True(((IMdoRow)Assert.Single(dao.getAllergyRptMDOs(stranger, null))).IsErrorEntry);
				Assert.True(((IMdoRow)Assert.Single(dao.getRxopMDOs(stranger, null))).IsErrorEntry);
				Assert.True(((IMdoRow)dao.getVitalsMDOs(stranger, null, 10)[0]).IsErrorEntry);
				Rxop unknown = new Rxop();
				unknown.Id = "RX-9";
				((IPatientDetailDao)dao).setRxopDetailText(unknown);
				Assert.True(unknown.IsDetailErroredOut);
			}
		}
	}
}
