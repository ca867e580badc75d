using System;
using System.Collections;
using veldania.med.mdo;
using veldania.med.mdo.dao.vista;
using veldania.med.mdo.dates;
using veldania.med.mdo.parsing.format;
using veldania.med.mdo.person;
using veldania.med.mdo.site;
using veldania.med.mdo.version;
using Xunit;

namespace Backend.Tests.Parsing
{
	public class ParseHelperTests
	{
		[Fact]
		public void NumberedReportTextBecomesRows()
		{
			IList allergies = ParseHelper.toAllergyRpts(
				"1^ALBANY;500\n2^PENICILLIN\n3^DRUG\n4^3040812.1123\n5^ALLERGY\n7^77\n1^TROY\n2^LATEX\n", "VISTA", true);
			Assert.Equal(2, allergies.Count);
			AllergyRpt first = (AllergyRpt)allergies[0];
			Assert.Equal("ALBANY", first.Facility);
			Assert.Equal("500", first.SiteId);
			Assert.Equal("PENICILLIN", first.Reactants);
			Assert.Equal("20040812.112300", first.Timestamp.ToString());
			Assert.Equal("77", first.Id);
			Assert.Equal("VISTA", first.Protocol);
			Assert.True(first.IsDetailAvailable);
			Assert.Equal("TROY", ((AllergyRpt)allergies[1]).Facility);
			Assert.Null(((AllergyRpt)allergies[1]).SiteId);
		}

		[Fact]
		public void ChemHemKeepsEachRecordsOwnRange()
		{
			IList labs = ParseHelper.toChemHem(
				"1^ALBANY;500\n2^3040812.1123\n3^GLUCOSE\n4^SERUM\n5^120\n6^H\n7^mg/dL\n8^70\n9^110\n10^fasting\n"
				+ "1^ALBANY;500\n3^SODIUM\n5^140\n8^\n9^145\n", "VISTA", false);
			ChemHem glucose = (ChemHem)labs[0];
			Assert.Equal("70-110", glucose.RefRange);
			Assert.Equal("H", glucose.Flag);
			// Comment lines keep a trailing newline.
			Assert.Equal("fasting\n", glucose.Comment);
			Assert.Equal("145", ((ChemHem)labs[1]).RefRange);
		}

		[Fact]
		public void OutpatientRxAreKeptInsideTheWindow()
		{
			ITimeInterval window = new TimeInterval(new MdoDate("20040101"), new MdoDate("20041231.235959"));
			IList rx = ParseHelper.toRxop(
				"1^ALBANY;500\n2^ASPIRIN 81MG\n3^12\n4^123456\n5^ACTIVE\n6^30\n7^3041231\n11^DOE,JANE\n12^4.5\n14^TAKE ONE\n14^DAILY\n"
				+ "1^ALBANY;500\n2^EXPIRED DRUG\n7^3030101\n1^ALBANY;500\n2^NO EXPIRY\n", window, "VISTA", true);
			Assert.Equal(2, rx.Count);
			Rxop aspirin = (Rxop)rx[0];
			Assert.Equal("123456", aspirin.RxNum.Text);
			Assert.Equal(4.5, aspirin.Cost.Double);
			Assert.Equal("TAKE ONE\nDAILY\n", aspirin.Sig);
			Assert.Equal("NO EXPIRY", ((Rxop)rx[1]).Name);
		}

		[Fact]
		public void IvsAndRadiologyFollowTheirLineNumbers()
		{
			RxIV[] ivs = ParseHelper.toRxIV("1^ALBANY;500\n2^KCL 20MEQ\n2^MVI\n3^D5W 1000ML\n4^100 ml/hr\n6^3040812.1123\n", "VISTA", true);
			Assert.Equal("KCL 20MEQ\nMVI\n", ivs[0].Additives);
			Assert.Equal("20040812.112300", ivs[0].StartDate.ToString());

			string rad = "1^ALBANY;500\n2^3040812.1123\n3^CHEST 2 VIEWS\n4^COMPLETE\n5^71020\n6^COUGH\n7^CLEAR\n8^NO ACUTE DISEASE\n9^LATER PIECE\n"
				+ "1^ALBANY;500\n2^3000101\n3^OLD EXAM\n";
			ITimeInterval window = new TimeInterval(new MdoDate("20040801"), new MdoDate("20040831"));
			// Only the 2004-08-12 exam falls in the August window.
			RadiologyReport[] oldCprs = ParseHelper.toRadiologyReport(rad, window, "VISTA", new veldania.med.mdo.version.Version("1.0.26"), true);
			Assert.Single(oldCprs);
			Assert.Equal("COUGH\n", oldCprs[0].ClinicalHx);
			Assert.Equal("NO ACUTE DISEASE\n", oldCprs[0].Report);
			RadiologyReport[] newCprs = ParseHelper.toRadiologyReport(rad, window, "VISTA", new veldania.med.mdo.version.Version("1.0.27"), true);
			Assert.Equal("COUGH\n", newCprs[0].ReasonForStudy);
			Assert.Equal("NO ACUTE DISEASE\n", newCprs[0].Impression);
			Assert.Equal("LATER PIECE\n", newCprs[0].Report);
		}

		[Fact]
		public void SurgeryReportsAreCaretRows()
		{
			SurgeryReport[] cases = ParseHelper.toSurgeryReport(
				"ALBANY;500^10012^3040812.1123^CHOLECYSTECTOMY^DOE,JOHN^^LAB WORK-YES^STATUS-(COMPLETED)^SPEC-GENERAL^DICT-3040813^TRANS-3040814", "VISTA", true);
			Assert.Equal("10012", cases[0].IEN);
			Assert.Equal("COMPLETED", cases[0].Status);
			Assert.Equal("GENERAL", cases[0].Specialty);
			Assert.Equal("YES", cases[0].LabWork);
			Assert.Equal("20040813", cases[0].DictationTimestamp.Date);
		}

		[Fact]
		public void PatientsAndUsersFromLookupRows()
		{
			Patient[] patients = ParseHelper.toPatients("100^DOE,JOHN^2450102^666001234\n101^SMITH,ANN^^^^JONES,ANN\n102^ROE,RICHARD^2500315\n",
				new DefaultPersonNameFormat(), new USNationalIdFormat());
			Assert.Equal("100", patients[0].Id);
			Assert.Equal("DOE", patients[0].PrimaryName.LastName);
			// A birth date of 2450102 maps to 1945.
			Assert.Equal("19450102.000000", patients[0].DOB.ToString());
			Assert.Equal("666001234", patients[0].NationalId.RawNationalId);
			// When the sixth field is filled it becomes the primary name, and the second field
			// moves to Alias.
			Assert.Equal("JONES", patients[1].PrimaryName.LastName);
			Assert.Equal("SMITH", patients[1].Alias.LastName);
			Assert.Equal("19500315.000000", patients[2].DOB.ToString());

			// A line without a caret-separated id is skipped.
			IUser[] users = ParseHelper.toUsers(new Site("506", "ANN ARBOR"), "10958^DOE,JANE\nnot a user\n", new DefaultPersonNameFormat());
			Assert.Single(users);
			Assert.Equal("10958", users[0].PrimarySiteId.Id);
		}

		[Fact]
		public void VitalsComeAsTypesDatesAndValues()
		{
			// Type lines map numbers to vital names, and d1 lines give the date followed by a type
			// number and value.
			IList vitals = ParseHelper.ToVitalObservations("2^1^2\n1^x^BLOOD PRESSURE\n2^x^PULSE\nd1^3040812.1123\nd1^1^120/80\nd1^2^72\n");
			IObservation bp = (IObservation)vitals[0];
			Assert.Equal(VitalHelper.BLOOD_PRESSURE, bp.TypeTitle);
			// Blood pressure values get value type "bp".
			Assert.Equal("bp", bp.ObservationValue.ValueType);
			Assert.Equal("20040812.112300", bp.Timestamp.ToString());
			Assert.Equal("72", ((IObservation)vitals[1]).ObservationValue.Text);
			// An all-zero header yields null, and a value line whose type number was never
			// declared throws.
			Assert.Null(ParseHelper.ToVitalObservations("0^0^0"));
			Assert.Throws<ArgumentException>(() => ParseHelper.ToVitalObservations("0^0^1\nd1^1^72\n"));
		}
	}
}
