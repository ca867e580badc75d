namespace veldania.med.mdo.dao {
    /// <summary>
    /// ILoginDao extends this, so every login dao also carries connect and disconnect.
    /// </summary>
    public interface IConnectable {
        /// <summary>
        /// Opens a connection to a target remote resource. 
        /// </summary>
        /// <returns>A value defined by implementing classes.</returns>
        int connect();

        /// <summary>
        /// Closes a connection to a target remote resource. 
        /// </summary>
        void disconnect();
    }
}
