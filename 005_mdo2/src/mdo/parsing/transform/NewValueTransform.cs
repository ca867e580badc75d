using System;

/// <summary>	
/// NewValueTransform is a transformer to change an object's value.
/// </summary>
namespace veldania.med.mdo.parsing.transform
{
	public class NewValueTransform:ITransformable
	{
		virtual public System.Object NewValue
		{
			get
			{
				return newValue;
			}
			
			set
			{
				newValue = value;
			}
			
		}
		protected System.Object newValue;
		
		public NewValueTransform()
		{
		}
		
		public NewValueTransform(System.Object aNewValue):this()
		{
			NewValue = aNewValue;
		}
		
		/// <summary> doesn't care what the current value is, just sets the newValue</summary>
		public System.Object transform(System.Object item)
		{
			// Ignores the item, so every matched property receives this same newValue object, or
			// null if it was never set.
			return newValue;
		}
	}
}
