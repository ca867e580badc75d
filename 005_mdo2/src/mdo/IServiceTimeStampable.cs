/*
 * Exposes read-only creation, service start and service stop timestamps, typed as the concrete
 * MdoDate rather than IMdoDate.
 */
using veldania.med.mdo.dates;

namespace veldania.med.mdo
{
    public interface IServiceTimeStampable
    {
        MdoDate CreationTimeStamp { get; }
        MdoDate ServiceStartTimeStamp { get; }
        MdoDate ServiceStopTimeStamp { get; }
    }
}
