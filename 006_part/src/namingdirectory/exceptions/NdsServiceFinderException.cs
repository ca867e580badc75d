namespace veldania.med.namingdirectory.exceptions { 
	/// <summary>
	/// Adds no members; a handler for NdsServiceException catches it unless an earlier catch names
	/// this type.
	/// </summary>
	public class NdsServiceFinderException : NdsServiceException 
	{

	}
}
