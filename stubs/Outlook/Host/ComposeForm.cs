// Part of the Outlook stand-in host: the window of a mail being written, with the form region below it.
// Editing To raises PropertyChange("To"), attaching and removing raise AttachmentAdd/AttachmentRemove,
// and Send raises the application's ItemSend, then marks the mail sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    internal class ComposeForm : Form
    {
        private readonly Outlook.Application m_Application;
        private readonly Outlook.MailItem m_Mail;
        private readonly Outlook.Inspector m_Inspector = new Outlook.Inspector { Caption = "Untitled - Message (HTML)" };
        private readonly TextBox txtTo = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox txtSubject = new TextBox { Dock = DockStyle.Top };
        private readonly ListBox lstAttachments = new ListBox { Dock = DockStyle.Top, Height = 50 };
        private readonly TextBox txtBody = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
        private readonly Control m_Region;

        public ComposeForm(Outlook.Application application, List<IFormRegionFactory> factories)
        {
            m_Application = application;
            m_Mail = new Outlook.MailItem(application) { SenderEmailType = "SMTP", SenderEmailAddress = "jsmith@agency.example.com" };
            Text = m_Inspector.Caption;
            Size = new System.Drawing.Size(1250, 650);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            buttons.Controls.Add(NewButton("Send", Send));
            buttons.Controls.Add(NewButton("Attach file...", AttachFile));
            buttons.Controls.Add(NewButton("Remove attachment", RemoveAttachment));
            txtTo.Leave += (s, e) => { if (m_Mail.To != txtTo.Text) m_Mail.To = txtTo.Text; };
            // Subject and Body are copied to the mail on each keystroke but raise no
            // PropertyChange, because the stub MailItem raises it only from its To setter, while
            // Outlook also reports Subject and Body changes.
            txtSubject.TextChanged += (s, e) => m_Mail.Subject = txtSubject.Text;
            txtBody.TextChanged += (s, e) => m_Mail.Body = txtBody.Text;

            var body = new Panel { Dock = DockStyle.Fill, TabIndex = 2 };
            body.Controls.Add(txtBody);
            Controls.Add(body);
            Controls.Add(lstAttachments);
            Controls.Add(Labelled("Subject:", txtSubject, 1));
            Controls.Add(Labelled("To:", txtTo, 0));
            Controls.Add(buttons);
            lstAttachments.TabIndex = 3;
            buttons.TabIndex = 4;

            Activated += (s, e) => { m_Application.ActiveInspectorWindow = m_Inspector; m_Application.ActiveWindowObject = m_Inspector; };
            Resize += (s, e) => m_Inspector.Width = Width;
            m_Inspector.Width = Width;
            m_Application.ActiveInspectorWindow = m_Inspector;
            m_Application.ActiveWindowObject = m_Inspector;
            m_Region = Regions.Open(factories, application, body, m_Mail, Outlook.OlFormRegionMode.olFormRegionCompose);
            FormClosed += (s, e) => Regions.Close(m_Region);
        }

        public event Action<Outlook.MailItem> MailSent;

        private static Button NewButton(string text, Action click)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) => click();
            return button;
        }

        private static Control Labelled(string label, TextBox box, int tabIndex)
        {
            var row = new Panel { Dock = DockStyle.Top, Height = box.PreferredHeight + 4, TabIndex = tabIndex };
            box.Dock = DockStyle.Fill;
            row.Controls.Add(box);
            row.Controls.Add(new Label { Text = label, Dock = DockStyle.Left, Width = 60 });
            return row;
        }

        private void AttachFile()
        {
            using (var dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_Mail.Attachments.Add(dialog.FileName);
                    ListAttachments();
                }
            }
        }

        private void RemoveAttachment()
        {
            if (lstAttachments.SelectedIndex >= 0)
            {
                m_Mail.Attachments.Remove(lstAttachments.SelectedIndex + 1);
                ListAttachments();
            }
        }

        private void ListAttachments()
        {
            lstAttachments.Items.Clear();
            lstAttachments.Items.AddRange(m_Mail.Attachments.Cast<Outlook.Attachment>().Select(a => (object)a.FileName).ToArray());
        }

        private void Send()
        {
            if (m_Mail.To != txtTo.Text)
            {
                m_Mail.To = txtTo.Text;
            }
            // Nothing is transmitted: when no ItemSend handler cancels, the mail is only marked
            // sent, handed to MailSent and the window closed, whereas Outlook goes on to send it.
            if (m_Application.RaiseItemSend(m_Mail))
            {
                m_Mail.Sent = true;
                MailSent?.Invoke(m_Mail);
                Close();
            }
        }
    }
}
