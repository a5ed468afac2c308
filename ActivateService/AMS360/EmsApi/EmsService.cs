/*
 * Wraps a JSON web API behind IEmsServiceInterface. Most public methods build a relative route and
 * pass it to the three-argument EMSGetCall, which issues a GET and hands back the raw body text
 * for the caller to deserialize. CreateActivity and CreateSuspense post their models directly.
 * SearchCustomers walks a paged POST search through the four-argument overload and deserializes
 * each page itself. Every request uses a new HttpClient prepared by ConfigureHttpClient, which
 * reads the shared AgencyNumber property, so that property has to be set before any network call.
 * Token and health checks are passed straight to SecurityService.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Telverel.Activate.Service.AMS360.Models.EMS;
using Telverel.Activate.Service.AMS360.EmsApi.EmsHelper;
using Telverel.Activate.Service.Interface;
using Newtonsoft.Json;
using System.Linq;
using CredentialManagement;
using static Telverel.Activate.Service.AMS360.EmsApi.EmsHelper.SecurityService;
using System.Web;

namespace Telverel.Activate.Service.AMS360.EmsApi
{
    public class EmsService : IEmsServiceInterface
    {
        /// <summary>
        /// ConfigureHttpClient sends this as the agency-id header on every request and reads it at
        /// each call, so a later change affects only later requests.
        /// </summary>
        public string AgencyNumber { get; set; }

        /// <summary>
        /// Returns the raw JSON text of the activity action codes. Like every three-argument
        /// EMSGetCall caller, it gets an empty string when the service answers 404.
        /// </summary>
        public async Task<string> GetActivityActionCode(string authToken)
        {
            const string action = "activity/actions";

            return await EMSGetCall( authToken, action, "Activity Action Codes").ConfigureAwait(false);
        }

        public async Task<string> GetSuspenseActionCode(string authToken)
        {
            const string action = "suspense/actions";

            return await EMSGetCall( authToken, action, "Suspense Action Codes").ConfigureAwait(false);
        }

        /// <summary>
        /// Posts the activity as JSON and returns the response body text. Any non-success status,
        /// 404 included, throws an Exception that carries the policy id, the status and the body.
        /// </summary>
        public async Task<string> CreateActivity(string authToken, ActivityPostModel  activity)
        {
            using (HttpClient client = new HttpClient())
            {
                ConfigureHttpClient(client,  authToken);
                // Routes by ClaimId: null or Guid.Empty posts to "activity", and any other Guid
                // posts to "activity/claim".
                string urlPostToUse = activity.ClaimId == null || activity.ClaimId == Guid.Empty  || activity.ClaimId.HasValue == false ? "activity" : "activity/claim";
                var response = await client.PostAsJsonAsync(urlPostToUse, activity).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception(string.Format("AMS create activity api service is not run for policy id {0} and returned {1} : {2}", activity.PolicyId, response.StatusCode, response.Content.ReadAsStringAsync().Result));
                }
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// entityType and entityId are appended as given, without URL encoding; for example
        /// ("Policy", "123") requests
        /// Activity/Agency-url/Create?entityType=Policy&amp;entityId=123.
        /// </summary>
        public async Task<string> GetAgencyActivityUrlAsync(string authToken, string entityType, string entityId)
        {
            string action = "Activity/Agency-url/Create?entityType=" + entityType + "&entityId=" + entityId;

            return await EMSGetCall( authToken, action, "Activity Url").ConfigureAwait(false);
        }

        public async Task<string> GetAvailableDocTypeListAsync(string authToken)
        {
            const string action = "activity/attachments/document-types";

            return await EMSGetCall( authToken, action, "DocTypes").ConfigureAwait(false);
        }
        public async Task<string> GetEmployeesAsync(string authToken)
        {
            const string action = "agency/employees";
            return await EMSGetCall( authToken, action, "Employees").ConfigureAwait(false);
        }

        /// <summary>
        /// A null, empty or whitespace companyCode fetches the whole list. Otherwise the code is
        /// URL-encoded into the query, so "A&amp;B" is sent as companyCode=A%26B.
        /// </summary>
        public async Task<string> GetCompaniesAsync(string authToken, string companyCode = null )
        {            
            string action = null;
            
            if (!string.IsNullOrWhiteSpace(companyCode))
            {
                action = "companies?companyCode=" + HttpUtility.UrlEncode(companyCode);
            }
            else
            {
                action = "companies";
            }

            return await EMSGetCall( authToken, action, "Companies").ConfigureAwait(false);
        }

        /// <summary>
        /// Uses the same blank-or-encoded companyCode rule as GetCompaniesAsync, on the
        /// companies/addresses route.
        /// </summary>
        public async Task<string> GetCompanyAddressesAsync(string authToken,  string companyCode = null )
        {
             string action = null;
            
            if (!string.IsNullOrWhiteSpace(companyCode))
            {
                action = "companies/addresses?companyCode=" + HttpUtility.UrlEncode(companyCode);
            }
            else
            {
                action = "companies/addresses";
            }

            return await EMSGetCall( authToken, action, "Company Addresses").ConfigureAwait(false);
        }

        /// <summary>
        /// Same companyCode rule as GetCompaniesAsync; its error messages are labelled "Company
        /// Personnel".
        /// </summary>
        public async Task<string> GetUnderwritersAsync(string authToken, string companyCode = null)
        {            
            string action = null;
            
            if (!string.IsNullOrWhiteSpace(companyCode))
            {
                action = "underwriters?companyCode=" + HttpUtility.UrlEncode(companyCode);
            }
            else
            {
                action = "underwriters";
            }

            return await EMSGetCall( authToken, action, "Company Personnel").ConfigureAwait(false);
        }

        /// <summary>
        /// Gathers every page of a customer search into one list. It keeps posting page requests
        /// until it holds TotalCount items or the loop cap is reached.
        /// </summary>
        public async Task<List<CustomerBasicInfo>> SearchCustomers(string authToken, string routeString = "customers/search")
        {
            int loopCount = 0;
            int totalRecords = 0;
            PagingPostResponse<CustomerBasicInfo, CustomerFilterPostRequest> pagingResponse = null;
            var customerList = new List<CustomerBasicInfo>();

            try
            {
                // Loop for up to the total Count
                do
                {
                    // The first pass, and any pass after a page failed to deserialize, builds a
                    // request that skips the items already collected. Every other pass posts back
                    // the NextPageRequestBody the service returned.
                    PagingRequest<CustomerFilterPostRequest> pageModel = pagingResponse == null ?
                    this.GetPageRequestModel(customerList.Count) : pagingResponse.NextPageRequestBody;

                    string response = await EMSGetCall(authToken: authToken, 
                                                 route: routeString, 
                                                 value: pageModel,
                                                 serviceCallName: "Search Customer").ConfigureAwait(false);

                    // An empty body leaves totalRecords as it was. On the first pass it is still
                    // 0, so the loop ends with an empty list.
                    if (!string.IsNullOrEmpty(response))
                    {
                        // Time to convert this object to an PagingResponse Object
                        pagingResponse = JsonConvert.DeserializeObject<PagingPostResponse<CustomerBasicInfo, CustomerFilterPostRequest>>(response);

                        if (pagingResponse != null)
                        {
                            customerList.AddRange(pagingResponse.Response.ToList<CustomerBasicInfo>());
                            // TotalCount is a long and is cast to int here; it is re-read from
                            // every page.
                            totalRecords =    (int)pagingResponse.TotalCount;  
                        }
                    }
                } while (++loopCount <= 1000 
                 && customerList.Count < totalRecords);
            }
            catch
            {
                throw new Exception("SearchCustomers - Unable to get customer paging info");
            }

            return customerList;

        }
     
        public async Task<string> GetCustomerContactsAsync(string authToken)
        {
            const string action = "customer/contacts";
            return await EMSGetCall( authToken, action, "Customer Contacts").ConfigureAwait(false);
        }

        public async Task<string> GetCustomersAddtionalInfo(string authToken)
        {
            const string action = "customers/info";
            return await EMSGetCall( authToken, action, "Customer Info").ConfigureAwait(false);
        }

        /// <summary>
        /// string.Format writes the Guid in its default hyphenated form, for example
        /// policies?custid=xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx.
        /// </summary>
        public async Task<string> GetPoliciesAsync(string authToken, Guid customerId)
        {
            var action = string.Format("policies?custid={0}", customerId);
            return await EMSGetCall( authToken, action, "Policies").ConfigureAwait(false);
        }
        public async Task<string> GetSubmissionsAsync(string authToken, Guid customerId)
        {
            var action = string.Format("submissions?custid={0}", customerId);
            return await EMSGetCall( authToken, action, "Submissions").ConfigureAwait(false);
        }

      public async Task<string> GetPolicyTransactionAsync(string authToken, Guid polId)
        {
            var action = string.Format("policy/transactions?polId={0}", polId);
            return await EMSGetCall( authToken, action, "Policy Transactions").ConfigureAwait(false);
        }

      public async Task<string> GetClaimsByTransaction(string authToken, Guid polId)
        {
            var action = string.Format("policy/claims?polId={0}", polId);
            return await EMSGetCall( authToken, action, "Claims").ConfigureAwait(false);
        }

        /// <summary>
        /// These four members forward to SecurityService's static methods without adding any logic.
        /// </summary>
        public bool IsEMSAlive()
        {            return EmsHelper.SecurityService.IsEMSAlive();}

        public bool IsTokenExpired(string AccessToken)
        {   return EmsHelper.SecurityService.IsTokenExpired(AccessToken); }

        public string GetTokenFromEMS(TokenType tokenType, string baseURL, string secretKey, string agencyId, string userId = null, string password = null)
        {   return EmsHelper.SecurityService.GetTokenFromEMS(tokenType, baseURL, secretKey, agencyId, userId, password);}

        public bool IsStoredUserLoginValid(string baseURL)
        {   return EmsHelper.SecurityService.IsStoredUserLoginValid(baseURL); }

        /// <summary>
        /// Posts the suspense to the "suspense" route and returns the body text. Any non-success
        /// status throws with the policy id, the status and the body.
        /// </summary>
        public async Task<string> CreateSuspense(string authToken, SuspensePostModel suspense)
        {
            using (HttpClient client = new HttpClient())
            {
                ConfigureHttpClient(client,  authToken);
                var response = await client.PostAsJsonAsync("suspense", suspense).ConfigureAwait(false);
                if (response.IsSuccessStatusCode == false)
                {
                    throw new Exception(string.Format("AMS create suspense api service is not run for policy id {0} and returned {1} : {2}", suspense.PolicyId, response.StatusCode, response.Content.ReadAsStringAsync().Result));
                }
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }

        public async Task<string> ConvertUniqueCodeToSequenceNumber(string authToken, string uniqueCode)
        {
            // The unique code is URL-encoded before it is appended, so a space is sent as "+".
            const string action = "utility/emp-code-to-seq-number?uniqueCode=";          
            string actionToUse = action +  HttpUtility.UrlEncode(uniqueCode);

            return await EMSGetCall( authToken, actionToUse, "Convert Unique Code").ConfigureAwait(false);
        }

        public async Task<string> GetVendorsAsync(string authToken)
        {
            const string action = "vendors";

            return await EMSGetCall(authToken, action, "Vendors").ConfigureAwait(false);
        }

        /// <summary>
        /// Sends a GET to the relative route and returns the body text. A 404 becomes string.Empty,
        /// so callers have to treat an empty result as "no data".
        /// </summary>
        private async Task<string> EMSGetCall(string authToken, string urlWithParams, string serviceCallName)
        {
            using (HttpClient httpClient = new HttpClient())
            {
                ConfigureHttpClient(httpClient,  authToken);
                HttpResponseMessage response = httpClient.GetAsync(urlWithParams).Result;

                if (!response.IsSuccessStatusCode)
                {
                    if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        // Service returned no data return
                        return string.Empty;
                    }

                    // Any other failure status throws. The message is built from serviceCallName,
                    // the status code and the response body.
                    throw new Exception(
                        string.Format("AMS {0} api service returned {1}. Message: {2}",
                        serviceCallName, response.StatusCode, response.Content.ReadAsStringAsync().Result));
                }
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }



        /// <summary>
        /// Method to handle Search Requests that require paging. Supports supplying the data via a request since the search requests can get complicated. Always Post
        /// </summary>
        private async Task<string> EMSGetCall(string authToken, string route, Object value, string serviceCallName)
        {
        
            // The token, the route and the value must all be present, or the method throws before
            // any request is made.
            if (string.IsNullOrWhiteSpace(authToken))
            {
                throw new Exception("EMSGetCall - Auth Token cannot be null.");
            }

            if (string.IsNullOrWhiteSpace(route))
            {
                throw new Exception("EMSGetCall - relative route Cannot be null.");
            }

            if (value == null)
            {
                throw new Exception("EMSGetCall - value to post is null.");
            }

            // Lets the handler inflate gzip or deflate responses before the body is read, which
            // matters for large search pages.
            var httpClientHandler = new HttpClientHandler
            {
                AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
            };

            using (HttpClient httpClient = new HttpClient(handler: httpClientHandler))
            {
                ConfigureHttpClient(httpClient, authToken);

                HttpResponseMessage response= httpClient.PostAsJsonAsync(route, value).Result;

                // Unlike the GET overload, a 404 here throws instead of returning an empty string.
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                }
                else
                {
                    throw new Exception(string.Format("AMS {0} api service returned {1}. Message: {2}", serviceCallName, response.StatusCode, response.Content.ReadAsStringAsync().Result));
                }
            }
        }

        /// <summary>
        /// Skip receives index, so SearchCustomers passes the number of customers already
        /// collected; with the defaults the first page covers items 1 to 1000.
        /// </summary>
        private PagingRequest<CustomerFilterPostRequest> GetPageRequestModel(int index = 0, int numToReturn = 1000) //Default index to 0 and numto return to 1000
        {
            var requestModel = new CustomerFilterPostRequest
            {
                IncludeCustomers = true,
                IncludeProspects = true,
                IncludeSuspects = true,
                AnyStatus = false
            };

           var pageRequestmodel = new PagingRequest<CustomerFilterPostRequest>
            {
                Top = numToReturn,
                Skip = index,
                Model = requestModel
            };
        
            return pageRequestmodel;
        }

        /// <summary>
        /// For example, "abc" becomes "Bearer abc", and "Bearer abc" is left as it is. The prefix
        /// check is case-sensitive.
        /// </summary>
        private string FormatBearerToken(string authToken)
        {
            // Adding Bearer as text is required for authenticating with EMS
            return !authToken.StartsWith("Bearer") ? "Bearer " + authToken : authToken;
        }

       /// <summary>
       /// Every request is built on this setup. Relative routes resolve against
       /// EmsConstants.EMSBaseAddress, and the headers attached here apply to all calls made
       /// through the client.
       /// </summary>
       private void ConfigureHttpClient(HttpClient client, string authToken)
        {
            client.BaseAddress = new Uri(EmsConstants.EMSBaseAddress);
            // A blank token adds no authorization header at all, while the agency and app-key
            // headers are still sent.
            if (!string.IsNullOrWhiteSpace(authToken))
            {
                client.DefaultRequestHeaders.Add(EmsConstants.AMSAuthorizationHeader, FormatBearerToken(authToken));
            }
            client.DefaultRequestHeaders.Add(EmsConstants.AgencyId, AgencyNumber);
            client.DefaultRequestHeaders.Add(EmsConstants.AppKey, EmsConstants.SecretKey);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }
    }
}
