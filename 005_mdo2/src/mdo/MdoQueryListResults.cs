namespace veldania.med.mdo
{
	using System;
	using IList = System.Collections.IList;
	
	/// <summary> </summary>
	public class MdoQueryListResults:AbstractMdoQueryResults
	{
		/// <summary> Zero argument constructor for frameworks</summary>
		protected MdoQueryListResults()
		{
		}
		
		/// <summary> Construct me the query object, please </summary>
		/// <param name="paramsUsed">
		/// </param>
		/// <param name="results">
		/// </param>
		public MdoQueryListResults(IPropertyParameters paramsUsed, IList results)
		{
			// Parameters and list are kept by reference, not copied.
			_paramsUsed = paramsUsed;
			_resultList = results;
		}
		
		/// <summary> What did we get out?</summary>
		/// <returns> Object
		/// </returns>
		public override System.Object ResultObject
		{
			get
			{
				// Returns the same list instance as ResultList, so both views always agree.
				return _resultList;
			}
		}
		
		/// <summary> Find the list of results</summary>
		/// <returns> IList
		/// </returns>
		public override IList ResultList
		{
			get
			{
				return _resultList;
			}
		}
		private IList _resultList;
	}
}
