/*
 * Gives any implementing type a status string that can be both read and written.
 */
namespace veldania.med.mdo
{
    public interface IStatusAware
    {
        string Status {
            get;
            set;
        }
    }
}
