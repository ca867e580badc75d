using System;
using veldania.med.garrolor.util;

namespace veldania.med.garrolor.util.collections 
{
  /// <summary>
  /// Base class that delegates equality, hashing and string conversion to a wrapped item.
  /// </summary>
  public abstract class AbstractDisposable 
  { 
		/// <summary>
		/// Another AbstractDisposable is compared by its BaseItem; any other object is compared
		/// directly against this BaseItem.
		/// </summary>
		public override bool Equals(Object obj) 
		{
			  AbstractDisposable other = obj as AbstractDisposable;
			  return this.BaseItem.Equals(other != null ? other.BaseItem : obj);
		}
   
	   protected abstract object BaseItem{ get; }

		public override int GetHashCode() 
		{
			  return this.BaseItem.GetHashCode();
		}
		
		public override string ToString() 
		{
			  return this.BaseItem.ToString();
		}
  }
}
