/*
 * Shows an adjoining Outlook form region beneath mail items so the user can record an activity,
 * and optionally a suspense, for the email against a person known to the agency service. The
 * nested factory decides for each item whether the region appears. Once shown, the region waits
 * for the service's data load, then fills its person, policy, transaction, claim, action code and
 * employee lists on background tasks. Every control update is posted back to the UI thread through
 * the SynchronizationContext captured in the showing handler. Saving either caches the entries on
 * an outbound mail item so they are created on send, or creates the records at once for other
 * mail, and then switches to the created panel. The panel helpers resize the region and call
 * Reflow so Outlook lays out the window around the new height.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Tools.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using Telverel.Activate.Extensions;
using Telverel.Activate.SharedModels;
using Telverel.Activate.SharedModels.Email;
using Telverel.Activate.SharedModels.PersonEntity.Implementation;
using Telverel.Activate.Service.AMS360;
using System.Threading.Tasks;
using Telverel.Activate.Properties;
using Interface_Entity = Telverel.Activate.SharedModels.PersonEntity.Interface.IPersonEntity;
using Telverel.Activate.Service.Interface;

namespace Telverel.Activate
{
    [ToolboxItem(false)]
    internal partial class TelverelFormRegion : Microsoft.Office.Tools.Outlook.FormRegionBase
    {
        #region Form Region Factory 

        [Microsoft.Office.Tools.Outlook.FormRegionMessageClass("IPM.Note")]
        [Microsoft.Office.Tools.Outlook.FormRegionName("Telverel.AMS360OutlookAddin.ActivityRegion")]

        public partial class ActivityRegionFactory : Microsoft.Office.Tools.Outlook.IFormRegionFactory
        {
            #region Form Region Factory Constructor

            /// <summary>
            /// Takes the shared agency service, builds the manifest through the region's static
            /// initializer and subscribes the handler that IsDisplayedForItem raises for each item,
            /// so the manifest is complete before Outlook reads it.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public ActivityRegionFactory()
            {
                // The singleton read here is the only service instance this factory uses for its
                // display checks.
                agencyService = AgencyService.Instance;

                this._Manifest = Globals.Factory.CreateFormRegionManifest();
                // InitializeManifest sets the region's display name and its Adjoining type on the
                // manifest created just above.
                TelverelFormRegion.InitializeManifest(this._Manifest, Globals.Factory);
                this.FormRegionInitializing += this.ActivityRegionFactory_FormRegionInitializing;

            }

            /// <summary>
            /// Decides per item by setting e.Cancel. Login cancelled or invalid credentials always
            /// cancels. When the service is not alive or its data is not ready nothing is
            /// cancelled, so the region still appears and can show its error or wait panel.
            /// Otherwise unsent outbound mail is shown without a lookup, and other mail is shown
            /// only when PersonExists matches its message. A null item or no match cancels.
            /// </summary>
            private void ActivityRegionFactory_FormRegionInitializing(object sender, FormRegionInitializingEventArgs e)
            {

                if (agencyService.CanceledLogin || !agencyService.UserCredentialsValid)
                {
                    // No service call can work without valid credentials, so the region is
                    // suppressed for this item.
                    e.Cancel = true;
                }
                else if (agencyService.IsAgencyServiceAlive() == false)
                {
                }
                else if (agencyService.CheckGetServiceReady() == false) { }
                else
                {
                    // The region is registered only for the IPM.Note message class, so the item is
                    // handled as a mail item.
                    Outlook.MailItem mailItem = (Outlook.MailItem)e.OutlookItem;
                    if (mailItem != null)
                    {
                        //We need to do this check because after Outlook is restarted for the first time, if an existing 
                        //email that has an Activity recorded for it is opened, that email's folder will be selected and this event will be fired.
                        if (mailItem.GetDirection() == MailDirection.Outbound && !mailItem.Sent)
                        {
                            // An unsent outbound item is still being composed, so the region is
                            // kept without a person lookup at this point.
                            return;
                        }

                        // The false form of the conversion is used here; Save_Click uses the true
                        // form when it reloads attachment information.
                        MailMessage mailMsg = mailItem.ToMailMessage(false);
                        if (agencyService.PersonExists(mailMsg) == true)
                        {
                            return;
                        }
                    }

                    // Reached for a null item or when no known person matches the message, so the
                    // region is not shown.
                    e.Cancel = true;
                }
            }
            #endregion

            #region Form Region Factory Implementation 
            [System.Diagnostics.DebuggerNonUserCode()]
            public Microsoft.Office.Tools.Outlook.FormRegionManifest Manifest
            {
                get
                {
                    // Returns the manifest built and filled in the constructor.
                    return this._Manifest;
                }
            }

            /// <summary>
            /// Outlook calls this for each item that passed IsDisplayedForItem; the new region
            /// keeps a reference back to this factory.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            Microsoft.Office.Tools.Outlook.IFormRegion Microsoft.Office.Tools.Outlook.IFormRegionFactory.CreateFormRegion(Microsoft.Office.Interop.Outlook.FormRegion formRegion)
            {
                TelverelFormRegion form = new TelverelFormRegion(formRegion);
                form.Factory = this;
                return form;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            byte[] Microsoft.Office.Tools.Outlook.IFormRegionFactory.GetFormRegionStorage(object outlookItem, Microsoft.Office.Interop.Outlook.OlFormRegionMode formRegionMode, Microsoft.Office.Interop.Outlook.OlFormRegionSize formRegionSize)
            {
                // Kind is WindowsForms, so the layout comes from InitializeComponent and no
                // storage bytes are supplied; any call here throws.
                throw new System.NotSupportedException();
            }

            /// <summary>
            /// Raises FormRegionInitializing with fresh arguments and shows the region unless a
            /// handler cancelled them. With no handlers every item would show, but the constructor
            /// always subscribes, so ActivityRegionFactory_FormRegionInitializing decides in
            /// practice.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            bool Microsoft.Office.Tools.Outlook.IFormRegionFactory.IsDisplayedForItem(object outlookItem, Microsoft.Office.Interop.Outlook.OlFormRegionMode formRegionMode, Microsoft.Office.Interop.Outlook.OlFormRegionSize formRegionSize)
            {
                if (this.FormRegionInitializing != null)
                {
                    // The last argument is the starting Cancel value, so the item is shown unless
                    // a handler sets Cancel to true.
                    Microsoft.Office.Tools.Outlook.FormRegionInitializingEventArgs cancelArgs = Globals.Factory.CreateFormRegionInitializingEventArgs(outlookItem, formRegionMode, formRegionSize, false);
                    this.FormRegionInitializing(this, cancelArgs);
                    return !cancelArgs.Cancel;
                }
                else
                {
                    return true;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            Microsoft.Office.Tools.Outlook.FormRegionKindConstants Microsoft.Office.Tools.Outlook.IFormRegionFactory.Kind
            {
                get
                {
                    // Marks the region as a Windows Forms region, which matches
                    // GetFormRegionStorage refusing to supply stored form data.
                    return Microsoft.Office.Tools.Outlook.FormRegionKindConstants.WindowsForms;
                }
            }


            #endregion

            #region Form Region Factory Events

            /// <summary>
            /// Raised by IsDisplayedForItem for every item checked; a handler cancels to hide the
            /// region for that item.
            /// </summary>
            public event FormRegionInitializingEventHandler FormRegionInitializing;

            #endregion
        }

        #endregion

        #region Form Region Properties

        /// <summary>
        /// Setting any of these list properties also rebinds its combo box, so assign them on the
        /// UI thread only; Policies_SelectedIndexChanged assigns null to empty the transaction and
        /// claim boxes before reloading them.
        /// </summary>
        public List<PolicyTransaction> PolicyTransaction
        {
            get
            {
                return m_PolicyTransactionList;
            }
            set
            {
                m_PolicyTransactionList = value;
                cbEffDate.DataSource = m_PolicyTransactionList;
                cbEffDate.DisplayMember = "DisplayValue";
            }
        }

        /// <summary>
        /// Claims are shown through their DisplayValue; Save_Click reads ClaimId, ClaimNumber and
        /// LossDate from the selected item.
        /// </summary>
        public List<PolicyClaims> PolicyClaims
        {
            get
            {
                return m_PolicyClaimsList;
            }
            set
            {
                m_PolicyClaimsList = value;
                cbClaims.DataSource = m_PolicyClaimsList;
                cbClaims.DisplayMember = "DisplayValue";
            }
        }

        /// <summary>
        /// PersonList and AllPersonsList both bind cbCustName, so whichever is set last decides
        /// what the box shows; cbCustName_Click and SetupInitItemsInCombo still use the PersonList
        /// field as the list to restore.
        /// </summary>
        public List<Interface_Entity> PersonList
        {
            get
            {
                return m_PersonList;
            }
            set
            {
                m_PersonList = value;
                cbCustName.DataSource = m_PersonList;
                cbCustName.DisplayMember = "DisplayValue";
            }
        }

        /// <summary>
        /// Setting this replaces cbCustName's data source without changing m_PersonList.
        /// </summary>
        public List<Interface_Entity> AllPersonsList
        {
            get
            {
                return m_AllPersonsList;
            }
            set
            {
                m_AllPersonsList = value;
                cbCustName.DataSource = m_AllPersonsList;
                cbCustName.DisplayMember = "DisplayValue";
            }
        }
        /// <summary>
        /// Action codes are shown by ActionName, the same text Save_Click stores on the activity
        /// and that ActionIndex searches for.
        /// </summary>
        public List<ActionCode> ActivityActions
        {
            get
            {
                return m_ActivityActionCodeList;
            }
            set
            {
                m_ActivityActionCodeList = value;
                cbActivityActionCode.DataSource = m_ActivityActionCodeList;
                cbActivityActionCode.DisplayMember = "ActionName";
            }
        }
        /// <summary>
        /// The suspense action box is also required by CheckForMissingEntries whenever cbAssign has
        /// a selection.
        /// </summary>
        public List<ActionCode> SuspenseActions
        {
            get
            {
                return m_SuspenseActionCodeList;
            }
            set
            {
                m_SuspenseActionCodeList = value;
                cbSuspenseActionCode.DataSource = m_SuspenseActionCodeList;
                cbSuspenseActionCode.DisplayMember = "ActionName";
            }
        }

        #endregion

        #region Control Utility Functions

        //Call this from the proper event to display the Activity Panel
        private void ShowActivityPanel()
        {
            try
            {
                // Layout is suspended while visibility and sizes change so the region lays out
                // once in its final state; the finally block resumes and repaints it even if a
                // step throws.
                SuspendLayout();
                btnActivity.Visible = true;
                errorPanel.Hide();
                activityPanel.Show();
                // Due dates are limited to the range from now to one year ahead, recomputed each
                // time the panel is shown.
                dtpDueDate.MinDate = DateTime.Now;
                dtpDueDate.MaxDate = DateTime.Now.AddYears(1);
                picLogo.Show();

                // The region takes the full activity height and mainPanel that height less the top
                // margin, the same rule the other panel helpers use with their own heights.
                Height = SizeConstants.CreateActivityHeight;
                mainPanel.Height = SizeConstants.CreateActivityHeight - SizeConstants.TopMarginHeight;
            }
            finally { this.ResumeLayout(); this.Refresh(); }

            try
            {
                // Reflow asks Outlook to lay the window out again for the new height; its failures
                // are ignored so the panel still shows.
                this.OutlookFormRegion.Reflow();
            }
            catch { }

            //Populate controls that do not require MailMessage data
            Task.Run(() => this.PopulateActivityPanelAsync()).ContinueWith((Task value) =>
                {
                    // The continuation runs on a pool thread, so Invoke is needed to reach the UI
                    // thread. Calling the person handler with nulls loads the policies of whatever
                    // person is selected once PopulateActivityPanelAsync finishes; with no
                    // selection it returns at once.
                    this.Invoke(new Action(() => { CustName_SelectedIndexChanged(null, null); }));
                });
        }

        //Call this from the proper event to display the Error Panel
        private void ShowErrorPanel()
        {
            // The reconnect button is reset here because Reconnect_Clicked leaves it disabled
            // after a successful reconnect.
            btnActivity.Visible = false;
            activityPanel.Hide();
            createdPanel.Hide();
            errorPanel.Show();
            btnReconnect.Text = "Reconnect";
            btnReconnect.Enabled = true;
            picLogo.Show();

            // The error and created panels share the smaller created height.
            Height = SizeConstants.CreatedHeight;
            mainPanel.Height = SizeConstants.CreatedHeight - SizeConstants.TopMarginHeight;
            try
            {
                this.OutlookFormRegion.Reflow();
            }
            catch { }
        }

        /// <summary>
        /// Collapses the region to 5 pixels with every panel and the logo hidden; it is the
        /// starting state in the showing handler and the state used when no person matches the
        /// recipients.
        /// </summary>
        private void HidePanels()
        {
            try
            {
                SuspendLayout();
                btnActivity.Visible = false;
                errorPanel.Hide();
                activityPanel.Hide();
                createdPanel.Hide();
                picLogo.Hide();

                this.BackColor = System.Drawing.SystemColors.Window;
                Height = 5;
                // mainPanel keeps the created height even while the region itself is 5 pixels
                // high.
                mainPanel.Height = SizeConstants.CreatedHeight - SizeConstants.TopMarginHeight;
                try
                {
                    this.OutlookFormRegion.Reflow();
                }
                catch { }
            }
            finally { this.ResumeLayout(); }
        }

        //Call this from the proper event to display the Status Panel
        private void ShowCreatedPanel()
        {
            // Shows the already-recorded message with the link that opens the person's activities.
            try
            {
                //need to do this otherwise Outlook might display form before gui is ready
                SuspendLayout();
                btnActivity.Visible = false;
                errorPanel.Hide();

                // The message text comes from the service rather than from the designer's default
                // label text.
                lblCreated.Text = this.m_AgencyService.ActivityPreviouslyCreatedMessage;
                lnkViewActivities.Visible = true;

                createdPanel.Show();
                picLogo.Show();
                Height = SizeConstants.CreatedHeight;
                mainPanel.Height = SizeConstants.CreatedHeight - SizeConstants.TopMarginHeight;

                try
                {
                    this.OutlookFormRegion.Reflow();
                }
                catch { }
            }

            finally {
                this.ResumeLayout();
                this.Refresh();
            }
        }

        /// <summary>
        /// Reuses the created panel with a caller-supplied message and the activities link hidden,
        /// for example the wait message shown while service data loads.
        /// </summary>
        private void ShowStatusPanel(string statusMessage)
        {
            try
            {
                SuspendLayout();
                btnActivity.Visible = false;
                errorPanel.Hide();

                lblCreated.Text = statusMessage;
                lnkViewActivities.Visible = false;

                createdPanel.Show();
                picLogo.Show();
                Height = SizeConstants.CreatedHeight;
                mainPanel.Height = SizeConstants.CreatedHeight - SizeConstants.TopMarginHeight;

                try
                {
                    this.OutlookFormRegion.Reflow();
                }
                catch { }
            }
            finally
            {
                this.ResumeLayout();
                this.Refresh();
            }
        }

        //This call will populate all data that does not require Email Recipient information
        private async Task PopulateActivityPanelAsync()
        {
            //Send to main gui thread
            m_SyncContext.Post(p =>
            {
                // These boxes stay disabled until their data arrives; the later posts in this
                // method and in PopulateEmployeeDataAsync enable them again.
                this.cbAssign.Enabled = false;
                this.cbActivityActionCode.Enabled = false;
                this.cbSuspenseActionCode.Enabled = false;
                //Set Default before the rest load so the combo box doesn't jump around
                cbPriority.SelectedIndex = cbPriority.FindString("Normal");

            }, null);

            //Run Suspense Actioncode calls
            Task<bool> employeeTask = this.PopulateEmployeeDataAsync();

            // All four requests start before the first await, so they run at the same time and the
            // awaits below only collect their results.
            Task<List<ActionCode>> actCodeTask = this.m_AgencyService.GetActionCodesAsync("Activity");
            Task<List<ActionCode>> susCodeTask = this.m_AgencyService.GetActionCodesAsync("Suspense");
            Task<DocumentTypes> docTypesTask = this.m_AgencyService.GetAvailableDocTypeListAsync();

            // Awaited only to order completion; PopulateEmployeeDataAsync posts its own UI updates
            // and always returns true.
            await employeeTask;
            List<ActionCode> actActionCodes = await actCodeTask;
            // ActionIndex reads MailMessage.Direction, so MailMessage must already be set when
            // this panel is populated.
            int activityEmailIndex = ActionIndex(actActionCodes);

            List<ActionCode> susActionCodes = await susCodeTask;
            int suspenseEmailIndex = ActionIndex(susActionCodes);

            DocumentTypes docTypes = await docTypesTask;

            //Update Control Data Sources on Main GUI thread
            m_SyncContext.Post(p =>
            {
                // Binding the list first and then setting the index computed off the UI thread
                // selects the email action, or leaves no selection when the index is -1.
                this.ActivityActions = actActionCodes;
                this.cbActivityActionCode.SelectedIndex = activityEmailIndex;
                this.cbActivityActionCode.Enabled = true;

                this.SuspenseActions = susActionCodes;
                this.cbSuspenseActionCode.SelectedIndex = suspenseEmailIndex;
                this.cbSuspenseActionCode.Enabled = true;

                //Set DocType List globally.
                m_DocTypes = docTypes;
            }, null);

        }

        /// <summary>
        /// Fetches the agency employees and fills cbAssign through Items rather than a data source.
        /// A single-space entry is added beside the employees; it is not an Employee, so choosing
        /// it leaves Assign_SelectedIndexChanged with no Id and the due date disabled.
        /// </summary>
        private async Task<bool> PopulateEmployeeDataAsync()
        {
            List<Interface_Entity> employees = await this.m_AgencyService.GetAgencyEmployeesAsync();
            //Send to main gui thread
            m_SyncContext.Post(p =>
            {
                //For cbAssign, we will use Lastname, firstname as the display member and EmployeeCode as the value member
                cbAssign.DisplayMember = Properties.Resources.DisplayMember;
                // The display member set from resources is overwritten with FullName just below;
                // the value member from resources stays.
                cbAssign.ValueMember = Properties.Resources.ValueMember;

                //Add Columns and configure their width
                cbAssign.DisplayMember = "FullName";
                // Items are cleared first so a repeated load does not duplicate the employees.
                cbAssign.Items.Clear();
                cbAssign.Items.Add(new ComboboxData<string, string>(" ", " "));
                cbAssign.Items.AddRange(employees.ToArray());
                cbAssign.Sorted = true;
                cbAssign.Enabled = true;

            }, null);

            // Returns true in every case; there is no failure path here.
            return true;
        }

        //Loads the policies of the selected customer; non-customers have no policies
        private async Task<bool> PopulatePolicyDataAsync()
        {
            // Non-customers have no policies, so the dependent boxes are cleared and the call
            // still counts as success.
            if (SelectedPerson.Type != EntityType.Customer)
            {
                //Send to main gui thread
                m_SyncContext.Post(p =>
                {
                    cbPolicies.Items.Clear();
                    cbPolicies.SelectedItem = null;
                    cbEffDate.SelectedItem = null;
                    cbClaims.SelectedItem = null;
                }, null);

                return true;
            }

            try
            {
                // Guid.Parse throws for an Id that is not a GUID; that and any service failure are
                // caught below and reported as false without touching the UI.
                m_PolicyList = await m_AgencyService.FindPoliciesAndSubmissionsByCustomerIdAsync(Guid.Parse(SelectedPerson.Id));
                //Newest policies first
                m_PolicyList.Sort((x, y) => DateTime.Compare(y.EffectiveDate ?? DateTime.MinValue, x.EffectiveDate ?? DateTime.MinValue));
            }
            catch
            {
                // On failure m_PolicyList is left as it was and the policy box is not refilled.
                return false;
            }

            if (m_PolicyList == null)
            {
                // A null result from the service is also reported as false with the box left
                // unchanged.
                return false;
            }

            //Send to main gui thread
            m_SyncContext.Post(s =>
            {
                cbPolicies.Items.Clear();
                cbPolicies.DisplayMember = Properties.Resources.DisplayMember;
                cbPolicies.ValueMember = Properties.Resources.ValueMember;
                m_PolicyList.ForEach(p =>
                {
                    // Each entry shows the resource format filled with policy number, line of
                    // business and effective date, and carries the policy Id as its value for
                    // Policies_SelectedIndexChanged.
                    cbPolicies.Items.Add(new ComboboxData<string, Guid?>(string.Format(Properties.Resources.PolicyFormat, p.PolicyNumber, p.LineOfBusiness, p.EffectiveDate), p.Id));
                });
                // The trailing No Policy entry carries Guid.Empty, which
                // Policies_SelectedIndexChanged treats as no policy. Since the list is sorted
                // newest first, index 0 picks the newest policy, or No Policy when the customer
                // has none.
                cbPolicies.Items.Add(new ComboboxData<string, Guid>("No Policy", Guid.Empty));
                // Setting SelectedIndex raises SelectedIndexChanged, which loads the transactions
                // and claims of the chosen policy.
                cbPolicies.SelectedIndex = 0;
            }, null);

            return true;
        }

        /// <summary>
        /// Fills both descriptions from the mail subject, with a "Subject: " prefix on the activity
        /// one only; MailMessage must be set before this is called.
        /// </summary>
        private void DefaultDescriptionFields()
        {
            //DefaultDescriptionFields
            tbActivityDescription.Text = $"Subject: {MailMessage.Subject}";
            txtSuspenseDescription.Text = $"{MailMessage.Subject}";
            //End DefaultDescriptionFields
        }

        /// <summary>
        /// Reads the selection as dynamic because policy entries carry Guid? values while the No
        /// Policy entry carries Guid; both expose Value. The clearing post is queued before the
        /// loading posts, and posts run in queue order on the UI thread, so old data is always
        /// cleared before new data appears.
        /// </summary>
        private async void Policies_SelectedIndexChanged(object sender, EventArgs e)
        {
            dynamic policyData = this.cbPolicies.SelectedItem;

            //Clear existing data
            m_SyncContext.Post(p =>
            {
                this.PolicyTransaction = null;
                this.SelectedPolicy = null;
                this.PolicyClaims = null;
                this.cbEffDate.ResetText();
                this.cbClaims.ResetText();
            }, null);

            // Guid.Empty marks the No Policy entry, so for it only the clearing step runs and both
            // dependent boxes stay empty.
            if (policyData != null && policyData.Value != Guid.Empty)
            {
                // The Id is copied into a local so the lambdas below capture a plain Guid rather
                // than the dynamic item.
                Guid Id = policyData.Value;

                //Send to main gui thread
                m_SyncContext.Post(s =>
                {
                    // SelectedPolicy stays null when no listed policy has this Id; Save_Click then
                    // sends a null policy.
                    SelectedPolicy = m_PolicyList.FirstOrDefault(p => { return p.Id == Id; });
                    this.cbEffDate.Enabled = false;
                    this.cbClaims.Enabled = false;

                }, true);

                // Task.Run unwraps the returned task, so each variable holds the service's list
                // result directly.
                Task<List<PolicyTransaction>> polTransTask = Task.Run(() => { return m_AgencyService.FindTransactionsByPolicyAsync(Id); });
                // Claims are requested with the same policy Id as the transactions, and both
                // requests run at the same time.
                Task<List<PolicyClaims>> polClaimsTask = Task.Run(() => { return m_AgencyService.FindClaimsbyTransactionAsync(Id); });


                //Get Transactions
                await polTransTask;
                await polClaimsTask;

                m_SyncContext.Post(s =>
                {
                    // Result does not block here because both tasks were awaited before this post
                    // was queued.
                    this.PolicyTransaction = polTransTask.Result;
                    this.cbEffDate.Enabled = true;

                    this.PolicyClaims = polClaimsTask.Result;
                    this.cbClaims.Enabled = true;
                    // -1 leaves no claim selected, so Save_Click sends null claim fields unless
                    // the user picks a claim.
                    this.cbClaims.SelectedIndex = -1;

                }, null);
            }
        }

        //Utility function to auto select the "Email (In)" or "Email (Out)" actiones based on our direction
        private int ActionIndex(List<ActionCode> cbList)
        {
            // Returns the index of the entry named EMAIL_IN for inbound mail or EMAIL_OUT for
            // outbound mail. Other directions, or a list without that name, give -1. For example,
            // outbound mail with EMAIL_OUT at position 2 returns 2.
            int retIndex = -1;
            //Need to auto populate Action Codes with data here since we have all information
            if (MailMessage.Direction == MailDirection.Inbound && cbList.Find(o => o.ActionName.Equals(EMAIL_IN)) != null)
            {
                retIndex = cbList.FindIndex(o => o.ActionName.Equals(EMAIL_IN));
            }
            else if (MailMessage.Direction == MailDirection.Outbound && cbList.Find(o => o.ActionName.Equals(EMAIL_OUT)) != null)
            {
                retIndex = cbList.FindIndex(o => o.ActionName.Equals(EMAIL_OUT));
            }

            return retIndex;
        }

        /// <summary>
        /// The due date is enabled only when an Employee with a non-blank Id is selected; the blank
        /// entry or typed text disables it. Every selection change also resets the date to now.
        /// Save_MouseHover reads the enabled state to tell whether a suspense will be created.
        /// </summary>
        private void Assign_SelectedIndexChanged(object sender, EventArgs e)
        {
            Employee employee = cbAssign.SelectedItem as Employee;
            var selectedUser = employee?.Id;

            dtpDueDate.Enabled = String.IsNullOrWhiteSpace(selectedUser) == false;
            dtpDueDate.Value = DateTime.Now;
        }

        /// <summary>
        /// Runs on SelectionChangeCommitted and once after the activity panel loads. It records the
        /// selected person, shows or hides the policy fields by entity type, disables the dependent
        /// boxes, loads the policies and then enables the policy box again.
        /// </summary>
        private async void CustName_SelectedIndexChanged(object sender, EventArgs e)
        {
            //If they deleted the whole thing then return.
            if (this.cbCustName.SelectedIndex == -1)
            {
                // -1 means nothing is selected, so there is no person whose policies could be
                // loaded.
                return;
            }
            // SelectedPerson is set here, before the queued posts and the policy load read it.
            SelectedPerson = this.cbCustName.SelectedItem as Interface_Entity;

            //Send to main gui thread
            m_SyncContext.Post(p =>
            {
                ShowHideRelevantFields(SelectedPerson.Type);
                //Disable controls until data is loaded
                cbPolicies.Enabled = false;
                cbEffDate.Enabled = false;
                cbClaims.Enabled = false;
            }, null);

            // PopulatePolicyDataAsync posts its own updates; this await only makes sure the box is
            // enabled after the load. Its false result is ignored, so the box is enabled again
            // even after a failed load.
            await Task.Run(() => { return this.PopulatePolicyDataAsync(); });

            //Send to main gui thread
            m_SyncContext.Post(p =>
            {
                cbPolicies.Enabled = true;

            }, null);

            // Clears the stored search text and returns the box to black text now that a person is
            // chosen.
            this.SetupComboboxLookOnSelectedCustomer();
        }

        //Utility function to show and hide relevant fields for Suspense creation
        private void ShowHideRelevantFields(EntityType selectedName)
        {
            // Policy, effective date and claim fields apply to customers only and are hidden for
            // every other entity type.
            if (selectedName == EntityType.Customer)
            {
                lblPolicy.Show();
                lblEffDate.Show();
                lblClaims.Show();
                cbPolicies.Show();
                cbEffDate.Show();
                cbClaims.Show();
            }
            else //Non-Customers don't have Policies
            {
                lblPolicy.Hide();
                lblEffDate.Hide();
                lblClaims.Hide();
                cbPolicies.Hide();
                cbEffDate.Hide();
                cbClaims.Hide();
            }
        }


        /// <summary>
        /// Reads the person type and Id that Save_Click stored on the mail item, asks the service
        /// for a link to that entity's activity detail and opens it with the shell. The service
        /// call is waited on synchronously, so the UI thread waits for the answer. Enum.Parse
        /// throws when the stored type is not an EntityType name.
        /// </summary>
        private void AMS360Link_Clicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EntityType entityType = (EntityType)Enum.Parse(typeof(EntityType), m_OutlookMailItem.GetPersonEntityType());
            string entityId = m_OutlookMailItem.GetPersonEntityId();
            string url = this.m_AgencyService.GetUrlToEntityActivityDetailAsync(entityType, entityId).GetAwaiter().GetResult();
            // Nothing opens when the service returns no link or only whitespace.
            if (url != null && !string.IsNullOrWhiteSpace(url))
            {
                System.Diagnostics.Process.Start(url);
            }
        }

        /// <summary>
        /// Disables the button while reconnecting. After a successful check it stays disabled with
        /// the "Connected!" text; a failed check restores "Reconnect" so the user can try again.
        /// </summary>
        private void Reconnect_Clicked(object sender, EventArgs e)
        {
            this.btnReconnect.Enabled = false;
            this.btnReconnect.Text = "Reconnecting...";
            this.m_AgencyService.ReconnectToAgencyService();

            if (this.m_AgencyService.IsAgencyServiceAlive() == true)
            {
                this.btnReconnect.Text = "Connected!";
            }
            else
            {
                this.btnReconnect.Text = "Reconnect";
                this.btnReconnect.Enabled = true;
            }
        }

        #endregion

        #region Control Events

        //Use this to set tooltips to work for drop downs
        private void DBToolTip(object sender, EventArgs e)
        {
            // Shared MouseHover handler for several combo boxes: shows the box's current text as a
            // tooltip and widens the drop-down to fit its widest item. Width errors are ignored.
            ComboBox comboBox = (ComboBox)sender;
            m_ToolTip.SetToolTip(comboBox, comboBox.Text);
            try
            {
                comboBox.DropDownWidth = DropDownWidth(comboBox);
            }
            catch { }

            // Clears any text highlight left in the box after the text is read for the tooltip.
            comboBox.SelectionLength = 0;
        }

        //Calculates the width to use for the drop down portion based on the combobox contents
        private int DropDownWidth(ComboBox myCombo)
        {
            // Measures each item's ToString text with a throwaway Label's PreferredWidth and
            // returns the largest width; an empty box gives 0.
            int maxWidth = 0;
            Label testLabel = new Label();

            foreach (var s in myCombo.Items)
            {
                testLabel.Text = s.ToString();
                int width = testLabel.PreferredWidth;
                if (width > maxWidth)
                {
                    maxWidth = width;
                }
            }
            // The label is only a measuring tool and is disposed once every item has been
            // measured.
            testLabel.Dispose();
            return maxWidth;
        }

        private void Save_MouseHover(object sender, EventArgs e)
        {
            // An enabled due date means an assignee was chosen, so saving will also create a
            // suspense.
            string tipText = !dtpDueDate.Enabled ? "Save Activity" : "Save Activity and Suspense";

            m_ToolTip.Show(tipText, btnActivity);
        }

        private void Save_Click(object sender, EventArgs e)
        {
            // Checks the required action codes, then stamps the person, type and policy on the
            // mail item. Outbound mail caches every field on the item with the create-on-send flag
            // and is saved, so the records are created when it is sent. Other mail creates the
            // activity now, stores its Id on the item, then creates a suspense when an assignee is
            // chosen. A Guid.Empty from either create shows the error panel and stops.
            List<string> errorList = new List<string>();

            //Stop if we are missing required fields
            if (CheckForMissingEntries(errorList).Count > 0)
            {
                // For example, with an assignee chosen and both codes missing the message lists
                // "Suspense Action Code, Activity Action Code".
                var errorDataString = string.Join(", ", errorList.ToArray());
                MessageBox.Show($"Please enter data for required field: {errorDataString}.", "AMS360 - message");
                return;
            }

            // Disabling the panel keeps its inputs from changing while the records are saved or
            // created.
            activityPanel.Enabled = false;

            //Set data for email
            this.m_OutlookMailItem.SetPersonEntityId(SelectedPerson.Id);
            this.m_OutlookMailItem.SetPersonEntityType(SelectedPerson.Type.ToString());
            // SelectedPolicy is null for non-customers and for the No Policy entry, so a null
            // policy Id is stored.
            this.m_OutlookMailItem.SetPolicyId(SelectedPolicy?.Id);

            //Suspense Stuff
            string assignTo = (cbAssign.SelectedItem as Employee)?.Id;
            // Claim values are used only when the selected item is a PolicyClaims; with no claim
            // selected all three are null.
            Guid? claimId = (cbClaims.SelectedItem as PolicyClaims)?.ClaimId;
            string claimText = (cbClaims.SelectedItem as PolicyClaims)?.ClaimNumber;
            DateTime? claimDate = (cbClaims.SelectedItem as PolicyClaims)?.LossDate;

            //If email is outbound then we need to cache data to create records in outlook post save
            if (MailMessage.Direction == MailDirection.Outbound)
            {
                //Set the Create flag that the newMailEx SendEvent will check to create activity/Suspense on send
                this.m_OutlookMailItem.SetCreateOnSendFlag();

                //Activity Fields
                this.m_OutlookMailItem.SetActivityDescription(tbActivityDescription.Text);
                // The date and time are sent with no offset conversion so the server sees the same
                // clock time the user picked.
                this.m_OutlookMailItem.SetActivityTransDate(GetDateTimeWithNoOffset(dtpDate.Value));
                this.m_OutlookMailItem.SetActivityAction((cbActivityActionCode.SelectedItem as ActionCode)?.ActionName);
                this.m_OutlookMailItem.SetPolicyTransactionEffDate((cbEffDate.SelectedItem as PolicyTransaction)?.TransactionEffectiveDate);
                this.m_OutlookMailItem.SetClaimId(claimId);
                this.m_OutlookMailItem.SetClaimText(claimText);
                this.m_OutlookMailItem.SetClaimDate(claimDate);
                // Only attachments flagged true are sent; the whole list can be replaced when the
                // attachment form closes.
                var activityAttachmentData = m_updatedAttachments.Where(a => a.Item1).Select(a => a.Item2).ToList();
                this.m_OutlookMailItem.SetAttachments(activityAttachmentData);

                //Suspense Fields
                if (!String.IsNullOrWhiteSpace(assignTo))
                {
                    // Suspense fields are cached only when an assignee Id exists, the same rule
                    // the other branch uses before it creates a suspense.
                    this.m_OutlookMailItem.SetAssignTo(assignTo);
                    this.m_OutlookMailItem.SetDueDate(GetDateTimeWithNoOffset(dtpDueDate.Value).Date);
                    this.m_OutlookMailItem.SetSuspenseDescription(txtSuspenseDescription.Text);
                    // Priority is stored as the selected item's text, such as Normal, which the
                    // panel selects by default.
                    this.m_OutlookMailItem.SetSuspensePriority(cbPriority.SelectedItem.ToString());
                    this.m_OutlookMailItem.SetSuspenseAction((cbSuspenseActionCode.SelectedItem as ActionCode)?.ActionName);
                    this.m_OutlookMailItem.SetPolicyEffDate(SelectedPolicy?.EffectiveDate);
                }

                // Saving keeps the cached values with the item so they are still there when it is
                // sent.
                m_OutlookMailItem.Save();
            }
            else  //Otherwise just send the request along to create the records.
            {
                //Reload Email Message from Outlook and then request another update to get Attachment information
                MailMessage = m_OutlookMailItem.ToMailMessage(true);

                //Update MailMessage with modified Attachment Data
                MailMessage.Attachments = m_updatedAttachments.Where(a => a.Item1).Select(a => a.Item2).ToList();

                // The activity is built from the same fields the outbound branch caches, but it is
                // sent to the service at once.
                Activity activity = new Activity()
                {
                    PersonEntityId = SelectedPerson.Id,
                    PersonEntityType = SelectedPerson.Type.ToString(),
                    PolicyId = SelectedPolicy?.Id,
                    Email = MailMessage,
                    CommentTran = tbActivityDescription.Text,
                    TransEffDate = (cbEffDate.SelectedItem as PolicyTransaction)?.TransactionEffectiveDate,
                    TransDate = GetDateTimeWithNoOffset(dtpDate.Value),
                    ActionComment = (cbActivityActionCode.SelectedItem as ActionCode)?.ActionName,
                    ClaimId = claimId,
                    ClaimText = claimText,
                    ClaimDate = claimDate

                };

                // Guid.Empty signals that the service did not create the activity.
                Guid actId = this.m_AgencyService.CreateActivity(activity);
                if (actId == Guid.Empty)
                {
                    ShowErrorPanel();
                    return;
                }

                //Need to cache Activity Id 
                m_OutlookMailItem.SetActivityId(actId);
                // Saving keeps the new activity Id with the mail item in Outlook.
                m_OutlookMailItem.Save();

                if (!String.IsNullOrWhiteSpace(assignTo))
                {
                    // The suspense reuses the person, policy and mail message of the activity and
                    // takes the policy's effective date as its transaction effective date.
                    Suspense suspense = new Suspense()
                    {
                        PersonEntityId = SelectedPerson.Id,
                        PersonEntityType = SelectedPerson.Type.ToString(),
                        PolicyId = SelectedPolicy?.Id,
                        PolicyTransactionEffectiveDate = SelectedPolicy?.EffectiveDate,
                        AssignToEmpCode = assignTo,
                        DueDate = GetDateTimeWithNoOffset(dtpDueDate.Value).Date,
                        Email = MailMessage,
                        SuspenseDescription = txtSuspenseDescription.Text,
                        SuspenseActionCode = (cbSuspenseActionCode.SelectedItem as ActionCode)?.ActionName,
                        Priority = cbPriority.SelectedItem.ToString()

                    };

                    //Make the request
                    if (this.m_AgencyService.CreateSuspense(suspense) == Guid.Empty)
                    {
                        // The activity already exists at this point, so a failed suspense leaves
                        // the activity recorded with its Id saved on the item.
                        ShowErrorPanel();
                        return;
                    }
                }
            }

            //Outlook saved data, so now we can update Region to display the rest of the data
            HidePanels();
            // Hiding first and then showing the created panel runs on both successful paths.
            ShowCreatedPanel();
        }

        //Checks for required entries
        //Returns a list of errors should it exist
        private List<string> CheckForMissingEntries(List<string> ErrorList)
        {
            //Check if Suspense is set, and if so, the Action Codes also need to be set.
            if (cbAssign.SelectedIndex != -1)
            {
                // Any selection in cbAssign, including the blank entry, makes the suspense action
                // code required. Each missing code adds its name and turns its label red; a filled
                // one turns the label black again. The caller's list is filled and returned.
                if (cbSuspenseActionCode.SelectedIndex == -1)
                {
                    ControlForeColor(lblSusAction, isError: true);
                    ErrorList.Add("Suspense Action Code");
                }
                else
                {
                    ControlForeColor(lblSusAction, isError: false);
                }
            }

            if (cbActivityActionCode.SelectedIndex == -1)
            {
                ControlForeColor(lblAction, isError: true);
                ErrorList.Add("Activity Action Code");
            }
            else
            {
                ControlForeColor(lblAction, isError: false);
            }

            return ErrorList;
        }

        //Utility function for Method CheckForMissingEntires
        //Colors label name red if required field is not set
        private void ControlForeColor(Control control, bool isError)
        {
            // Labels are always set to plain black when they are not in error.
            control.ForeColor = isError ? Color.Red : Color.Black;
        }

        //This control makes sure the user can't delete the default text
        private void Description_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Marks Backspace as an input key so it is passed to the control as a normal key
            // instead of being treated as a command key.
            bool isBackSpaceKey = e.KeyCode == Keys.Back;

            if (isBackSpaceKey)
            {
                // Only Backspace is changed; every other key keeps its default handling.
                e.IsInputKey = true;
            }
        }

        /// <summary>
        /// Compares the key code with Delete and marks that key handled; it is wired to the policy,
        /// assign, due date and both description boxes.
        /// </summary>
        private void DeleteIgnore(object sender, KeyEventArgs e)
        {
            //Don't allow delete
            if (e.KeyValue == (char)Keys.Delete)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Drops the Kind and wraps the value in a zero-offset DateTimeOffset, then reads back
        /// DateTime, which keeps the same clock digits with Kind Unspecified. For example, 3:00 PM
        /// local stays 3:00 PM with no UTC shift.
        /// </summary>
        private DateTime GetDateTimeWithNoOffset(DateTime time)
        {
            // Specifically ignore the timezone offset
            return new DateTimeOffset(
                DateTime.SpecifyKind(time, DateTimeKind.Unspecified),
                TimeSpan.Zero).DateTime;
        }
        #endregion

        private void TelverelFormRegion_ClientSizeChanged(object sender, EventArgs e)
        {
            //The table has no columns yet while the region is scaled as it is built
            if (tblGeneral.GetColumnWidths().Length == 0) return;
            // The first tblGeneral column is the space left for the activity panel next to the
            // logo and Save column.
            int minWidth = tblGeneral.GetColumnWidths()[0];
            // Below the activity group's fixed minimum width of 1019 the content no longer fits,
            // so the horizontal scrollbar appears; for example, a column of 800 shows it and a
            // column of 1100 hides it.
            bool showScrollBar = minWidth < grpCreateActivity.MinimumSize.Width;
            this.ActivityScrollbar.Visible = showScrollBar;

            // Hiding the scrollbar also restores the default positions so no scrolled offset is
            // left over.
            if (showScrollBar) SetVAndHScrollbars();
            else SetDefaultLocation();

            // While composing outbound mail, the region is matched to the active window's width,
            // with mainPanel 10 pixels narrower.
            if (MailMessage?.Direction == MailDirection.Outbound)
            {
                int w = this.OutlookFormRegion.Application.ActiveWindow().Width;
                this.Width = w;
                mainPanel.Width = w - 10;
            }

        }
        //Only gets fired first time Region is shown.
        private void ActivityRegion_FormRegionShowing(object sender, EventArgs e)
        {
            // Every Post in this class uses this context, so it must be captured here before any
            // background task starts.
            m_SyncContext = SynchronizationContext.Current;
            //A default for initial loading
            HidePanels();
            //If we cannot connect to the service, show the error panel and bail.
            if (this.m_AgencyService.IsAgencyServiceAlive() == false)
            {
                // Without a live service nothing else can load, so the error panel with its
                // reconnect button is shown instead.
                ShowErrorPanel();
                return;
            }

            // Show a message to user, since getting data from AMS360 may take some time
            if (!this.m_AgencyService.CheckGetServiceReady())
            {
                // The wait message appears only when service data is not ready yet; the loop below
                // waits either way.
                ShowStatusPanel("Please wait... Getting data from AMS360");
            }

            // Polls every 100 ms on a pool thread and ends only when the service reports Loaded.
            // The continuation is scheduled on the captured UI context and then initializes the
            // region data.
            Task.Run(() =>
             {
                 // Wait until  data is ready
                 do
                 {
                     Thread.Sleep(100);
                 }
                 while (this.m_AgencyService.CurrentDataLoadState != DataLoadState.Loaded);
             }).ContinueWith((Task value) =>
             {
                 this.Invoke(new Action(InitializeRegionData));
             }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Any added attachment makes the attachments link visible. Non-embedded attachments are
        /// also recorded as included (true) with their metadata, raw data and a Base64 copy;
        /// embedded items are not recorded.
        /// </summary>
        private void AttachmentAdd(Outlook.Attachment attachment)
        {
            lnkActivityAttch.Visible = true;
            if (attachment.Type != Outlook.OlAttachmentType.olEmbeddeditem)
            {
                var attachmentData = (true, new Attachment()
                {
                    DisplayName = attachment.DisplayName,
                    FileName = attachment.FileName,
                    PathName = attachment.PathName,
                    MimeType = attachment.GetMimeTag(),
                    Data = attachment.GetData(),
                    Size = attachment.Size,
                    Base64Data = Convert.ToBase64String(attachment.GetData())
                });
                m_updatedAttachments.Add(attachmentData);
            }
        }

        private void AttachmentRemove(Outlook.Attachment attachment)
        {
            try
            {
                // Removes the entry whose FileName equals the removed attachment's DisplayName.
                // When none matches, FindIndex returns -1 and RemoveAt(-1) throws, which sends
                // control to the rebuild below.
                m_updatedAttachments.RemoveAt(m_updatedAttachments.FindIndex(a => a.Item2.FileName == attachment.DisplayName));
            }
            catch (Exception)
            {
                //Set to empty and then load existing (post removal) attachments
                m_updatedAttachments.Clear();
                // Rebuilds the list from the item's current non-embedded attachments, all marked
                // included, so earlier exclusions are not kept; errors while rebuilding leave the
                // list partly filled.
                try
                {
                    foreach (Outlook.Attachment a in m_OutlookMailItem.Attachments)
                    {
                        //Ignore embedded
                        if (a.Type != Outlook.OlAttachmentType.olEmbeddeditem)
                        {
                            m_updatedAttachments.Add((true, new Attachment
                            {
                                DisplayName = a.DisplayName,
                                FileName = a.FileName,
                                PathName = a.PathName,
                                MimeType = a.GetMimeTag(),
                                Data = a.GetData(),
                                Size = a.Size,
                                Base64Data = Convert.ToBase64String(a.GetData())}));
                        }
                    }
                }
                catch (Exception)
                {

                }

            }
            //If attachments does not exist, then don't show Attachment Label
            if (m_updatedAttachments.Any() == false)
            {
                // With no recorded attachments left, the link is hidden again.
                lnkActivityAttch.Visible = false;
            }
        }

        private void OutlookMailItemPropertyChange(string propertyName)
        {
            // Only To, CC and sent-on-behalf-of changes are handled; the match uses Contains on
            // each constant, so a property name that is part of one of them also passes.
            List<string> propertyTypes = new List<string>() { EmailConstants.Property_To, EmailConstants.Property_CC, EmailConstants.Property_SentOnBehalfOfName };
            if (propertyTypes.Any(s => s.Contains(propertyName)))
            {
                this.SuspendLayout();
                if (propertyName == EmailConstants.Property_SentOnBehalfOfName)
                {
                    //If sent on behalf of the from will be actual user in AMS
                    MailMessage = m_OutlookMailItem.ToMailMessage(false);
                    // For sent-on-behalf-of changes the person search uses only the From address.
                    PersonList = m_AgencyService.FindAllPeopleByEmails(new List<string> { MailMessage.From });
                }

                if (propertyName == EmailConstants.Property_To)
                {
                    MailMessage = m_OutlookMailItem.ToMailMessage(false);
                    // For To changes all message addresses are searched, then the previously
                    // selected person is reselected when possible. A CC change only reaches the
                    // visibility step below, using the existing list.
                    PersonList = m_AgencyService.FindAllPeopleByEmails(MailMessage.Addresses);
                    if (SelectedPerson != null)
                    {
                        cbCustName.SelectedItem = SelectedPerson;
                    }
                }
                if (PersonList?.Count > 0)
                {
                    // The activity panel is shown only while the region is shorter than the
                    // activity layout, so a panel already open is not reloaded on each change.
                    if (mainPanel.Height < SizeConstants.CreateActivityHeight - SizeConstants.TopMarginHeight)
                    {
                        ShowActivityPanel();
                    }

                }
                else
                {
                    // With no matching person the region collapses.
                    HidePanels();
                }
                this.ResumeLayout();
            }
        }

        private void lnkActivityAttch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the attachment form over the region with the current list and document types
            // and disables the region until the form closes. Removing the close handler before
            // adding it keeps exactly one CloseAttachmentForm subscription however often the link
            // is clicked.
            m_attachmentForm = new ActivityAttachmentForm(m_updatedAttachments, m_DocTypes);
            //Attach to cleanup when the main form closes
            //In case they had the attachment form open
            this.FormRegionClosed -= CloseAttachmentForm;
            this.FormRegionClosed += CloseAttachmentForm;
            if (m_attachmentForm == null)
            {
                return;
            }

            this.Enabled = false;
            m_attachmentForm.Show(this);
            // FormClosing copies the form's result list back before FormClosed enables the region
            // again.
            m_attachmentForm.FormClosing += AttachmentFormClosing;
            m_attachmentForm.FormClosed += AttachmentFormClosed;
        }

        private void CloseAttachmentForm(object sender, EventArgs e)
        {
            // Runs when the region closes and cancels the most recently opened attachment form.
            m_attachmentForm.Cancel();
        }


        private void AttachmentFormClosing(object sender, EventArgs e)
        {
            // The form's result replaces the attachment list, and Save_Click sends only its
            // entries flagged true.
            m_updatedAttachments = m_attachmentForm.resultAttachments;
        }

        private void AttachmentFormClosed(object sender, EventArgs e)
        {
            // Returns focus to the region once the attachment form is gone.
            this.Enabled = true;
            this.Focus();
        }

        //Capture matching CTRL+V combination and enhance functionality 
        //to allow inserting text on non-empty text selection
        private void PasteText(object sender, PreviewKeyDownEventArgs e)
        {
            // Pastes clipboard text itself: removes any selection, inserts the text at the caret
            // kept within the text length and moves the caret past the insert. For outbound mail
            // the counter skips a Ctrl+V while it is odd. For example, after a paste it is 1, so
            // an immediate second Ctrl+V is skipped and raises it to 2, and a third pastes; any
            // other key also adds one.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.V)
            {
                if (m_OutlookMailItem.GetDirection() == MailDirection.Outbound && m_PasteCounter % 2 != 0)
                {
                    m_PasteCounter++;
                    return;
                }
                var textBox = sender as TextBox;
                string strPasteText = Clipboard.GetText();

                int startSelection = textBox.SelectionStart;
                if (textBox.SelectionLength != 0)
                {
                    textBox.Text = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength);
                }

                // Keeps the caret start within the text so Insert below gets a valid index.
                startSelection = textBox.Text.Length > startSelection ? startSelection : textBox.Text.Length;
                textBox.SelectionStart = startSelection;

                //this is our enhancement for paste functionality
                textBox.Text = textBox.Text.Insert(textBox.SelectionStart, strPasteText);

                textBox.SelectionStart = startSelection + strPasteText.Length;
                // Resetting to 1 makes the counter odd again after every paste that is carried
                // out.
                m_PasteCounter = 1;
            }
            else
            {
                // Every key other than Ctrl+V moves the counter on by one.
                m_PasteCounter++;
            }
        }

        //this function handles clipboard manually because of bug described here https://support.microsoft.com/en-us/help/2705875/wrong-clipboard-content-is-pasted-when-arbitrary-text-is-copied-from-a-Windows-Form-containing-ton
        //can work incorrectly under Outlook 2013
        private void CopyText(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                // Writes the box's selected text to the clipboard on Ctrl+C.
                Clipboard.SetText((sender as TextBox).SelectedText);
            }
        }
        //Combination of the mouse double click handler and a control click
        private void tbActivityDescription_MouseClick(object sender, MouseEventArgs e)
        {
            SetFocusOnDescription(sender as TextBox);
        }

        //The double click and the click required two separate handlers
        private void tbActivityDescription_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SetFocusOnDescription(sender as TextBox);
        }

        //The double click and the click required two separate handlers
        private void txtSuspenseDescription_MouseClick(object sender, MouseEventArgs e)
        {
            SetFocusOnDescription(sender as TextBox);
        }

        //The double click and the click required two separate handlers
        private void txtSuspenseDescription_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SetFocusOnDescription(sender as TextBox);
        }

        //Common function for all the click handlers.
        private void SetFocusOnDescription(TextBox tb)
        {
            //Send Email focus to body, and then set the control with focus
            if (MailMessage.Direction == MailDirection.Outbound)
            {
                // For outbound mail, focus is first sent to the message body through the active
                // inspector's caption and then back to the clicked box; inbound mail is left
                // alone.
                BodyFocus.SetFocusOnBody(m_OutlookMailItem.Application.ActiveInspector().Caption);
                tb.Focus();
            }
        }

        private void cbCustName_Click(object sender, EventArgs e)
        {
            //If clicking on the cbCustName, restore the full list
            if (!PersonList.SequenceEqual(cbCustName.Items.OfType<Interface_Entity>().ToList()))
            {
                SetupInitItemsInCombo();
            }
        }

        private void SetupInitItemsInCombo()
        {
            cbCustName.AutoCompleteMode = AutoCompleteMode.None;
            // The data source is cleared first because Items cannot be changed while one is bound;
            // the items then come from PersonList directly.
            cbCustName.DataSource = null;
            cbCustName.DisplayMember = "DisplayValue";
            cbCustName.Items.Clear();
            cbCustName.Items.AddRange(PersonList.ToArray());
            // Clearing the stored search text keeps cbCustName_DropDownClosed from writing an old
            // search back into the box.
            m_textForSearch = string.Empty;
        }

        private void ShowWaterMark(bool isVisible)
        {
            // The flag makes cbCustName_DelayedTextChanged skip searching while the gray SEARCH
            // prompt is shown.
            m_isWatermarkDisplayed = isVisible;

            if (isVisible)
            {
                cbCustName.Text = SEARCH;
                cbCustName.SelectionStart = 0;
                cbCustName.ForeColor = Color.Gray;
            }
            else
            {
                // Hiding the prompt strips the SEARCH text but keeps anything the user typed.
                CheckSearchText();
                cbCustName.ForeColor = Color.Black;
            }
        }

        private void cbCustName_MouseWheel(object sender, MouseEventArgs e)
        {
            if (m_isSearchModeTurnedOn)
            {
                // Scrolling the list in search mode hides the customer tooltip so it does not stay
                // beside a different item.
                tooltipCustomerInfo.Hide(cbCustName);
            }
        }

        //Method draws tooltips to each cbCustName item on hover
        private void cbCustName_DrawItem(object sender, DrawItemEventArgs e)
        {
            // In search mode the box is owner-drawn: each item's text is painted in black across
            // the drop-down width. For the highlighted item while the list is open, the service's
            // info for that person is shown in a tooltip beside the list, or "No info" when it
            // returns none. That lookup runs on the UI thread while painting.
            if (m_isSearchModeTurnedOn)
            {
                var cb = (ComboBox)sender;

                // Draw the background of the ComboBox control for each item.
                // Draw the text of the list items.
                if (e.Index < 0)
                    return;
                var str = string.Empty;
                var info = string.Empty;
                str = string.Format(cb.GetItemText(cb.Items[e.Index]));
                e.DrawBackground();
                Rectangle rtString = new Rectangle(e.Bounds.X, e.Bounds.Y, cbCustName.DropDownWidth, e.Bounds.Height);
                using (var brs = new SolidBrush(Color.Black))
                    e.Graphics.DrawString(str, e.Font, brs, rtString);
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected && cb.DroppedDown)
                {
                    var element = (Interface_Entity)cb.Items[e.Index];
                    string customerInfo = this.m_AgencyService.FindCustInfoByCustId(element.Id);
                    info = string.IsNullOrEmpty(customerInfo) ? "No info" : customerInfo;
                    // Two pixels past the drop-down's right edge places the tooltip beside the
                    // list; for example, a width of 300 puts it at x 302.
                    int tooltipOffset = cb.DropDownWidth + 2;
                    tooltipCustomerInfo.Show(info, cb,
                        tooltipOffset, e.Bounds.Bottom);
                }
                e.DrawFocusRectangle();
            }
        }

        private void DeleteIgnoreAndRunSearch(object sender, KeyEventArgs e)
        {
            //Don't allow delete
            if (e.KeyValue == (char)Keys.Delete)
            {
                // Only Delete is marked handled here; the search itself starts from the delayed
                // text event.
                e.Handled = true;
            }
        }

        private void CheckSearchText()
        {
            // Removes the SEARCH text wherever it appears, so characters typed onto the prompt
            // keep only the typed part.
            if (cbCustName.Text.Contains(SEARCH))
                cbCustName.Text = cbCustName.Text.Replace(SEARCH, "");
        }

        private void cbCustName_TextChanged(object sender, EventArgs e)
        {

        }

        //Make drop down down list be wide enough and make drop down list visible
        private void SetupStyleForCombobox()
        {
            // Below 8 items the height is 16 pixels per item with at least one row, otherwise 130;
            // for example 0 items give 16, 5 give 80 and 12 give 130.
            cbCustName.IntegralHeight = false;
            cbCustName.DropDownHeight = (cbCustName.Items.Count < 8) ? Math.Max(cbCustName.Items.Count, 1) * 16 : 130;
            cbCustName.DropDownWidth = DropDownWidth(cbCustName);
            // IntegralHeight is off so the computed height is used exactly rather than rounded to
            // whole items.
            cbCustName.MaxDropDownItems = 8;
        }

        private void cbCustName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (m_isSearchModeTurnedOn)
            {
                // A key typed while the prompt shows removes it first, so the keystroke starts a
                // fresh search text.
                if (m_isWatermarkDisplayed)
                {
                    ShowWaterMark(false);
                }
                // Arming m_raiseUpdateData lets the next delayed text change run a search.
                m_raiseUpdateData = true;
            }
        }

        private void cbCustName_DropDownClosed(object sender, EventArgs e)
        {
            if (m_isSearchModeTurnedOn)
            {
                // If closing the list replaced the typed text with an item's text, the typed text
                // is restored with m_raiseUpdateData cleared so the restore does not start another
                // search.
                if (!string.IsNullOrEmpty(m_textForSearch) && m_textForSearch != cbCustName.Text)
                {
                    m_raiseUpdateData = false;
                    cbCustName.Text = m_textForSearch;
                }
                tooltipCustomerInfo.Hide(cbCustName);
            }
        }

        //Method runs search in AMS 360 and fills cbCustName with the results
        private void RunSearch()
        {
            // Runs only in search mode after a keystroke armed it. Non-empty text searches people
            // by name and lists the results, opening the list only when there are any. Empty text
            // puts back PersonList and the prompt. Errors are ignored and leave the box as it was
            // at that point.
            if (m_isSearchModeTurnedOn && m_raiseUpdateData)
            {
                try
                {
                    //Clear cbCustName
                    tooltipCustomerInfo.Hide(cbCustName);
                    List<Interface_Entity> entities = new List<Interface_Entity>();
                    if (!string.IsNullOrEmpty(cbCustName.Text))
                    {
                        //Retrieve AMS-360 customers with Name equals to text in cbCustName
                        entities = m_AgencyService.FindAllPeople(cbCustName.Text);
                    }
                    else
                    {
                        // With the text cleared the box returns to its starting search state
                        // instead of querying the service.
                        m_raiseUpdateData = false;
                        SetupInitItemsInCombo();
                        cbCustName.DrawMode = DrawMode.OwnerDrawFixed;
                        m_isSearchModeTurnedOn = true;
                        ShowWaterMark(true);
                        return;
                    }
                    // The typed text is saved before the items change and written back at the end,
                    // so the list update does not replace it.
                    m_textForSearch = cbCustName.Text;
                    //Parse Results and finish Search
                    cbCustName.Items.Clear();
                    if (entities.Count != 0)
                    {
                        cbCustName.Items.AddRange(entities.ToArray());
                    }
                    cbCustName.SelectionStart = cbCustName.Text.Length;
                    cbCustName.SelectionLength = 0;
                    // Cleared before the text is written back so that write does not trigger
                    // another search.
                    m_raiseUpdateData = false;
                    cbCustName.DroppedDown = false;
                    SetupStyleForCombobox();
                    // The list is closed and reopened around the restyle so the new height and
                    // width apply when it opens.
                    cbCustName.DroppedDown = cbCustName.Items.Count > 0;
                    cbCustName.Text = m_textForSearch;
                }
                catch (Exception)
                {
                }

            }
        }

        //Method resets the search text and the text color after a customer was selected
        private void SetupComboboxLookOnSelectedCustomer()
        {
            try
            {
                m_textForSearch = string.Empty;
                // Black replaces the gray prompt colour once a person has been chosen.
                cbCustName.ForeColor = Color.Black;
            }
            catch
            {
                //no customers, no Policies etc..
            }
        }
        //UpdateData method on every delay time interval
        private void cbCustName_DelayedTextChanged(object sender, EventArgs e)
        {
            // Fired by CustomCombobox's delayed text event; searches unless the prompt is showing,
            // then puts the caret at the end without a selection.
            if (!m_isWatermarkDisplayed)
            {
                RunSearch();
                Cursor.Current = Cursors.Default;
                cbCustName.SelectionStart = cbCustName.Text.Length;
                cbCustName.SelectionLength = 0;
            }
        }
        //Method handles a click on cbCustName and turns on the search mode
        private void cbCustName_MouseClick(object sender, MouseEventArgs e)
        {
            //If click has been made on Combobox's text area
            if (e.Location.X <= cbCustName.Width - 16)
            {
                // A click left of the rightmost 16 pixels and within the box height enters search
                // mode: the full list is restored, items become owner-drawn and the prompt
                // appears.
                if (e.Location.Y <= (cbCustName.Height))
                {
                    SetupInitItemsInCombo();
                    cbCustName.DrawMode = DrawMode.OwnerDrawFixed;
                    m_isSearchModeTurnedOn = true;
                    ShowWaterMark(true);
                }
            }
        }

        //Method preventes from drawing tooltips to an empty cbCustName items after mouse moved
        private void cbCustName_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_isSearchModeTurnedOn)
            {
                // Any mouse move over the box in search mode hides the customer tooltip.
                tooltipCustomerInfo.Hide(cbCustName);
            }
        }

        private void cbCustName_LostFocus(object sender, EventArgs e)
        {
            // If the box holds anything other than the selected person's display value, it is set
            // back to that value, or to empty when no person is selected, with searching disarmed
            // so the reset does not query the service.
            if (string.IsNullOrEmpty(cbCustName.Text) || cbCustName.Text.Equals(SEARCH) || cbCustName.Text != SelectedPerson?.DisplayValue)
            {
                m_raiseUpdateData = false;
                cbCustName.ForeColor = Color.Black;
                cbCustName.Text = SelectedPerson?.DisplayValue;
            }
        }

        //Method preloads cbCustName with all customers names as soon as activity panel visible changed
        private void activityPanel_VisibleChanged(object sender, EventArgs e)
        {
            if (activityPanel.Visible)
            {
                // Runs on a pool thread each time the panel becomes visible, calling the lookup
                // with an empty Id and discarding the result.
                Task.Run(() => { m_AgencyService.FindCustInfoByCustId(""); });
            }
        }

        private void ActivityRegion_FormRegionClosed(object sender, EventArgs e)
        {
            // Unhooked so the delayed text event cannot reach this region after it closes.
            cbCustName.DelayedTextChanged -= cbCustName_DelayedTextChanged;
        }

        #region Scrollbar Handlers
        private void VertActivityScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            VScrollBar scrollbar = sender as VScrollBar;
            // Moves the panel up by the scroll value; for example, a value of 40 puts its top at
            // -40.
            this.activityPanel.Top = -scrollbar.Value;
            this.Refresh();
        }

        private void ActivityScrollbar_Scroll(object sender, ScrollEventArgs e)
        {
            // Horizonzal scroll
            HScrollBar hsb = sender as HScrollBar;
            // Both groups move left by the same amount so they stay aligned; a value of 100 puts
            // both at x -100.
            this.grpCreateActivity.Left = -hsb.Value;
            this.grpCreateSuspense.Left = -hsb.Value;
            this.Refresh();
        }

        private void SetDefaultLocation()
        {
            // Restores the designer positions, including the suspense group at y 106 below the
            // activity group, and puts the scrollbar back at 0.
            this.activityPanel.Top = 0;
            this.activityPanel.Left = 0;
            this.grpCreateActivity.Top = 1;
            this.grpCreateActivity.Left = 1;
            this.grpCreateSuspense.Top = 106;
            this.grpCreateSuspense.Left = 0;
            this.ActivityScrollbar.Value = 0;
        }

        private void SetVAndHScrollbars()
        {
            // The range runs from 0 to the panel's maximum width of 1021, the small step is 1% of
            // that but at least 1 (10 here), and the large step is the visible column width. For
            // example, with a column of 800 the user can scroll up to 1021 - 800 + 1 = 222.
            this.ActivityScrollbar.Minimum = 0;

            int minWidth = tblGeneral.GetColumnWidths()[0];
            int maxWidth = activityPanel.MaximumSize.Width;
            this.ActivityScrollbar.Maximum = maxWidth;
            this.ActivityScrollbar.SmallChange = Math.Max(maxWidth / 100, 1);
            this.ActivityScrollbar.LargeChange = minWidth;

        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// 
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; the controls are disposed by the
            // base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree: mainPanel holds the error, created and general panels. The
        /// general table places the scrollable activity and suspense groups beside the logo and
        /// Save button, sets the fixed sizes the scroll logic reads, and wires every event handler
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.errorPanel = new System.Windows.Forms.Panel();
            this.lblError = new System.Windows.Forms.Label();
            this.btnReconnect = new System.Windows.Forms.Button();
            this.createdPanel = new System.Windows.Forms.Panel();
            this.lnkViewActivities = new System.Windows.Forms.LinkLabel();
            this.lblCreated = new System.Windows.Forms.Label();
            this.tblGeneral = new System.Windows.Forms.TableLayoutPanel();
            this.tblLogoAndSave = new System.Windows.Forms.TableLayoutPanel();
            this.btnActivity = new System.Windows.Forms.Button();
            this.pnlOverLap = new System.Windows.Forms.Panel();
            this.ActivityScrollbar = new System.Windows.Forms.HScrollBar();
            this.activityPanel = new System.Windows.Forms.Panel();
            this.grpCreateActivity = new System.Windows.Forms.GroupBox();
            this.tblCreateActivity = new System.Windows.Forms.TableLayoutPanel();
            this.tblActivitySettings = new System.Windows.Forms.TableLayoutPanel();
            this.cbActivityActionCode = new System.Windows.Forms.ComboBox();
            this.cbClaims = new System.Windows.Forms.ComboBox();
            this.lblPolicy = new System.Windows.Forms.Label();
            this.dtpDate = new System.Windows.Forms.DateTimePicker();
            this.lblAction = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.cbPolicies = new System.Windows.Forms.ComboBox();
            this.lblClaims = new System.Windows.Forms.Label();
            this.cbCustName = new Telverel.Activate.CustomCombobox();
            this.cbEffDate = new System.Windows.Forms.ComboBox();
            this.lblName = new System.Windows.Forms.Label();
            this.tblEffDateAndAttachments = new System.Windows.Forms.TableLayoutPanel();
            this.lblEffDate = new System.Windows.Forms.Label();
            this.lnkActivityAttch = new System.Windows.Forms.LinkLabel();
            this.tblActivityDescription = new System.Windows.Forms.TableLayoutPanel();
            this.lblActivityDesc = new System.Windows.Forms.Label();
            this.tbActivityDescription = new System.Windows.Forms.TextBox();
            this.grpCreateSuspense = new System.Windows.Forms.GroupBox();
            this.tblCreateSuspense = new System.Windows.Forms.TableLayoutPanel();
            this.tblSuspenseSettings = new System.Windows.Forms.TableLayoutPanel();
            this.cbPriority = new System.Windows.Forms.ComboBox();
            this.dtpDueDate = new System.Windows.Forms.DateTimePicker();
            this.cbSuspenseActionCode = new System.Windows.Forms.ComboBox();
            this.cbAssign = new System.Windows.Forms.ComboBox();
            this.lblSusAction = new System.Windows.Forms.Label();
            this.lblAssignTo = new System.Windows.Forms.Label();
            this.lblDueDate = new System.Windows.Forms.Label();
            this.lblPriority = new System.Windows.Forms.Label();
            this.tblSuspenseDescription = new System.Windows.Forms.TableLayoutPanel();
            this.lblSuspenseDesc = new System.Windows.Forms.Label();
            this.txtSuspenseDescription = new System.Windows.Forms.TextBox();
            this.tooltipCustomerInfo = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.mainPanel.SuspendLayout();
            this.errorPanel.SuspendLayout();
            this.createdPanel.SuspendLayout();
            this.tblGeneral.SuspendLayout();
            this.tblLogoAndSave.SuspendLayout();
            this.pnlOverLap.SuspendLayout();
            this.activityPanel.SuspendLayout();
            this.grpCreateActivity.SuspendLayout();
            this.tblCreateActivity.SuspendLayout();
            this.tblActivitySettings.SuspendLayout();
            this.tblEffDateAndAttachments.SuspendLayout();
            this.tblActivityDescription.SuspendLayout();
            this.grpCreateSuspense.SuspendLayout();
            this.tblCreateSuspense.SuspendLayout();
            this.tblSuspenseSettings.SuspendLayout();
            this.tblSuspenseDescription.SuspendLayout();
            this.SuspendLayout();
            // 
            // picLogo
            // 
            this.picLogo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picLogo.Cursor = System.Windows.Forms.Cursors.Default;
            this.picLogo.ErrorImage = null;
            this.picLogo.Image = global::Telverel.Activate.Properties.Resources.AMS360_Full_Color_With_Tag_RGB;
            this.picLogo.InitialImage = null;
            this.picLogo.Location = new System.Drawing.Point(3, 4);
            this.picLogo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(117, 45);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLogo.TabIndex = 3;
            this.picLogo.TabStop = false;
            // 
            // mainPanel
            // 
            this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainPanel.BackColor = System.Drawing.SystemColors.Window;
            this.mainPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.mainPanel.Controls.Add(this.errorPanel);
            this.mainPanel.Controls.Add(this.createdPanel);
            this.mainPanel.Controls.Add(this.tblGeneral);
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(1163, 200);
            this.mainPanel.TabIndex = 4;
            // 
            // errorPanel
            // 
            this.errorPanel.BackColor = System.Drawing.SystemColors.Window;
            this.errorPanel.Controls.Add(this.lblError);
            this.errorPanel.Controls.Add(this.btnReconnect);
            this.errorPanel.Location = new System.Drawing.Point(0, 0);
            this.errorPanel.Name = "errorPanel";
            this.errorPanel.Size = new System.Drawing.Size(423, 56);
            this.errorPanel.TabIndex = 22;
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblError.Location = new System.Drawing.Point(11, 8);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(250, 14);
            this.lblError.TabIndex = 19;
            this.lblError.Text = "Lost connection. Trying to reconnect to services...";
            // 
            // btnReconnect
            // 
            this.btnReconnect.ForeColor = System.Drawing.Color.Black;
            this.btnReconnect.Location = new System.Drawing.Point(315, 5);
            this.btnReconnect.Name = "btnReconnect";
            this.btnReconnect.Size = new System.Drawing.Size(100, 30);
            this.btnReconnect.TabIndex = 20;
            this.btnReconnect.Text = "Reconnect";
            this.btnReconnect.UseVisualStyleBackColor = true;
            this.btnReconnect.Click += new System.EventHandler(this.Reconnect_Clicked);
            // 
            // createdPanel
            // 
            this.createdPanel.BackColor = System.Drawing.SystemColors.Window;
            this.createdPanel.Controls.Add(this.lnkViewActivities);
            this.createdPanel.Controls.Add(this.lblCreated);
            this.createdPanel.Location = new System.Drawing.Point(1, 0);
            this.createdPanel.Name = "createdPanel";
            this.createdPanel.Size = new System.Drawing.Size(423, 56);
            this.createdPanel.TabIndex = 21;
            // 
            // lnkViewActivities
            // 
            this.lnkViewActivities.AutoSize = true;
            this.lnkViewActivities.Location = new System.Drawing.Point(14, 32);
            this.lnkViewActivities.Name = "lnkViewActivities";
            this.lnkViewActivities.Size = new System.Drawing.Size(114, 14);
            this.lnkViewActivities.TabIndex = 20;
            this.lnkViewActivities.TabStop = true;
            this.lnkViewActivities.Text = "Click to view Activities";
            this.lnkViewActivities.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AMS360Link_Clicked);
            // 
            // lblCreated
            // 
            this.lblCreated.AutoSize = true;
            this.lblCreated.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCreated.Location = new System.Drawing.Point(11, 8);
            this.lblCreated.Name = "lblCreated";
            this.lblCreated.Size = new System.Drawing.Size(307, 14);
            this.lblCreated.TabIndex = 19;
            this.lblCreated.Text = "An Activity has already been recorded for this email message.";
            // 
            // tblGeneral
            // 
            this.tblGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblGeneral.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tblGeneral.ColumnCount = 2;
            this.tblGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblGeneral.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblGeneral.Controls.Add(this.tblLogoAndSave, 1, 0);
            this.tblGeneral.Controls.Add(this.pnlOverLap, 0, 0);
            this.tblGeneral.Location = new System.Drawing.Point(3, 3);
            this.tblGeneral.Margin = new System.Windows.Forms.Padding(0);
            this.tblGeneral.Name = "tblGeneral";
            this.tblGeneral.RowCount = 1;
            this.tblGeneral.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblGeneral.Size = new System.Drawing.Size(1162, 197);
            this.tblGeneral.TabIndex = 33;
            // 
            // tblLogoAndSave
            // 
            this.tblLogoAndSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tblLogoAndSave.ColumnCount = 1;
            this.tblLogoAndSave.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLogoAndSave.Controls.Add(this.picLogo, 0, 0);
            this.tblLogoAndSave.Controls.Add(this.btnActivity, 0, 1);
            this.tblLogoAndSave.Location = new System.Drawing.Point(1039, 0);
            this.tblLogoAndSave.Margin = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.tblLogoAndSave.MaximumSize = new System.Drawing.Size(123, 195);
            this.tblLogoAndSave.MinimumSize = new System.Drawing.Size(123, 195);
            this.tblLogoAndSave.Name = "tblLogoAndSave";
            this.tblLogoAndSave.RowCount = 2;
            this.tblLogoAndSave.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tblLogoAndSave.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblLogoAndSave.Size = new System.Drawing.Size(123, 195);
            this.tblLogoAndSave.TabIndex = 32;
            // 
            // btnActivity
            // 
            this.btnActivity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnActivity.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.btnActivity.Location = new System.Drawing.Point(8, 167);
            this.btnActivity.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.btnActivity.Name = "btnActivity";
            this.btnActivity.Size = new System.Drawing.Size(75, 25);
            this.btnActivity.TabIndex = 18;
            this.btnActivity.Text = "Save";
            this.btnActivity.UseVisualStyleBackColor = true;
            this.btnActivity.Click += new System.EventHandler(this.Save_Click);
            this.btnActivity.MouseHover += new System.EventHandler(this.Save_MouseHover);
            // 
            // pnlOverLap
            // 
            this.pnlOverLap.Controls.Add(this.ActivityScrollbar);
            this.pnlOverLap.Controls.Add(this.activityPanel);
            this.pnlOverLap.Location = new System.Drawing.Point(0, 0);
            this.pnlOverLap.Margin = new System.Windows.Forms.Padding(0);
            this.pnlOverLap.Name = "pnlOverLap";
            this.pnlOverLap.Size = new System.Drawing.Size(1021, 197);
            this.pnlOverLap.TabIndex = 33;
            // 
            // ActivityScrollbar
            // 
            this.ActivityScrollbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ActivityScrollbar.Location = new System.Drawing.Point(0, 185);
            this.ActivityScrollbar.Name = "ActivityScrollbar";
            this.ActivityScrollbar.Size = new System.Drawing.Size(1021, 12);
            this.ActivityScrollbar.TabIndex = 35;
            this.ActivityScrollbar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.ActivityScrollbar_Scroll);
            // 
            // activityPanel
            // 
            this.activityPanel.Controls.Add(this.grpCreateActivity);
            this.activityPanel.Controls.Add(this.grpCreateSuspense);
            this.activityPanel.Location = new System.Drawing.Point(0, 0);
            this.activityPanel.Margin = new System.Windows.Forms.Padding(0);
            this.activityPanel.MaximumSize = new System.Drawing.Size(1021, 197);
            this.activityPanel.Name = "activityPanel";
            this.activityPanel.Size = new System.Drawing.Size(1021, 197);
            this.activityPanel.TabIndex = 33;
            // 
            // grpCreateActivity
            // 
            this.grpCreateActivity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCreateActivity.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.grpCreateActivity.BackColor = System.Drawing.Color.Transparent;
            this.grpCreateActivity.Controls.Add(this.tblCreateActivity);
            this.grpCreateActivity.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpCreateActivity.ForeColor = System.Drawing.Color.Tomato;
            this.grpCreateActivity.Location = new System.Drawing.Point(1, 1);
            this.grpCreateActivity.Margin = new System.Windows.Forms.Padding(1, 0, 3, 0);
            this.grpCreateActivity.MaximumSize = new System.Drawing.Size(1019, 108);
            this.grpCreateActivity.MinimumSize = new System.Drawing.Size(1019, 108);
            this.grpCreateActivity.Name = "grpCreateActivity";
            this.grpCreateActivity.Padding = new System.Windows.Forms.Padding(1);
            this.grpCreateActivity.Size = new System.Drawing.Size(1019, 108);
            this.grpCreateActivity.TabIndex = 30;
            this.grpCreateActivity.TabStop = false;
            this.grpCreateActivity.Text = "Create Activity for Email";
            // 
            // tblCreateActivity
            // 
            this.tblCreateActivity.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblCreateActivity.ColumnCount = 2;
            this.tblCreateActivity.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.73209F));
            this.tblCreateActivity.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.26791F));
            this.tblCreateActivity.Controls.Add(this.tblActivitySettings, 0, 0);
            this.tblCreateActivity.Controls.Add(this.tblActivityDescription, 1, 0);
            this.tblCreateActivity.Location = new System.Drawing.Point(1, 11);
            this.tblCreateActivity.Margin = new System.Windows.Forms.Padding(0);
            this.tblCreateActivity.Name = "tblCreateActivity";
            this.tblCreateActivity.RowCount = 1;
            this.tblCreateActivity.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblCreateActivity.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 99F));
            this.tblCreateActivity.Size = new System.Drawing.Size(1019, 99);
            this.tblCreateActivity.TabIndex = 0;
            // 
            // tblActivitySettings
            // 
            this.tblActivitySettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblActivitySettings.ColumnCount = 4;
            this.tblActivitySettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15.83285F));
            this.tblActivitySettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38.37037F));
            this.tblActivitySettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.52941F));
            this.tblActivitySettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.50000F));
            this.tblActivitySettings.Controls.Add(this.cbActivityActionCode, 3, 1);
            this.tblActivitySettings.Controls.Add(this.cbClaims, 3, 2);
            this.tblActivitySettings.Controls.Add(this.lblPolicy, 0, 1);
            this.tblActivitySettings.Controls.Add(this.dtpDate, 3, 0);
            this.tblActivitySettings.Controls.Add(this.lblAction, 2, 1);
            this.tblActivitySettings.Controls.Add(this.lblDate, 2, 0);
            this.tblActivitySettings.Controls.Add(this.cbPolicies, 1, 1);
            this.tblActivitySettings.Controls.Add(this.lblClaims, 2, 2);
            this.tblActivitySettings.Controls.Add(this.cbCustName, 1, 0);
            this.tblActivitySettings.Controls.Add(this.cbEffDate, 1, 2);
            this.tblActivitySettings.Controls.Add(this.lblName, 0, 0);
            this.tblActivitySettings.Controls.Add(this.tblEffDateAndAttachments, 0, 2);
            this.tblActivitySettings.Location = new System.Drawing.Point(0, 0);
            this.tblActivitySettings.Margin = new System.Windows.Forms.Padding(0);
            this.tblActivitySettings.Name = "tblActivitySettings";
            this.tblActivitySettings.RowCount = 3;
            this.tblActivitySettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tblActivitySettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tblActivitySettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tblActivitySettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblActivitySettings.Size = new System.Drawing.Size(680, 99);
            this.tblActivitySettings.TabIndex = 0;
            // 
            // cbActivityActionCode
            // 
            this.cbActivityActionCode.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbActivityActionCode.FormattingEnabled = true;
            this.cbActivityActionCode.Location = new System.Drawing.Point(458, 31);
            this.cbActivityActionCode.Margin = new System.Windows.Forms.Padding(0, 2, 0, 3);
            this.cbActivityActionCode.Name = "cbActivityActionCode";
            this.cbActivityActionCode.Size = new System.Drawing.Size(212, 22);
            this.cbActivityActionCode.TabIndex = 40;
            this.cbActivityActionCode.MouseHover += new System.EventHandler(this.DBToolTip);
            // 
            // cbClaims
            // 
            this.cbClaims.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbClaims.FormattingEnabled = true;
            this.cbClaims.Location = new System.Drawing.Point(458, 59);
            this.cbClaims.Margin = new System.Windows.Forms.Padding(0, 1, 0, 3);
            this.cbClaims.Name = "cbClaims";
            this.cbClaims.Size = new System.Drawing.Size(212, 22);
            this.cbClaims.TabIndex = 34;
            this.cbClaims.TabStop = false;
            // 
            // lblPolicy
            // 
            this.lblPolicy.AutoSize = true;
            this.lblPolicy.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPolicy.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblPolicy.Location = new System.Drawing.Point(3, 33);
            this.lblPolicy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
            this.lblPolicy.Name = "lblPolicy";
            this.lblPolicy.Size = new System.Drawing.Size(41, 14);
            this.lblPolicy.TabIndex = 14;
            this.lblPolicy.Text = "Policy: ";
            this.lblPolicy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtpDate
            // 
            this.dtpDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dtpDate.Checked = false;
            this.dtpDate.CustomFormat = "MM/dd/yyyy hh:mm tt";
            this.dtpDate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDate.Location = new System.Drawing.Point(458, 7);
            this.dtpDate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.dtpDate.Name = "dtpDate";
            this.dtpDate.Size = new System.Drawing.Size(212, 20);
            this.dtpDate.TabIndex = 31;
            // 
            // lblAction
            // 
            this.lblAction.AutoSize = true;
            this.lblAction.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAction.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblAction.Location = new System.Drawing.Point(370, 34);
            this.lblAction.Margin = new System.Windows.Forms.Padding(3, 5, 0, 0);
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new System.Drawing.Size(41, 14);
            this.lblAction.TabIndex = 37;
            this.lblAction.Text = "Action:";
            this.lblAction.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDate
            // 
            this.lblDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDate.AutoSize = true;
            this.lblDate.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDate.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblDate.Location = new System.Drawing.Point(370, 11);
            this.lblDate.Margin = new System.Windows.Forms.Padding(3, 0, 0, 4);
            this.lblDate.MinimumSize = new System.Drawing.Size(57, 14);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(57, 14);
            this.lblDate.TabIndex = 39;
            this.lblDate.Text = "Date/Time:";
            this.lblDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbPolicies
            // 
            this.cbPolicies.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbPolicies.FormattingEnabled = true;
            this.cbPolicies.Location = new System.Drawing.Point(107, 31);
            this.cbPolicies.Margin = new System.Windows.Forms.Padding(0, 2, 0, 3);
            this.cbPolicies.Name = "cbPolicies";
            this.cbPolicies.Size = new System.Drawing.Size(249, 22);
            this.cbPolicies.TabIndex = 0;
            this.cbPolicies.TabStop = false;
            this.cbPolicies.SelectedIndexChanged += new System.EventHandler(this.Policies_SelectedIndexChanged);
            this.cbPolicies.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DeleteIgnore);
            this.cbPolicies.MouseHover += new System.EventHandler(this.DBToolTip);
            this.cbPolicies.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Description_PreviewKeyDown);
            // 
            // lblClaims
            // 
            this.lblClaims.AutoSize = true;
            this.lblClaims.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClaims.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblClaims.Location = new System.Drawing.Point(370, 60);
            this.lblClaims.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.lblClaims.Name = "lblClaims";
            this.lblClaims.Size = new System.Drawing.Size(35, 14);
            this.lblClaims.TabIndex = 33;
            this.lblClaims.Text = "Claim:";
            this.lblClaims.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbCustName
            // 
            this.cbCustName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbCustName.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCustName.FormattingEnabled = true;
            this.cbCustName.Location = new System.Drawing.Point(107, 5);
            this.cbCustName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.cbCustName.Name = "cbCustName";
            this.cbCustName.Size = new System.Drawing.Size(249, 22);
            this.cbCustName.TabIndex = 0;
            this.cbCustName.TabStop = false;
            this.cbCustName.DelayedTextChanged += new System.EventHandler(cbCustName_DelayedTextChanged);
            this.cbCustName.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbCustName_DrawItem);
            this.cbCustName.SelectionChangeCommitted += new System.EventHandler(this.CustName_SelectedIndexChanged);
            this.cbCustName.DropDownClosed += new System.EventHandler(this.cbCustName_DropDownClosed);
            this.cbCustName.TextChanged += new System.EventHandler(this.cbCustName_TextChanged);
            this.cbCustName.Click += new System.EventHandler(this.cbCustName_Click);
            this.cbCustName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DeleteIgnoreAndRunSearch);
            this.cbCustName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbCustName_KeyPress);
            this.cbCustName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cbCustName_MouseClick);
            this.cbCustName.MouseHover += new System.EventHandler(this.DBToolTip);
            this.cbCustName.MouseMove += new System.Windows.Forms.MouseEventHandler(this.cbCustName_MouseMove);
            this.cbCustName.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Description_PreviewKeyDown);
            // 
            // cbEffDate
            // 
            this.cbEffDate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbEffDate.FormattingEnabled = true;
            this.cbEffDate.Location = new System.Drawing.Point(107, 59);
            this.cbEffDate.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.cbEffDate.Name = "cbEffDate";
            this.cbEffDate.Size = new System.Drawing.Size(249, 22);
            this.cbEffDate.TabIndex = 35;
            this.cbEffDate.TabStop = false;
            this.cbEffDate.MouseHover += new System.EventHandler(this.DBToolTip);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblName.Location = new System.Drawing.Point(3, 4);
            this.lblName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 5);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(40, 14);
            this.lblName.TabIndex = 11;
            this.lblName.Text = "Name: ";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tblEffDateAndAttachments
            // 
            this.tblEffDateAndAttachments.ColumnCount = 1;
            this.tblEffDateAndAttachments.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblEffDateAndAttachments.Controls.Add(this.lblEffDate, 0, 0);
            this.tblEffDateAndAttachments.Controls.Add(this.lnkActivityAttch, 0, 1);
            this.tblEffDateAndAttachments.Location = new System.Drawing.Point(0, 58);
            this.tblEffDateAndAttachments.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.tblEffDateAndAttachments.Name = "tblEffDateAndAttachments";
            this.tblEffDateAndAttachments.RowCount = 2;
            this.tblEffDateAndAttachments.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tblEffDateAndAttachments.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tblEffDateAndAttachments.Size = new System.Drawing.Size(107, 36);
            this.tblEffDateAndAttachments.TabIndex = 41;
            // 
            // lblEffDate
            // 
            this.lblEffDate.AutoSize = true;
            this.lblEffDate.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEffDate.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblEffDate.Location = new System.Drawing.Point(3, 2);
            this.lblEffDate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.lblEffDate.Name = "lblEffDate";
            this.lblEffDate.Size = new System.Drawing.Size(78, 14);
            this.lblEffDate.TabIndex = 36;
            this.lblEffDate.Text = "Effective Date:";
            this.lblEffDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lnkActivityAttch
            // 
            this.lnkActivityAttch.AutoSize = true;
            this.lnkActivityAttch.Font = new System.Drawing.Font("Arial", 7F);
            this.lnkActivityAttch.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lnkActivityAttch.Location = new System.Drawing.Point(3, 21);
            this.lnkActivityAttch.Margin = new System.Windows.Forms.Padding(3, 0, 3, 1);
            this.lnkActivityAttch.Name = "lnkActivityAttch";
            this.lnkActivityAttch.Size = new System.Drawing.Size(65, 13);
            this.lnkActivityAttch.TabIndex = 35;
            this.lnkActivityAttch.TabStop = true;
            this.lnkActivityAttch.Text = "Attachments";
            this.lnkActivityAttch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkActivityAttch.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkActivityAttch_LinkClicked);
            // 
            // tblActivityDescription
            // 
            this.tblActivityDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblActivityDescription.ColumnCount = 2;
            this.tblActivityDescription.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 95F));
            this.tblActivityDescription.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
            this.tblActivityDescription.Controls.Add(this.lblActivityDesc, 0, 0);
            this.tblActivityDescription.Controls.Add(this.tbActivityDescription, 0, 1);
            this.tblActivityDescription.Location = new System.Drawing.Point(695, 0);
            this.tblActivityDescription.Margin = new System.Windows.Forms.Padding(15, 0, 1, 0);
            this.tblActivityDescription.Name = "tblActivityDescription";
            this.tblActivityDescription.Padding = new System.Windows.Forms.Padding(1);
            this.tblActivityDescription.RowCount = 2;
            this.tblActivityDescription.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17F));
            this.tblActivityDescription.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 83F));
            this.tblActivityDescription.Size = new System.Drawing.Size(323, 99);
            this.tblActivityDescription.TabIndex = 1;
            // 
            // lblActivityDesc
            // 
            this.lblActivityDesc.AutoSize = true;
            this.lblActivityDesc.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActivityDesc.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblActivityDesc.Location = new System.Drawing.Point(4, 1);
            this.lblActivityDesc.Name = "lblActivityDesc";
            this.lblActivityDesc.Size = new System.Drawing.Size(64, 14);
            this.lblActivityDesc.TabIndex = 32;
            this.lblActivityDesc.Tag = "";
            this.lblActivityDesc.Text = "Description:";
            this.lblActivityDesc.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // tbActivityDescription
            // 
            this.tbActivityDescription.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbActivityDescription.HideSelection = false;
            this.tbActivityDescription.Location = new System.Drawing.Point(1, 17);
            this.tbActivityDescription.Margin = new System.Windows.Forms.Padding(0, 0, 1, 5);
            this.tbActivityDescription.Multiline = true;
            this.tbActivityDescription.Name = "tbActivityDescription";
            this.tbActivityDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbActivityDescription.Size = new System.Drawing.Size(303, 56);
            this.tbActivityDescription.TabIndex = 28;
            this.tbActivityDescription.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tbActivityDescription_MouseClick);
            this.tbActivityDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DeleteIgnore);
            this.tbActivityDescription.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tbActivityDescription_MouseDoubleClick);
            this.tbActivityDescription.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.PasteText);
            // 
            // grpCreateSuspense
            // 
            this.grpCreateSuspense.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCreateSuspense.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.grpCreateSuspense.BackColor = System.Drawing.Color.Transparent;
            this.grpCreateSuspense.Controls.Add(this.tblCreateSuspense);
            this.grpCreateSuspense.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpCreateSuspense.ForeColor = System.Drawing.Color.Tomato;
            this.grpCreateSuspense.Location = new System.Drawing.Point(0, 106);
            this.grpCreateSuspense.Margin = new System.Windows.Forms.Padding(1, 0, 3, 0);
            this.grpCreateSuspense.MaximumSize = new System.Drawing.Size(1021, 86);
            this.grpCreateSuspense.MinimumSize = new System.Drawing.Size(1021, 86);
            this.grpCreateSuspense.Name = "grpCreateSuspense";
            this.grpCreateSuspense.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.grpCreateSuspense.Size = new System.Drawing.Size(1021, 86);
            this.grpCreateSuspense.TabIndex = 29;
            this.grpCreateSuspense.TabStop = false;
            this.grpCreateSuspense.Text = "Create Suspense (Optional)";
            // 
            // tblCreateSuspense
            // 
            this.tblCreateSuspense.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblCreateSuspense.ColumnCount = 2;
            this.tblCreateSuspense.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.96165F));
            this.tblCreateSuspense.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.03835F));
            this.tblCreateSuspense.Controls.Add(this.tblSuspenseSettings, 0, 0);
            this.tblCreateSuspense.Controls.Add(this.tblSuspenseDescription, 1, 0);
            this.tblCreateSuspense.Location = new System.Drawing.Point(1, 4);
            this.tblCreateSuspense.Margin = new System.Windows.Forms.Padding(0);
            this.tblCreateSuspense.Name = "tblCreateSuspense";
            this.tblCreateSuspense.RowCount = 1;
            this.tblCreateSuspense.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblCreateSuspense.Size = new System.Drawing.Size(1017, 80);
            this.tblCreateSuspense.TabIndex = 0;
            // 
            // tblSuspenseSettings
            // 
            this.tblSuspenseSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblSuspenseSettings.ColumnCount = 4;
            this.tblSuspenseSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15.63422F));
            this.tblSuspenseSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38.49557F));
            this.tblSuspenseSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.52941F));
            this.tblSuspenseSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.50000F));
            this.tblSuspenseSettings.Controls.Add(this.cbPriority, 3, 1);
            this.tblSuspenseSettings.Controls.Add(this.dtpDueDate, 3, 0);
            this.tblSuspenseSettings.Controls.Add(this.cbSuspenseActionCode, 1, 1);
            this.tblSuspenseSettings.Controls.Add(this.cbAssign, 1, 0);
            this.tblSuspenseSettings.Controls.Add(this.lblSusAction, 0, 1);
            this.tblSuspenseSettings.Controls.Add(this.lblAssignTo, 0, 0);
            this.tblSuspenseSettings.Controls.Add(this.lblDueDate, 2, 0);
            this.tblSuspenseSettings.Controls.Add(this.lblPriority, 2, 1);
            this.tblSuspenseSettings.Location = new System.Drawing.Point(1, 0);
            this.tblSuspenseSettings.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.tblSuspenseSettings.Name = "tblSuspenseSettings";
            this.tblSuspenseSettings.RowCount = 2;
            this.tblSuspenseSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblSuspenseSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblSuspenseSettings.Size = new System.Drawing.Size(679, 80);
            this.tblSuspenseSettings.TabIndex = 0;
            // 
            // cbPriority
            // 
            this.cbPriority.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbPriority.FormattingEnabled = true;
            this.cbPriority.Items.AddRange(new object[] {
            "Critical",
            "Low",
            "Normal"});
            this.cbPriority.Location = new System.Drawing.Point(456, 43);
            this.cbPriority.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.cbPriority.Name = "cbPriority";
            this.cbPriority.Size = new System.Drawing.Size(212, 22);
            this.cbPriority.TabIndex = 42;
            this.cbPriority.TabStop = false;
            // 
            // dtpDueDate
            // 
            this.dtpDueDate.Checked = false;
            this.dtpDueDate.CustomFormat = "MM/dd/yyyy";
            this.dtpDueDate.Enabled = false;
            this.dtpDueDate.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpDueDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDueDate.Location = new System.Drawing.Point(456, 16);
            this.dtpDueDate.Margin = new System.Windows.Forms.Padding(0, 16, 0, 0);
            this.dtpDueDate.Name = "dtpDueDate";
            this.dtpDueDate.Size = new System.Drawing.Size(212, 20);
            this.dtpDueDate.TabIndex = 25;
            this.dtpDueDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DeleteIgnore);
            this.dtpDueDate.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Description_PreviewKeyDown);
            // 
            // cbSuspenseActionCode
            // 
            this.cbSuspenseActionCode.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSuspenseActionCode.FormattingEnabled = true;
            this.cbSuspenseActionCode.Location = new System.Drawing.Point(105, 43);
            this.cbSuspenseActionCode.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.cbSuspenseActionCode.Name = "cbSuspenseActionCode";
            this.cbSuspenseActionCode.Size = new System.Drawing.Size(249, 22);
            this.cbSuspenseActionCode.TabIndex = 40;
            this.cbSuspenseActionCode.MouseHover += new System.EventHandler(this.DBToolTip);
            // 
            // cbAssign
            // 
            this.cbAssign.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbAssign.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbAssign.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbAssign.FormattingEnabled = true;
            this.cbAssign.Location = new System.Drawing.Point(105, 16);
            this.cbAssign.Margin = new System.Windows.Forms.Padding(0, 16, 0, 0);
            this.cbAssign.Name = "cbAssign";
            this.cbAssign.Size = new System.Drawing.Size(249, 22);
            this.cbAssign.TabIndex = 0;
            this.cbAssign.TabStop = false;
            this.cbAssign.SelectedIndexChanged += new System.EventHandler(this.Assign_SelectedIndexChanged);
            this.cbAssign.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DeleteIgnore);
            this.cbAssign.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Description_PreviewKeyDown);
            // 
            // lblSusAction
            // 
            this.lblSusAction.AutoSize = true;
            this.lblSusAction.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSusAction.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblSusAction.Location = new System.Drawing.Point(6, 48);
            this.lblSusAction.Margin = new System.Windows.Forms.Padding(6, 8, 3, 0);
            this.lblSusAction.Name = "lblSusAction";
            this.lblSusAction.Size = new System.Drawing.Size(41, 14);
            this.lblSusAction.TabIndex = 40;
            this.lblSusAction.Text = "Action:";
            this.lblSusAction.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblAssignTo
            // 
            this.lblAssignTo.AutoSize = true;
            this.lblAssignTo.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAssignTo.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblAssignTo.Location = new System.Drawing.Point(3, 19);
            this.lblAssignTo.Margin = new System.Windows.Forms.Padding(3, 19, 3, 0);
            this.lblAssignTo.MinimumSize = new System.Drawing.Size(58, 14);
            this.lblAssignTo.Name = "lblAssignTo";
            this.lblAssignTo.Size = new System.Drawing.Size(58, 14);
            this.lblAssignTo.TabIndex = 23;
            this.lblAssignTo.Text = "Assign To:";
            this.lblAssignTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDueDate
            // 
            this.lblDueDate.AutoSize = true;
            this.lblDueDate.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDueDate.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblDueDate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDueDate.Location = new System.Drawing.Point(368, 19);
            this.lblDueDate.Margin = new System.Windows.Forms.Padding(3, 19, 3, 0);
            this.lblDueDate.MinimumSize = new System.Drawing.Size(54, 14);
            this.lblDueDate.Name = "lblDueDate";
            this.lblDueDate.Size = new System.Drawing.Size(54, 14);
            this.lblDueDate.TabIndex = 26;
            this.lblDueDate.Text = "Due Date:";
            this.lblDueDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPriority
            // 
            this.lblPriority.AutoSize = true;
            this.lblPriority.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPriority.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblPriority.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPriority.Location = new System.Drawing.Point(368, 48);
            this.lblPriority.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
            this.lblPriority.MinimumSize = new System.Drawing.Size(43, 14);
            this.lblPriority.Name = "lblPriority";
            this.lblPriority.Size = new System.Drawing.Size(43, 14);
            this.lblPriority.TabIndex = 41;
            this.lblPriority.Text = "Priority:";
            this.lblPriority.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tblSuspenseDescription
            // 
            this.tblSuspenseDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblSuspenseDescription.ColumnCount = 2;
            this.tblSuspenseDescription.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 95.3125F));
            this.tblSuspenseDescription.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4.6875F));
            this.tblSuspenseDescription.Controls.Add(this.lblSuspenseDesc, 0, 0);
            this.tblSuspenseDescription.Controls.Add(this.txtSuspenseDescription, 0, 1);
            this.tblSuspenseDescription.Location = new System.Drawing.Point(695, 0);
            this.tblSuspenseDescription.Margin = new System.Windows.Forms.Padding(15, 0, 1, 0);
            this.tblSuspenseDescription.Name = "tblSuspenseDescription";
            this.tblSuspenseDescription.Padding = new System.Windows.Forms.Padding(1);
            this.tblSuspenseDescription.RowCount = 2;
            this.tblSuspenseDescription.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17F));
            this.tblSuspenseDescription.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 83F));
            this.tblSuspenseDescription.Size = new System.Drawing.Size(321, 80);
            this.tblSuspenseDescription.TabIndex = 1;
            // 
            // lblSuspenseDesc
            // 
            this.lblSuspenseDesc.AutoSize = true;
            this.lblSuspenseDesc.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSuspenseDesc.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblSuspenseDesc.Location = new System.Drawing.Point(4, 1);
            this.lblSuspenseDesc.Name = "lblSuspenseDesc";
            this.lblSuspenseDesc.Size = new System.Drawing.Size(64, 13);
            this.lblSuspenseDesc.TabIndex = 30;
            this.lblSuspenseDesc.Tag = "";
            this.lblSuspenseDesc.Text = "Description:";
            this.lblSuspenseDesc.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtSuspenseDescription
            // 
            this.txtSuspenseDescription.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSuspenseDescription.HideSelection = false;
            this.txtSuspenseDescription.Location = new System.Drawing.Point(1, 14);
            this.txtSuspenseDescription.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.txtSuspenseDescription.Multiline = true;
            this.txtSuspenseDescription.Name = "txtSuspenseDescription";
            this.txtSuspenseDescription.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSuspenseDescription.Size = new System.Drawing.Size(302, 56);
            this.txtSuspenseDescription.TabIndex = 28;
            this.txtSuspenseDescription.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtSuspenseDescription_MouseClick);
            this.txtSuspenseDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DeleteIgnore);
            this.txtSuspenseDescription.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.txtSuspenseDescription_MouseDoubleClick);
            this.txtSuspenseDescription.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.PasteText);
            // 
            // TelverelFormRegion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.mainPanel);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "TelverelFormRegion";
            this.Size = new System.Drawing.Size(1163, 200);
            this.FormRegionShowing += new System.EventHandler(this.ActivityRegion_FormRegionShowing);
            this.FormRegionClosed += new System.EventHandler(this.ActivityRegion_FormRegionClosed);
            this.ClientSizeChanged += new System.EventHandler(this.TelverelFormRegion_ClientSizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.mainPanel.ResumeLayout(false);
            this.errorPanel.ResumeLayout(false);
            this.errorPanel.PerformLayout();
            this.createdPanel.ResumeLayout(false);
            this.createdPanel.PerformLayout();
            this.tblGeneral.ResumeLayout(false);
            this.tblLogoAndSave.ResumeLayout(false);
            this.pnlOverLap.ResumeLayout(false);
            this.activityPanel.ResumeLayout(false);
            this.grpCreateActivity.ResumeLayout(false);
            this.tblCreateActivity.ResumeLayout(false);
            this.tblActivitySettings.ResumeLayout(false);
            this.tblActivitySettings.PerformLayout();
            this.tblEffDateAndAttachments.ResumeLayout(false);
            this.tblEffDateAndAttachments.PerformLayout();
            this.tblActivityDescription.ResumeLayout(false);
            this.tblActivityDescription.PerformLayout();
            this.grpCreateSuspense.ResumeLayout(false);
            this.tblCreateSuspense.ResumeLayout(false);
            this.tblSuspenseSettings.ResumeLayout(false);
            this.tblSuspenseSettings.PerformLayout();
            this.tblSuspenseDescription.ResumeLayout(false);
            this.tblSuspenseDescription.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Called from the factory constructor; names the region and makes it Adjoining, so it is
        /// shown attached to the item's own form rather than replacing it.
        /// </summary>
        private static void InitializeManifest(Microsoft.Office.Tools.Outlook.FormRegionManifest manifest, Microsoft.Office.Tools.Outlook.Factory factory)
        {
            manifest.FormRegionName = "AMS360 Activity and Suspense";
            manifest.FormRegionType = Microsoft.Office.Tools.Outlook.FormRegionType.Adjoining;
        }
        #endregion
    }
}
