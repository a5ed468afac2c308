/*
 * Declares the EMS operations the service layer calls. Most are lookups and creates that take a
 * bearer token string and return raw response text. The rest are synchronous health, token and
 * stored-login checks whose signatures match the static methods of SecurityService.
 */
using System.Threading.Tasks;
using Telverel.Activate.Service.AMS360.Models.EMS;
using Telverel.Activate.Service.AMS360.EmsApi.EmsHelper;
using System.Collections.Generic;
using System;

namespace Telverel.Activate.Service.AMS360.EmsApi
{
    public interface IEmsServiceInterface
    {

        string AgencyNumber
        {
            get;
            set;
        }

        Task<string> GetActivityActionCode(string authToken);

        Task<string> GetSuspenseActionCode(string authToken);
        Task<string> CreateActivity(string authToken, ActivityPostModel activity);

        Task<string> GetAgencyActivityUrlAsync(string authToken,string entityType,string entityId);
        Task<string> GetAvailableDocTypeListAsync(string authToken);

        Task<string> GetEmployeesAsync(string authToken);

        Task<string> GetCompaniesAsync(string authToken, string companyCode = null);

        Task<string> GetCompanyAddressesAsync(string authToken, string companyCode = null);
        Task<string> GetUnderwritersAsync(string authToken, string companyCode = null);

        Task<string> GetCustomerContactsAsync(string authToken);

        Task<string> GetCustomersAddtionalInfo(string authToken);

        /// <summary>
        /// Policies, submissions, transactions and claims are looked up by GUID, while the company
        /// lookups take an optional company code.
        /// </summary>
        Task<string> GetPoliciesAsync(string authToken, Guid customerId);

        Task<string> GetSubmissionsAsync(string authToken, Guid customerId);

        Task<string> GetPolicyTransactionAsync(string authToken, Guid polId);

        Task<string> GetClaimsByTransaction(string authToken, Guid polId);

        bool IsEMSAlive();

        bool IsTokenExpired(string AccessToken);

        /// <summary>
        /// Takes SecurityService.TokenType, so implementers and callers depend on that static
        /// class's enum.
        /// </summary>
        string GetTokenFromEMS(SecurityService.TokenType tokenType, string baseURL, string secretKey,
                                                                string agencyId, string userId = null,
                                                                    string password = null);
        bool IsStoredUserLoginValid(string baseURL);

        /// <summary>
        /// Unlike most members, this returns parsed customer records rather than raw text. The
        /// route defaults to customers/search, and callers can pass another search route.
        /// </summary>
        Task<List<CustomerBasicInfo>> SearchCustomers(string authToken, string routeString = "customers/search");

        Task<string> CreateSuspense(string authToken, SuspensePostModel suspense);

        Task<string> ConvertUniqueCodeToSequenceNumber(string authToken, string uniqueCode);

        Task<string> GetVendorsAsync(string authToken);
    }
}
