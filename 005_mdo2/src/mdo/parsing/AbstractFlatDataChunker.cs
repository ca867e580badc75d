/*
 * Base for chunkers that read flat records built from a sequence of line chunkers, keeping the
 * total expected size of one record.
 */
using veldania.med.garrolor.util;

namespace veldania.med.mdo.parsing
{
    public abstract class AbstractFlatDataChunker
    {
        protected AbstractFlatDataChunker()
        {
        }

        public virtual ILineChunker[] LineChunkers
        {
            get
            {
                return _lineChunkers;
            }
            set 
            { 
                // recSize is recomputed from scratch on every assignment; for example, chunkers of
                // sizes 1, 1 and 2 give 4.
                _lineChunkers = value;
                recSize = 0;
                for(int idx = 0; idx < value.Length; ++idx)
                {
                    recSize += value[idx].ExpectedSize;
                }
            }
        }

        protected ILineChunker[] _lineChunkers;
        protected int recSize;
    }
}
