/*
 * Tests the MailItem extension methods without a server. They check that custom properties can be
 * written, read back, cleared and deleted, that a mail is classed as outbound or inbound, and how
 * a mail becomes a MailMessage with its addresses, attachments and saved data. Each test builds
 * its mail on a new Application. The assembly attribute below turns off parallel runs for every
 * test in the assembly, because the region tests share the AgencyService singleton and other
 * process-wide state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Outlook;
using Telverel.Activate.Extensions;
using Telverel.Activate.SharedModels.Email;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telverel.Activate.Tests
{
    /// <summary>
    /// These tests cover storing mail properties, direction, conversion to a message, and resolving
    /// the sender.
    /// </summary>
    public class MailExtensionTests
    {
        [Fact]
        public void PropertiesWrittenOnAMailAreReadBackAndDeleted()
        {
            var mail = new MailItem(new Application());
            var policyId = Guid.NewGuid();
            var activityId = Guid.NewGuid();
            var due = new DateTime(2026, 12, 24);

            // On a fresh mail the getters return false or null instead of throwing.
            Assert.False(mail.GetCreateOnSendFlag());
            Assert.Null(mail.GetPolicyId());
            Assert.Null(mail.GetClaimId());
            mail.SetCreateOnSendFlag();
            mail.SetPersonEntityId("C-1");
            mail.SetPersonEntityType("Customer");
            mail.SetPolicyId(policyId);
            mail.SetActivityId(activityId);
            mail.SetAssignTo("EMP1");
            mail.SetDueDate(due);
            // Setting a null claim id leaves no claim id, as the null read below shows.
            mail.SetClaimId(null);

            Assert.True(mail.GetCreateOnSendFlag());
            Assert.Equal("C-1", mail.GetPersonEntityId());
            Assert.Equal("Customer", mail.GetPersonEntityType());
            Assert.Equal(policyId, mail.GetPolicyId());
            Assert.Equal(activityId, mail.GetActivityId());
            Assert.Equal("EMP1", mail.GetAssignTo());
            Assert.Equal(due, mail.GetDueDate());
            Assert.Null(mail.GetClaimId());
            // ActivityCreated is true for this mail once its ids are set. A Properties object that
            // has only an EntityId reports false, so an entity alone does not count as a created
            // activity.
            Assert.True(mail.ToMailMessage().Properties.ActivityCreated);
            Assert.False(new SharedModels.Email.Properties { EntityId = "C-1" }.ActivityCreated);

            // Passing null removes a policy id that was set before.
            mail.SetPolicyId(null);
            Assert.Null(mail.GetPolicyId());

            //A mail saved again keeps the attachments of its last save
            var attachments = new List<SharedModels.Email.Attachment>();
            // The second SetAttachments replaces the first, and Assert.Same checks that the very
            // list passed in is returned.
            mail.SetAttachments(new List<SharedModels.Email.Attachment>());
            mail.SetAttachments(attachments);
            Assert.Same(attachments, mail.GetAttachments());
            mail.DisposeAttachments();

            // After the Delete calls the getters return false or null, just as they do on a fresh
            // mail.
            mail.DeleteCreateOnSendFlag();
            mail.DeleteAssignTo();
            mail.DeleteDueDate();
            Assert.False(mail.GetCreateOnSendFlag());
            Assert.Null(mail.GetAssignTo());
            Assert.Null(mail.GetDueDate());
        }

        [Fact]
        public void AMailBeingWrittenIsOutboundWithItsRecipientsAttachmentsAndTheSavedMessage()
        {
            // No ReceivedByName is set, and that is what makes this mail count as outbound.
            var mail = new MailItem(new Application())
            {
                Subject = "Renewal",
                Body = "Please renew.",
                SenderEmailType = "SMTP",
                SenderEmailAddress = "agent@agency.test",
            };
            // The To line mixes the "Name <address>" form with a bare address; the message below
            // keeps only the addresses, in the same order.
            mail.To = "Jane Doe <jane@customer.test>; bob@vendor.test";
            mail.Attachments.Add(new Microsoft.Office.Interop.Outlook.Attachment("quote.pdf", Encoding.ASCII.GetBytes("PDF"), "application/pdf"));

            Assert.Equal(MailDirection.Outbound, mail.GetDirection());
            MailMessage message = mail.ToMailMessage(true);

            Assert.Equal(MailDirection.Outbound, message.Direction);
            Assert.Equal(new[] { "jane@customer.test", "bob@vendor.test" }, message.Addresses);
            Assert.Equal("agent@agency.test", message.From);
            Assert.Equal("Renewal", message.Subject);
            var sent = Assert.Single(message.Attachments);
            Assert.Equal("quote.pdf", sent.FileName);
            Assert.Equal("application/pdf", sent.MimeType);
            // Attachment bytes are carried as Base64, so the three ASCII bytes "PDF" (0x50 0x44
            // 0x46) become "UERG".
            Assert.Equal(Convert.ToBase64String(Encoding.ASCII.GetBytes("PDF")), sent.Base64Data);
            // Data holds the saved message text, which includes a Subject header, and Base64Data
            // is the Base64 form of those same bytes.
            Assert.Contains("Subject: Renewal", Encoding.ASCII.GetString(message.Data));
            Assert.Equal(Convert.ToBase64String(message.Data), message.Base64Data);
        }

        [Fact]
        public void AReceivedMailIsInboundFromItsSmtpOrExchangeSender()
        {
            // Setting ReceivedByName makes the mail inbound; with no To line, Addresses is empty.
            var mail = new MailItem(new Application()) { ReceivedByName = "Agent", SenderEmailType = "SMTP", SenderEmailAddress = "jane@customer.test" };
            Assert.Equal(MailDirection.Inbound, mail.GetDirection());
            MailMessage message = mail.ToMailMessage(false);
            Assert.Equal(MailDirection.Inbound, message.Direction);
            Assert.Equal("jane@customer.test", message.From);
            Assert.Empty(message.Addresses);

            // For sender type "EX" the address comes from the Sender entry's
            // ExchangeUser.PrimarySmtpAddress, not from SenderEmailAddress.
            mail.SenderEmailType = "EX";
            mail.Sender = new AddressEntry { AddressEntryUserType = OlAddressEntryUserType.olExchangeUserAddressEntry, ExchangeUser = new ExchangeUser { PrimarySmtpAddress = "emp@agency.test" } };
            Assert.Equal("emp@agency.test", mail.GetSenderEmailAddress());

            // If the entry is not an Exchange user, the "EX" lookup returns null, even though
            // SenderEmailAddress still holds a value.
            mail.Sender.AddressEntryUserType = OlAddressEntryUserType.olSmtpAddressEntry;
            Assert.Null(mail.GetSenderEmailAddress());
        }
    }
}
