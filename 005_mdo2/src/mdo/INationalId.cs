/*
 * Declares a comparable national ID with a read/write raw string and a read-only sensitivity flag.
 */
using System;

namespace veldania.med.mdo
{
    public interface INationalId : IComparable
    {
        string RawNationalId
        {
            get;
            set;
        }
        bool IsSensitive
        {
            get;
        }
    }
}
