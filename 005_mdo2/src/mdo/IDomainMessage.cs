/*
 * Declares a message string held alongside facility and domain strings; all three are read/write.
 */
namespace veldania.med.mdo
{
    public interface IDomainMessage
    {
        string Message
        {
            get;
            set;
        }
        string Facility
        {
            get;
            set;
        }
        string Domain
        {
            get;
            set;
        }
    }
}
