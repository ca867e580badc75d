namespace veldania.med.namingdirectory.exceptions { 
	/// <summary>
	/// Declares nothing of its own, so handlers can tell it apart only by its type.
	/// </summary>
	public class NdsServiceCreateException : NdsServiceException 
	{

	}
}
