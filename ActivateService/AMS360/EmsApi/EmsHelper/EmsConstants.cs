/*
 * Holds the settings and fixed codes used by the EMS helpers. The base addresses and the app key
 * are read from AppSettings once, when the class is first used, so config changes made afterwards
 * are not seen. A missing base URL becomes an empty string, which CallWebRequest in
 * SecurityService rejects with an exception instead of sending a request.
 */
using System.Configuration;

namespace Telverel.Activate.Service.AMS360.EmsApi.EmsHelper
{
    public static class EmsConstants
    {
        #region Application Global Constants

        /// <summary>
        /// Application base URL of AMS.
        /// </summary>
        public static readonly string AMSBaseAddress =
            ConfigurationManager.AppSettings["AMSBaseURL"] ?? string.Empty;

        /// <summary>
        /// Application base URL of EMS.
        /// </summary>
        public static readonly string EMSBaseAddress =
            ConfigurationManager.AppSettings["EMSBaseURL"] ?? string.Empty;

        /// <summary>
        /// Authorization key.
        /// </summary>
        public static readonly string AMSAuthorizationHeader = "Authorization";

        /// <summary>
        /// Constants to use as keys for local settings.
        /// </summary>
        public static readonly string AgencyId = "AgencyId";
        /// <summary>
        /// These two hold key names for looking up local settings, not the setting values
        /// themselves.
        /// </summary>
        public static readonly string AppKey = "AppKey";

        /// <summary>
        /// Null rather than empty, so any code comparing against it has to allow for null.
        /// </summary>
        public static readonly string AGENCYDOCTYPE = null;
        public static readonly string STORAGEOPTION = "EL";
        public static readonly short CUSTOMERCENTERENTITYTYPE = 4;
        public static readonly short ATTACHMENTTYPE = 185;

        public static readonly short DOCUMENTTYPE = 5;
        public static readonly short DOCUMENTEMAILTYPE = 8;
        public static readonly short NORMALPRIORITY = 5;

        /// <summary>
        /// Kept as two-character strings rather than numbers, so they are passed on as text.
        /// </summary>
        public static readonly string COMPRESSED = "15";
        public static readonly string UNCOMPRESSED = "00";

        public static readonly short IMAGE_IMAGEPARTITION_DOC360 = 2;
        public static readonly string STORAGE_DATABASE = "Database";

        //NOTE: Replace or override in the config
        public static readonly string SecretKey =
                   string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["APP_KEY"]) ? 
                        "YOUR-APP-KEY" :
                        ConfigurationManager.AppSettings["APP_KEY"];

        /// <summary>
        /// Windows credential target name
        /// </summary>
        public static readonly string CREDENTIAL_TARGET = "Telverel.AMS360OutlookAddin";

        /// <summary>
        /// User-facing messages for when the server can't be reached or when a login is refused.
        /// </summary>
        public static readonly string ServerNotAccessible = "The server is not accessible. Please try again.";
        public static readonly string InvalidCredentials = "The credentials provided are not valid for AMS360.";
        #endregion
    }
}
