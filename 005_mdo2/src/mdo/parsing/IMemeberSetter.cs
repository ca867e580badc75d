namespace veldania.med.mdo.parsing
{
    /// <summary>
    /// Sets one member of a target object.
    /// </summary>
    public interface IMemeberSetter
    {
        void setData(object target, object data);
    }
}
