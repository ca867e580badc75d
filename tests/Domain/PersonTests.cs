/*
 * Exercises Patient and Person: per-site ids, record flags and sensitivity records grouped by
 * site, and named properties with their query parameters. It also covers a first-in-first-out
 * queue of processing exceptions, XML output, gender normalisation and national-id validation. The
 * patient() helper builds a fresh patient for each test, so changes made in one test never reach
 * another.
 */
using System;
using System.Collections;
using veldania.med.mdo;
using veldania.med.mdo.dao;
using veldania.med.mdo.dates;
using veldania.med.mdo.parsing.format;
using veldania.med.mdo.person;
using veldania.med.mdo.site;
using veldania.med.mdo.text;
using Xunit;

namespace Backend.Tests.Domain
{
	public class PersonTests
	{
		/// <summary>
		/// Builds a patient with the fixed name, id, gender, birth date and two site ids that the
		/// tests below assert against.
		/// </summary>
		static Patient patient()
		{
			Patient p = new Patient();
			p.PrimaryName = new PersonNameText("DOE,JOHN");
			p.NationalId = new DefaultNationalId("666001234");
			// Gender is stored normalised, so "male" reads back as "M".
			p.Gender = "male";
			p.DOB = new MdoDate("19450102");
			p.addSiteId("506", "100");
			p.addSiteId("200", "7");
			return p;
		}

		[Fact]
		public void PatientKeepsPerSiteRecords()
		{
			Patient p = patient();
			Assert.Equal("M", p.Gender);
			Assert.Equal("7", p.getIdForSite("200"));
			Assert.Null(p.DeceasedDate);
			Assert.Null(p.getDeceasedDate(new Facility("506")));
			// A second id for a site that already has one is ignored, and the first id "7" stays.
			p.addSiteId("200", "8");
			Assert.Equal("7", p.getIdForSite("200"));

			RecordFlag flag = new RecordFlag("506", "1", "HIGH RISK");
			flag.IsHighPriority = true;
			// Flags are set per site, so the call for site 200 adds to the site 506 flags instead
			// of replacing them, giving three in total.
			p.setRecordFlags(new IRecordFlag[] { flag, new RecordFlag("506", "2", "OTHER") }, "506");
			p.setRecordFlags(new IRecordFlag[] { new RecordFlag("200", "3", "OTHER") }, "200");
			Assert.Equal(3, p.RecordFlags.Length);
			// Only the flag marked IsHighPriority comes back for 506. A site without priority
			// flags gives null, not an empty array.
			Assert.Equal(new IRecordFlag[] { flag }, p.getPriorityRecordFlags("506"));
			Assert.Null(p.getPriorityRecordFlags("200"));

			p.SensitivityRecords = new IPatientSensitivity[] { new PatientSensitivity("506", 0, "none"), new PatientSensitivity("200", 2, "employee") };
			// The level-2 record wins over level 0. Once only the level-0 record is left,
			// HighestSensitivityRecord is null, so a non-sensitive record never counts as highest.
			Assert.Equal("200", p.HighestSensitivityRecord.SiteId);
			Assert.True(p.HighestSensitivityRecord.IsSensitive);
			Assert.False(p.getSensitivityRecord(new Facility("506")).IsSensitive);
			p.SensitivityRecords = new IPatientSensitivity[] { new PatientSensitivity("506", 0, "none") };
			Assert.Null(p.HighestSensitivityRecord);

			IList appointments = new ArrayList { appointment("506", "A1"), appointment("200", "A1") };
			// The value and its parameters are stored together, and the 30-day interval reads back
			// as DateOffset 30.
			p.setProperty("Appointments", appointments, new PropertyParameters(new TimeInterval(30)));
			Assert.Same(appointments, p.getProperty("Appointments"));
			Assert.Equal(30, p.getPropertyParameters("Appointments").TimeInterval.DateOffset);
			// Both appointments share id "A1", so the lookup has to match on site id as well.
			Assert.Equal("200", p.getAppointment("200", "A1").SiteId);
			// An unknown property name throws ArgumentException rather than returning null.
			Assert.Throws<ArgumentException>(() => p.getProperty("NoSuchProperty"));
		}

		static Appointment appointment(string siteId, string id)
		{
			Appointment appt = new Appointment();
			appt.SiteId = siteId;
			appt.Id = id;
			return appt;
		}

		[Fact]
		public void PatientQueuesProcessingExceptionsInOrder()
		{
			Patient p = patient();
			Assert.True(p.IsProcessingExceptionsEmpty);
			p.pushProcessingException(new PatientProcessingException(null, new Exception("site down"), "Vitals"));
			p.pushProcessingException(new PatientProcessingException(null, null, "Meds"));
			// Exceptions come back in the order they were pushed, Vitals first. Each message
			// includes the name passed in, and popping an empty queue gives null.
			Assert.Contains("Vitals", p.popProcessingException().Message);
			Assert.Contains("Meds", p.popProcessingException().Message);
			Assert.Null(p.popProcessingException());
		}

		[Fact]
		public void PatientWritesItselfAsXml()
		{
			Patient p = patient();
			Medication med = new Medication();
			med.Name = "ASPIRIN";
			med.Status = "ACTIVE";
			med.VisitType = VisitType.createOutpatient();
			Order order = new Order();
			order.Text = "TAKE ONE DAILY";
			med.Order = order;
			p.Meds = new ArrayList { med };
			string xml = p.toXml();
			Assert.Contains("<LastName>DOE</LastName>", xml);
			Assert.Contains("<NationalId>666001234</NationalId>", xml);
			// DOB is written as MM/dd/yyyy.
			Assert.Contains("<DOB>01/02/1945</DOB>", xml);
			Assert.Contains("<Instructions>TAKE ONE DAILY</Instructions>", xml);
			med.Name = "SULFAMETHOXAZOLE & TRIMETHOPRIM";
			// The ampersand is escaped as &amp;, and toXml reflects a change made after the first
			// call.
			Assert.Contains("<Name>SULFAMETHOXAZOLE &amp; TRIMETHOPRIM</Name>", p.toXml());
		}

		[Fact]
		public void PersonGenderAndSiteIds()
		{
			Person person = new Person();
			person.Gender = "f";
			Assert.Equal("F", person.Gender);
			// Lower-case "f" is upper-cased, while an unknown letter throws.
			Assert.Throws<ArgumentException>(() => person.Gender = "X");
			Assert.Throws<ArgumentException>(() => person.addSiteId(null, "1"));
			// Two separately built patients with the same data compare equal, so equality is by
			// value.
			Assert.Equal(patient(), patient());
		}

		[Fact]
		public void NationalIdsAreValidatedBeforeSignOn()
		{
			INationalIdValidator validator = new USNationalIdFormat();
			Assert.True(validator.isValid(new DefaultNationalId("666001234")));
			// Only nine bare digits pass; dashes, eight digits or null fail.
			Assert.False(validator.isValid(new DefaultNationalId("666-00-1234")));
			Assert.False(validator.isValid(new DefaultNationalId("66600123")));
			Assert.False(validator.isValid(null));
		}
	}
}
