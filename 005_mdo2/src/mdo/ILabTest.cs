namespace veldania.med.mdo
{
	/// <summary> * Contains information about a laboratory test performed
	/// </summary>
	public interface ILabTest : INamedIdentifiable
	{
        /// <value> The reference range for values for this test </value>
		string RefRange
		{
       		// RefRange is free text; no numeric bounds are parsed here.
       		get;
		}
       /// <value> The unit of measure used to describe values for this test.</value>
		string Units
		{
			get;
		}
	}
}
