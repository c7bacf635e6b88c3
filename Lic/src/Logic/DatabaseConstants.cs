/*
 * Fixed integer positions for the fields of a security record, numbered 0 to 17 with no gaps, so
 * code can name a field instead of writing a bare number.
 */
namespace Lic.Logic
{
    /// <summary>
    /// Summary description for DatabaseConstants.
    /// </summary>
    public class DatabaseConstants
    {
        /// <summary>
        /// ID takes position 0, and each later name adds one, up through the phone field at 15.
        /// </summary>
        public const int SECURITY_ID = 0;
        public const int SECURITY_FIRSTNAME = 1;
        public const int SECURITY_LASTNAME = 2;
        public const int SECURITY_STREET = 3;
        public const int SECURITY_CITY = 4;
        public const int SECURITY_STATE = 5;
        public const int SECURITY_ZIP = 6;
        public const int SECURITY_EMAIL = 7;
        public const int SECURITY_URL = 8;
        public const int SECURITY_COMPUTERID = 9;
        public const int SECURITY_USESLEFT = 10;
        public const int SECURITY_LOCKED = 11;
        public const int SECURITY_EXPIRED = 12;
        public const int SECURITY_BROKEN = 13;
        public const int SECURITY_COMPANY = 14;
        public const int SECURITY_PHONE = 15;
       

        /// <summary>
        /// The web service user name and password continue the sequence at 16 and 17.
        /// </summary>
        public const int SECURITY_WEBSERVICE_USERNAME = 16;
        public const int SECURITY_WEBSERVICE_PASSWORD = 17;
    }
}
