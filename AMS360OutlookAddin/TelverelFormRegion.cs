/*
 * Keeps the per-mail state of the Outlook form region: the wrapped MailItem, a MailMessage built
 * from it, and the lists, flags and tooltip its controls use. The constructor casts the region's
 * item to a MailItem. It subscribes handlers to the item's attachment and property events and to
 * the controls' events. InitializeRegionData runs later. A mail that already carries an activity
 * id only gets the created panel. Otherwise it looks up the people of the mail's addresses, passes
 * every existing attachment through the AttachmentAdd handler, and then shows the activity panel
 * or hides the panels.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using Telverel.Activate.Extensions;
using Telverel.Activate.SharedModels;
using Telverel.Activate.SharedModels.Email;
using Telverel.Activate.Service.AMS360;
using Interface_Entity = Telverel.Activate.SharedModels.PersonEntity.Interface.IPersonEntity;

namespace Telverel.Activate
{
    internal partial class TelverelFormRegion
    {
        public partial class ActivityRegionFactory
        {
            private Microsoft.Office.Tools.Outlook.FormRegionManifest _Manifest;
            private AgencyService agencyService;
        }

        //Action codes preselected for a received and a sent mail
        private const string EMAIL_IN = "Email (In)";
        private const string EMAIL_OUT = "Email (Out)";
        //Watermark of the Name box in search mode
        private const string SEARCH = "Search...";

        /// <summary>
        /// The same singleton ThisAddIn signs in with, so the region uses that login and its loaded
        /// data.
        /// </summary>
        private readonly AgencyService m_AgencyService = AgencyService.Instance;
        private readonly Outlook.MailItem m_OutlookMailItem;
        private SynchronizationContext m_SyncContext;
        private List<PolicyTransaction> m_PolicyTransactionList;
        private List<PolicyClaims> m_PolicyClaimsList;
        private List<Interface_Entity> m_PersonList;
        private List<Interface_Entity> m_AllPersonsList;
        private List<ActionCode> m_ActivityActionCodeList;
        private List<ActionCode> m_SuspenseActionCodeList;
        private List<Policy> m_PolicyList;
        private List<(bool, Attachment)> m_updatedAttachments = new List<(bool, Attachment)>();
        private DocumentTypes m_DocTypes;
        private ActivityAttachmentForm m_attachmentForm;
        private int m_PasteCounter;
        private string m_textForSearch = string.Empty;
        private bool m_isSearchModeTurnedOn;
        private bool m_raiseUpdateData;
        private bool m_isWatermarkDisplayed;
        //Tooltip of the combo boxes and the Save button
        private ToolTip m_ToolTip;

        /// <summary>
        /// Wires the mail item's AttachmentAdd, AttachmentRemove and PropertyChange events to this
        /// region's handlers, so they run while the mail is open with the region.
        /// </summary>
        public TelverelFormRegion(Outlook.FormRegion formRegion)
            : base(Globals.Factory, formRegion)
        {
            this.InitializeComponent();
            m_ToolTip = new ToolTip(this.components);
            // The explicit cast throws InvalidCastException if the region's item is not a mail
            // item.
            m_OutlookMailItem = (Outlook.MailItem)formRegion.Item;
            // Built here so MailMessage is set from the start; InitializeRegionData builds it
            // again from the mail at that point.
            MailMessage = m_OutlookMailItem.ToMailMessage(false);

            m_OutlookMailItem.AttachmentAdd += AttachmentAdd;
            m_OutlookMailItem.AttachmentRemove += AttachmentRemove;
            m_OutlookMailItem.PropertyChange += OutlookMailItemPropertyChange;
            cbCustName.LostFocus += cbCustName_LostFocus;
            cbCustName.MouseWheel += cbCustName_MouseWheel;
            activityPanel.VisibleChanged += activityPanel_VisibleChanged;
            tbActivityDescription.PreviewKeyDown += CopyText;
            txtSuspenseDescription.PreviewKeyDown += CopyText;
        }

        public Interface_Entity SelectedPerson { get; set; }

        public Policy SelectedPolicy { get; set; }

        public MailMessage MailMessage { get; set; }

        //Run once the agency data is loaded
        private void InitializeRegionData()
        {
            // A mail with an activity id skips the people lookup and attachment handling entirely.
            if (m_OutlookMailItem.GetActivityId() != Guid.Empty)
            {
                ShowCreatedPanel();
                return;
            }

            // Rebuilt so the direction and addresses come from the mail as it is now, not as it
            // was when the region opened.
            MailMessage = m_OutlookMailItem.ToMailMessage(false);
            // For an inbound mail only the sender is looked up; otherwise every address in
            // Addresses. Example: a received mail from one sender sends a one-item list.
            PersonList = m_AgencyService.FindAllPeopleByEmails(MailMessage.Direction == MailDirection.Inbound ? new List<string> { MailMessage.From } : MailMessage.Addresses);
            // Calls the AttachmentAdd handler by hand for each attachment already on the mail,
            // because Outlook raises that event only for attachments added later.
            foreach (Outlook.Attachment attachment in m_OutlookMailItem.Attachments)
            {
                AttachmentAdd(attachment);
            }
            DefaultDescriptionFields();

            // With no person found for the addresses, the panels are hidden instead of showing an
            // activity form.
            if (PersonList.Count > 0)
            {
                ShowActivityPanel();
            }
            else
            {
                HidePanels();
            }
        }

        #region Controls
        private System.ComponentModel.IContainer components;
        private PictureBox picLogo;
        private Panel mainPanel;
        private Panel errorPanel;
        private Label lblError;
        private Button btnReconnect;
        private Panel createdPanel;
        private LinkLabel lnkViewActivities;
        private Label lblCreated;
        private TableLayoutPanel tblGeneral;
        private TableLayoutPanel tblLogoAndSave;
        private Button btnActivity;
        private Panel pnlOverLap;
        private HScrollBar ActivityScrollbar;
        private Panel activityPanel;
        private GroupBox grpCreateActivity;
        private TableLayoutPanel tblCreateActivity;
        private TableLayoutPanel tblActivitySettings;
        private ComboBox cbActivityActionCode;
        private ComboBox cbClaims;
        private Label lblPolicy;
        private DateTimePicker dtpDate;
        private Label lblAction;
        private Label lblDate;
        private ComboBox cbPolicies;
        private Label lblClaims;
        private CustomCombobox cbCustName;
        private ComboBox cbEffDate;
        private Label lblName;
        private TableLayoutPanel tblEffDateAndAttachments;
        private Label lblEffDate;
        private LinkLabel lnkActivityAttch;
        private TableLayoutPanel tblActivityDescription;
        private Label lblActivityDesc;
        private TextBox tbActivityDescription;
        private GroupBox grpCreateSuspense;
        private TableLayoutPanel tblCreateSuspense;
        private TableLayoutPanel tblSuspenseSettings;
        private ComboBox cbPriority;
        private DateTimePicker dtpDueDate;
        private ComboBox cbSuspenseActionCode;
        private ComboBox cbAssign;
        private Label lblSusAction;
        private Label lblAssignTo;
        private Label lblDueDate;
        private Label lblPriority;
        private TableLayoutPanel tblSuspenseDescription;
        private Label lblSuspenseDesc;
        private TextBox txtSuspenseDescription;
        private ToolTip tooltipCustomerInfo;
        #endregion
    }
}
