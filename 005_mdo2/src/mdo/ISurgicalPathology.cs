/*
 * Extends the lab contract with a supplementary report string that can be read and written.
 */
using veldania.med.garrolor.util;
using veldania.med.mdo.version;

namespace veldania.med.mdo
{
    public interface ISurgicalPathology : ILab
    {
        string SupplementaryReport {  get; set;  }
    }
}
