namespace veldania.med.mdo.dao
{
    /**
	 * Constants used throughout the DAO tier.
	 */
    public class DaoConstants
    {
        /// <summary>
        /// Status codes run 0 to 17 with no gaps or repeats. Callers compare against these values,
        /// so renumbering one changes the meaning of every status already produced.
        /// </summary>
        public const int OKAY_STAT = 0;
        public const int USER_STAT = 1;
        public const int DAO_STAT = 2;
        public const int CHANGE_PASSWORD_STAT = 3;

        public const int SSN_MISSING_STAT = 4;
        public const int SSN_INVALID_STAT = 5;

        public const int EX_STAT = 6;

        public const int ID_PASSWORD_WRONG_STAT = 7;

        public const int NOT_AUTHORIZED_SELECTION_REQUIRED = 8;
        public const int NOT_AUTHORIZED_TABS_REQUIRED = 9;
        public const int NOT_AUTHORIZED_OPTIONS = 10;

        /** Connection succeeded with new password. */
        public const int PW_CHANGE_OKAY = 11;
        /** Connection error occurred with new password. */
        public const int PW_CHANGE_ERROR = 12;
        /** Connection succeeded but passwords did not match.
		 * The user's original password was maintained.
		 * This is for Kerberos integration, most likely.
		 */
        public const int PW_NOT_CHANGED_ERROR = 13;

        /// <summary>
        /// The connect codes continue the same sequence, so they never collide with the
        /// password-change codes.
        /// </summary>
        public const int CONNECT_OKAY = 14;
        public const int CONNECT_ERROR = 15;

        public const int BLANK = 16;

        public const int UNKNOWN_ERROR = 17;

        /** next 3 are for security key lists */
        public const string CPRS_CORE_TABS = "CPRS_CORE_TABS";
        public const string CPRS_REPORT_TAB = "CPRS_REPORT_TAB";
        public const string CPRS_SELECT_ALL = "CPRS_SELECT_ALL";
        public const string CPRS_SELECT_LIST = "CPRS_SELECT_LIST";
    }
}
