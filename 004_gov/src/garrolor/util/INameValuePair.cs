namespace veldania.med.garrolor.util
{
	/// <summary>
	/// <para>
	/// Title: INameValuePair
	/// </para>
	/// <para>
	/// Description: a read-only pair of a name and a value
	/// </para>
	/// </summary>
	public interface INameValuePair
	{
		/// <summary>
		/// Read-only; it has the same shape as IPrincipal but is a separate type.
		/// </summary>
		string Name { get; }
		string Value { get; }
	}
}
