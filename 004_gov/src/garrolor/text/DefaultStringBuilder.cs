using System.Text;
using veldania.med.garrolor.util;
namespace veldania.med.garrolor.text {
	/// <summary>
	/// This utility class takes an array of objects and appends them together to make one string, optionally
	/// using an ISimpleTemplate helper for objects which implement this interface.
	/// </summary>
	public class DefaultStringBuilder : IStringBuilder {
		#region IStringBuilder Members
		public virtual void buildString(StringBuilder str) { buildString(str,null); } 
		public virtual void buildString(StringBuilder str, object [] parms) {
			// With no items, nothing is appended, and getString is not called either.
			if (itemLst==null || itemLst.Length<1) return;
			if (parms==null) parms = new object[0];
			StringBuilder str2 = new StringBuilder();
			for (int i=0; i<itemLst.Length ; i++) {
				if (itemLst[i] != null) {
					// Nested builders write into the same buffer with the same parameters; null
					// items are skipped.
					if (itemLst[i] is IStringBuilder) {
						((IStringBuilder)itemLst[i]).buildString(str2,parms);
					}
					else if (this.tempHelper != null) {
						str2.Append(tempHelper.getString(itemLst[i].ToString(), parms));
					}
					else {
						str2.Append (itemLst[i].ToString());
					}
				}
			}
			// All items are gathered first so that a subclass can transform the whole text once in
			// getString.
			str.Append(getString(str2));
		}
		public virtual string getString(StringBuilder str) { 
			return str.ToString(); 
		}
		public virtual object [] ItemList {
			get { return itemLst; } 
			set { itemLst = value; }
		}
		public virtual ISimpleTemplateHelper TemplateHelper {
			get { return this.tempHelper; }
			set { this.tempHelper = value; }
		}
		#endregion

		#region member vars
		protected object[] itemLst;
		protected ISimpleTemplateHelper tempHelper;
		#endregion
	}
}
