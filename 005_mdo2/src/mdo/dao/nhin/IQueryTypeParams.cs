using veldania.med.garrolor.util;
using veldania.med.mdo.dates;

namespace veldania.med.mdo.dao.nhin
{
    /// <summary>
    /// How one domain is read from a patient's NHIN documents.
    /// </summary>
    public interface IQueryTypeParams
    {
        ITimeInterval TimeInterval { get; }
        /// <summary>
        /// When null, the domain is not read and null is returned.
        /// </summary>
        IFormat Cda2DomainParser { get; }
        /// <summary>
        /// Callers cast the result to IMdoRow and mark it as an error entry, so it must be one.
        /// </summary>
        object GetErrorObjectInstance();
    }
}
