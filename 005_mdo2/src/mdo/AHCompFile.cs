using System;

namespace veldania.med.mdo {
    /// <summary>
    /// Represents a AH compile file entry in the ^DIC file
    /// </summary>
    /// <remarks>
    ///	<para>The possible AH Comp File fields.</para>
    /// <list type="table">
    /// <listheader>
    /// <term>piece (1 indexed)</term><description>description</description>
    /// </listheader>
    /// <item><term>unnamed</term><description>file datum</description></item>
    /// <item><term>unnamed</term><description>set point limit</description></item>
    /// </list>
    /// </remarks>
    [Serializable]
    public class AHCompFile : IAHCompFile {
        private String file;
        /// <summary>
        /// Starts at -1 until AHLimit is set. The setter does no range check, so any int, including
        /// 0 or negative values, is stored as given.
        /// </summary>
        private int limit = -1;

        public AHCompFile() {
        }

        virtual public string AHFile {
            get { return file; }
            set { this.file = value; }
        }

        virtual public int AHLimit {
            get { return limit; }
            set { this.limit = value; }
        }
    }
}
