namespace veldania.med.garrolor.security
{
	/// <summary>
	/// <para>
	/// Title: IPrincipal
	/// </para>
	/// <para>
	/// Description: A little security primitive to represent some principal membership in a security system
	/// </para>
	/// </summary>
	public interface IPrincipal
	{
		/// <summary>
		/// Read-only here; how a principal gets its name and value is left to implementations.
		/// </summary>
		string Name { get;}
		string Value { get; }
	}
}
