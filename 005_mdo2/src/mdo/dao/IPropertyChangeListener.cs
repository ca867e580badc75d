namespace veldania.med.mdo.dao
{
	/// <summary>
	/// Is told when a property of an object changes.
	/// </summary>
	public interface IPropertyChangeListener
	{
		/// <summary>
		/// This is called with the event describing a single property change.
		/// </summary>
		void propertyChange(PropertyChangeEvent anEvent);
	}
}
