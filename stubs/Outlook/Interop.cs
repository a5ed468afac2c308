// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook): only the members the add-in
// and the Outlook stand-in host call, working in memory. A mail keeps its user properties, recipients,
// sender and attachments, and raises AttachmentAdd, AttachmentRemove and PropertyChange when they change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlUserPropertyType { olText = 1, olDateTime = 5, olYesNo = 6 }
    public enum OlSaveAsType { olMSG = 3 }
    public enum OlAttachmentType { olByValue = 1, olEmbeddeditem = 5 }
    public enum OlAddressEntryUserType { olExchangeUserAddressEntry = 0, olExchangeRemoteUserAddressEntry = 5, olSmtpAddressEntry = 30 }
    public enum OlFormRegionMode { olFormRegionRead = 0, olFormRegionCompose = 1, olFormRegionPreview = 2 }
    public enum OlFormRegionSize { olFormRegionTypeSeparate = 0, olFormRegionTypeAdjoining = 1 }

    public delegate void ItemEvents_10_AttachmentAddEventHandler(Attachment Attachment);
    public delegate void ItemEvents_10_AttachmentRemoveEventHandler(Attachment Attachment);
    public delegate void ItemEvents_10_PropertyChangeEventHandler(string Name);
    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);

    public class PropertyAccessor
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public dynamic GetProperty(string SchemaName)
        {
            if (!m_Values.TryGetValue(SchemaName, out object value))
            {
                // An unknown property throws InvalidOperationException here, whereas Outlook
                // raises a COMException.
                throw new InvalidOperationException("The property \"" + SchemaName + "\" is unknown or cannot be found.");
            }
            return value;
        }

        public void SetProperty(string SchemaName, object Value)
        {
            m_Values[SchemaName] = Value;
        }
    }

    public class UserProperty
    {
        private readonly UserProperties m_Parent;

        internal UserProperty(UserProperties parent, string name, OlUserPropertyType type)
        {
            m_Parent = parent;
            Name = name;
            Type = type;
        }

        public string Name { get; }
        public OlUserPropertyType Type { get; }
        public dynamic Value { get; set; }

        public void Delete()
        {
            m_Parent.Remove(this);
        }
    }

    public class UserProperties
    {
        private readonly List<UserProperty> m_Properties = new List<UserProperty>();

        public UserProperty Add(string Name, OlUserPropertyType Type)
        {
            return Find(Name) ?? AddNew(new UserProperty(this, Name, Type));
        }

        public UserProperty Find(string Name)
        {
            return m_Properties.FirstOrDefault(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase));
        }

        internal void Remove(UserProperty property)
        {
            m_Properties.Remove(property);
        }

        private UserProperty AddNew(UserProperty property)
        {
            m_Properties.Add(property);
            return property;
        }
    }

    public class Recipient
    {
        public Recipient(string address)
        {
            PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x39FE001E", address);
        }

        public PropertyAccessor PropertyAccessor { get; } = new PropertyAccessor();
    }

    public class Recipients : IEnumerable
    {
        private readonly List<Recipient> m_Recipients = new List<Recipient>();

        internal void Reset(string to)
        {
            m_Recipients.Clear();
            foreach (string part in (to ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string entry = part.Trim();
                int open = entry.IndexOf('<');
                string address = open >= 0 ? entry.Substring(open + 1).TrimEnd('>', ' ') : entry;
                if (address.Length > 0)
                {
                    m_Recipients.Add(new Recipient(address));
                }
            }
        }

        public IEnumerator GetEnumerator() => m_Recipients.ToList().GetEnumerator();
    }

    public class ExchangeUser
    {
        public string PrimarySmtpAddress { get; set; }
    }

    public class AddressEntry
    {
        public OlAddressEntryUserType AddressEntryUserType { get; set; }
        public ExchangeUser ExchangeUser { get; set; }

        public ExchangeUser GetExchangeUser()
        {
            return ExchangeUser;
        }
    }

    public class Attachment
    {
        public const string MimeTag = "http://schemas.microsoft.com/mapi/proptag/0x370e001e";
        public const string DataTag = "http://schemas.microsoft.com/mapi/proptag/0x37010102";

        public Attachment(string fileName, byte[] data, string mimeType, OlAttachmentType type = OlAttachmentType.olByValue)
        {
            DisplayName = fileName;
            FileName = fileName;
            PathName = string.Empty;
            Type = type;
            Size = data.Length;
            PropertyAccessor.SetProperty(MimeTag, mimeType);
            PropertyAccessor.SetProperty(DataTag, data);
        }

        public string DisplayName { get; set; }
        public string FileName { get; }
        public string PathName { get; }
        public int Size { get; }
        public OlAttachmentType Type { get; }
        public PropertyAccessor PropertyAccessor { get; } = new PropertyAccessor();
    }

    public class Attachments : IEnumerable
    {
        private readonly MailItem m_Parent;
        private readonly List<Attachment> m_Attachments = new List<Attachment>();

        internal Attachments(MailItem parent)
        {
            m_Parent = parent;
        }

        public int Count => m_Attachments.Count;

        public Attachment this[int index] => m_Attachments[index - 1];

        public Attachment Add(string Source)
        {
            string name = Path.GetFileName(Source);
            return Add(new Attachment(name, File.ReadAllBytes(Source), System.Web.MimeMapping.GetMimeMapping(name)));
        }

        /// <summary>
        /// Outlook's Attachments.Add takes a file path or an Outlook item as its source; adding a
        /// ready-made Attachment object is this stub's own overload.
        /// </summary>
        public Attachment Add(Attachment attachment)
        {
            m_Attachments.Add(attachment);
            m_Parent.OnAttachmentAdd(attachment);
            return attachment;
        }

        public void Remove(int Index)
        {
            Attachment attachment = this[Index];
            m_Attachments.RemoveAt(Index - 1);
            m_Parent.OnAttachmentRemove(attachment);
        }

        public IEnumerator GetEnumerator() => m_Attachments.ToList().GetEnumerator();
    }

    public class Inspector
    {
        public string Caption { get; set; }
        public int Width { get; set; }
    }

    public class Application
    {
        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;

        public Inspector ActiveInspectorWindow { get; set; }
        public object ActiveWindowObject { get; set; }

        /// <summary>
        /// Returns whatever inspector the host last assigned, whereas Outlook returns the topmost
        /// open inspector, or null when there is none.
        /// </summary>
        public Inspector ActiveInspector()
        {
            return ActiveInspectorWindow;
        }

        public dynamic ActiveWindow()
        {
            return ActiveWindowObject ?? ActiveInspectorWindow;
        }

        /// <summary>Raises ItemSend as Outlook does when a mail is sent; true when no handler cancelled it.</summary>
        public bool RaiseItemSend(object item)
        {
            bool cancel = false;
            ItemSend?.Invoke(item, ref cancel);
            return !cancel;
        }
    }

    public class MailItem
    {
        private string m_To;

        public MailItem(Application application)
        {
            Application = application;
            Attachments = new Attachments(this);
        }

        public event ItemEvents_10_AttachmentAddEventHandler AttachmentAdd;
        public event ItemEvents_10_AttachmentRemoveEventHandler AttachmentRemove;
        /// <summary>
        /// Only the To setter raises PropertyChange here, whereas Outlook raises it for Subject,
        /// Body and other built-in properties too.
        /// </summary>
        public event ItemEvents_10_PropertyChangeEventHandler PropertyChange;

        public Application Application { get; }
        public UserProperties UserProperties { get; } = new UserProperties();
        public Recipients Recipients { get; } = new Recipients();
        public Attachments Attachments { get; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailType { get; set; }
        public string SenderEmailAddress { get; set; }
        public AddressEntry Sender { get; set; }
        public string ReceivedByName { get; set; }
        /// <summary>
        /// Sent can be set here so that the host can mark a mail as sent, whereas Outlook's Sent is
        /// read-only.
        /// </summary>
        public bool Sent { get; set; }

        public string To
        {
            get => m_To;
            set
            {
                m_To = value;
                Recipients.Reset(value);
                OnPropertyChange("To");
            }
        }

        /// <summary>
        /// Does nothing here, whereas Outlook writes the item to its folder.
        /// </summary>
        public void Save()
        {
        }

        /// <summary>
        /// Whatever the type, this writes a plain-text header block and body, whereas Outlook's
        /// olMSG writes a binary .msg file.
        /// </summary>
        public void SaveAs(string Path, OlSaveAsType Type)
        {
            var text = new StringBuilder();
            text.Append("From: ").Append(SenderEmailAddress).Append("\r\n");
            text.Append("To: ").Append(To).Append("\r\n");
            text.Append("Subject: ").Append(Subject).Append("\r\n");
            foreach (Attachment attachment in Attachments)
            {
                text.Append("Attachment: ").Append(attachment.FileName).Append("\r\n");
            }
            text.Append("\r\n").Append(Body);
            File.WriteAllText(Path, text.ToString());
        }

        internal void OnAttachmentAdd(Attachment attachment)
        {
            AttachmentAdd?.Invoke(attachment);
        }

        internal void OnAttachmentRemove(Attachment attachment)
        {
            AttachmentRemove?.Invoke(attachment);
        }

        private void OnPropertyChange(string name)
        {
            PropertyChange?.Invoke(name);
        }
    }

    public class FormRegion
    {
        public FormRegion(Application application, object item)
        {
            Application = application;
            Item = item;
        }

        /// <summary>Raised when the add-in asks its host to lay the region out again.</summary>
        public event EventHandler Reflowed;

        public Application Application { get; }
        public object Item { get; }

        /// <summary>
        /// Here Reflow only raises Reflowed so that the host can resize the region's holder,
        /// whereas Outlook lays the region out itself.
        /// </summary>
        public void Reflow()
        {
            Reflowed?.Invoke(this, EventArgs.Empty);
        }
    }
}
