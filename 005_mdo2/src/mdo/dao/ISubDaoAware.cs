namespace veldania.med.mdo.dao
{
	/// <summary>
	/// A DAO that also reads through the DAOs of a site's other data sources.
	/// </summary>
	public interface ISubDaoAware
	{
		/// <summary>
		/// The parameter is untyped, so each implementer has to check what kind of DAO it was
		/// given.
		/// </summary>
		void addSubDao(object subDao);
	}
}
