namespace veldania.med.mdo.dao.das
{
    /// <summary>
    /// Marks a DAO that reads from the DAS REST service.
    /// </summary>
    public interface IDasDao
    {
    }
}
