/*
 * Checks conversions between VistA-style timestamps, free-text date forms and MdoDate's
 * yyyyMMdd.HHmmss text. It also checks how MdoDate keeps and orders text it cannot read, and how
 * time intervals are built from explicit dates or from a day offset. Each test builds its own
 * values and asserts on their string form, so the tests share no state.
 */
using System;
using veldania.med.mdo.dates;
using veldania.med.mdo.parsing.format;
using Xunit;

namespace Backend.Tests.Domain
{
	public class DateTests
	{
		[Fact]
		public void VistaDatesBecomeMdoTimestampsAndBack()
		{
			// "3040812.1123" becomes 2004-08-12 because the year part 304 is counted from 1700.
			// The four time digits are padded to six, giving ".112300".
			MdoDate fileman = MdoDateUtil.toMdoTimestamp("3040812.1123");
			Assert.Equal("20040812.112300", fileman.ToString());
			Assert.Equal("20040812", fileman.Date);
			Assert.Equal("3040812.112300", MdoDateUtil.toVistaTimestamp(fileman));
			// Passing false drops the time part and leaves only the seven-digit date.
			Assert.Equal("3040812", MdoDateUtil.toVistaTimestamp(fileman, false));
			Assert.Equal("20040812.112300", MdoDateUtil.vistaDate2MDOString("3040812.1123"));
			// Free-text forms without seconds are padded with zeros, and the two-digit year in
			// "12/25/03" lands in 2003.
			Assert.Equal("20040102.090500", MdoDateUtil.vistaDate2MDOString("1/2/2004 9:05"));
			Assert.Equal("20031225.080500", MdoDateUtil.vistaDate2MDOString("12/25/03@8:05"));
			Assert.Equal("20040812.112300", MdoDateUtil.vistaDate2MDOString("20040812112300-0500"));
			// Text that is not a date comes back unchanged rather than throwing.
			Assert.Equal("*SENSITIVE*", MdoDateUtil.vistaDate2MDOString("*SENSITIVE*"));
			// A date with no time gets ".000000".
			Assert.Equal("20040102.000000", MdoDateUtil.vistaDate2MDOString("Jan 2, 2004"));
			Assert.Equal("20040102.104555", MdoDateUtil.vistaDate2MDOString("Jan2,2004 10:45:55"));
			Assert.Equal("08/12/2004 11:23", MdoDateUtil.toDateTimeString(fileman, "MM/dd/yyyy HH:mm"));
			Assert.Equal("20040812.112300", new MdoDateFormatter().parse("200408121123").ToString());
		}

		[Fact]
		public void MdoDateKeepsTextItCannotRead()
		{
			Assert.Equal("99999999.999999", new MdoDate("99999999.999999").ToString());
			MdoDate error = new MdoDate("ERROR");
			Assert.False(error.IsValid);
			Assert.Equal("ERROR", error.ToString());
			Assert.Equal(MdoDate.EMPTY_DATE, new MdoDate(""));
			Assert.Equal(new MdoDate("20040812", "1123"), new MdoDate("20040812.112300"));
			Assert.True(new MdoDate("20040812.1123").CompareTo(new MdoDate("20040813")) < 0);
			// The all-nines value sorts after real dates.
			Assert.True(new MdoDate("99999999.999999").CompareTo(new MdoDate("20040813")) > 0);
			Assert.Equal("", MdoDateUtil.toDateTimeStringOrBlank(null, "MM/dd/yyyy"));
		}

		[Fact]
		public void TimeIntervalsAreExplicitOrOffset()
		{
			ITimeInterval window = TimeIntervalFactory.getQueryInterval("01/02/2004", "01/31/2004");
			Assert.Equal("20040102.000000", window.FromDate.ToString());
			Assert.Equal("20040131.235959", window.ToDate.ToString());
			Assert.False(window.IsOffsetDate);
			Assert.True(TimeIntervalFactory.getUnboundedInterval().IsAllDates);

			TimeInterval week = new TimeInterval(7);
			Assert.True(week.IsOffsetDate);
			Assert.Equal("t-7", week.ToString());
			// The offset window runs from midnight seven days ago to the last second of today, so
			// these expectations are computed from DateTime.Today.
			Assert.Equal(DateTime.Today.AddDays(-7).ToString("yyyyMMdd") + ".000000", week.FromDate.ToString());
			Assert.Equal(DateTime.Today.ToString("yyyyMMdd") + ".235959", week.ToDate.ToString());
			Assert.True(TimeInterval.createAllDatesInterval().IsAllDates);
			// A null start date is rejected with ArgumentException.
			Assert.Throws<ArgumentException>(() => new TimeInterval(null, new MdoDate("20040101")));
		}
	}
}
