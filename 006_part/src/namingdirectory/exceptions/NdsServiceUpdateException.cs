namespace veldania.med.namingdirectory.exceptions { 
	/// <summary>
	/// Same shape as the other Nds exceptions; only the type carries the meaning.
	/// </summary>
	public class NdsServiceUpdateException : NdsServiceException 
	{

	}
}
