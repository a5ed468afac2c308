/*
 * Collects agency, user id and password and checks them with AgencyService. Only a valid login is
 * stored and closes the dialog with OK; otherwise the invalid-credentials message shows and the
 * password is selected for retyping.
 */
using System;
using System.Windows.Forms;
using CredentialManagement;
using Telverel.Activate.Service.AMS360;
using Telverel.Activate.Service.AMS360.EmsApi.EmsHelper;

namespace Telverel.Activate
{
    /// <summary>
    /// Asks for the AMS360 login (agency, user id, password) and keeps it once EMS accepts it.
    /// </summary>
    public class LoginForm : Form
    {
        private TextBox txtAgency;
        private TextBox txtUserId;
        private TextBox txtPassword;
        private Label lblMessage;
        private Button btnOk;
        private Button btnCancel;

        public LoginForm()
        {
            InitializeComponent();
            this.Text = AgencyService.Instance.ApplicationName + " - Login";
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            // Result blocks the UI thread until the check finishes.
            if (!AgencyService.Instance.AreUserCredentialsValid(txtAgency.Text, txtUserId.Text, txtPassword.Text, LoginType.Native).Result)
            {
                lblMessage.Text = EmsConstants.InvalidCredentials;
                txtPassword.SelectAll();
                txtPassword.Focus();
                return;
            }

            AgencyService.Instance.SetUserCredentials(txtAgency.Text, txtUserId.Text, txtPassword.Text, LoginType.Native);
            // Setting DialogResult closes the modal dialog; the Cancel button closes it with
            // DialogResult.Cancel.
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.txtAgency = new TextBox { Name = "txtAgency", Location = new System.Drawing.Point(100, 12), Width = 200, TabIndex = 0 };
            this.txtUserId = new TextBox { Name = "txtUserId", Location = new System.Drawing.Point(100, 40), Width = 200, TabIndex = 1 };
            this.txtPassword = new TextBox { Name = "txtPassword", Location = new System.Drawing.Point(100, 68), Width = 200, TabIndex = 2, UseSystemPasswordChar = true };
            this.lblMessage = new Label { Name = "lblMessage", Location = new System.Drawing.Point(12, 98), Size = new System.Drawing.Size(290, 30), ForeColor = System.Drawing.Color.Red };
            this.btnOk = new Button { Name = "btnOk", Text = "OK", Location = new System.Drawing.Point(144, 132), TabIndex = 3 };
            this.btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new System.Drawing.Point(225, 132), TabIndex = 4, DialogResult = DialogResult.Cancel };
            this.btnOk.Click += new EventHandler(this.Ok_Click);
            this.Controls.Add(new Label { Text = "Agency:", Location = new System.Drawing.Point(12, 15), AutoSize = true });
            this.Controls.Add(new Label { Text = "User ID:", Location = new System.Drawing.Point(12, 43), AutoSize = true });
            this.Controls.Add(new Label { Text = "Password:", Location = new System.Drawing.Point(12, 71), AutoSize = true });
            this.Controls.AddRange(new Control[] { this.txtAgency, this.txtUserId, this.txtPassword, this.lblMessage, this.btnOk, this.btnCancel });
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(314, 167);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
