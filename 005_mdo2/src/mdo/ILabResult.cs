namespace veldania.med.mdo
{
	/// <summary> * Holds a specific result of a test in a report batch
	/// </summary>
	public interface ILabResult
	{
        /// <value> Whether this result is considered "low", "high", or whatever. </value>
		char Flag
		{
			// A char holds one character only, unlike the string Flag in IChemHem.
			get;
		}
        /// <value> The Test that this result is for. </value>
		ILabTest Test
		{
			get;
		}
        /// <value> The result value </value>
		string Value
		{
			get;
		}
	}
}
