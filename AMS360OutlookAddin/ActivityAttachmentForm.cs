/*
 * Lets the user pick which attachments go with an activity, and set each one's document type and
 * description, in a grid bound to m_Rows. The constructor turns each (flag, attachment) pair into
 * a row and fills the document type column from the given list. OK writes the rows back onto the
 * same Attachment objects by index and closes. Cancel only closes, so resultAttachments stays the
 * list that was passed in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Telverel.Activate.SharedModels;
using Telverel.Activate.SharedModels.Email;

namespace Telverel.Activate
{
    /// <summary>
    /// Lets the user choose which attachments go with the activity, with their document type and description.
    /// </summary>
    public partial class ActivityAttachmentForm : Form
    {
        //The attachments as the region takes them back when the form closes
        public List<(bool, Attachment)> resultAttachments;

        private readonly BindingList<AttachmentView> m_Rows;

        public ActivityAttachmentForm(List<(bool, Attachment)> attachments, DocumentTypes documentTypes)
        {
            InitializeComponent();
            resultAttachments = attachments;
            // A null DocumentTypes, or a null DocTypes inside it, gives an empty list of choices.
            colDocType.DataSource = documentTypes?.DocTypes ?? new List<PrCode>();
            m_Rows = new BindingList<AttachmentView>(attachments.Select(a => new AttachmentView
            {
                Attach = a.Item1,
                DocType = a.Item2.DocType,
                Description = a.Item2.DisplayName,
            }).ToList());
            dgvAttachments.DataSource = m_Rows;
        }

        public void Cancel()
        {
            // Cancel is public, so it can be called after the form has already closed; a disposed
            // form is left alone.
            if (!IsDisposed)
            {
                Close();
            }
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            // Commits a cell still being edited, so its value is in m_Rows before the rows are
            // read.
            dgvAttachments.EndEdit();
            // Row i belongs to attachment i, which holds because the grid allows no rows to be
            // added or deleted. DocType and DisplayName are changed on the same Attachment object,
            // and only the Attach flag is taken from the row.
            resultAttachments = resultAttachments.Select((a, i) =>
            {
                a.Item2.DocType = m_Rows[i].DocType;
                a.Item2.DisplayName = m_Rows[i].Description;
                return (m_Rows[i].Attach, a.Item2);
            }).ToList();
            Close();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        private void Attachments_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            //A document type that is not in the list stays as it is
            e.ThrowException = false;
        }

        private DataGridView dgvAttachments;
        private DataGridViewCheckBoxColumn colAttach;
        private DataGridViewComboBoxColumn colDocType;
        private DataGridViewTextBoxColumn colDescription;
        private Button btnOk;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.dgvAttachments = new System.Windows.Forms.DataGridView();
            this.colAttach = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colDocType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAttachments)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvAttachments
            // 
            this.dgvAttachments.AllowUserToAddRows = false;
            this.dgvAttachments.AllowUserToDeleteRows = false;
            this.dgvAttachments.AutoGenerateColumns = false;
            this.dgvAttachments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colAttach, this.colDocType, this.colDescription });
            this.dgvAttachments.Location = new System.Drawing.Point(12, 12);
            this.dgvAttachments.Name = "dgvAttachments";
            this.dgvAttachments.RowHeadersVisible = false;
            this.dgvAttachments.Size = new System.Drawing.Size(560, 200);
            this.dgvAttachments.TabIndex = 0;
            this.dgvAttachments.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.Attachments_DataError);
            // 
            // colAttach
            // 
            this.colAttach.DataPropertyName = "Attach";
            this.colAttach.HeaderText = "Attach";
            this.colAttach.Name = "colAttach";
            this.colAttach.Width = 60;
            // 
            // colDocType
            // 
            this.colDocType.DataPropertyName = "DocType";
            this.colDocType.DisplayMember = "Description";
            this.colDocType.HeaderText = "Document Type";
            this.colDocType.Name = "colDocType";
            this.colDocType.ValueMember = "Code";
            this.colDocType.Width = 200;
            // 
            // colDescription
            // 
            this.colDescription.DataPropertyName = "Description";
            this.colDescription.HeaderText = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Width = 280;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(416, 224);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 25);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.Ok_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(497, 224);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // ActivityAttachmentForm
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 261);
            this.Controls.Add(this.dgvAttachments);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivityAttachmentForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AMS360 - Attachments";
            ((System.ComponentModel.ISupportInitialize)(this.dgvAttachments)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
