/*
 * Holds the shared string constants for email handling: a file name, an address type, three MAPI
 * property-tag URIs and a set of property key names. Because they are static readonly fields
 * rather than const, their values are set when the type is initialized, they cannot be reassigned,
 * and they cannot appear in switch case labels or attribute arguments.
 */
namespace Telverel.Activate.Extensions
{
    /// <summary>
    /// Being static, the class cannot be instantiated, so members are reached only through the type
    /// name.
    /// </summary>
    public static class EmailConstants
    {
        public static readonly string EmailFileName = "emailfile.msg";
        public static readonly string SmtpAddressType = "SMTP";

        /// <summary>
        /// These three values share the MAPI proptag URI form, with a hex tag after the last slash;
        /// as plain strings nothing here checks that form.
        /// </summary>
        public static readonly string PR_SMTP_ADDRESS = @"http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
        public static readonly string AttachmentMimePropTag = @"http://schemas.microsoft.com/mapi/proptag/0x370e001e";
        public static readonly string AttachmentDataPropTag = @"http://schemas.microsoft.com/mapi/proptag/0x37010102";
        /// <summary>
        /// Property key names; most carry the Telverel prefix.
        /// </summary>
        public static readonly string Property_CreateOnSend = "TelverelCreateOnSend";
        public static readonly string Property_PersonEntityId = "TelverelPersonEntityId";
        public static readonly string Property_PersonEntityType = "TelverelPersonEntityType";
        public static readonly string Property_PolicyId = "TelverelPolicyId";
        public static readonly string Property_PolicyEffectiveDate = "TelverelPolicyEffectiveDate";
        public static readonly string Property_ActivityId = "TelverelActivityId";
        public static readonly string Property_Assign = "TelverelAssignEmpId";
        public static readonly string Property_DueDate = "TelverelDueDate";
        public static readonly string Property_ActivityTransactionDate = "TelverelActivityTransactionDate";
        public static readonly string Property_ActivityDesc = "TelverelActivityDesc";
        public static readonly string Property_ActivityAction = "TelverelActivityAction";
        public static readonly string Property_Attachments = "TelverelAttachments";
        public static readonly string Property_ActivityTransactionEffectiveDate = "ActivityTransactionEffectiveDate";
        public static readonly string Property_SuspenseAction = "TelverelSuspenseAction";
        public static readonly string Property_SuspenseDesc = "TelverelSuspenseDesc";
        public static readonly string Property_SuspensePriority = "TelverelSuspensePriority";
        public static readonly string Property_SentOnBehalfOfName = "SentOnBehalfOfName";
        public static readonly string Property_ClaimId = "TelverelClaimId";
        public static readonly string Property_ClaimText = "TelverelClaimText";
        public static readonly string Property_ClaimDate = "TelverelClaimDate";

        /// <summary>
        /// These four keys, To, Subject, CC and the prefixed TelverelDescription, form a separate
        /// group from the ones above.
        /// </summary>
        public static readonly string Property_To = "To";
        public static readonly string Property_Description = "TelverelDescription";
        public static readonly string Property_Subject = "Subject";
        public static readonly string Property_CC = "CC";
    }
}
