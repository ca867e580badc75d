/*
 * Marks a type as carrying a read/write local patient ID.
 */
namespace veldania.med.mdo
{
	public interface ILocalPatientIdAware
	{
		string LocalPatientId
		{
			set;
			get;
		}
	}
}
