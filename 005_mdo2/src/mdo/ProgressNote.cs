/*
 * A Report that implements IProgressNote and adds no members of its own.
 */
using veldania.med.mdo.dao;
using veldania.med.mdo.person;

namespace veldania.med.mdo
{
    public class ProgressNote: Report, IProgressNote
    {
        public ProgressNote()
        {
        }
    }
}
