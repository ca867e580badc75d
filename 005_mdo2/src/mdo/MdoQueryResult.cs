namespace veldania.med.mdo
{
	
	/// <summary> </summary>
	public class MdoQueryResult:AbstractMdoQueryResults
	{
		/// <summary> Zero argument constructor for frameworks</summary>
		protected MdoQueryResult()
		{
		}
		
		/// <summary> Construct me the query object without a result</summary>
		public MdoQueryResult(IPropertyParameters paramsUsed):this(paramsUsed, null)
		{
		}
		
		/// <summary> Construct me the query object, please </summary>
		/// <param name="paramsUsed">
		/// </param>
		/// <param name="resultObject">
		/// </param>
		public MdoQueryResult(IPropertyParameters paramsUsed, System.Object resultObject)
		{
			_paramsUsed = paramsUsed;
			// Stored as given; the one-argument constructor passes null here.
			_results = resultObject;
		}
		
		/// <summary> What did we get out?</summary>
		/// <returns> Object
		/// </returns>
		public override System.Object ResultObject
		{
			get
			{
				return _results;
			}
		}
		
		/// <summary> </summary>
		/// <returns> IList
		/// </returns>
		public override System.Collections.IList ResultList
		{
			get
			{
				// Casts the stored result. A null result gives null, while a result that is not an
				// IList throws InvalidCastException.
				return (System.Collections.IList) _results;
			}
		}
		
		protected System.Object _results;
	}
}
