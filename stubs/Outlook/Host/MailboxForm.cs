// Part of the Outlook stand-in host: the main window, a mailbox with a reading pane and the form region.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    internal class MailboxForm : Form
    {
        public const string Owner = "John Smith <jsmith@agency.example.com>";

        private readonly Outlook.Application m_Application;
        private readonly List<IFormRegionFactory> m_Factories;
        private readonly List<Outlook.MailItem> m_Mails = new List<Outlook.MailItem>();
        private readonly Outlook.Inspector m_Window = new Outlook.Inspector { Caption = "Inbox - Outlook" };
        private readonly ListView lvMails = new ListView { Dock = DockStyle.Left, Width = 420, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
        private readonly TextBox txtReading = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly Panel pnlReading = new Panel { Dock = DockStyle.Fill };
        private Control m_Region;

        public MailboxForm(Outlook.Application application, List<IFormRegionFactory> factories, string mailbox)
        {
            m_Application = application;
            m_Factories = factories;
            Text = "Inbox - Outlook";
            Size = new System.Drawing.Size(1500, 800);
            var btnNew = new Button { Text = "New mail", Dock = DockStyle.Top, Height = 30 };
            btnNew.Click += (s, e) => NewMail();
            lvMails.Columns.Add("From / To", 160);
            lvMails.Columns.Add("Subject", 250);
            lvMails.SelectedIndexChanged += (s, e) => ShowSelected();
            pnlReading.Controls.Add(txtReading);
            Controls.Add(pnlReading);
            Controls.Add(lvMails);
            Controls.Add(btnNew);
            Activated += (s, e) => m_Application.ActiveWindowObject = m_Window;
            Resize += (s, e) => m_Window.Width = Width;

            foreach (string file in Directory.GetFiles(mailbox, "*.eml").OrderBy(f => f))
            {
                Add(ReadMail(file));
            }
        }

        private Outlook.MailItem ReadMail(string file)
        {
            var mail = new Outlook.MailItem(m_Application) { ReceivedByName = "John Smith", SenderEmailType = "SMTP" };
            string[] lines = File.ReadAllLines(file);
            int i = 0;
            // Only a plain header block is read (From, To, Subject and this host's own Attachment
            // lines), then the rest as body; unlike a real .eml, MIME parts and folded headers are
            // not decoded, and a header line without a colon throws.
            for (; i < lines.Length && lines[i].Length > 0; i++)
            {
                int colon = lines[i].IndexOf(':');
                string name = lines[i].Substring(0, colon), value = lines[i].Substring(colon + 1).Trim();
                switch (name)
                {
                    case "From":
                        int open = value.IndexOf('<');
                        mail.SenderName = open > 0 ? value.Substring(0, open).Trim() : value;
                        mail.SenderEmailAddress = open >= 0 ? value.Substring(open + 1).TrimEnd('>') : value;
                        break;
                    case "To": mail.To = value; break;
                    case "Subject": mail.Subject = value; break;
                    case "Attachment": mail.Attachments.Add(Path.Combine(Path.GetDirectoryName(file), "attachments", value)); break;
                }
            }
            mail.Body = string.Join(Environment.NewLine, lines.Skip(i + 1));
            return mail;
        }

        private void Add(Outlook.MailItem mail)
        {
            m_Mails.Add(mail);
            // Sent mails join the same list as received ones and are told apart only by a null
            // ReceivedByName, whereas Outlook files them in Sent Items.
            string who = mail.ReceivedByName != null ? mail.SenderName : "To: " + mail.To;
            lvMails.Items.Add(new ListViewItem(new[] { who, mail.Subject }) { Tag = mail });
        }

        private void ShowSelected()
        {
            Regions.Close(m_Region);
            m_Region = null;
            if (lvMails.SelectedItems.Count == 0)
            {
                txtReading.Text = string.Empty;
                return;
            }

            var mail = (Outlook.MailItem)lvMails.SelectedItems[0].Tag;
            var attachments = mail.Attachments.Cast<Outlook.Attachment>().Select(a => a.FileName + " (" + a.Size + " bytes)");
            txtReading.Text = string.Join(Environment.NewLine, new[]
            {
                "From: " + (mail.ReceivedByName != null ? mail.SenderName + " <" + mail.SenderEmailAddress + ">" : Owner),
                "To: " + mail.To,
                "Subject: " + mail.Subject,
                "Attachments: " + string.Join(", ", attachments),
                string.Empty,
                mail.Body,
            });
            // The reading pane opens the region in read mode, whereas Outlook passes
            // olFormRegionPreview for the reading pane.
            m_Region = Regions.Open(m_Factories, m_Application, pnlReading, mail, Outlook.OlFormRegionMode.olFormRegionRead);
        }

        private void NewMail()
        {
            var compose = new ComposeForm(m_Application, m_Factories);
            compose.MailSent += Add;
            compose.Show(this);
        }
    }
}
