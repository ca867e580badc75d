namespace veldania.med.garrolor.logging {
    /// <summary>
    /// Summary description for Log4net.
    /// </summary>
    public class Log4net {
        /// <summary>
        /// Key name for the log4net configuration file setting.
        /// </summary>
        public const string LOG4NET_CONFIG_FILE = "Log4NetConfigFile";
    }
}
