/*
 * Extends IReportDetail with read/write document class, title, author and representation strings.
 * It also holds three IMdoDate values: the document timestamp, the note date and the signing date.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
	public interface IC62Report : IReportDetail
	{
		string DocClass
		{
			get;
            set;
		}
		IMdoDate DocTimeStamp
		{
			get;
            set;
		}
		string Author
		{
			get;
            set;
		}
		string DocTitle
		{
			get;
            set;
		}
		IMdoDate DateOfNote
		{
			get;
            set;
		}
		string Representation
		{
			get;
			set;
		}
		IMdoDate DateSigned
		{
			get;
			set;
		}
	}
}
