/*
 * Base for query results. Subclasses supply the result object and list, while the parameters used
 * are read back from a protected field.
 */
using System;
using System.Collections;

namespace veldania.med.mdo
{
	public abstract class AbstractMdoQueryResults : IMdoQueryResult
	{
		protected IPropertyParameters _paramsUsed;

		public abstract Object ResultObject
		{
			get;
		}


		public IPropertyParameters PropertiesUsedInQuery
		{
			get {
				return this._paramsUsed;
			}
		}


		public abstract IList ResultList
		{
			get;
		}
	}
}
