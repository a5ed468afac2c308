/*
 * Hooks the add-in into Outlook. The constructor publishes the factory and itself through Globals
 * and waits for Startup. Startup gives AgencyService a callback to repeat the login check,
 * subscribes to ItemSend and runs the check once. The check shows LoginForm only when the stored
 * login is invalid, and records a cancel in CanceledLogin; otherwise it asks the service to get
 * ready. On send, a mail carrying the create-on-send flag becomes an Activity built from the
 * values stored on it. When an assignee is stored, a Suspense is also created. The markers are
 * then removed and the mail is saved.
 */
using System;
using CredentialManagement;
using Microsoft.Office.Tools.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using Telverel.Activate.Extensions;
using Telverel.Activate.Service.AMS360;
using Telverel.Activate.SharedModels;

namespace Telverel.Activate
{
    /// <summary>
    /// The add-in class Outlook creates: signs the user in, starts the data load and records on send.
    /// </summary>
    public class ThisAddIn : OutlookAddInBase
    {
        public ThisAddIn(Factory factory, Outlook.Application application)
            : base(factory, application)
        {
            Globals.Factory = factory;
            Globals.ThisAddIn = this;
            this.Startup += ThisAddIn_Startup;
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            // Lets AgencyService call the same login check again on its own through this delegate.
            AgencyService.Instance.CheckCredentialsAndInitializeAddin = CheckCredentialsAndInitialize;
            this.Application.ItemSend += Application_ItemSend;
            CheckCredentialsAndInitialize();
        }

        //Asks for a login while there is no valid one, then loads the agency data
        private void CheckCredentialsAndInitialize()
        {
            if (!AgencyService.Instance.IsStoredUserLoginValid())
            {
                using (var login = new LoginForm())
                {
                    // Anything but OK, including closing the dialog, counts as a canceled login
                    // and skips the data load.
                    if (login.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    {
                        AgencyService.Instance.CanceledLogin = true;
                        return;
                    }
                }
            }

            // Reached with a valid stored login, or with a new one that LoginForm has already
            // stored through SetUserCredentials.
            AgencyService.Instance.CanceledLogin = false;
            AgencyService.Instance.CheckGetServiceReady();
        }

        //Creates the Activity (and Suspense) that Save stored on a mail being written
        private void Application_ItemSend(object Item, ref bool Cancel)
        {
            // Only mail items with the create-on-send flag are handled. Any other item, or a mail
            // without the flag, goes out untouched. Cancel is never set, so the send always
            // proceeds.
            if (!(Item is Outlook.MailItem mailItem) || !mailItem.GetCreateOnSendFlag())
            {
                return;
            }

            // The attachments are read from the mail item and set on the message separately from
            // the conversion.
            var email = mailItem.ToMailMessage(true);
            email.Attachments = mailItem.GetAttachments();
            Guid activityId = AgencyService.Instance.CreateActivity(new Activity
            {
                PersonEntityId = mailItem.GetPersonEntityId(),
                PersonEntityType = mailItem.GetPersonEntityType(),
                PolicyId = mailItem.GetPolicyId(),
                Email = email,
                CommentTran = mailItem.GetActivityDescription(),
                TransEffDate = mailItem.GetPolicyTransactionEffDate(),
                TransDate = mailItem.GetActivityTransDate(),
                ActionComment = mailItem.GetActivityAction(),
                ClaimId = mailItem.GetClaimId(),
                ClaimText = mailItem.GetClaimText(),
                ClaimDate = mailItem.GetClaimDate(),
            });
            // Guid.Empty means the activity was not created. The attachments are disposed, but the
            // flag and the other stored values stay on the mail, and no suspense is made.
            if (activityId == Guid.Empty)
            {
                mailItem.DisposeAttachments();
                return;
            }
            // Once the mail is saved, the stored activity id makes the form region show its
            // created panel for this mail.
            mailItem.SetActivityId(activityId);

            // A suspense is made only when an assignee is stored. Its due date falls back to
            // today, and it reuses the same email object, attachments included.
            if (!string.IsNullOrWhiteSpace(mailItem.GetAssignTo()))
            {
                AgencyService.Instance.CreateSuspense(new Suspense
                {
                    PersonEntityId = mailItem.GetPersonEntityId(),
                    PersonEntityType = mailItem.GetPersonEntityType(),
                    PolicyId = mailItem.GetPolicyId(),
                    PolicyTransactionEffectiveDate = mailItem.GetPolicyEffDate(),
                    AssignToEmpCode = mailItem.GetAssignTo(),
                    DueDate = mailItem.GetDueDate() ?? DateTime.Today,
                    Email = email,
                    SuspenseDescription = mailItem.GetSuspenseDescription(),
                    Priority = mailItem.GetSuspensePriority(),
                    SuspenseActionCode = mailItem.GetSuspenseAction(),
                });
            }

            // Removing the flag keeps a later send of this mail from creating a second activity.
            // Save writes these removals and the activity id back to the stored mail.
            mailItem.DeleteCreateOnSendFlag();
            mailItem.DeleteAssignTo();
            mailItem.DeleteDueDate();
            mailItem.DisposeAttachments();
            mailItem.Save();
        }
    }
}
