/*
 * Extension methods on Outlook MailItem that keep activity, claim, policy and suspense details as
 * named user properties on the item itself, and read them back. Property setters call
 * UserProperties.Add with a name and Outlook type; getters call Find and mostly return null when
 * the property is absent. Attachment lists are held separately, in a static in-memory dictionary
 * keyed by the item's hash code. For these, SetAttachments must come before GetAttachments, and
 * DisposeAttachments removes the entry afterwards. ToMailMessage combines sender resolution, a few
 * property getters and, on request, the saved .msg bytes and attachment bytes (each also
 * Base64-encoded) into one MailMessage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Interop.Outlook;
using Telverel.Activate.SharedModels.Email;
using Attachment = Telverel.Activate.SharedModels.Email.Attachment;
using Exception = System.Exception;

namespace Telverel.Activate.Extensions
{
    public static class MailExtension
    {
        /// <summary>
        /// Keyed by MailItem.GetHashCode(), not by the item reference, and shared by every caller
        /// in the process; an entry stays until DisposeAttachments removes it.
        /// </summary>
        private static Dictionary<int, List<Attachment>> m_attachments = new Dictionary<int, List<Attachment>>();

        public static void SetCreateOnSendFlag(this MailItem item)
        {
            // Stored as an olYesNo property, so GetCreateOnSendFlag reads it back as a boolean.
            var value = item.UserProperties.Add(EmailConstants.Property_CreateOnSend, OlUserPropertyType.olYesNo);
            value.Value = true;
        }
        
        public static bool GetCreateOnSendFlag(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_CreateOnSend);
            // Value is dynamic; an absent property gives false, otherwise the stored yes/no value
            // is converted to bool.
            return property != null && property.Value;
        }

        public static void DeleteCreateOnSendFlag(this MailItem item)
        {
            // The null-conditional makes this a no-op when the flag was never set.
            item.UserProperties.Find(EmailConstants.Property_CreateOnSend)?.Delete();
        }

        public static void SetPersonEntityId(this MailItem item, string value)
        {
            var entityId = item.UserProperties.Add(EmailConstants.Property_PersonEntityId, OlUserPropertyType.olText);
            entityId.Value = value;
        }

        public static string GetPersonEntityId(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_PersonEntityId);
            // Returns null when the property was never set on this item.
            return property?.Value;
        }

        public static void SetPersonEntityType(this MailItem item, string value)
        {
            var entityType = item.UserProperties.Add(EmailConstants.Property_PersonEntityType, OlUserPropertyType.olText);
            entityType.Value = value;
        }

        public static string GetPersonEntityType(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_PersonEntityType);
            return property?.Value;
        }

        public static void SetPolicyId(this MailItem item, Guid? value)
        {
            var policyId = item.UserProperties.Add(EmailConstants.Property_PolicyId, OlUserPropertyType.olText);
            // A null Guid? is written as its ToString text, which Guid.TryParse rejects, so
            // GetPolicyId reads it back as null.
            policyId.Value = value.ToString();
        }

        public static Guid? GetPolicyId(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_PolicyId);
            // TryParse returns false for a null input, so a missing property and unparseable text
            // both end in the null return below.
            if (Guid.TryParse(property?.Value, out Guid value))
            {
                return value;
            }

            return null;
        }

        public static void SetPolicyEffDate(this MailItem item, DateTime? value)
        {
            var policyEffDate = item.UserProperties.Add(EmailConstants.Property_PolicyEffectiveDate, OlUserPropertyType.olDateTime);
            policyEffDate.Value = value;
        }

        public static DateTime? GetPolicyEffDate(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_PolicyEffectiveDate);
            // The dynamic value is converted to DateTime?; a missing property yields null.
            return property?.Value;
        }

        public static void SetPolicyTransactionEffDate(this MailItem item, DateTime? value)
        {
            var transactionEffDate = item.UserProperties.Add(EmailConstants.Property_ActivityTransactionEffectiveDate, OlUserPropertyType.olDateTime);
            transactionEffDate.Value = value;
        }

        public static DateTime? GetPolicyTransactionEffDate(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_ActivityTransactionEffectiveDate);
            return property?.Value;
        }
        
        public static void SetActivityId(this MailItem item, Guid value)
        {
            var activityId = item.UserProperties.Add(EmailConstants.Property_ActivityId, OlUserPropertyType.olText);
            // Stored as text, so GetActivityId has to parse it back.
            activityId.Value = value.ToString();
        }
        
        public static Guid GetActivityId(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_ActivityId);
            // The TryParse result is ignored: when the property is missing or unparseable, the out
            // value keeps its default and that is returned instead of null, so callers cannot tell
            // the two cases apart.
            Guid.TryParse(property?.Value, out Guid value);
            return value;
        }
        
        public static void SetActivityAction(this MailItem item, string value)
        {
            var activityAction = item.UserProperties.Add(EmailConstants.Property_ActivityAction, OlUserPropertyType.olText);
            activityAction.Value = value;
        }
        
        public static string GetActivityAction(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_ActivityAction);
            return property?.Value;
        }
        
        public static void SetActivityTransDate(this MailItem item, DateTime value)
        {
            var activityTransactionDate = item.UserProperties.Add(EmailConstants.Property_ActivityTransactionDate, OlUserPropertyType.olDateTime);
            activityTransactionDate.Value = value;
        }
        
        public static DateTime GetActivityTransDate(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_ActivityTransactionDate);
            // Unlike the other getters there is no null check here, so SetActivityTransDate must
            // have been called on this item first.
            return property.Value;
        }
        
        public static void SetActivityDescription(this MailItem item, string value)
        {
            var activityDesc = item.UserProperties.Add(EmailConstants.Property_ActivityDesc, OlUserPropertyType.olText);
            activityDesc.Value = value;
        }
        
        public static string GetActivityDescription(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_ActivityDesc);
            return property?.Value;
        }
        
        public static void SetClaimId(this MailItem item, Guid? value)
        {
            var claimId = item.UserProperties.Add(EmailConstants.Property_ClaimId, OlUserPropertyType.olText);
            claimId.Value = value.ToString();
        }
        
        public static Guid? GetClaimId(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_ClaimId);
            // Same parsing rule as GetPolicyId: missing or unparseable text gives null.
            return Guid.TryParse(property?.Value, out Guid claimId) ? claimId : (Guid?)null;
        }

        public static void SetAttachments(this MailItem item, List<Attachment>? attachments)
        {
            // Assigning through the indexer replaces any earlier list stored under the same hash
            // code; a null list is stored as-is.
            m_attachments[item.GetHashCode()] = attachments;
        }
        
        public static List<Attachment>? GetAttachments(this MailItem item)
        {
            // The dictionary indexer throws KeyNotFoundException when nothing was set for this
            // hash code, or after DisposeAttachments; it does not return null in that case.
            return m_attachments[item.GetHashCode()];
        }

        public static void DisposeAttachments(this MailItem item)
        {
            // Remove returns false without error when no entry exists, so repeated disposal is
            // harmless.
            m_attachments.Remove(item.GetHashCode());
        }

        public static void SetClaimDate(this MailItem item, DateTime? value)
        {
            var claimDate = item.UserProperties.Add(EmailConstants.Property_ClaimDate, OlUserPropertyType.olDateTime);
            claimDate.Value = value;
        }
        
        public static DateTime? GetClaimDate(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_ClaimDate);
            return property?.Value;
        }
        
        public static void SetClaimText(this MailItem item, string? value)
        {
            var claimText = item.UserProperties.Add(EmailConstants.Property_ClaimText, OlUserPropertyType.olText);
            claimText.Value = value;
        }
        
        public static string? GetClaimText(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_ClaimText);
            return property?.Value;
        }
        
        public static void SetAssignTo(this MailItem item, string value)
        {
            var assign = item.UserProperties.Add(EmailConstants.Property_Assign, OlUserPropertyType.olText);
            assign.Value = value;
        }

        public static string GetAssignTo(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_Assign);
            return property?.Value;
        }

        public static void DeleteAssignTo(this MailItem item)
        {
            item.UserProperties.Find(EmailConstants.Property_Assign)?.Delete();
        }

        public static void SetDueDate(this MailItem item, DateTime value)
        {
            var dueDate = item.UserProperties.Add(EmailConstants.Property_DueDate, OlUserPropertyType.olDateTime);
            dueDate.Value = value;
        }
        
        public static DateTime? GetDueDate(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_DueDate);
            // SetDueDate takes a non-null date, but this still returns null when the property is
            // absent or was removed by DeleteDueDate.
            return property?.Value;
        }
        
        public static void DeleteDueDate(this MailItem item)
        {
            item.UserProperties.Find(EmailConstants.Property_DueDate)?.Delete();
        }
        
        public static void SetSuspensePriority(this MailItem item, string value)
        {
            var priority = item.UserProperties.Add(EmailConstants.Property_SuspensePriority, OlUserPropertyType.olText);
            priority.Value = value;
        }

        public static string GetSuspensePriority(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_SuspensePriority);
            return property?.Value;
        }
        
        public static void SetSuspenseAction(this MailItem item, string value)
        {
            var action = item.UserProperties.Add(EmailConstants.Property_SuspenseAction, OlUserPropertyType.olText);
            action.Value = value;
        }

        public static string GetSuspenseAction(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_SuspenseAction);
            return property?.Value;
        }
        
        public static void SetSuspenseDescription(this MailItem item, string value)
        {
            var desc = item.UserProperties.Add(EmailConstants.Property_SuspenseDesc, OlUserPropertyType.olText);
            desc.Value = value;
        }
        
        public static string GetSuspenseDescription(this MailItem item)
        {
            var property = item.UserProperties.Find(EmailConstants.Property_SuspenseDesc);
            return property?.Value;
        }
        
        public static string? GetSenderEmailAddress(this MailItem item)
        {
            // For SMTP senders the address on the item is already the one wanted.
            if (item.SenderEmailType == EmailConstants.SmtpAddressType)
            {
                return item.SenderEmailAddress;
            }

            if (item.Sender == null)
            {
                return null;
            }

            // Only Exchange and Exchange remote user entries can be resolved further; any other
            // non-SMTP sender type yields null.
            if (item.Sender.AddressEntryUserType is not (OlAddressEntryUserType.olExchangeUserAddressEntry or OlAddressEntryUserType.olExchangeRemoteUserAddressEntry))
            {
                return null;
            }

            // Looks up the Exchange user for the sender and returns its primary SMTP address, or
            // null if no Exchange user is returned.
            return item.Sender.GetExchangeUser()?.PrimarySmtpAddress;
        }

        public static byte[] GetData(this MailItem item)
        {
            // The temp file name is fixed, so any earlier file is deleted first; otherwise stale
            // bytes from a previous item could be read back.
            var path = Path.GetTempPath() + EmailConstants.EmailFileName;
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            try
            {
                // Save commits the item first; SaveAs then writes it to the temp path in Outlook
                // .msg format.
                item.Save();
                item.SaveAs(path, OlSaveAsType.olMSG);
            }
            catch (Exception)
            {
                
            }

            // Exceptions from Save/SaveAs are swallowed above, so a failed save surfaces here as
            // ReadAllBytes throwing because the file was just deleted.
            return File.ReadAllBytes(path);
        }
        
        public static MailDirection GetDirection(this MailItem item)
        {
            // A non-null ReceivedByName marks the item as received; ToMailMessage repeats this
            // same test inline.
            if (item.ReceivedByName != null)
            {
                return MailDirection.Inbound;
            }

            return MailDirection.Outbound;
        }

        public static MailMessage ToMailMessage(this MailItem item, bool includeAttachments = false)
        {
            var mailMessage = new MailMessage
            {
                To = item.To,
                Subject = item.Subject,
                From = item.GetSenderEmailAddress(),
                Body = item.Body,
                Direction = (item.ReceivedByName == null) ? MailDirection.Outbound : MailDirection.Inbound,
            };
            // ActivityId comes from GetActivityId, so a missing id arrives as the default Guid
            // rather than null.
            mailMessage.Properties = new Properties
            {
                EntityId = item.GetPersonEntityId(),
                PolicyId = item.GetPolicyId(),
                ActivityId = item.GetActivityId()
            };
            // Recipient SMTP addresses are gathered only for outbound mail, each read through
            // PropertyAccessor with the PR_SMTP_ADDRESS tag.
            if (mailMessage.Direction == MailDirection.Outbound)
            {
                foreach (Recipient recipient in item.Recipients)
                {
                    // A recipient whose property read or ToString fails is skipped silently, and
                    // the loop carries on with the rest.
                    try
                    {
                        var email = recipient.PropertyAccessor.GetProperty(EmailConstants.PR_SMTP_ADDRESS).ToString();
                        mailMessage.Addresses.Add(email);
                    }
                    catch
                    {
                        
                    }
                }
            }
            // Only on request, because this saves the item and writes a temp file through GetData,
            // then copies every attachment's bytes.
            if (includeAttachments)
            {
                mailMessage.Data = item.GetData();
                foreach (Microsoft.Office.Interop.Outlook.Attachment attachment in item.Attachments)
                {
                    // Embedded Outlook items are left out of the Attachments list; only other
                    // attachment types are copied with their MIME tag and raw bytes.
                    if (attachment.Type != OlAttachmentType.olEmbeddeditem)
                    {
                        mailMessage.Attachments.Add(new Attachment
                        {
                            DisplayName = attachment.DisplayName,
                            FileName = attachment.FileName,
                            PathName = attachment.PathName,
                            MimeType = attachment.GetMimeTag(),
                            Data = attachment.GetData(),
                            Size = attachment.Size,
                        });
                    }
                }

                // Encoding runs after the list is complete, so every copied attachment gets
                // Base64Data from its Data; Convert.ToBase64String throws if any Data is null.
                mailMessage.Base64Data = Convert.ToBase64String(mailMessage.Data);
                mailMessage.Attachments.ForEach(a => a.Base64Data = Convert.ToBase64String(a.Data));
            }

            return mailMessage;
        }
        
        public static string GetMimeTag(this Microsoft.Office.Interop.Outlook.Attachment attachment)
        {
            // Reads the attachment's MIME property through PropertyAccessor using the tag in
            // EmailConstants; the cast fails if a non-string value comes back.
            return (string) attachment.PropertyAccessor.GetProperty(EmailConstants.AttachmentMimePropTag);
        }
        
        public static byte[] GetData(this Microsoft.Office.Interop.Outlook.Attachment attachment)
        {
            // Reads the attachment's binary content property through PropertyAccessor and casts
            // the returned object to a byte array.
            return (byte[]) attachment.PropertyAccessor.GetProperty(EmailConstants.AttachmentDataPropTag);
        }
    }
}
