namespace veldania.med.garrolor.util
{
	/// <summary>
	/// wraps an object and has assertions about what properties exist (r/w) and gives methods
	/// for getting/setting these properties, either as properties or through get_ and set_ methods.
	/// </summary>
	public interface IBeanWrapper {
		bool isReadableProperty(string propertyName);
		/// <summary>
		/// The Method variants go through get_ and set_ methods instead of properties; check with
		/// the matching is* method before getting or setting.
		/// </summary>
		bool isReadableMethodProperty(string propertyName);
		bool isWritableProperty(string propertyName);
		bool isWritableMethodProperty(string propertyName);
		object WrappedInstance { get; set; }
		void setProperty(string propertyName, object property);
		void setPropertyByMethod(string propertyName, object property);
		object getProperty(string propertyName);
		object getPropertyByMethod(string propertyName);

	}
}
