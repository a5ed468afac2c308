/*
 * Keeps an in-memory picture of an agency's records from an EMS web service and answers lookups
 * against it for a mail add-in. It also writes activities and suspenses back, with the mail and
 * its attachments deflate-compressed. One shared instance reaches the service through a static
 * field, so the test instance built by GetTestingService uses the same field. Every service call
 * gets its token from the UserToken property, which re-reads the stored credential on each use.
 * CheckGetServiceReady starts InitializeAsync in the background; lookups return empty results
 * until the dictionaries it fills are non-null. Most remote calls check IsEMSAlive first, and on
 * an exception they set it false and clear the token, so later calls return empty values until
 * ReconnectToAgencyService sets it again.
 */
namespace Telverel.Activate.Service.AMS360
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using CredentialManagement;
    using global::SharedModels;
    using ICSharpCode.SharpZipLib.Zip.Compression;
    using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
    using Newtonsoft.Json;
    using Telverel.Activate.Service.AMS360.EmsApi;
    using Telverel.Activate.Service.AMS360.EmsApi.EmsHelper;
    using Telverel.Activate.Service.AMS360.Models.EMS;
    using Telverel.Activate.Service.Interface;
    using Telverel.Activate.SharedModels;
    using Telverel.Activate.SharedModels.Email;
    using Telverel.Activate.SharedModels.PersonEntity.Implementation;
    using Telverel.Activate.SharedModels.PersonEntity.Interface;

    /// <inheritdoc cref="IAgencyService"/>
    public class AgencyService : IAgencyService
    {
        /// <summary>
        /// Maps suspense priority names to the numeric priority sent to EMS. The lookup is
        /// case-sensitive, so only these exact three keys resolve; "Low" gives 10 and "Critical"
        /// gives 1.
        /// </summary>
        private readonly Dictionary<string, short> m_PriorityDict = new Dictionary<string, short> { { "Critical", 1 }, { "Normal", EmsConstants.NORMALPRIORITY }, { "Low", 10 } };
        /// <summary>
        /// Per-type action code cache, created with only the "Activity" and "Suspense" keys.
        /// GetActionCodesAsync indexes it directly, so any other type name throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, List<ActionCode>> m_ActionCodeCache = new Dictionary<string, List<ActionCode>> { { "Activity", new List<ActionCode>() }, { "Suspense", new List<ActionCode>() } };
        /// <summary>
        /// Starts as an empty object so that GetAvailableDocTypeListAsync sees no entries and
        /// fetches on first use.
        /// </summary>
        private DocumentTypes m_documentTypesCache = new DocumentTypes();
        /// <summary>
        /// Static and shared by every AgencyService object; the private constructor that takes a
        /// service overwrites it for the whole process.
        /// </summary>
        private static IEmsServiceInterface m_EmsService = new EmsService();
        /// <summary>
        /// Created once by GetTestingService and then reused, whatever service later calls pass in.
        /// </summary>
        private static AgencyService m_TestInstance = null;
        /// <summary>
        /// Default priority key used by CreateSuspense when a suspense gives no priority.
        /// </summary>
        private readonly string m_Normal = "Normal";
        /// <summary>
        /// Stays null until LoadAdditionalCustomerInfos runs; its factory fills both
        /// additional-info dictionaries the first time Value is read.
        /// </summary>
        private Lazy<Dictionary<string, string>> CustomerAdditionalInfos;
        /// <summary>
        /// Cached EMS token; empty means the UserToken getter must obtain one. Failure handlers
        /// across the class reset it to empty.
        /// </summary>
        private string m_UserToken;
        /// <summary>
        /// Set only as a side effect of reading GetCredentials, and sent as the agency number when
        /// an activity is posted.
        /// </summary>
        private string m_CurrentAgencyId;
        /// <summary>
        /// Used by Instance, so the shared instance keeps whatever service m_EmsService holds at
        /// the time.
        /// </summary>
        private AgencyService()
        {
        }

        /// <summary>
        /// Gets the shared instance of the agency service.
        /// </summary>
        /// <value>The shared instance.</value>
        public static AgencyService Instance { get; } = new AgencyService();

        /// <summary>
        /// Gets or sets the action to check credentials should the service call fail.
        /// </summary>
        /// <value>The action to check credentials.</value>
        public Action CheckCredentialsAndInitializeAddin { get; set; }

        /// <summary>
        /// Gets the active service state.
        /// </summary>
        /// <value>The active service state.</value>
        public DataLoadState CurrentDataLoadState { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the login was canceled.
        /// </summary>
        /// <value>true if the login was canceled, otherwise false.</value>
        public bool CanceledLogin { get; set; }

        /// <summary>
        /// Employees mapped to person entities; filled by CacheEmployees during initialization or
        /// by GetAgencyEmployeesAsync, and null until one of them runs.
        /// </summary>
        private List<IPersonEntity> EmployeeCache { get; set; }

        /// <summary>
        /// Raw vendor records from EMS, kept so vendor lookups can build Vendor entities on demand.
        /// </summary>
        private List<VendorModel> VendorList { get; set; }

        /// <summary>
        /// Customer id to entity, the target of the ids stored in CustomerEmailtoCustomerId.
        /// </summary>
        private Dictionary<string, IPersonEntity> CustomerIdtoModel { get; set; }

        /// <summary>
        /// Upper-cased email to the set of customer ids using it; one address may belong to several
        /// customers. Null means customers have not been loaded.
        /// </summary>
        private Dictionary<string, HashSet<string>> CustomerEmailtoCustomerId { get; set; }

        /// <summary>
        /// Customer id to the multi-line phone and address text shown for that customer.
        /// </summary>
        private Dictionary<string, string> CustomerIdtoAdditionalInfo { get; set; }

        /// <summary>
        /// Customer id to customer number; the lazy loader returns this map, and
        /// FindCustInfoByCustId treats its keys as the set of known ids.
        /// </summary>
        private Dictionary<string, string> CustomerShortAdditionalInfo { get; set; }

        /// <summary>
        /// Company code to Company entity, built before any company email is registered.
        /// </summary>
        private Dictionary<string, IPersonEntity> CompanyCodetoModel { get; set; }

        /// <summary>
        /// Upper-cased email to the company codes using it, from company addresses and underwriter
        /// personnel.
        /// </summary>
        private Dictionary<string, HashSet<string>> CompanyEmailtoCompanyCode { get; set; }

        /// <summary>
        /// Non-empty employee emails, used only by the existence check.
        /// </summary>
        private List<string> EmployeeEmailList { get; set; }

        /// <summary>
        /// Non-empty vendor emails, used only by the existence check.
        /// </summary>
        private List<string> VendorEmailList { get; set; }

        /// <inheritdoc/>
        public async Task<bool> AreUserCredentialsValid(string agency, string userId, string password, LoginType loginType, string secret = null)
        {
            // Native logins are checked by requesting a token; any other login type is treated as
            // SSO, where the password argument carries the access token.
            if (loginType == LoginType.Native)
            {
                return this.AreNativeLoginCredentialsValid(agency, userId, password, secret);
            }
            else
            {
                // The SSO path gives true or an exception; it never gives false.
                return await this.AreSSOCredentialsValid(agency, password);
            }
        }

        private bool AreNativeLoginCredentialsValid(string agency, string userId, string password, string secret = null)
        {
            try
            {
                // A blank secret falls back to the default key, so callers may omit it.
                if (string.IsNullOrWhiteSpace(secret))
                {
                    secret = EmsConstants.SecretKey;
                }

                // A non-blank token means the service accepted the credentials; any exception from
                // the call is caught and reported as invalid.
                return !string.IsNullOrWhiteSpace(m_EmsService.GetTokenFromEMS(SecurityService.TokenType.User, EmsConstants.EMSBaseAddress, secret, agency, userId, password));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Validates an SSO token by using it: it stores the agency and token, then makes a real
        /// call. A rejected token shows up as an exception that reaches the caller.
        /// </summary>
        private async Task<bool> AreSSOCredentialsValid(string agency, string accessToken)
        {
            m_EmsService.AgencyNumber = agency;
            this.m_UserToken = accessToken;
            // The result is discarded; the call matters because it fails on a bad token. As a side
            // effect it fills the Activity action code cache.
            _ = await this.GetActionCodesListAsync("Activity");
            return true;
        }

        /// <inheritdoc/>
        public bool IsStoredUserLoginValid()
        {
            return m_EmsService.IsStoredUserLoginValid(EmsConstants.EMSBaseAddress);
        }

        /// <inheritdoc/>
        public bool SetUserCredentials(string agency, string username, string password, LoginType loginType)
        {
            // Saves the credential under the shared target with the default secret key, replacing
            // what UserToken and GetCredentials will read from now on.
            Credential userCredential = new Credential(username, password, agency, EmsConstants.CREDENTIAL_TARGET, loginType, CredentialType.Generic)
            {
                SecretKey = EmsConstants.SecretKey,
            };
            userCredential.Save();

            // Saving does not reload data that is already loaded. On a first save this starts the
            // background load and usually returns false, because the load has not finished yet.
            return this.CheckGetServiceReady();
        }

        /// <inheritdoc/>
        public Credential GetCredentials
        {
            get
            {
                // A credential with only the target set serves as a query object for the store.
                Credential credentialQueryObject = new Credential(null, null, null, null)
                {
                    Target = EmsConstants.CREDENTIAL_TARGET,
                };
                if (credentialQueryObject.Exists())
                {
                    credentialQueryObject.Load();
                    // Caching the agency here is how m_CurrentAgencyId gets its value, because the
                    // UserToken getter reads this property before every service call.
                    m_CurrentAgencyId = credentialQueryObject.Agency;
                    return credentialQueryObject;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <inheritdoc/>
        public string ApplicationName { get; } = Properties.Resources.ApplicationName;

        /// <inheritdoc/>
        public string ActivityCreatedMessage { get; } = Properties.Resources.ActivityCreated;

        /// <inheritdoc/>
        public string ActivityPreviouslyCreatedMessage { get; } = Properties.Resources.ActivityAlreadyCreated;

        /// <summary>
        /// Gets or sets a value indicating whether the user credentials are valid.
        /// </summary>
        /// <value>true if the user credentials are valid, otherwise false.</value>
        public bool UserCredentialsValid { get; set; } = true;

        /// <inheritdoc/>
        public bool IsEMSAlive { get; private set; } = true;

        /// <inheritdoc/>
        public void ReconnectToAgencyService()
        {
            // In the shown code this is the only place that can set IsEMSAlive back to true after
            // a failure has cleared it.
            this.IsEMSAlive = m_EmsService.IsEMSAlive();
        }

        /// <summary>
        /// Gets CurrentDataState Property Value. If current Data Load state value is equal to NotLoaded then load the actual data asynchronously.
        /// Based on the current state, actions are performed like do not load if currently loading, or already loaded. If current value was not loaded then load the data, the task sets the data state to Loaded on completion.
        /// </summary>
        /// <returns>true if data is loaded, otherwise false.</returns>
        public bool CheckGetServiceReady()
        {
            // Only the NotLoaded state starts a load; IsLoading and Loaded fall through to the
            // return, so repeated calls while a load runs start nothing new.
            if (this.CurrentDataLoadState == DataLoadState.NotLoaded)
            {
                this.CurrentDataLoadState = DataLoadState.IsLoading;
                // The load runs without blocking the caller. Task.Run unwraps the async
                // InitializeAsync, so the continuation sees its bool result, and that result never
                // faults because InitializeAsync catches everything.
                _ = Task.Run(() => this.InitializeAsync()).ContinueWith(initializeTask =>
                {
                    // A failed load goes back to NotLoaded so that the next call can try again.
                    if (!initializeTask.Result)
                    {
                        this.CurrentDataLoadState = DataLoadState.NotLoaded;
                        return;
                    }

                    // InitializeAsync already sets Loaded on success; this continuation only
                    // builds the lazy additional-info loader and then sets Loaded again.
                    Task.Run(() => this.LoadAdditionalCustomerInfos()).ContinueWith(
                        loadInfosTask =>
                    {
                        this.CurrentDataLoadState = DataLoadState.Loaded;
                    });
                });
            }

            // True only once a load has finished, so callers can poll this method until the caches
            // are ready.
            return this.CurrentDataLoadState == DataLoadState.Loaded;
        }

        /// <summary>
        /// returns instance of agency service for testing purpose.
        /// </summary>
        /// <param name="emsService">The interface value.</param>
        /// <returns>instance.</returns>
        public static AgencyService GetTestingService(IEmsServiceInterface emsService)
        {
            // The first call creates the instance; later calls return it unchanged and ignore
            // their argument.
            return m_TestInstance ?? (m_TestInstance = new AgencyService(emsService));
        }

        private AgencyService(IEmsServiceInterface emsService)
        {
            // Because the field is static, this also changes the service behind Instance.
            m_EmsService = emsService;
        }

        /// <summary>
        /// Loads the additional customer infos (Address and Phone Number).
        /// </summary>
        public void LoadAdditionalCustomerInfos()
        {
            // Both maps are replaced empty at once, so reads in the meantime find no info until
            // the lazy factory fills them.
            this.CustomerIdtoAdditionalInfo = new Dictionary<string, string>();
            this.CustomerShortAdditionalInfo = new Dictionary<string, string>();
            var customerAdditionalInfoList = new List<CustomerAdditionalInfoModel>();
            // Nothing is fetched here. The first read of Value makes a blocking call to EMS and
            // fills both maps. Lazy caches an exception from the factory and rethrows it on every
            // later read.
            this.CustomerAdditionalInfos = new Lazy<Dictionary<string, string>>(() =>
            {
                string customerAdditionalInfos = m_EmsService.GetCustomersAddtionalInfo(this.UserToken).Result;

                customerAdditionalInfoList = JsonConvert.DeserializeObject<List<CustomerAdditionalInfoModel>>(customerAdditionalInfos);

                // The short map must be filled first, because the full-info builder only formats
                // customers whose id is already in it.
                this.AddShortAdditionalInfoToCustomerDictionary(customerAdditionalInfoList);
                this.AddAdditionalInfoToCustomerDictionary(customerAdditionalInfoList);

                return this.CustomerShortAdditionalInfo;
            });
        }

        /// <summary>
        /// Asynchronously loads the lists of customers, contacts, employees, vendors, companies, company addresses, company personnel and action codes.
        /// </summary>
        /// <returns>true if data is loaded, otherwise false.</returns>
        public async Task<bool> InitializeAsync()
        {
            // Once EMS is marked down, no loading is tried until ReconnectToAgencyService runs.
            if (!this.IsEMSAlive)
            {
                return false;
            }

            try
            {
                // Each block runs only while its cache is null, so a retry fetches just the parts
                // still missing.
                if (this.CustomerEmailtoCustomerId == null)
                {
                    // BuildCustomerDictionary assigns the email map before contacts are fetched,
                    // so if the contacts call fails, later retries skip this whole block.
                    var customerBasicInfoList = await m_EmsService.SearchCustomers(this.UserToken, "customers/search");

                    this.BuildCustomerDictionary(customerBasicInfoList);

                    // Contacts add extra addresses to customers that already exist; contacts for
                    // unknown customers are dropped.
                    var jsonCustomerContacts = await m_EmsService.GetCustomerContactsAsync(this.UserToken);
                    var customerContactsList = JsonConvert.DeserializeObject<List<CustomerContactModel>>(jsonCustomerContacts);

                    this.AddContactsToCustomerDictionary(customerContactsList);
                }

                if (this.EmployeeEmailList == null)
                {
                    string jsonEmployees = await m_EmsService.GetEmployeesAsync(this.UserToken);
                    var employeeList = JsonConvert.DeserializeObject<EmployeeListModel>(jsonEmployees);
                    // CacheEmployees leaves an already populated cache alone, so this only fills
                    // it the first time.
                    this.CacheEmployees(employeeList?.EmployeeList);
                    // If the response has no employee list, this stays null and the next
                    // initialization fetches employees again.
                    this.EmployeeEmailList = employeeList?.EmployeeList?.Where(c => !string.IsNullOrEmpty(c.EMail)).Select(c => c.EMail).ToList();
                }

                // A null deserialization result leaves VendorList null, so the vendor block runs
                // again next time.
                if (this.VendorList == null)
                {
                    var jsonVendors = await m_EmsService.GetVendorsAsync(this.UserToken);
                    this.VendorList = JsonConvert.DeserializeObject<List<VendorModel>>(jsonVendors);
                    this.VendorEmailList = this.VendorList?.Where(c => !string.IsNullOrEmpty(c.EMail)).Select(c => c.EMail).ToList();
                }

                if (this.CompanyEmailtoCompanyCode == null)
                {
                    // The three requests start together and run in parallel; they are awaited one
                    // by one below.
                    var companiesTask = m_EmsService.GetCompaniesAsync(this.UserToken);
                    var companyAddressesTask = m_EmsService.GetCompanyAddressesAsync(this.UserToken);
                    var companyPersonnelTask = m_EmsService.GetUnderwritersAsync(this.UserToken);

                    // Companies are awaited and indexed first, because the address and personnel
                    // steps only register emails for company codes already present.
                    var jsonCompanies = await companiesTask;
                    var companyList = JsonConvert.DeserializeObject<List<CompanyModel>>(jsonCompanies);
                    this.BuildCompanyDictionary(companyList);

                    var jsonCompanyAddresses = await companyAddressesTask;
                    var companyAddressList = JsonConvert.DeserializeObject<List<CompanyAddressModel>>(jsonCompanyAddresses);
                    this.AddCompanyEmailToCompanyDictionary(companyAddressList);

                    var jsonCompanyPersonnel = await companyPersonnelTask;
                    var companyPersonnelList = JsonConvert.DeserializeObject<List<UnderwriterModel>>(jsonCompanyPersonnel);
                    this.AddPersonnelEmailToCompanyDictionary(companyPersonnelList);
                }

                // Loads and caches the Activity action codes as part of initialization, so a
                // failure here also fails the load.
                _ = await this.GetActionCodesAsync("Activity");
                // Set here as well as in CheckGetServiceReady's continuation, so callers who await
                // this method directly also see Loaded.
                this.CurrentDataLoadState = DataLoadState.Loaded;

                return true;
            }
            catch
            {
                // Any failure marks EMS down and drops the token. Caches built before the failure
                // stay in place.
                this.IsEMSAlive = false;
                this.m_UserToken = string.Empty;
                this.CurrentDataLoadState = DataLoadState.NotLoaded;
            }

            return false;
        }

        /// <summary>
        /// Replaces both customer maps. Each customer's displayed email is the primary address, or
        /// the secondary one when the primary is blank, but both are registered for lookup.
        /// </summary>
        private void BuildCustomerDictionary(List<CustomerBasicInfo> customerBasicInfoList)
        {
            this.CustomerEmailtoCustomerId = new Dictionary<string, HashSet<string>>();
            this.CustomerIdtoModel = new Dictionary<string, IPersonEntity>();

            foreach (CustomerBasicInfo customerEntity in customerBasicInfoList)
            {
                string customerId = customerEntity.CustomerId.ToString();

                // Only the first record for a customer id counts; later duplicates are skipped and
                // their emails are not registered.
                if (!this.CustomerIdtoModel.ContainsKey(customerId))
                {
                    this.CustomerIdtoModel.Add(
                        customerId,
                        new Customer
                        {
                            Id = customerId,
                            FullName = customerEntity.FullName,
                            Email = !string.IsNullOrWhiteSpace(customerEntity.PrimaryEmail) ? customerEntity.PrimaryEmail : customerEntity.SecondaryEmail,
                        });
                    // RegisterEmail ignores null or empty addresses, so customers with one email
                    // register only that one.
                    this.RegisterEmail(this.CustomerEmailtoCustomerId, customerEntity.PrimaryEmail, customerId);
                    this.RegisterEmail(this.CustomerEmailtoCustomerId, customerEntity.SecondaryEmail, customerId);
                }
            }
        }

        /// <summary>
        /// Adds contact emails to the customer they belong to. Records whose type is Customer are
        /// skipped, since the customer search already supplied their emails.
        /// </summary>
        private void AddContactsToCustomerDictionary(List<CustomerContactModel> customerContactsList)
        {
            foreach (CustomerContactModel contactEntity in customerContactsList)
            {
                if (contactEntity.ContactType != CustomerContactModel.EntityType.Customer)
                {
                    if (!string.IsNullOrEmpty(contactEntity.EMail1) || !string.IsNullOrEmpty(contactEntity.EMail2))
                    {
                        string customerId = contactEntity.CustId.ToString();

                        // A contact whose customer was not returned by the search is ignored, so
                        // every registered id resolves in CustomerIdtoModel.
                        if (this.CustomerIdtoModel.ContainsKey(customerId))
                        {
                            this.RegisterEmail(this.CustomerEmailtoCustomerId, contactEntity.EMail1, customerId);
                            this.RegisterEmail(this.CustomerEmailtoCustomerId, contactEntity.EMail2, customerId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps every customer id in the response to its customer number; a repeated id keeps the
        /// last number.
        /// </summary>
        private void AddShortAdditionalInfoToCustomerDictionary(List<CustomerAdditionalInfoModel> customerAdditionalInfoList)
        {
            foreach (CustomerAdditionalInfoModel customerInfoEntity in customerAdditionalInfoList)
            {
                this.CustomerShortAdditionalInfo[customerInfoEntity.CustomerId.ToString()] =
                    customerInfoEntity.CustomerNumber.ToString();
            }
        }

        private void AddAdditionalInfoToCustomerDictionary(List<CustomerAdditionalInfoModel> customerAdditionalInfoList)
        {
            foreach (CustomerAdditionalInfoModel customerInfoEntity in customerAdditionalInfoList)
            {
                string newAdditionalInfo = string.Empty;

                // Address alone does not qualify; a customer needs a phone, city, state or zip
                // code to get an entry.
                if (!string.IsNullOrEmpty(customerInfoEntity.BusinessPhone) || !string.IsNullOrEmpty(customerInfoEntity.City) || !string.IsNullOrEmpty(customerInfoEntity.State) || !string.IsNullOrEmpty(customerInfoEntity.ZipCode))
                {
                    string customerId = customerInfoEntity.CustomerId.ToString();

                    // Only ids already in the short map are formatted, which is why the short map
                    // is built first.
                    if (this.CustomerShortAdditionalInfo.ContainsKey(customerId))
                    {
                        if (!string.IsNullOrEmpty(customerInfoEntity.BusinessPhone))
                        {
                            // Exactly ten digits in a row are formatted, so "1234567890" becomes
                            // "(123)456-7890". A number that already has separators, such as
                            // "123-456-7890", has no ten-digit run and stays as it is.
                            newAdditionalInfo += Regex.Replace(customerInfoEntity.BusinessPhone, @"(\d{3})(\d{3})(\d{4})", "($1)$2-$3");
                        }

                        if (!string.IsNullOrEmpty(customerInfoEntity.Address))
                        {
                            if (!string.IsNullOrEmpty(newAdditionalInfo))
                            {
                                // Each part after the first starts on a new line, giving phone,
                                // street and city lines in that order.
                                newAdditionalInfo += "\n";
                            }

                            newAdditionalInfo += customerInfoEntity.Address;
                        }

                        if (!string.IsNullOrEmpty(customerInfoEntity.City))
                        {
                            if (!string.IsNullOrEmpty(newAdditionalInfo))
                            {
                                newAdditionalInfo += "\n";
                            }

                            newAdditionalInfo += customerInfoEntity.City;

                            if (!string.IsNullOrEmpty(customerInfoEntity.State) || !string.IsNullOrEmpty(customerInfoEntity.ZipCode))
                            {
                                // State and zip follow the city after a comma, so "Springfield",
                                // "IL" and "62701" give "Springfield,IL 62701". State and zip are
                                // shown only when a city is present.
                                newAdditionalInfo += string.Format(",{0} {1}", customerInfoEntity.State, customerInfoEntity.ZipCode);
                            }
                        }

                        // An empty result is not stored, and a later record for the same id
                        // overwrites an earlier one.
                        this.RegisterAdditionalInfo(this.CustomerIdtoAdditionalInfo, newAdditionalInfo, customerId);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces both company maps. Companies start with an empty email because their addresses
        /// come from the address and personnel lists.
        /// </summary>
        private void BuildCompanyDictionary(List<CompanyModel> companyList)
        {
            this.CompanyEmailtoCompanyCode = new Dictionary<string, HashSet<string>>();
            this.CompanyCodetoModel = new Dictionary<string, IPersonEntity>();

            foreach (CompanyModel companyEntity in companyList)
            {
                string companyCode = companyEntity.CompanyCode;

                // Duplicate company codes keep the first name seen.
                if (!this.CompanyCodetoModel.ContainsKey(companyCode))
                {
                    this.CompanyCodetoModel.Add(
                        companyCode,
                        new Company
                        {
                            Id = companyCode,
                            FullName = companyEntity.Name,
                            Email = string.Empty,
                        });
                }
            }
        }

        /// <summary>
        /// Registers each company address email under its company code, skipping codes that are not
        /// among the loaded companies.
        /// </summary>
        private void AddCompanyEmailToCompanyDictionary(List<CompanyAddressModel> companyAddressList)
        {
            foreach (CompanyAddressModel companyAddress in companyAddressList)
            {
                string companyCode = companyAddress.CompanyCode;

                if (this.CompanyCodetoModel.ContainsKey(companyCode))
                {
                    this.RegisterEmail(this.CompanyEmailtoCompanyCode, companyAddress.Email, companyCode);
                }
            }
        }

        /// <summary>
        /// Underwriter emails also count as company emails, so mail from company staff matches the
        /// company.
        /// </summary>
        private void AddPersonnelEmailToCompanyDictionary(List<UnderwriterModel> companyPersonnelList)
        {
            foreach (UnderwriterModel companyPerson in companyPersonnelList)
            {
                string companyCode = companyPerson.CompanyCode;

                if (this.CompanyCodetoModel.ContainsKey(companyCode))
                {
                    this.RegisterEmail(this.CompanyEmailtoCompanyCode, companyPerson.Email, companyCode);
                }
            }
        }

        /// <summary>
        /// Adds entityId to the set for this address. An address is stored once per id, however
        /// often it is registered.
        /// </summary>
        private void RegisterEmail(Dictionary<string, HashSet<string>> emailSet, string emailToRegister, string entityId)
        {
            if (string.IsNullOrEmpty(emailToRegister))
            {
                return;
            }

            // Keys are upper-cased, so addresses that differ only in case share one entry; every
            // lookup upper-cases its key the same way.
            string key = emailToRegister.ToUpper();
            if (emailSet.ContainsKey(key))
            {
                emailSet[key].Add(entityId);
            }
            else
            {
                emailSet.Add(key, new HashSet<string> { entityId });
            }
        }

        /// <summary>
        /// Stores or overwrites the info for an id; empty info is skipped, so an existing entry is
        /// kept rather than blanked.
        /// </summary>
        private void RegisterAdditionalInfo(Dictionary<string, string> custAdditionalInfoSet, string infoToRegister, string entityId)
        {
            if (string.IsNullOrEmpty(infoToRegister))
            {
                return;
            }

            if (custAdditionalInfoSet.ContainsKey(entityId))
            {
                custAdditionalInfoSet[entityId] = infoToRegister;
            }
            else
            {
                custAdditionalInfoSet.Add(entityId, infoToRegister);
            }
        }

        /// <inheritdoc/>
        /// <param name="outputStream">The Stream to collect the Zip encoded input as bytes.</param>
        private Stream CompressData(Stream outputStream)
        {
            // Deflate is the compression method used by eMail-to-AMS360.
            return new DeflaterOutputStream(outputStream, new Deflater(5));
        }

        /// <inheritdoc/>
        /// <param name="bytesToCompress">The bytes to compress.</param>
        /// <summary>
        /// Compresses a series of bytes using the Zip deflate method.
        /// </summary>
        /// <returns>Returns the Zip encoded bytes.</returns>
        private byte[] CompressData(byte[] bytesToCompress)
        {
            // Null input gives null output instead of an empty array.
            if (bytesToCompress == null)
            {
                return null;
            }

            using (var outputMemoryStream = new MemoryStream())
            {
                // The compressing stream must be disposed before ToArray, because disposal writes
                // the final deflate block. ToArray still works on the MemoryStream after that.
                using (Stream compressStream = this.CompressData(outputMemoryStream))
                {
                    compressStream.Write(bytesToCompress, 0, bytesToCompress.Length);
                }

                // Returns the compressed bytes; the length stored with each attachment is the
                // length of this array, not of the original data.
                return outputMemoryStream.ToArray();
            }
        }

        /// <inheritdoc/>
        public void ClearUserToken()
        {
            // Clears both the cached token here and the one kept by SecurityService, so the next
            // UserToken read starts fresh.
            this.m_UserToken = string.Empty;
            SecurityService.ClearToken();
        }

        /// <summary>
        /// Gets the user token.
        /// </summary>
        /// <value>The user token.</value>
        private string UserToken
        {
            // Each read looks up the stored credential, sets the agency on the EMS service and, if
            // needed, obtains or renews the token. When EMS is marked down it returns the cached
            // value, which failure handlers leave empty.
            get
            {
                if (this.IsEMSAlive)
                {
                    try
                    {
                        // With no stored credential, nothing changes and the current cached token
                        // is returned.
                        var userCredentials = this.GetCredentials;

                        if (userCredentials != null)
                        {
                            m_EmsService.AgencyNumber = userCredentials.Agency;

                            if (userCredentials.LoginType == LoginType.Native)
                            {
                                // Native login: with no cached token, a new one is requested from
                                // the stored username, password and secret key. A blank answer
                                // leaves the cache empty, so the next read tries again.
                                if (string.IsNullOrWhiteSpace(this.m_UserToken))
                                {
                                    string userToken = m_EmsService.GetTokenFromEMS(SecurityService.TokenType.User, EmsConstants.EMSBaseAddress, userCredentials.SecretKey, userCredentials.Agency, userCredentials.Username, userCredentials.Password);

                                    if (!string.IsNullOrWhiteSpace(userToken))
                                    {
                                        this.m_UserToken = userToken;
                                    }
                                }
                                else
                                {
                                    // An expired native token is replaced by a fresh request.
                                    // Unlike the empty case, the result is stored even if it is
                                    // blank.
                                    if (m_EmsService.IsTokenExpired(this.m_UserToken))
                                    {
                                        this.m_UserToken = m_EmsService.GetTokenFromEMS(SecurityService.TokenType.User, EmsConstants.EMSBaseAddress, userCredentials.SecretKey, userCredentials.Agency, userCredentials.Username, userCredentials.Password);
                                    }
                                }
                            }
                            else if (userCredentials.LoginType == LoginType.Sso)
                            {
                                if (string.IsNullOrWhiteSpace(this.m_UserToken))
                                {
                                    // SSO login: the stored password holds the access token
                                    // itself, so no request is made.
                                    this.m_UserToken = userCredentials.Password;
                                }
                                else
                                {
                                    if (m_EmsService.IsTokenExpired(this.m_UserToken))
                                    {
                                        // An expired SSO token cannot be renewed here, so the
                                        // caller's callback is asked to check credentials. If no
                                        // callback is set, Invoke throws and the catch below marks
                                        // EMS down.
                                        this.CheckCredentialsAndInitializeAddin.Invoke();
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any failure while getting a token marks EMS down and clears the token.
                        // This getter never throws.
                        this.IsEMSAlive = false;
                        this.m_UserToken = string.Empty;
                    }
                }

                // Even after renewal is requested through the callback, the old cached token is
                // what this read returns.
                return this.m_UserToken;
            }
        }

        /// <inheritdoc/>
        public List<IPersonEntity> FindAllPeopleByEmails(List<string> addresses)
        {
            var people = new List<IPersonEntity>();

            // The search runs only if at least one address is non-empty. Results are joined in the
            // order customers, employees, vendors, companies, and duplicates are kept.
            if (addresses.Where(c => !string.IsNullOrEmpty(c)).ToList().Count > 0)
            {
                // A customer reached through two of the given addresses appears twice, once for
                // each matching address.
                var customers = this.FindAllCustomersAndContactsByEmails(addresses);
                people.AddRange(customers);

                var employees = this.FindAllEmployeesbyEmails(addresses);
                people.AddRange(employees);

                var vendors = this.FindAllVendorsbyEmails(addresses);
                people.AddRange(vendors);

                var companies = this.FindAllCompaniesAndPersonnelByEmails(addresses);
                people.AddRange(companies);
            }

            return people;
        }

        /// <inheritdoc/>
        public List<IPersonEntity> FindAllPeople(string textForSearch)
        {
            return this.FindAllCustomers(textForSearch);
        }

        /// <inheritdoc/>
        public List<IPersonEntity> FindAllEmployeesbyEmails(List<string> addresses)
        {
            if (addresses == null || addresses.Count == 0 || this.EmployeeCache == null)
            {
                return new List<IPersonEntity>();
            }

            // Matches each cached employee's email case-insensitively against the list and returns
            // the cached entity objects themselves.
            return this.EmployeeCache.Where(employee =>
                {
                    return addresses.Contains(employee.Email, StringComparer.OrdinalIgnoreCase);
                }).ToList();
        }

        /// <inheritdoc/>
        public List<IPersonEntity> FindAllVendorsbyEmails(List<string> addresses)
        {
            if (addresses == null || addresses.Count == 0 || this.VendorList == null)
            {
                return new List<IPersonEntity>();
            }

            // Vendor matching is case-insensitive; each match becomes a new Vendor entity keyed by
            // vendor code.
            var vendors = this.VendorList.Where(vendor =>
            {
                return addresses.Contains(vendor.EMail, StringComparer.OrdinalIgnoreCase);
            });

            var foundVendors = new List<IPersonEntity>();

            foreach (var vendor in vendors)
            {
                foundVendors.Add(new Vendor
                {
                    Id = vendor.VendorCode,
                    FirstName = vendor.FirstName,
                    LastName = vendor.LastName,
                    Email = vendor.EMail,
                });
            }

            return foundVendors;
        }

        /// <inheritdoc/>
        public List<IPersonEntity> FindAllCompaniesAndPersonnelByEmails(List<string> addresses)
        {
            // Returns null-free empty results until companies have been loaded.
            return this.GetMatchingPersonEntitiesFromDictionary(addresses, this.CompanyEmailtoCompanyCode, this.CompanyCodetoModel);
        }

        /// <inheritdoc/>
        public bool PersonExists(MailMessage email)
        {
            // Checks stop at the first category that matches, in the order customer, employee,
            // vendor, company.
            if (this.CustomerOrContactExists(email) || this.EmployeeExists(email) || this.VendorExists(email) || this.CompanyExists(email))
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc/>
        public List<IPersonEntity> FindAllCustomersAndContactsByEmails(List<string> addresses)
        {
            return this.GetMatchingPersonEntitiesFromDictionary(addresses, this.CustomerEmailtoCustomerId, this.CustomerIdtoModel);
        }

        /// <summary>
        /// Looks up each address's upper-cased key and resolves every id in its set to an entity.
        /// An address that maps to several ids yields all of them.
        /// </summary>
        private List<IPersonEntity> GetMatchingPersonEntitiesFromDictionary(List<string> addresses, Dictionary<string, HashSet<string>> emailToEntityIdMap, Dictionary<string, IPersonEntity> entityIdToModelMap)
        {
            var entities = new List<IPersonEntity>();

            if (addresses == null || addresses.Count == 0 || emailToEntityIdMap == null)
            {
                return entities;
            }

            foreach (string address in addresses)
            {
                // Upper-casing matches how RegisterEmail stored the keys.
                string key = address.ToUpper();

                if (emailToEntityIdMap.ContainsKey(key))
                {
                    foreach (string entityId in emailToEntityIdMap[key])
                    {
                        // Every id registered in an email map was added to the model map first, so
                        // this indexer finds its entity.
                        entities.Add(entityIdToModelMap[entityId]);
                    }
                }
            }

            return entities;
        }

        /// <inheritdoc/>
        public string FindCustInfoByCustId(string custId)
        {
            // The first call to this method after loading triggers the blocking fetch through
            // Lazy. Before LoadAdditionalCustomerInfos has run, the null Lazy gives an empty
            // string.
            return this.GetMatchingPersonInfoFromDictionary(custId, this.CustomerAdditionalInfos?.Value);
        }

        private string GetMatchingPersonInfoFromDictionary(string custId, Dictionary<string, string> custIdToShortInfoMap)
        {
            string result = string.Empty;

            // Empty ids and an unloaded map both give an empty string, not null.
            if (string.IsNullOrEmpty(custId) || custIdToShortInfoMap == null)
            {
                return result;
            }

            // A known id with no phone or address has no entry in the full-info map; TryGetValue
            // then sets result to null, so the method can return null here.
            if (custIdToShortInfoMap.ContainsKey(custId))
            {
                this.CustomerIdtoAdditionalInfo.TryGetValue(custId, out result);
            }

            return result;
        }

        /// <inheritdoc/>
        public List<IPersonEntity> FindAllCustomers(string textForSearch)
        {
            return this.GetPersonEntitiesFromDictionary(textForSearch, this.CustomerIdtoModel);
        }

        /// <summary>
        /// Case-insensitive substring match on full name, sorted by full name; "lee" matches
        /// "Ashlee Co". Blank search text returns an empty list. The map must already be loaded,
        /// since LINQ throws on a null source.
        /// </summary>
        private List<IPersonEntity> GetPersonEntitiesFromDictionary(string textForSearch, Dictionary<string, IPersonEntity> entityIdToModelMap)
        {
            var entities = new List<IPersonEntity>();

            if (!string.IsNullOrWhiteSpace(textForSearch))
            {
                entities.AddRange(entityIdToModelMap.Where(entry => entry.Value.FullName.ToLower().Contains(textForSearch.ToLower())).Select(entry => entry.Value).OrderBy(person => person.FullName));
            }

            return entities;
        }

        /// <inheritdoc/>
        public bool CustomerOrContactExists(MailMessage email)
        {
            return this.CheckIfEmailExistsInDictionary(this.CustomerEmailtoCustomerId, email);
        }

        /// <inheritdoc/>
        public bool EmployeeExists(MailMessage email)
        {
            return this.CheckIfEmailExistsInList(this.EmployeeEmailList, email);
        }

        /// <inheritdoc/>
        public bool VendorExists(MailMessage email)
        {
            return this.CheckIfEmailExistsInList(this.VendorEmailList, email);
        }

        /// <inheritdoc/>
        public bool CompanyExists(MailMessage email)
        {
            return this.CheckIfEmailExistsInDictionary(this.CompanyEmailtoCompanyCode, email);
        }

        /// <summary>
        /// Null lists mean the category has not been loaded, and that counts as no match.
        /// </summary>
        private bool CheckIfEmailExistsInList(List<string> emailList, MailMessage email)
        {
            if (emailList != null)
            {
                // For mail that is not outbound only the sender matters. For outbound mail any of
                // the message's addresses can match.
                if (email.Direction != MailDirection.Outbound)
                {
                    return emailList.Contains(email.From, StringComparer.OrdinalIgnoreCase);
                }
                else
                {
                    // Case-insensitive intersection; Any stops at the first shared address.
                    return email.Addresses.Intersect(emailList, StringComparer.OrdinalIgnoreCase).Any();
                }
            }

            return false;
        }

        private bool CheckIfEmailExistsInDictionary(Dictionary<string, HashSet<string>> emailSet, MailMessage email)
        {
            if (emailSet == null)
            {
                return false;
            }

            // Same split as the list check: outbound mail tests every address, and other mail
            // tests only the sender. Keys are upper-cased as when they were registered.
            if (email.Direction == MailDirection.Outbound)
            {
                foreach (string address in email.Addresses)
                {
                    string key = address.ToUpper();

                    if (emailSet.ContainsKey(key))
                    {
                        return true;
                    }
                }
            }
            else
            {
                // A message with no sender cannot match an inbound lookup.
                if (string.IsNullOrEmpty(email.From))
                {
                    return false;
                }
                else
                {
                    string key = email.From.ToUpper();

                    if (emailSet.ContainsKey(key))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <inheritdoc/>
        public async Task<List<Policy>> FindPoliciesAndSubmissionsByCustomerIdAsync(Guid CustomerId)
        {
            // The two calls run one after the other. If the policy call fails and marks EMS down,
            // the submission call is skipped and contributes an empty list.
            var policies = await this.FindPoliciesByCustomerIdAsync(CustomerId);
            var submissions = await this.FindSubmissionsByCustomerIdAsync(CustomerId);

            // Submissions are appended after policies in one list, both converted by
            // CreatePolicies.
            policies.AddRange(submissions);
            return policies;
        }

        /// <inheritdoc/>
        public async Task<List<Policy>> FindSubmissionsByCustomerIdAsync(Guid CustomerId)
        {
            var foundSubmissions = new List<Policy>();

            // When EMS is down or the call fails, an empty list comes back instead of an
            // exception.
            if (this.IsEMSAlive)
            {
                try
                {
                    string jsonResult = await m_EmsService.GetSubmissionsAsync(this.UserToken, CustomerId);
                    var results = JsonConvert.DeserializeObject<BasicPolicyInfo[]>(jsonResult);

                    // A null deserialization result, such as a JSON null body, becomes an empty
                    // list in CreatePolicies.
                    foundSubmissions = this.CreatePolicies(results);
                }
                catch
                {
                    this.IsEMSAlive = false;
                    this.m_UserToken = string.Empty;
                }
            }

            return foundSubmissions;
        }

        /// <inheritdoc/>
        public async Task<List<Policy>> FindPoliciesByCustomerIdAsync(Guid CustomerId)
        {
            var foundPolicies = new List<Policy>();

            if (this.IsEMSAlive)
            {
                try
                {
                    // Same pattern as submissions: fetch, deserialize, convert, and on any failure
                    // mark EMS down and return what was built so far.
                    string jsonResult = await m_EmsService.GetPoliciesAsync(this.UserToken, CustomerId);
                    var results = JsonConvert.DeserializeObject<BasicPolicyInfo[]>(jsonResult);

                    foundPolicies = this.CreatePolicies(results);
                }
                catch
                {
                    this.IsEMSAlive = false;
                    this.m_UserToken = string.Empty;
                }
            }

            return foundPolicies;
        }

        /// <inheritdoc/>
        public Guid CreateActivity(Activity activity)
        {
            // Customer id and policy id are sent only for customer entities. The end effective
            // date is sent only when a policy is chosen. The agency number is the one cached by
            // the last read of GetCredentials, since this object is built before UserToken is
            // read.
            var activityPost = new ActivityPostModel
            {
                CustomerId = activity.PersonEntityType.Equals(EntityType.Customer.ToString()) ? Guid.Parse(activity.PersonEntityId) : (Guid?)null,
                EntityId = activity.PersonEntityId,
                EntityType = activity.PersonEntityType,
                PolicyId = activity.PersonEntityType.Equals(EntityType.Customer.ToString()) ? activity.PolicyId : (Guid?)null,
                AgencyNumber = this.m_CurrentAgencyId,
                Action = activity.ActionComment,
                EndEffDate = activity.PolicyId == null ? (DateTime?)null : activity.TransEffDate,
                TransactionDate = activity.TransDate,
                TransactionComment = activity.CommentTran,
                Attachments = new List<ActivityAttachmentPostModel>(),
                ClaimId = activity.ClaimId,
                ClaimText = activity.ClaimText,
                ClaimDate = activity.ClaimDate,
            };

            // The message body is attached as "email.msg" only when it has bytes; an empty body
            // adds no attachment.
            if (activity.Email.Data.Length > 0)
            {
                var compressedData = this.CompressData(activity.Email.Data);
                var attachment = new ActivityAttachmentPostModel
                {
                    StorageOption = EmsConstants.STORAGE_DATABASE,
                    Comments = null,
                    Description = "Email message",
                    SourceFileName = "email.msg",
                    FileSizeinBytes = compressedData.Length,
                    Compressed = true,
                    Data = compressedData,
                };

                activityPost.Attachments.Add(attachment);
            }

            // Every mail attachment is compressed and posted with its document type, and falls
            // back to a generic description when it has no display name.
            activity.Email.Attachments.ForEach(a =>
            {
                var compressedData = this.CompressData(a.Data);
                var attachment = new ActivityAttachmentPostModel
                {
                    StorageOption = EmsConstants.STORAGE_DATABASE,
                    Comments = null,
                    Description = string.IsNullOrEmpty(a.DisplayName) ? "Attached from email message" : a.DisplayName,
                    SourceFileName = a.FileName,
                    AgencyDocumentType = a.DocType,
                    FileSizeinBytes = compressedData.Length,
                    Compressed = true,
                    Data = compressedData,
                };

                activityPost.Attachments.Add(attachment);
            });

            // Attachments are compressed before this check, but with EMS down nothing is sent and
            // Guid.Empty is returned.
            if (this.IsEMSAlive)
            {
                try
                {
                    // Waits for the async call synchronously. ConfigureAwait(false) lets the
                    // continuation finish without returning to the caller's synchronization
                    // context.
                    string jsonResult = m_EmsService.CreateActivity(this.UserToken, activityPost).ConfigureAwait(false).GetAwaiter().GetResult();

                    // The service may answer with a bare JSON string holding the new id, or with
                    // an object. A string parses directly; an object's JSON text fails to parse,
                    // so it is read as a response model and its ActivityId is used.
                    if (!Guid.TryParse(JsonConvert.DeserializeObject(jsonResult).ToString(), out Guid guidResult))
                    {
                        var results = JsonConvert.DeserializeObject<ActivityResponseModel>(jsonResult);
                        guidResult = results.ActivityId;
                    }

                    return guidResult;
                }
                catch
                {
                    // A failed post marks EMS down, and Guid.Empty tells the caller nothing was
                    // created.
                    this.IsEMSAlive = false;
                    this.m_UserToken = string.Empty;
                }
            }

            return Guid.Empty;
        }

        /// <inheritdoc/>
        public Guid CreateSuspense(Suspense suspense)
        {
            // A null or empty priority means Normal. Any name other than the three dictionary keys
            // throws KeyNotFoundException before anything is sent, since this runs outside the
            // try.
            string priorityKey = string.IsNullOrEmpty(suspense.Priority) ? this.m_Normal : suspense.Priority;
            short priority = this.m_PriorityDict[priorityKey];
            var suspensePost = new SuspensePostModel
            {
                EntityId = suspense.PersonEntityId,
                EntityType = suspense.PersonEntityType,
                PolicyId = suspense.PolicyId,
                DueDate = suspense.DueDate,
                Description = suspense.SuspenseDescription,
                PolicyEffectiveDate = suspense.PolicyTransactionEffectiveDate,
                Action = suspense.SuspenseActionCode,
                AssignToEmployeeCode = suspense.AssignToEmpCode,
                Priority = priority,
            };

            if (this.IsEMSAlive)
            {
                try
                {
                    // Blocks on the call in the same way as CreateActivity.
                    string jsonResult = m_EmsService.CreateSuspense(this.UserToken, suspensePost).ConfigureAwait(false).GetAwaiter().GetResult();

                    // The id is read the same way as for activities: a bare GUID string first,
                    // otherwise the SuspenseId field of the response object.
                    if (!Guid.TryParse(JsonConvert.DeserializeObject(jsonResult).ToString(), out Guid guidResult))
                    {
                        var results = JsonConvert.DeserializeObject<SuspenseResponseModel>(jsonResult);
                        guidResult = results.SuspenseId;
                    }

                    return guidResult;
                }
                catch
                {
                    this.IsEMSAlive = false;
                    this.m_UserToken = string.Empty;
                }
            }

            return Guid.Empty;
        }

        /// <inheritdoc/>
        public async Task<List<IPersonEntity>> GetAgencyEmployeesAsync()
        {
            // A populated cache is returned as the same list object, not a copy, so callers share
            // it.
            if (this.EmployeeCache != null && this.EmployeeCache.Count > 0)
            {
                return this.EmployeeCache;
            }

            if (this.IsEMSAlive)
            {
                try
                {
                    string jsonResult = await m_EmsService.GetEmployeesAsync(this.UserToken);

                    var results = JsonConvert.DeserializeObject<EmployeeListModel>(jsonResult);

                    // The cache is replaced before the entries are added, so a failure part way
                    // through leaves a partly filled cache.
                    this.EmployeeCache = new List<IPersonEntity>();

                    results.EmployeeList?.ForEach(e =>
                    {
                        this.EmployeeCache.Add(new Employee
                        {
                            Id = e.EmpCode,
                            FirstName = e.FirstName,
                            LastName = e.LastName,
                            MiddleName = e.MiddleName,
                            Email = e.EMail,
                        });
                    });
                }
                catch
                {
                    this.IsEMSAlive = false;
                    this.m_UserToken = string.Empty;
                }
            }

            // Can return null when nothing was cached and EMS is marked down.
            return this.EmployeeCache;
        }

        /// <inheritdoc/>
        public async Task<List<ActionCode>> GetActionCodesAsync(string actionCodeType)
        {
            // Only an empty cache entry triggers a fetch. An empty answer from EMS keeps the entry
            // empty, so such a type is fetched again on every call.
            if (this.m_ActionCodeCache[actionCodeType].Count == 0)
            {
                if (this.IsEMSAlive)
                {
                    try
                    {
                        if (this.m_ActionCodeCache[actionCodeType].Count == 0)
                        {
                            return await this.GetActionCodesListAsync(actionCodeType);
                        }
                    }
                    catch
                    {
                        this.IsEMSAlive = false;
                        this.m_UserToken = string.Empty;
                    }
                }
            }

            // A copy is returned so callers cannot change the cached list.
            return new List<ActionCode>(this.m_ActionCodeCache[actionCodeType]);
        }

        private async Task<List<ActionCode>> GetActionCodesListAsync(string actionCodeType)
        {
            string jsonResult;
            // Every type other than "Activity" goes to the suspense action code endpoint.
            if (actionCodeType == "Activity")
            {
                jsonResult = await m_EmsService.GetActivityActionCode(this.UserToken);
            }
            else
            {
                jsonResult = await m_EmsService.GetSuspenseActionCode(this.UserToken);
            }

            var results = JsonConvert.DeserializeObject<ActionCode[]>(jsonResult);
            var actionCodes = new List<ActionCode>();

            if (results.Length > 0)
            {
                foreach (ActionCode actionCode in results)
                {
                    // Only the action name is kept from each returned code.
                    actionCodes.Add(new ActionCode
                    {
                        ActionName = actionCode.ActionName,
                    });
                }
            }

            // The cache entry is replaced with the new list, and the caller gets its own copy.
            this.m_ActionCodeCache[actionCodeType] = actionCodes;
            return new List<ActionCode>(actionCodes);
        }

        /// <inheritdoc/>
        public async Task<DocumentTypes> GetAvailableDocTypeListAsync()
        {
            if (this.m_documentTypesCache != null)
            {
                // The fetch happens only while the cached object holds no document types; once it
                // has entries it is returned without another call.
                if (!this.m_documentTypesCache.DocTypes.Any())
                {
                    if (this.IsEMSAlive)
                    {
                        try
                        {
                            var jsonResult = await m_EmsService.GetAvailableDocTypeListAsync(this.UserToken);

                            // The whole cache object is replaced by the deserialized response.
                            this.m_documentTypesCache = JsonConvert.DeserializeObject<DocumentTypes>(jsonResult);
                        }
                        catch
                        {
                            this.IsEMSAlive = false;
                            this.m_UserToken = string.Empty;
                        }
                    }
                }
            }

            return this.m_documentTypesCache;
        }

        /// <inheritdoc/>
        public async Task<List<PolicyTransaction>> FindTransactionsByPolicyAsync(Guid PolId)
        {
            var foundTransactions = new List<PolicyTransaction>();

            if (this.IsEMSAlive)
            {
                try
                {
                    // Transactions for one policy id; on failure the list built so far, usually
                    // empty, is returned.
                    string jsonResult = await m_EmsService.GetPolicyTransactionAsync(this.UserToken, PolId);
                    var transactions = JsonConvert.DeserializeObject<PolicyTransaction[]>(jsonResult);

                    if (transactions.Length > 0)
                    {
                        foreach (PolicyTransaction transaction in transactions)
                        {
                            // Only the effective date, type, description and entered date are
                            // copied into new objects.
                            foundTransactions.Add(new PolicyTransaction
                            {
                                TransactionEffectiveDate = transaction.TransactionEffectiveDate,
                                TransactionType = transaction.TransactionType,
                                Description = transaction.Description,
                                EnteredDate = transaction.EnteredDate,
                            });
                        }
                    }
                }
                catch
                {
                    this.IsEMSAlive = false;
                    this.m_UserToken = string.Empty;
                }
            }

            return foundTransactions;
        }

        /// <inheritdoc/>
        public async Task<List<PolicyClaims>> FindClaimsbyTransactionAsync(Guid polId)
        {
            var foundClaims = new List<PolicyClaims>();

            if (this.IsEMSAlive)
            {
                try
                {
                    // Claims are fetched by policy id, despite the method name mentioning
                    // transactions; only loss date, number and id are kept.
                    string jsonResult = await m_EmsService.GetClaimsByTransaction(this.UserToken, polId);
                    var claims = JsonConvert.DeserializeObject<PolicyClaims[]>(jsonResult);

                    if (claims.Length > 0)
                    {
                        foreach (PolicyClaims claim in claims)
                        {
                            foundClaims.Add(new PolicyClaims
                            {
                                LossDate = claim.LossDate,
                                ClaimNumber = claim.ClaimNumber,
                                ClaimId = claim.ClaimId,
                            });
                        }
                    }
                }
                catch
                {
                    this.IsEMSAlive = false;
                    this.m_UserToken = string.Empty;
                }
            }

            return foundClaims;
        }

        /// <inheritdoc/>
        public async Task<string> GetUrlToEntityActivityDetailAsync(EntityType entityType, string entityId)
        {
            // There is no IsEMSAlive check or catch here, so service or parse errors reach the
            // caller and leave the EMS flag unchanged.
            switch (entityType)
            {
                case EntityType.Policy:
                case EntityType.Claim:
                case EntityType.Aggregate:
                    {
                        // Policies, claims and aggregates are passed to EMS by sequence number, so
                        // their unique code is converted first, which costs an extra call.
                        var sequenceNumber = await this.ConvertUniqueCodeToSequenceNumber(entityId);
                        var activityUrl = JsonConvert.DeserializeObject<ActivityUrl>(await m_EmsService.GetAgencyActivityUrlAsync(this.UserToken, entityType.ToString(), sequenceNumber));
                        return activityUrl.AgencyActivityUrl;
                    }

                // Customer ids are passed to EMS unchanged.
                case EntityType.Customer:
                    {
                        var activityUrl = JsonConvert.DeserializeObject<ActivityUrl>(await m_EmsService.GetAgencyActivityUrlAsync(this.UserToken, entityType.ToString(), entityId));
                        return activityUrl.AgencyActivityUrl;
                    }

                // Other entity types have no activity page and give null.
                default:
                    return null;
            }
        }

        /// <inheritdoc/>
        public bool IsAgencyServiceAlive()
        {
            // Reports the same flag the remote calls check; it does not contact EMS.
            return this.IsEMSAlive;
        }

        private async Task<string> ConvertUniqueCodeToSequenceNumber(string uniqueCode)
        {
            return await m_EmsService.ConvertUniqueCodeToSequenceNumber(this.UserToken, uniqueCode);
        }

        /// <summary>
        /// Fills the employee cache from records already fetched during initialization, so
        /// GetAgencyEmployeesAsync can avoid a second request.
        /// </summary>
        private void CacheEmployees(List<EmployeeModel> employees)
        {
            // A populated cache is kept as it is, whichever method filled it first.
            if (this.EmployeeCache != null && this.EmployeeCache.Count > 0)
            {
                return;
            }

            this.EmployeeCache = new List<IPersonEntity>();

            // A null list leaves an empty, non-null cache, which GetAgencyEmployeesAsync treats as
            // unfilled and fetches again.
            employees?.ForEach(e =>
            {
                this.EmployeeCache.Add(new Employee
                {
                    Id = e.EmpCode,
                    FirstName = e.FirstName,
                    LastName = e.LastName,
                    MiddleName = e.MiddleName,
                    Email = e.EMail,
                });
            });
        }

        private List<Policy> CreatePolicies(BasicPolicyInfo[] policyData)
        {
            // A null array, for example from a JSON null body, becomes an empty list.
            if (policyData == null)
            {
                return new List<Policy>();
            }

            // Copies the policy id, company, number, line of business, subtype and effective date
            // into Policy objects; submissions use the same mapping.
            return policyData.Select(policy => new Policy
            {
                Id = policy.PolicyId,
                CompanyCode = policy.CompanyCode,
                CompanyName = policy.CompanyName,
                PolicyNumber = policy.PolicyNumber,
                LineOfBusiness = policy.LineOfBusiness,
                PolicySubType = policy.PolicySubType,
                EffectiveDate = policy.PolicyEffectiveDate,
            }).ToList();
        }
    }
}
