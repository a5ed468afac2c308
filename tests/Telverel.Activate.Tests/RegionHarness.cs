/*
 * Hosts the form region for one mail at a time, the way the host would. The first use of Factory
 * starts the add-in once on the shared App and then creates the region factory. Each RegionHarness
 * asks that factory for a region, places it in a visible Form and raises Showing; Dispose raises
 * Closed and then disposes the window. Static helpers build received or written mails, ask whether
 * the region would show, pump the message loop until a condition holds, and download the sample
 * customer's activity page from the server.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using Telverel.Activate.Service.AMS360;
using Telverel.Activate.SharedModels;
using Xunit;

namespace Telverel.Activate.Tests
{
    /// <summary>
    /// Hosts the add-in's form region as the Outlook stand-in does: one add-in on one application, the
    /// region factory asked for each mail, and the region shown in a window with its events raised.
    /// </summary>
    internal sealed class RegionHarness : IDisposable
    {
        /// <summary>
        /// The tests raise ItemSend on this same Application object, and it is the one the add-in
        /// is started with below.
        /// </summary>
        public static readonly Microsoft.Office.Interop.Outlook.Application App = new Microsoft.Office.Interop.Outlook.Application
        {
            ActiveInspectorWindow = new Inspector { Caption = "Untitled - Message", Width = 1300 },
        };

        /// <summary>
        /// Lazy runs the add-in startup once, on the first Factory access and before the factory is
        /// returned; later accesses reuse the same factory.
        /// </summary>
        private static readonly Lazy<IFormRegionFactory> s_Factory = new Lazy<IFormRegionFactory>(() =>
        {
            new ThisAddIn(new Factory(), App).RaiseStartup();
            return new TelverelFormRegion.ActivityRegionFactory();
        });

        private readonly Form m_Window = new Form { Size = new System.Drawing.Size(1300, 400) };

        public RegionHarness(MailItem mail)
        {
            // A WinForms synchronization context on the test thread makes work posted back to the
            // UI thread run when Pump calls DoEvents.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // The cast throws if the factory returns any region type other than
            // TelverelFormRegion.
            Region = (TelverelFormRegion)Factory.CreateFormRegion(new FormRegion(App, mail));
            m_Window.Controls.Add(Region);
            m_Window.Show();
            // Showing is raised only after the region is in a visible window.
            Region.RaiseFormRegionShowing();
        }

        public static IFormRegionFactory Factory => s_Factory.Value;

        public TelverelFormRegion Region { get; }

        public static MailItem Received(string from, string subject)
        {
            // ReceivedByName makes this mail inbound, while Written leaves it unset so its mail is
            // outbound and has no recipients yet.
            return new MailItem(App) { ReceivedByName = "John Smith", SenderEmailType = "SMTP", SenderEmailAddress = from, Subject = subject, Body = "Hello" };
        }

        public static MailItem Written(string subject)
        {
            return new MailItem(App) { SenderEmailType = "SMTP", SenderEmailAddress = "jsmith@agency.example.com", Subject = subject, Body = "Hello" };
        }

        public static bool IsDisplayed(MailItem mail)
        {
            // This asks whether the region would show in read mode as an adjoining region.
            return Factory.IsDisplayedForItem(mail, OlFormRegionMode.olFormRegionRead, OlFormRegionSize.olFormRegionTypeAdjoining);
        }

        public static void Pump(Func<bool> condition)
        {
            // The loop checks at most 750 times, 20 ms apart (about 15 seconds). DoEvents handles
            // queued window messages, including timers and posted work, between checks.
            for (int i = 0; i < 750 && !condition(); i++)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }

        public static string ActivitiesOfJane()
        {
            // The service builds the URL of the sample customer's activity page; Result blocks
            // until it is ready, and the page is then downloaded as HTML text.
            string url = AgencyService.Instance.GetUrlToEntityActivityDetailAsync(EntityType.Customer, EmsFixture.JaneId).Result;
            return new WebClient().DownloadString(url);
        }

        public T Find<T>(string name) where T : Control
        {
            // The search covers nested controls, and Single throws unless exactly one control has
            // the name.
            return (T)Region.Controls.Find(name, true).Single();
        }

        //The activity panel is filled: the person, the action codes and the employees are there
        public void WaitForActivityPanel()
        {
            // The panel counts as ready when an action code is selected, the assignee list has at
            // least two entries, and the policy list is enabled.
            Pump(() => Find<Panel>("activityPanel").Visible && Find<ComboBox>("cbActivityActionCode").SelectedIndex >= 0
                && Find<ComboBox>("cbAssign").Items.Count > 1 && Find<ComboBox>("cbPolicies").Enabled);
        }

        public void Save()
        {
            Find<Button>("btnActivity").PerformClick();
        }

        public void Dispose()
        {
            // Closed is raised while the region is still in its window, and only then is the
            // window disposed.
            Region.RaiseFormRegionClosed();
            m_Window.Dispose();
        }
    }
}
