/*
 * Extends History with a Finding text and its FindingId. Each is a plain virtual property over a
 * protected field with no checks, so nothing keeps the two values in step.
 */
using veldania.med.mdo.text;

namespace veldania.med.mdo
{
    public class SocialHistory : History, ISocialHistory
    {
        #region Properties

        public virtual string Finding
        {
            get { return finding; }
            set { finding = value; }
        }

        public virtual string FindingId
        {
            get { return findingId; }
            set { findingId = value; }
        }
        #endregion Properties

        #region Fields

        protected string finding;
        protected string findingId;

        #endregion Fields
    }
}
