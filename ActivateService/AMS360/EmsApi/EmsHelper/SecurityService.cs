/*
 * Obtains and caches EMS user tokens, and checks the health of EMS and of the stored login. Every
 * network call goes through CallWebRequest. It builds the URL from a base address and a route,
 * joins the parameters into a query string, and either sends them as a form body (Post) or appends
 * them to the URL (Get). GetUserTokenFromEMS first fetches a login key with the app secret, then
 * posts it with the agency, user and password to get an access JWT and a refresh token. Both
 * tokens are kept in static fields shared by every caller, and later calls use the refresh route
 * until ClearToken resets them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using Telverel.Activate.Service.AMS360.Models.EMS;
using Newtonsoft.Json;
using CredentialManagement;
using System.IdentityModel.Tokens.Jwt;

namespace Telverel.Activate.Service.AMS360.EmsApi.EmsHelper
{
    /// <summary>
    /// This class is responsible for securing tokens and handling of refresh tokens.
    /// </summary>
    public static class SecurityService
    {

        /// <summary>
        /// Tell's whether EMS is alive or not.
        /// </summary>
        /// <returns> true if alive false if not.</returns>
        public static bool IsEMSAlive()
        {
            // Any exception from the request, such as an unreachable server or an error status,
            // counts as not alive.
            try
            {
                // No query list is passed, and a null list gets past the empty-list check in
                // CallWebRequest. Any non-blank body counts as alive, whatever it contains.
                string EmsResponse = CallWebRequest(EmsConstants.EMSBaseAddress, ("healthcheck"));
                if (!string.IsNullOrWhiteSpace(EmsResponse))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Shared by every caller in the process. A non-null value makes the next token request use
        /// the refresh route instead of a full login.
        /// </summary>
        private static Guid? m_RefreshToken = null;
        private static String m_AccessToken = string.Empty;

        public enum TokenType
        {
            None,
            Agency,
            User
        };

        /// <summary>
        /// Provide the agency token to the EMS services.
        /// </summary>
        /// <param name="tokenType">Agency token or User token</param>
        /// <param name="baseURL">EMS Endpoint.</param>
        /// <param name="secretKey">Application secret key. Which is given before by agency to integrate with EMS.</param>
        /// <param name="agencyId">Agent/Agency ID.</param>
        /// <param name="userId">User-Id in AMS360. Only for user context.</param>
        /// <param name="password">User-Password in AMS360. Only for user context.</param>.
        /// <returns> Only for user context, will return AgencyToken if firstLogin and,RefreshToken if try refreshtoken or go for first login.</returns>
        public static string GetTokenFromEMS(TokenType tokenType, string baseURL, string secretKey,
                                                                    string agencyId, string userId = null,
                                                                    string password = null)
        {
            // Only the User type is handled; Agency and None fall through and return null.
            if (tokenType == TokenType.User)
            {
                return GetUserTokenFromEMS(baseURL, secretKey, agencyId, userId, password);
            }

            return null;
        }

        /// <summary>
        /// Call this to make the next GetUserTokenFromEMS do a full login with the secret key and
        /// user credentials.
        /// </summary>
        public static void ClearToken()
        {
            m_AccessToken = string.Empty;
            m_RefreshToken = null;
        }

        public static string GetUserTokenFromEMS(string baseURL, string secretKey,
                                                                    string agencyId, string userId,
                                                                    string password)
        {
            if (m_RefreshToken == null)
            {
                //Authenticate Agency and Bring the Login Key
                string loginKey = GetEMSLoginKey(baseURL, "auth", secretKey);
                // A blank login key skips the login, and the method returns an empty string at the
                // bottom.
                if (!string.IsNullOrWhiteSpace(loginKey))
                {
                    AmsLoginResponseModel AMSLogin = new AmsLoginResponseModel();
                    string loginResponse = GetUserContextJWT(baseURL, "auth/user/login", loginKey, agencyId, userId, password);
                    // If the body can't be parsed, or the refresh token is not a GUID, the error
                    // is swallowed and the cached fields keep their old values. The caller still
                    // gets whatever accessJwt the held model has.
                    try
                    {
                        AMSLogin = JsonConvert.DeserializeObject<AmsLoginResponseModel>(loginResponse);
                        // The refresh token is parsed before the access token is stored, so a bad
                        // refresh token leaves both fields unchanged.
                        m_RefreshToken = Guid.Parse(AMSLogin.refreshToken);
                        m_AccessToken = AMSLogin.accessJwt;
                    }
                    catch
                    {
                    }
                    return AMSLogin.accessJwt;
                }
            }
            else
            {
                try
                {
                    // The raw body of the refresh response is stored as the new access token and
                    // returned. The GUID goes into the query in its standard hyphenated form.
                    return m_AccessToken = CallWebRequest(baseURL, "auth/refresh", new List<string>() { "refreshToken=" + m_RefreshToken, "accessToken=" + m_AccessToken }, "Get");
                }
                catch
                {
                    // Clearing the refresh token before recursing sends the nested call down the
                    // login branch, which never recurses, so this goes at most one level deep.
                    m_RefreshToken = null;
                    return GetUserTokenFromEMS(baseURL, secretKey, agencyId, userId, password);
                }
            }
            return string.Empty;
        }

        private static string GetEMSLoginKey(string baseURL, string route, string secretKey)
        {
            string queryString = "secretKey=" + secretKey;
            // Sent as a Get, so the secret key ends up in the request URL.
            return CallWebRequest(baseURL, route, new List<string>() { queryString }, "Get");
        }

        private static string GetUserContextJWT(string baseURL, string route, string loginKey, string agencyId, string userId, string password)
        {
            string loginKeyQueryString = "loginkey=" + loginKey;
            // The agency, user name and password are URL-encoded because CallWebRequest joins the
            // pairs with unescaped '&' and '='. The login key is passed as it was returned.
            string agencyNumQueryString = "agencyNo=" + HttpUtility.UrlEncode(agencyId);
            string userNameQueryString = "username=" + HttpUtility.UrlEncode(userId);
            string passwordQueryString = "password=" + HttpUtility.UrlEncode(password);
            // Sent as Post, so these pairs go in a form-encoded request body rather than in the
            // URL.
            return CallWebRequest(baseURL, route, new List<string>() { loginKeyQueryString, agencyNumQueryString, userNameQueryString, passwordQueryString }, "Post");
        }

        private static string CallWebRequest(string baseURL, string route, List<string> queryParameters = null, string httpMethod = "Get")
        {

            if (string.IsNullOrWhiteSpace(baseURL))
            {
                throw new Exception("EMSSecurityHelper:CallWebRequest - BaseURL Cannot be null.");
            }

            if (string.IsNullOrWhiteSpace(route))
            {
                throw new Exception("EMSSecurityHelper:CallWebRequest - Relative route Cannot be null.");
            }

            // With the null-conditional, a null list passes this check because null < 1 is false;
            // only a non-null empty list throws.
            if (queryParameters?.Count < 1)
            {
                throw new Exception("EMSSecurityHelper:CallWebRequest - Query Parameters Cannot be null.");
            }

            string apiResponse = string.Empty;
            string requestUri = new Uri(new Uri(baseURL), route).ToString();
            string queryString = "";

            if (queryParameters?.Count > 0)
            {
                bool startFirstParameter = false;
                foreach (var item in queryParameters)
                {
                    // Blank entries are skipped and the rest are joined with '&', so [a=1, "",
                    // b=2] gives a=1&b=2.
                    if (!string.IsNullOrWhiteSpace(item))
                    {
                        if (startFirstParameter == false)
                        {
                            startFirstParameter = true;
                            queryString += string.Format("{0}", item);
                        }
                        else
                        {
                            queryString += string.Format("&{0}", item);
                        }
                    }
                }
            }
            // Post Method for getting the JWT 
            if (httpMethod == "Post")
            {
                // Create a request using a URL that can receive a post.
                HttpWebRequest request = WebRequest.Create(requestUri) as HttpWebRequest;

                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = queryString.Length;
                request.Accept = "application/json";

                //Post the Data to the steam 
                StreamWriter streamWriter = new StreamWriter(request.GetRequestStream());
                streamWriter.Write(queryString);
                streamWriter.Close();

                StreamReader streamReader = new StreamReader(request.GetResponse().GetResponseStream(), Encoding.ASCII);
                apiResponse = streamReader.ReadToEnd();
                streamReader.Close();

                request.GetResponse().Close();
            }
            else
            {
                //Forming URI along with QueryString
                if (!string.IsNullOrEmpty(queryString))
                {
                    // The query is appended only when at least one non-blank parameter was
                    // supplied, so a parameterless call like the health check gets a bare URL.
                    requestUri = requestUri + "?" + queryString;
                }
                WebRequest request = WebRequest.Create(requestUri);
                request.ContentType = "application/json";
                request.Method = "Get";

                using (WebResponse response = request.GetResponse())
                {
                    // A success status other than 200 leaves the result empty. Error statuses make
                    // GetResponse throw a WebException, which reaches the caller.
                    if (((System.Net.HttpWebResponse)response).StatusCode == HttpStatusCode.OK)
                    {
                        using (StreamReader responseStream = new StreamReader(response.GetResponseStream(), System.Text.Encoding.ASCII))
                        {
                            apiResponse = responseStream.ReadToEnd();
                        }
                    }
                }
            }
            return apiResponse;
        }
        /// <summary>
        /// Reads the JWT without checking its signature and compares its exp claim, in Unix
        /// seconds, with the current time. A token with no exp claim keeps an expiry of 0 and
        /// counts as expired. With exp 1000, a current time of 999 gives false and 1000 gives true.
        /// A malformed token makes ReadJwtToken throw.
        /// </summary>
        public static bool IsTokenExpired(string AccessToken)
        {
            JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();
            Int64 expiryTimestamp = 0;

            foreach (var item in tokenHandler.ReadJwtToken(AccessToken).Claims)
            {
                if (item.Type == "exp")
                {
                    expiryTimestamp = Convert.ToInt64(item.Value);
                    break;
                }
            }

            if (DateTimeOffset.Now.ToUnixTimeSeconds() < expiryTimestamp)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks the login saved in the Windows credential store under CREDENTIAL_TARGET. An SSO
        /// entry is judged only on whether its stored password, read as a JWT, has expired. Any
        /// other entry does a full login with its saved secret key, agency, user name and password.
        /// This does not touch the cached token fields, and any failure returns false.
        /// </summary>
        public static bool IsStoredUserLoginValid(string baseURL)
        {
            Credential credential = new Credential
            {
                Target = EmsConstants.CREDENTIAL_TARGET
            };

            if (!credential.Exists())
            {
                return false;
            }
            credential.Load();
            try
            {
                if (credential.LoginType == LoginType.Sso)
                {
                    return !IsTokenExpired(credential.Password);
                }
                else
                {
                    string loginKey = GetEMSLoginKey(baseURL, "auth", credential.SecretKey);
                    if (!string.IsNullOrWhiteSpace(loginKey))
                    {
                        string loginResponse = GetUserContextJWT(baseURL, "auth/user/login", loginKey, credential.Agency, credential.Username, credential.Password);
                        AmsLoginResponseModel AMSLogin = JsonConvert.DeserializeObject<AmsLoginResponseModel>(loginResponse);
                        return !string.IsNullOrWhiteSpace(AMSLogin.accessJwt);
                    }
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

    }
}
