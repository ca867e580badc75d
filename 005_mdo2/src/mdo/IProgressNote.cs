namespace veldania.med.mdo
{
    /// <summary>
    /// A progress note.
    /// </summary>
    public interface IProgressNote : IReport
    {
    }
}
