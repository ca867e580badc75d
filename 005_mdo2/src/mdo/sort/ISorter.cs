/*
 * Declares a sorter returning an ordered object array, with a direction flag.
 */
using veldania.med.mdo.dates;
using veldania.med.mdo.text;

namespace veldania.med.mdo.sort
{
    public interface ISorter
        : IDirectionIndicator
    {
        object[] getSorted(object[] ary);
    }
}
