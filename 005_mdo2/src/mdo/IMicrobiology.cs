/*
 * Declares a text-bearing row with name, sample, specimen and accession number strings and an
 * IMdoDate timestamp.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	public interface IMicrobiology : IMdoRow, ITextField
	{
		IMdoDate Timestamp
		{
			set;
			get;
		}
		string Name
		{
			set;
			get;
		}
		string Sample
		{
			set;
			get;
		}
		string Specimen
		{
			set;
			get;
		}
		string AccessionNumber
		{
			set;
			get;
		}
	}
}
