/*
 * Declares an entered-dated, text-bearing row that adds a read/write title.
 */
using veldania.med.mdo.dao;
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
	public interface IQuestionnaire : IEnteredDatedRow, ITextField
	{
		string Title
		{
			set;
			get;
		}
	}
}
