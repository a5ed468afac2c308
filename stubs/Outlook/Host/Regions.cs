// Part of the Outlook stand-in host: shows the add-in's form region below a mail when its factory says so.
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Tools.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    internal static class Regions
    {
        public static Control Open(List<IFormRegionFactory> factories, Outlook.Application application, Control container, Outlook.MailItem mail, Outlook.OlFormRegionMode mode)
        {
            foreach (IFormRegionFactory factory in factories)
            {
                if (factory.IsDisplayedForItem(mail, mode, Outlook.OlFormRegionSize.olFormRegionTypeAdjoining))
                {
                    //The region sets its own height (and, below a mail being written, its width), and asks for a Reflow
                    var formRegion = new Outlook.FormRegion(application, mail);
                    var region = (Control)factory.CreateFormRegion(formRegion);
                    var holder = new Panel { Dock = DockStyle.Bottom, Height = region.Height };
                    container.Controls.Add(holder);
                    region.Width = holder.ClientSize.Width;
                    region.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    holder.Controls.Add(region);
                    formRegion.Reflowed += (s, e) => holder.Height = region.Height;
                    ((IFormRegion)region).RaiseFormRegionShowing();
                    return holder;
                }
            }
            return null;
        }

        //Closes the region that Open shows in its holder
        public static void Close(Control region)
        {
            if (region != null)
            {
                ((IFormRegion)region.Controls[0]).RaiseFormRegionClosed();
                region.Parent?.Controls.Remove(region);
                region.Dispose();
            }
        }
    }
}
