namespace veldania.med.garrolor.security
{
	/// <summary>
	/// <para>
	/// Title: ISubject
	/// </para>
	/// <para>
	/// Description: a mildly simple model of a Subject, including roles in a containment system
	///</para>
	/// </summary>
	public interface ISubject
	{
		/// <summary>
		/// Principals are added one at a time; this interface offers no way to remove them.
		/// </summary>
		void addPrincipal(IPrincipal newPrincipal);
		IPrincipal[] Principals { get; }
	}
}
