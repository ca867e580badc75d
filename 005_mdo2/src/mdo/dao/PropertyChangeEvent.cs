namespace veldania.med.mdo.dao
{
	/// <summary>
	/// A property of an object changed from one value to another.
	/// </summary>
	public class PropertyChangeEvent
	{
		protected object source;
		protected string name;
		protected object oldValue;
		protected object newValue;

		/// <summary>
		/// Only Source has a public getter. The name and both values can be read only from
		/// subclasses.
		/// </summary>
		public PropertyChangeEvent(object source, string name, object oldValue, object newValue)
		{
			this.source = source;
			this.name = name;
			this.oldValue = oldValue;
			this.newValue = newValue;
		}

		public virtual object Source
		{
			get { return source; }
		}
	}
}
