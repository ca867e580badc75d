namespace veldania.med.mdo.parsing
{
    /// <summary>
    /// Reads one member of a target object.
    /// </summary>
    public interface IMemberGetter
    {
        object getData(object target);
    }
}
