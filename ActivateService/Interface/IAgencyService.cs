namespace Telverel.Activate.Service.Interface
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using CredentialManagement;
    using Telverel.Activate.SharedModels;
    using Telverel.Activate.SharedModels.Email;
    using Telverel.Activate.SharedModels.PersonEntity.Interface;

    /// <summary>
    /// The state of the agency data that the service loads in the background.
    /// </summary>
    public enum DataLoadState
    {
        /// <summary>
        /// The declared order follows the load's progress: not started, in progress, done.
        /// </summary>
        NotLoaded,
        IsLoading,
        Loaded,
    }

    /// <summary>
    /// Records activities and suspenses in AMS360 and answers the add-in's look-ups of agency data.
    /// </summary>
    public interface IAgencyService
    {
        /// <summary>Checks a login against EMS.</summary>
        Task<bool> AreUserCredentialsValid(string agency, string userId, string password, LoginType loginType, string secret = null);

        /// <summary>Tells whether the stored login is still valid.</summary>
        bool IsStoredUserLoginValid();

        /// <summary>Stores the login and starts loading the agency data.</summary>
        bool SetUserCredentials(string agency, string username, string password, LoginType loginType);

        /// <summary>Gets the stored login, or null.</summary>
        Credential GetCredentials { get; }

        /// <summary>Gets the application name.</summary>
        string ApplicationName { get; }

        /// <summary>Gets the message shown when an activity was created.</summary>
        string ActivityCreatedMessage { get; }

        /// <summary>Gets the message shown when the mail already has an activity.</summary>
        string ActivityPreviouslyCreatedMessage { get; }

        /// <summary>Gets a value indicating whether EMS answered the last call.</summary>
        bool IsEMSAlive { get; }

        /// <summary>Checks again whether EMS is alive.</summary>
        void ReconnectToAgencyService();

        /// <summary>Forgets the user's tokens.</summary>
        void ClearUserToken();

        /// <summary>Finds the customers, contacts, employees, vendors and companies of these addresses.</summary>
        List<IPersonEntity> FindAllPeopleByEmails(List<string> addresses);

        /// <summary>Finds the people whose name holds the text.</summary>
        List<IPersonEntity> FindAllPeople(string textForSearch);

        /// <summary>Finds the employees of these addresses.</summary>
        List<IPersonEntity> FindAllEmployeesbyEmails(List<string> addresses);

        /// <summary>Finds the vendors of these addresses.</summary>
        List<IPersonEntity> FindAllVendorsbyEmails(List<string> addresses);

        /// <summary>Finds the companies of these addresses.</summary>
        List<IPersonEntity> FindAllCompaniesAndPersonnelByEmails(List<string> addresses);

        /// <summary>Tells whether the mail's sender (received mail) or recipients (sent mail) are known.</summary>
        bool PersonExists(MailMessage email);

        /// <summary>Finds the customers whose or whose contacts' address is one of these.</summary>
        List<IPersonEntity> FindAllCustomersAndContactsByEmails(List<string> addresses);

        /// <summary>Gets a customer's phone and address.</summary>
        string FindCustInfoByCustId(string custId);

        /// <summary>Finds the customers whose name holds the text.</summary>
        List<IPersonEntity> FindAllCustomers(string textForSearch);

        /// <summary>Tells whether the mail's person is a customer or contact.</summary>
        bool CustomerOrContactExists(MailMessage email);

        /// <summary>Tells whether the mail's person is an employee.</summary>
        bool EmployeeExists(MailMessage email);

        /// <summary>Tells whether the mail's person is a vendor.</summary>
        bool VendorExists(MailMessage email);

        /// <summary>Tells whether the mail's person is a company.</summary>
        bool CompanyExists(MailMessage email);

        /// <summary>Gets a customer's policies and submissions.</summary>
        Task<List<Policy>> FindPoliciesAndSubmissionsByCustomerIdAsync(Guid CustomerId);

        /// <summary>Gets a customer's submissions.</summary>
        Task<List<Policy>> FindSubmissionsByCustomerIdAsync(Guid CustomerId);

        /// <summary>Gets a customer's policies.</summary>
        Task<List<Policy>> FindPoliciesByCustomerIdAsync(Guid CustomerId);

        /// <summary>Creates the activity; Guid.Empty when it failed.</summary>
        Guid CreateActivity(Activity activity);

        /// <summary>Creates the suspense; Guid.Empty when it failed.</summary>
        Guid CreateSuspense(Suspense suspense);

        /// <summary>Gets the agency's employees.</summary>
        Task<List<IPersonEntity>> GetAgencyEmployeesAsync();

        /// <summary>Gets the action codes.</summary>
        Task<List<ActionCode>> GetActionCodesAsync(string actionCodeType);

        /// <summary>Gets the document types of attachments.</summary>
        Task<DocumentTypes> GetAvailableDocTypeListAsync();

        /// <summary>Gets a policy's transactions.</summary>
        Task<List<PolicyTransaction>> FindTransactionsByPolicyAsync(Guid PolId);

        /// <summary>Gets a policy's claims.</summary>
        Task<List<PolicyClaims>> FindClaimsbyTransactionAsync(Guid polId);

        /// <summary>Gets the address of the page of an entity's activities.</summary>
        Task<string> GetUrlToEntityActivityDetailAsync(EntityType entityType, string entityId);

        /// <summary>Tells whether EMS is alive.</summary>
        bool IsAgencyServiceAlive();
    }
}
