namespace veldania.med.namingdirectory.exceptions { 
	/// <summary>
	/// Common parent of the create, finder and update exceptions; catching it handles all three.
	/// </summary>
	public class NdsServiceException : CommonServicesException {
	  
	}
}
