/*
 * End-to-end tests of the login form and the form region against the server started by EmsFixture.
 * They check when the region shows, what it fills in for customer and vendor mails, how name
 * search works, and how saving records activities: for received mails at once, and for written
 * mails when ItemSend is raised. Results are checked on the mail's stored properties and on the
 * sample customer's activity page from the server. Several tests change singleton state, so they
 * rely on the assembly running tests one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Telverel.Activate.Extensions;
using Telverel.Activate.Service.AMS360;
using Telverel.Activate.SharedModels;
using Telverel.Activate.SharedModels.PersonEntity.Implementation;
using Xunit;

namespace Telverel.Activate.Tests
{
    [Collection("EMS")]
    public class RegionTests
    {
        /// <summary>
        /// xUnit creates this class again for each test, so every test starts by reconnecting the
        /// shared service.
        /// </summary>
        public RegionTests(EmsFixture ems)
        {
            Assert.NotNull(ems.Server);
            AgencyService.Instance.ReconnectToAgencyService();
        }

        [Fact]
        public void TheLoginDialogRefusesAWrongPasswordAndKeepsTheRightOne()
        {
            // Clearing the token makes the login dialog do a real sign-in.
            AgencyService.Instance.ClearUserToken();
            using (var login = new LoginForm())
            {
                login.Show();
                Control Field(string name) => login.Controls.Find(name, true).Single();
                Field("txtAgency").Text = EmsFixture.Agency;
                Field("txtUserId").Text = EmsFixture.User;
                Field("txtPassword").Text = "wrong";
                ((Button)Field("btnOk")).PerformClick();
                // A wrong password puts the invalid-credentials text in the message label and
                // leaves DialogResult at None, so the dialog stays open.
                Assert.Equal(Service.AMS360.EmsApi.EmsHelper.EmsConstants.InvalidCredentials, Field("lblMessage").Text);
                Assert.Equal(DialogResult.None, login.DialogResult);

                Field("txtPassword").Text = EmsFixture.Password;
                ((Button)Field("btnOk")).PerformClick();
                Assert.Equal(DialogResult.OK, login.DialogResult);
            }
            // The right login is stored again, so later tests in the collection still have a
            // signed-in service.
            Assert.True(AgencyService.Instance.IsStoredUserLoginValid());
        }

        [Fact]
        public void TheRegionShowsForKnownPeopleAndMailsBeingWrittenOnly()
        {
            // A received mail shows the region only when the server knows the sender's address.
            Assert.True(RegionHarness.IsDisplayed(RegionHarness.Received("pat@printshop.example.com", "Invoice")));
            Assert.False(RegionHarness.IsDisplayed(RegionHarness.Received("news@unknown-sender.example", "News")));
            // A mail being written shows the region even before it has recipients; it stops
            // showing once it is marked sent and its only recipient is unknown.
            MailItem written = RegionHarness.Written("Draft");
            Assert.True(RegionHarness.IsDisplayed(written));
            written.To = "news@unknown-sender.example";
            written.Sent = true;
            Assert.False(RegionHarness.IsDisplayed(written));

            // While CanceledLogin is true the region is hidden even for a known sender; it is
            // reset here so the flag does not affect later tests.
            AgencyService.Instance.CanceledLogin = true;
            Assert.False(RegionHarness.IsDisplayed(RegionHarness.Received("pat@printshop.example.com", "Invoice")));
            AgencyService.Instance.CanceledLogin = false;
        }

        [Fact]
        public void ACustomersMailShowsThePersonPoliciesActionCodesAndEmployees()
        {
            using (var harness = new RegionHarness(RegionHarness.Received("jane.doe@example.com", "Garden shed")))
            {
                harness.WaitForActivityPanel();
                Assert.Equal("Jane Doe - Customer", harness.Find<ComboBox>("cbCustName").Text);
                // The description is the mail's subject with "Subject: " in front.
                Assert.Equal("Subject: Garden shed", harness.Find<TextBox>("tbActivityDescription").Text);
                // An inbound mail gets the "Email (In)" action code.
                Assert.Equal("Email (In)", harness.Find<ComboBox>("cbActivityActionCode").Text);
                // OfType skips any entries that are not Employee objects, and the names must
                // appear in this order.
                Assert.Equal(new[] { "Alice Agent", "Carl Csr" }, harness.Find<ComboBox>("cbAssign").Items.OfType<Employee>().Select(e => e.FullName));

                ComboBox policies = harness.Find<ComboBox>("cbPolicies");
                // The policies load after the panel is ready, so the test waits for all four
                // entries.
                RegionHarness.Pump(() => policies.Items.Count == 4);
                // Each entry is compared by its text before the first " - ", and "No Policy" comes
                // last.
                Assert.Equal(new[] { "SUB-9", "HO-1234", "AU-5678", "No Policy" }, policies.Items.Cast<object>().Select(p => p.ToString().Split(new[] { " - " }, StringSplitOptions.None)[0]));
                // Selecting the second entry loads that policy's claims (one) and effective dates
                // (two).
                policies.SelectedIndex = 1;
                RegionHarness.Pump(() => harness.Find<ComboBox>("cbClaims").Items.Count == 1 && harness.Find<ComboBox>("cbEffDate").Items.Count == 2);
                Assert.Equal("HO-1234", harness.Region.SelectedPolicy.PolicyNumber);
            }
        }

        [Fact]
        public void ClickingTheNameTextTurnsSearchOnAndTypingListsTheMatchingCustomers()
        {
            using (var harness = new RegionHarness(RegionHarness.Received("jane.doe@example.com", "Search")))
            {
                harness.WaitForActivityPanel();
                var name = harness.Find<CustomCombobox>("cbCustName");
                // The protected mouse handlers are called through reflection, first down and then
                // up, to act like a click on the text without real mouse input.
                foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
                {
                    typeof(CustomCombobox).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(name, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 5, 0) });
                }
                Assert.Equal("Search...", name.Text);

                // A key press followed by a text change acts like typing "a"; the two matching
                // customers must appear in this order.
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(name, new object[] { new KeyPressEventArgs('a') });
                name.Text = "a";
                RegionHarness.Pump(() => name.Items.Count == 2);
                Assert.Equal(new[] { "Acme Bakery LLC - Customer", "Jane Doe - Customer" }, name.Items.Cast<SharedModels.PersonEntity.Interface.IPersonEntity>().Select(p => p.DisplayValue));
            }
        }

        [Fact]
        public void AVendorsMailHidesThePolicyFields()
        {
            using (var harness = new RegionHarness(RegionHarness.Received("pat@printshop.example.com", "Brochures")))
            {
                harness.WaitForActivityPanel();
                Assert.Equal("Pat Printer - Vendor", harness.Find<ComboBox>("cbCustName").Text);
                // For a vendor the policy list is hidden.
                Assert.False(harness.Find<ComboBox>("cbPolicies").Visible);
            }
        }

        [Fact]
        public void SaveRecordsTheActivityOfAReceivedMail()
        {
            // A Guid in the subject keeps the page checks from matching rows left over from other
            // runs.
            MailItem mail = RegionHarness.Received("jane.doe@example.com", "Kitchen leak " + Guid.NewGuid());
            using (var harness = new RegionHarness(mail))
            {
                harness.WaitForActivityPanel();
                harness.Save();

                // After saving, the mail holds the new activity id and the created panel is shown.
                Assert.NotEqual(Guid.Empty, mail.GetActivityId());
                Assert.True(harness.Find<Panel>("createdPanel").Visible);
                string page = RegionHarness.ActivitiesOfJane();
                Assert.Contains("Subject: " + mail.Subject, page);
                // A table cell holding only the subject is how the suspense row appears in the
                // next test, so this checks that no suspense was recorded without an assignee.
                Assert.DoesNotContain("<td>" + mail.Subject + "</td>", page);
            }

            using (var again = new RegionHarness(mail))
            {
                // A new region on the same mail shows the created panel, because the activity id
                // is stored on the mail.
                RegionHarness.Pump(() => again.Find<Panel>("createdPanel").Visible);
            }
        }

        [Fact]
        public void SaveWithAnAssigneeAlsoRecordsTheSuspense()
        {
            MailItem mail = RegionHarness.Received("mark.doe@example.com", "New driver " + Guid.NewGuid());
            using (var harness = new RegionHarness(mail))
            {
                harness.WaitForActivityPanel();
                ComboBox assign = harness.Find<ComboBox>("cbAssign");
                // Single throws unless exactly one employee has id EMP2.
                assign.SelectedItem = assign.Items.OfType<Employee>().Single(e => e.Id == "EMP2");
                harness.Save();

                Assert.NotEqual(Guid.Empty, mail.GetActivityId());
                // The page is split into rows at "</tr>"; exactly one row must have a cell with
                // the bare subject, and that row must contain a Suspense cell.
                Assert.Contains("<td>Suspense</td>", RegionHarness.ActivitiesOfJane().Split(new[] { "</tr>" }, StringSplitOptions.None).Single(r => r.Contains("<td>" + mail.Subject + "</td>")));
            }
        }

        [Fact]
        public void SaveWithoutAnActionCodeAsksForItAndRecordsNothing()
        {
            MailItem mail = RegionHarness.Received("jane.doe@example.com", "No action");
            using (var harness = new RegionHarness(mail))
            {
                harness.WaitForActivityPanel();
                // Clearing the action code is what makes Save refuse.
                harness.Find<ComboBox>("cbActivityActionCode").SelectedIndex = -1;
                string caption = null;
                // Save shows a modal message box and waits inside its message loop. This WinForms
                // timer ticks on that same thread, finds the box by its caption and closes it, so
                // Save can return.
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    Form box = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "AMS360 - message");
                    if (box != null)
                    {
                        caption = box.Text;
                        timer.Stop();
                        box.Close();
                    }
                };
                timer.Start();
                harness.Save();
                timer.Dispose();

                // The caption is set only if the box actually appeared.
                Assert.Equal("AMS360 - message", caption);
                // The action label turns red, and no activity id is stored.
                Assert.Equal(System.Drawing.Color.Red, harness.Find<Label>("lblAction").ForeColor);
                Assert.Equal(Guid.Empty, mail.GetActivityId());
            }
        }

        [Fact]
        public void AMailWrittenToACustomerShowsTheRegionOnceToIsFilledAndIsRecordedOnSend()
        {
            MailItem mail = RegionHarness.Written("Your renewal " + Guid.NewGuid());
            using (var harness = new RegionHarness(mail))
            {
                // With no recipient yet, the description gets filled but the region stays at a
                // height of 5.
                RegionHarness.Pump(() => harness.Find<TextBox>("tbActivityDescription").Text.Length > 0);
                Assert.Equal(5, harness.Region.Height);
                // Setting To to a known customer fills the activity panel.
                mail.To = "Jane Doe <jane.doe@example.com>";
                harness.WaitForActivityPanel();
                // An outbound mail gets the "Email (Out)" action code.
                Assert.Equal("Email (Out)", harness.Find<ComboBox>("cbActivityActionCode").Text);
                harness.Save();
                // For a mail being written, Save only sets the create-on-send flag; no activity is
                // recorded yet.
                Assert.True(mail.GetCreateOnSendFlag());
                Assert.Equal(Guid.Empty, mail.GetActivityId());
            }

            // Raising ItemSend records the activity, stores its id on the mail and clears the
            // flag.
            Assert.True(RegionHarness.App.RaiseItemSend(mail));
            Assert.NotEqual(Guid.Empty, mail.GetActivityId());
            Assert.False(mail.GetCreateOnSendFlag());
            Assert.Contains("Subject: " + mail.Subject, RegionHarness.ActivitiesOfJane());
        }

        [Fact]
        public void AttachmentsFollowTheMailAndTheChosenOnesAreSent()
        {
            // Eight hex digits from a Guid make the file names and subject unique to this run.
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            MailItem mail = RegionHarness.Written("Documents " + id);
            mail.To = "jane.doe@example.com";
            using (var harness = new RegionHarness(mail))
            {
                harness.WaitForActivityPanel();
                foreach (string name in new[] { "a", "b", "c" })
                {
                    string path = Path.Combine(Path.GetTempPath(), name + id + ".txt");
                    // 100 one-byte characters make each file 100 bytes, which the activity row
                    // reports as "(100 bytes)".
                    File.WriteAllText(path, new string(name[0], 100));
                    mail.Attachments.Add(path);
                }
                // Attachment indexes start at 1, so this removes the "b" file and leaves "a" and
                // "c".
                mail.Attachments.Remove(2);

                // The protected OnLinkClicked is called through reflection to open the attachment
                // form the way a link click would.
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(harness.Find<LinkLabel>("lnkActivityAttch"), new object[] { new LinkLabelLinkClickedEventArgs(null) });
                var form = System.Windows.Forms.Application.OpenForms.OfType<ActivityAttachmentForm>().Single();
                var rows = ((DataGridView)form.Controls.Find("dgvAttachments", true)[0]).Rows;
                // The form lists the two attachments the mail still has, and unchecking the second
                // row leaves "c" unchosen.
                Assert.Equal(2, rows.Count);
                ((AttachmentView)rows[1].DataBoundItem).Attach = false;
                ((Button)form.Controls.Find("btnOk", true)[0]).PerformClick();
                // After OK the region is enabled again.
                Assert.True(harness.Region.Enabled);

                harness.Save();
            }

            Assert.True(RegionHarness.App.RaiseItemSend(mail));
            // The row is found by the unique subject text; it must name the "a" file with its size
            // and leave out both the removed file and the unchosen one.
            string row = RegionHarness.ActivitiesOfJane().Split(new[] { "</tr>" }, StringSplitOptions.None).Single(r => r.Contains("Documents " + id));
            Assert.Contains("a" + id + ".txt (100 bytes)", row);
            Assert.DoesNotContain("b" + id, row);
            Assert.DoesNotContain("c" + id, row);
        }
    }
}
