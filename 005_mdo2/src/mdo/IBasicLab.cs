/*
 * Declares a versioned, describable lab row with specimen, accession number and exam strings and
 * an IMdoDate collection date. ILab builds on it.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.version;
using veldania.med.garrolor.util;

namespace veldania.med.mdo
{
	public interface IBasicLab : IMdoRow, IVersionAware, IDescribable
	{
		IMdoDate CollectionDate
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
		string Exam
		{
			set;
			get;
		}
	}
}
