/*
 * Base for line chunkers that yield one item per record. Subclasses supply getChunks, and a
 * multiline flag is kept for their use.
 */
namespace veldania.med.mdo.parsing
{
    public abstract class AbstractSingleItemChunker : ILineChunker
    {
        protected AbstractSingleItemChunker()
        {
        }

        public abstract string[] getChunks(string data);

        /// <summary>
        /// Fixed at 1, so each such chunker adds one to an AbstractFlatDataChunker's record size.
        /// </summary>
        public int ExpectedSize
        {
            get { return 1; }
        }

        public bool IsMultiline
        {
            get { return multiline; }
            set { multiline = value; }
        }

        protected bool multiline;
    }
}
