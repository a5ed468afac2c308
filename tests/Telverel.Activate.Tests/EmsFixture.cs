/*
 * Runs a local EMS server for the whole "EMS" test collection and leaves the shared AgencyService
 * singleton signed in with its data loaded. The constructor first points XDG_CONFIG_HOME at a new
 * temp folder, then starts the server, then checks and stores the fixture's credentials, and
 * finally polls until the service reports Loaded. Tests receive the started fixture through xUnit
 * and can call Start again with another data file. WaitUntil is the polling helper that fails the
 * test if its condition never becomes true.
 */
using System;
using System.Configuration;
using System.IO;
using System.Threading;
using CredentialManagement;
using Telverel.Activate.Service.AMS360;
using Telverel.Activate.Service.Interface;
using Xunit;

namespace Telverel.Activate.Tests
{
    /// <summary>
    /// Starts the EMS stand-in on the port the tests' config names, keeps the stored login in a folder of
    /// its own, and signs the shared AgencyService in with the sample account until its data is loaded.
    /// </summary>
    public sealed class EmsFixture : IDisposable
    {
        public const string Agency = "TELV1";
        public const string User = "jsmith";
        public const string Password = "Ams360!demo";
        public const string JaneId = "11111111-1111-1111-1111-111111111111";

        /// <summary>
        /// The server listens on the port from the EMSBaseURL setting, so it serves the address
        /// that URL points to; if the setting is missing, new Uri throws and the fixture is never
        /// built.
        /// </summary>
        private readonly int m_Port = new Uri(ConfigurationManager.AppSettings["EMSBaseURL"]).Port;

        public EmsFixture()
        {
            // Each fixture gets its own folder: "N" formats the Guid as 32 hex digits without
            // hyphens, so two runs never share stored logins.
            string home = Path.Combine(Path.GetTempPath(), "telverel-tests-" + Guid.NewGuid().ToString("N"));
            // This is set before the credentials are stored below, so the stored login is written
            // under the new folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            Start();
            // Result blocks until the check ends, so a server that refuses the account fails the
            // test here rather than in the load wait.
            Assert.True(AgencyService.Instance.AreUserCredentialsValid(Agency, User, Password, LoginType.Native).Result);
            AgencyService.Instance.SetUserCredentials(Agency, User, Password, LoginType.Native);
            // Data loading continues after sign-in, so this polls for up to about 30 seconds until
            // the state is Loaded.
            WaitUntil(() => AgencyService.Instance.CurrentDataLoadState == DataLoadState.Loaded);
        }

        public EmsStandIn.EmsServer Server { get; private set; }

        public static string DataFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "agency.json");

        public void Start(string dataFile = null)
        {
            // A null dataFile falls back to the agency.json copied next to the test binaries.
            Server = new EmsStandIn.EmsServer(dataFile ?? DataFile, m_Port, TimeSpan.FromHours(1));
            Server.Start();
        }

        public static void WaitUntil(Func<bool> condition)
        {
            // The condition is checked at most 300 times, 100 ms apart (about 30 seconds), and the
            // loop stops as soon as it holds.
            for (int i = 0; i < 300 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            // The condition is checked once more so that a timeout shows up as a failed assertion
            // instead of a silent return.
            Assert.True(condition());
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    /// <summary>
    /// Classes marked [Collection("EMS")] share one EmsFixture; it is built before the first of
    /// them runs and disposed after the last.
    /// </summary>
    [CollectionDefinition("EMS")]
    public class EmsCollection : ICollectionFixture<EmsFixture>
    {
    }
}
