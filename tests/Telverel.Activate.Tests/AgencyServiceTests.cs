using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using CredentialManagement;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json.Linq;
using Telverel.Activate.Extensions;
using Telverel.Activate.Service.AMS360;
using Telverel.Activate.Service.Interface;
using Telverel.Activate.SharedModels;
using Telverel.Activate.SharedModels.Email;
using Xunit;

namespace Telverel.Activate.Tests
{
    [Collection("EMS")]
    public class AgencyServiceTests
    {
        /// <summary>
        /// Jane is the customer most tests work with. HomePolicy is one of her policies and is used
        /// for the transaction, claim and policy-page lookups.
        /// </summary>
        private static readonly Guid Jane = Guid.Parse(EmsFixture.JaneId);
        private static readonly Guid HomePolicy = Guid.Parse("77777777-7777-7777-7777-777777777701");
        private readonly EmsFixture m_Ems;
        /// <summary>
        /// This is the one shared instance, so whatever a test leaves behind is what the next test
        /// starts from.
        /// </summary>
        private readonly AgencyService m_Service = AgencyService.Instance;

        public AgencyServiceTests(EmsFixture ems)
        {
            m_Ems = ems;
        }

        private static MailMessage ReceivedMail(string from)
        {
            // Inbound mail from the given address, carrying one 5000-byte attachment. The activity
            // test expects the page to list it as "photo.jpg (5000 bytes)".
            var mail = new MailItem(new Application()) { ReceivedByName = "Agent", SenderEmailType = "SMTP", SenderEmailAddress = from, Subject = "Claim photos", Body = "See attached." };
            mail.Attachments.Add(new Microsoft.Office.Interop.Outlook.Attachment("photo.jpg", Encoding.ASCII.GetBytes(new string('x', 5000)), "image/jpeg"));
            return mail.ToMailMessage(true);
        }

        private static Activity NewActivity(string action, Guid? policyId = null, Guid? claimId = null)
        {
            // The activity is filed under Jane as a customer, and ActionComment carries the action
            // name. A null action is what the rejection test uses.
            return new Activity { PersonEntityId = EmsFixture.JaneId, PersonEntityType = "Customer", PolicyId = policyId, ClaimId = claimId, Email = ReceivedMail("jane.doe@example.com"), CommentTran = "Subject: Claim photos", TransDate = DateTime.Now, ActionComment = action };
        }

        private string ActivitiesPage(EntityType type, string id)
        {
            string url = m_Service.GetUrlToEntityActivityDetailAsync(type, id).Result;
            Assert.StartsWith(m_Ems.Server.BaseUrl, url);
            return new WebClient().DownloadString(url);
        }

        [Fact]
        public void SignInChecksTheLoginAgainstEmsAndKeepsIt()
        {
            // With the token cleared, the credential check has to go to EMS.
            m_Service.ClearUserToken();
            // A wrong password gives false and the right one true. After that the login is kept:
            // the stored login is valid, the username is User, and a data lookup succeeds.
            Assert.False(m_Service.AreUserCredentialsValid(EmsFixture.Agency, EmsFixture.User, "wrong", LoginType.Native).Result);
            Assert.True(m_Service.AreUserCredentialsValid(EmsFixture.Agency, EmsFixture.User, EmsFixture.Password, LoginType.Native).Result);

            Assert.True(m_Service.IsStoredUserLoginValid());
            Assert.Equal(EmsFixture.User, m_Service.GetCredentials.Username);
            Assert.NotEmpty(m_Service.FindPoliciesByCustomerIdAsync(Jane).Result);
        }

        [Fact]
        public void AStoredSsoTokenIsAcceptedWhileItLives()
        {
            string token = SecurityServiceToken();
            Assert.True(m_Service.AreUserCredentialsValid(EmsFixture.Agency, null, token, LoginType.Sso).Result);

            // A saved SSO credential whose secret is not a real token must fail the stored-login
            // check. Saving the real token in its place makes the check pass.
            var stored = new Credential(EmsFixture.User, "not-a-token", EmsFixture.Agency, "Telverel.AMS360OutlookAddin", LoginType.Sso, CredentialType.Generic);
            stored.Save();
            Assert.False(m_Service.IsStoredUserLoginValid());
            new Credential(EmsFixture.User, token, EmsFixture.Agency, "Telverel.AMS360OutlookAddin", LoginType.Sso, CredentialType.Generic).Save();
            Assert.True(m_Service.IsStoredUserLoginValid());
            // Goes back to the native password login so that later tests run signed in.
            m_Service.SetUserCredentials(EmsFixture.Agency, EmsFixture.User, EmsFixture.Password, LoginType.Native);
        }

        private static string SecurityServiceToken()
        {
            // Clears the security service's token, then asks EMS for one with the fixture's
            // agency, user and password.
            Service.AMS360.EmsApi.EmsHelper.SecurityService.ClearToken();
            return Service.AMS360.EmsApi.EmsHelper.SecurityService.GetUserTokenFromEMS(Service.AMS360.EmsApi.EmsHelper.EmsConstants.EMSBaseAddress,
                Service.AMS360.EmsApi.EmsHelper.EmsConstants.SecretKey, EmsFixture.Agency, EmsFixture.User, EmsFixture.Password);
        }

        [Fact]
        public void AnExpiredTokenIsRenewed()
        {
            // The next sign-in gets a 2-second token. The lifetime goes back to one hour before
            // the sleep, so only that first token expires. After the 3-second wait it is dead, and
            // the second lookup succeeds only if the service gets a new one.
            m_Ems.Server.TokenLifetime = TimeSpan.FromSeconds(2);
            m_Service.ClearUserToken();
            Assert.NotEmpty(m_Service.FindPoliciesByCustomerIdAsync(Jane).Result);
            m_Ems.Server.TokenLifetime = TimeSpan.FromHours(1);
            Thread.Sleep(3000);

            Assert.NotEmpty(m_Service.FindPoliciesByCustomerIdAsync(Jane).Result);
            Assert.True(m_Service.IsAgencyServiceAlive());
        }

        [Fact]
        public void LoadedDataFindsEveryKindOfPersonByMail()
        {
            // The lookup ignores case, since JANE.DOE matches. Mark's address also leads to Jane.
            // Results read "Name - Kind" for customers, employees, vendors and companies, and an
            // underwriter's address gives the company Hartford. An unknown address gives an empty
            // list.
            Assert.Equal("Jane Doe - Customer", m_Service.FindAllPeopleByEmails(new List<string> { "JANE.DOE@example.com" }).Single().DisplayValue);
            Assert.Equal("Jane Doe - Customer", m_Service.FindAllPeopleByEmails(new List<string> { "mark.doe@example.com" }).Single().DisplayValue);
            Assert.Equal("Robert Brown - Customer", m_Service.FindAllPeopleByEmails(new List<string> { "bob.brown@example.net" }).Single().DisplayValue);
            Assert.Equal("Alice Agent - Employee", m_Service.FindAllPeopleByEmails(new List<string> { "alice.agent@agency.example.com" }).Single().DisplayValue);
            Assert.Equal("Pat Printer - Vendor", m_Service.FindAllPeopleByEmails(new List<string> { "pat@printshop.example.com" }).Single().DisplayValue);
            Assert.Equal("Travelers Insurance - Company", m_Service.FindAllPeopleByEmails(new List<string> { "claims@travelers.example.com" }).Single().DisplayValue);
            Assert.Equal("Hartford - Company", m_Service.FindAllPeopleByEmails(new List<string> { "uma.under@hartford.example.com" }).Single().DisplayValue);
            Assert.Empty(m_Service.FindAllPeopleByEmails(new List<string> { "stranger@nowhere.example" }));
        }

        [Fact]
        public void APersonExistsBySenderOfAReceivedMailOrByRecipientsOfASentOne()
        {
            // A received mail is matched by its From. A sent one is matched by its Addresses, so a
            // customer's address as From is not enough until a known recipient is added.
            Assert.True(m_Service.PersonExists(new MailMessage { Direction = MailDirection.Inbound, From = "pat@printshop.example.com" }));
            Assert.False(m_Service.PersonExists(new MailMessage { Direction = MailDirection.Inbound, From = "stranger@nowhere.example" }));
            var sent = new MailMessage { Direction = MailDirection.Outbound, From = "jane.doe@example.com" };
            Assert.False(m_Service.PersonExists(sent));
            sent.Addresses.Add("carl.csr@agency.example.com");
            Assert.True(m_Service.PersonExists(sent));
        }

        [Fact]
        public void CustomersAreFoundByNameWithTheirPhoneAndAddress()
        {
            // The lowercase "doe" finds Jane by name. LoadAdditionalCustomerInfos has to run
            // before FindCustInfoByCustId, which gives phone, street and city joined with \n.
            Assert.Equal(new[] { "Jane Doe" }, m_Service.FindAllPeople("doe").Select(p => p.FullName));
            m_Service.LoadAdditionalCustomerInfos();
            Assert.Equal("(555)123-4567\n12 Main St\nSpringfield,IL 62701", m_Service.FindCustInfoByCustId(EmsFixture.JaneId));

            //A customer that EMS lists twice
            JObject data = JObject.Parse(File.ReadAllText(EmsFixture.DataFile));
            ((JArray)data["customers"]).Add(data["customers"][0].DeepClone());
            // The copied data lists Jane twice, and the server is restarted on it to see how the
            // service handles a duplicate customer.
            string twice = Path.GetTempFileName();
            File.WriteAllText(twice, data.ToString());
            m_Ems.Server.Dispose();
            m_Ems.Start(twice);
            try
            {
                // The reload must not fail on the duplicate and must give the same info as before.
                m_Service.LoadAdditionalCustomerInfos();
                Assert.Equal("(555)123-4567\n12 Main St\nSpringfield,IL 62701", m_Service.FindCustInfoByCustId(EmsFixture.JaneId));
            }
            finally
            {
                // Whatever the outcome, the server goes back to its default data and the temporary
                // file is removed.
                m_Ems.Server.Dispose();
                m_Ems.Start();
                File.Delete(twice);
            }
        }

        [Fact]
        public void ACustomersPoliciesTransactionsAndClaimsAreLookedUp()
        {
            List<Policy> policies = m_Service.FindPoliciesAndSubmissionsByCustomerIdAsync(Jane).Result;
            // Her policies come first in this order and the submission last. An unknown customer
            // id gives an empty list, not an error.
            Assert.Equal(new[] { "HO-1234", "AU-5678", "SUB-9" }, policies.Select(p => p.PolicyNumber));
            Assert.Empty(m_Service.FindPoliciesAndSubmissionsByCustomerIdAsync(Guid.NewGuid()).Result);
            // The transactions and the single claim are both looked up through HomePolicy.
            Assert.Equal(new[] { "New Business", "Endorsement" }, m_Service.FindTransactionsByPolicyAsync(HomePolicy).Result.Select(t => t.TransactionType));
            Assert.Equal("CL-77", m_Service.FindClaimsbyTransactionAsync(HomePolicy).Result.Single().ClaimNumber);
            Assert.True(m_Service.IsAgencyServiceAlive());
        }

        [Fact]
        public void EmployeesActionCodesAndDocumentTypesAreServed()
        {
            // Action codes are asked for by category, Activity or Suspense. The document type
            // codes come back in this order.
            Assert.Equal(new[] { "Alice Agent", "Carl Csr" }, m_Service.GetAgencyEmployeesAsync().Result.Select(e => e.FullName));
            Assert.Contains(m_Service.GetActionCodesAsync("Activity").Result, a => a.ActionName == "Email (In)");
            Assert.Contains(m_Service.GetActionCodesAsync("Suspense").Result, a => a.ActionName == "Follow Up");
            Assert.Equal(new[] { "COR", "QUO", "POL" }, m_Service.GetAvailableDocTypeListAsync().Result.DocTypes.Select(d => d.Code));
        }

        [Fact]
        public void AnActivityIsRecordedWithTheMailAndItsAttachmentsAndShownOnTheCustomersPage()
        {
            Activity activity = NewActivity("Email (In)");
            // A non-empty Guid means EMS recorded the activity.
            Assert.NotEqual(Guid.Empty, m_Service.CreateActivity(activity));

            string page = ActivitiesPage(EntityType.Customer, EmsFixture.JaneId);
            Assert.Contains("photo.jpg (5000 bytes)", page);
            // The mail itself is stored as email.msg, and its size must equal the length of
            // activity.Email.Data.
            Assert.Contains("email.msg (" + activity.Email.Data.Length + " bytes)", page);
        }

        [Fact]
        public void ASuspenseIsRecordedWithItsPriorityAsANumber()
        {
            // Priority "Critical" must be stored as 1. After the priority is set to null, the
            // second suspense must be stored as 5.
            var suspense = new Suspense { PersonEntityId = EmsFixture.JaneId, PersonEntityType = "Customer", AssignToEmpCode = "EMP2", DueDate = DateTime.Today.AddDays(3), SuspenseDescription = "Call Jane back", SuspenseActionCode = "Follow Up", Priority = "Critical" };
            Assert.NotEqual(Guid.Empty, m_Service.CreateSuspense(suspense));
            Assert.Contains("<td>Call Jane back</td><td>1</td>", ActivitiesPage(EntityType.Customer, EmsFixture.JaneId));

            suspense.Priority = null;
            Assert.NotEqual(Guid.Empty, m_Service.CreateSuspense(suspense));
            Assert.Contains("<td>Call Jane back</td><td>5</td>", ActivitiesPage(EntityType.Customer, EmsFixture.JaneId));
        }

        [Fact]
        public void PolicyAndClaimPagesGoThroughTheSequenceNumber()
        {
            // One activity has only the policy; the other has both the policy and this claim.
            Guid claim = Guid.Parse("88888888-8888-8888-8888-888888888801");
            Assert.NotEqual(Guid.Empty, m_Service.CreateActivity(NewActivity("Phone Call", HomePolicy)));
            Assert.NotEqual(Guid.Empty, m_Service.CreateActivity(NewActivity("Email (In)", HomePolicy, claim)));

            Assert.Contains("Phone Call", ActivitiesPage(EntityType.Policy, HomePolicy.ToString()));
            string claimPage = ActivitiesPage(EntityType.Claim, claim.ToString());
            Assert.Contains("Email (In)", claimPage);
            // The claim page shows only activities with the claim, so the policy-only Phone Call
            // is absent.
            Assert.DoesNotContain("Phone Call", claimPage);
        }

        [Fact]
        public void AnActivityWithoutAnActionCodeIsRejected()
        {
            // A null action code gives Guid.Empty and leaves the service reporting not alive. Only
            // ReconnectToAgencyService brings it back.
            Assert.Equal(Guid.Empty, m_Service.CreateActivity(NewActivity(null)));
            Assert.False(m_Service.IsAgencyServiceAlive());
            m_Service.ReconnectToAgencyService();
            Assert.True(m_Service.IsAgencyServiceAlive());
        }

        [Fact]
        public void ReconnectTellsWhetherEmsIsBack()
        {
            // With the server stopped, reconnecting fails, the service reports not alive, and a
            // lookup returns an empty list rather than throwing.
            m_Ems.Server.Dispose();
            m_Service.ReconnectToAgencyService();
            Assert.False(m_Service.IsAgencyServiceAlive());
            Assert.Empty(m_Service.FindPoliciesByCustomerIdAsync(Jane).Result);
            //A load that fails is tried again
            m_Service.CurrentDataLoadState = DataLoadState.NotLoaded;
            Assert.False(m_Service.CheckGetServiceReady());
            EmsFixture.WaitUntil(() => m_Service.CurrentDataLoadState != DataLoadState.IsLoading);
            Assert.Equal(DataLoadState.NotLoaded, m_Service.CurrentDataLoadState);

            // After the restart, reconnecting works again. The test then waits for a full load, so
            // later tests find the data loaded.
            m_Ems.Start();
            m_Service.ReconnectToAgencyService();
            Assert.True(m_Service.IsAgencyServiceAlive());
            Assert.NotEmpty(m_Service.FindPoliciesByCustomerIdAsync(Jane).Result);
            m_Service.CheckGetServiceReady();
            EmsFixture.WaitUntil(() => m_Service.CurrentDataLoadState == DataLoadState.Loaded);
        }
    }
}
