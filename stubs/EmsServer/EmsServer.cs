// Stand-in for AMS360's EMS web API: a small HTTP server on 127.0.0.1 that serves the routes that
// EmsService and SecurityService call, from the agency data file it is given (agency.json), and keeps
// the activities and suspenses posted to it. Access tokens are signed JWTs with an `exp` claim.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EmsStandIn
{
    public class EmsServer : IDisposable
    {
        private readonly JObject m_Data;
        private readonly HttpListener m_Listener = new HttpListener();
        private readonly HashSet<string> m_LoginKeys = new HashSet<string>();
        private readonly List<JObject> m_Records = new List<JObject>();
        private readonly SymmetricSecurityKey m_SigningKey;
        private readonly object m_Lock = new object();

        public EmsServer(string dataFile, int port, TimeSpan tokenLifetime)
        {
            m_Data = JObject.Parse(File.ReadAllText(dataFile));
            using (var sha = SHA256.Create())
            {
                m_SigningKey = new SymmetricSecurityKey(sha.ComputeHash(Encoding.UTF8.GetBytes("EMS stand-in " + AppKey)));
            }
            TokenLifetime = tokenLifetime;
            BaseUrl = "http://127.0.0.1:" + port + "/";
            m_Listener.Prefixes.Add(BaseUrl);
        }

        public string BaseUrl { get; }

        public TimeSpan TokenLifetime { get; set; }

        private string AppKey => (string)m_Data["appKey"];

        public void Start()
        {
            m_Listener.Start();
            Task.Run(Listen);
        }

        public void Dispose()
        {
            m_Listener.Close();
        }

        private async Task Listen()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await m_Listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (!m_Listener.IsListening)
                {
                    return;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            (int status, string body, string type) reply;
            try
            {
                HttpListenerRequest request = context.Request;
                string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                reply = Route(request.HttpMethod.ToUpperInvariant(), request.Url.AbsolutePath.Trim('/').ToLowerInvariant(), request.QueryString, request.Headers, body);
            }
            catch (Exception e)
            {
                reply = (500, JsonConvert.SerializeObject(new { Message = e.Message }), "application/json");
            }

            byte[] bytes = Encoding.UTF8.GetBytes(reply.body ?? string.Empty);
            context.Response.StatusCode = reply.status;
            context.Response.ContentType = reply.type + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static (int, string, string) Json(object value, int status = 200) => (status, JsonConvert.SerializeObject(value), "application/json");

        private static (int, string, string) Text(string value, int status = 200) => (status, value, "text/plain");

        private static (int, string, string) Error(int status, string message) => Json(new { Message = message }, status);

        private (int, string, string) Route(string method, string path, NameValueCollection query, NameValueCollection headers, string body)
        {
            switch (path)
            {
                case "healthcheck":
                    return Text("Healthy");
                case "auth":
                    return query["secretKey"] == AppKey ? Text(NewLoginKey()) : Error(401, "Unknown application key.");
                case "auth/user/login":
                    return Login(HttpUtility.ParseQueryString(body));
                case "auth/refresh":
                    return Refresh(query["refreshToken"], query["accessToken"]);
                case "activities":
                    return (200, ActivitiesPage(query["entityType"], query["entityId"]), "text/html");
            }

            string bearer = headers["Authorization"] ?? string.Empty;
            if (!bearer.StartsWith("Bearer ") || ReadToken(bearer.Substring(7), true) == null || headers["AppKey"] != AppKey)
            {
                return Error(401, "Authorization has been denied for this request.");
            }

            if (method == "POST")
            {
                switch (path)
                {
                    case "customers/search":
                        return SearchCustomers(JObject.Parse(body));
                    case "activity":
                    case "activity/claim":
                        return Record("Activity", JObject.Parse(body), path == "activity/claim");
                    case "suspense":
                        return Record("Suspense", JObject.Parse(body), false);
                }
                return Error(404, "No route " + path);
            }

            switch (path)
            {
                case "activity/actions":
                    return Json(m_Data["activityActions"]);
                case "suspense/actions":
                    return Json(m_Data["suspenseActions"]);
                case "activity/attachments/document-types":
                    return Json(new { DocTypes = m_Data["documentTypes"] });
                case "agency/employees":
                    return Json(new { EmployeeList = m_Data["employees"] });
                case "companies":
                case "companies/addresses":
                case "underwriters":
                    string section = path == "companies" ? "companies" : path == "underwriters" ? "underwriters" : "companyAddresses";
                    return Json(Where(section, "CompanyCode", query["companyCode"]));
                case "customer/contacts":
                    return Json(m_Data["contacts"]);
                case "customers/info":
                    return Json(m_Data["customers"]);
                case "vendors":
                    return Json(m_Data["vendors"]);
                case "policies":
                    return Json(Where("policies", "CustomerId", query["custid"] ?? string.Empty));
                case "submissions":
                    return Json(Where("submissions", "CustomerId", query["custid"] ?? string.Empty));
                case "policy/transactions":
                    return Json(Where("transactions", "PolicyId", query["polId"] ?? string.Empty));
                case "policy/claims":
                    return Json(Where("claims", "PolicyId", query["polId"] ?? string.Empty));
                case "utility/emp-code-to-seq-number":
                    JToken found = Find("employees", "EmpCode", query["uniqueCode"]) ?? Find("policies", "PolicyId", query["uniqueCode"])
                        ?? Find("submissions", "PolicyId", query["uniqueCode"]) ?? Find("claims", "ClaimId", query["uniqueCode"]);
                    return found == null ? Error(404, "Unknown code.") : Text((string)found["SequenceNumber"]);
                case "activity/agency-url/create":
                    string url = BaseUrl + "activities?entityType=" + HttpUtility.UrlEncode(query["entityType"]) + "&entityId=" + HttpUtility.UrlEncode(query["entityId"]);
                    return Json(new { AgencyActivityUrl = url });
            }
            return Error(404, "No route " + path);
        }

        private IEnumerable<JToken> Where(string section, string field, string value)
        {
            return m_Data[section].Where(item => value == null || string.Equals((string)item[field], value, StringComparison.OrdinalIgnoreCase));
        }

        private JToken Find(string section, string field, string value)
        {
            return string.IsNullOrEmpty(value) ? null : Where(section, field, value).FirstOrDefault();
        }

        private string NewLoginKey()
        {
            string key = Guid.NewGuid().ToString("N");
            lock (m_Lock)
            {
                m_LoginKeys.Add(key);
            }
            return key;
        }

        private (int, string, string) Login(NameValueCollection form)
        {
            bool knownKey;
            lock (m_Lock)
            {
                knownKey = m_LoginKeys.Remove(form["loginkey"] ?? string.Empty);
            }
            JToken account = m_Data["accounts"].FirstOrDefault(a => string.Equals((string)a["agencyNo"], form["agencyNo"], StringComparison.OrdinalIgnoreCase)
                && string.Equals((string)a["username"], form["username"], StringComparison.OrdinalIgnoreCase) && (string)a["password"] == form["password"]);
            if (!knownKey || account == null)
            {
                return Error(401, "The user name or password is incorrect.");
            }
            string refreshToken = Guid.NewGuid().ToString();
            return Json(new { accessJwt = NewToken((string)account["agencyNo"], (string)account["username"], refreshToken), refreshToken });
        }

        private (int, string, string) Refresh(string refreshToken, string accessToken)
        {
            ClaimsPrincipal principal = ReadToken(accessToken, false);
            if (principal == null || string.IsNullOrEmpty(refreshToken) || principal.FindFirst("rt")?.Value != refreshToken)
            {
                return Error(401, "The refresh token is not valid.");
            }
            return Text(NewToken(principal.FindFirst("agency").Value, principal.FindFirst("user").Value, refreshToken));
        }

        private string NewToken(string agency, string user, string refreshToken)
        {
            var token = new JwtSecurityToken(
                issuer: BaseUrl,
                claims: new[] { new Claim("agency", agency), new Claim("user", user), new Claim("rt", refreshToken) },
                expires: DateTime.UtcNow.Add(TokenLifetime),
                signingCredentials: new SigningCredentials(m_SigningKey, SecurityAlgorithms.HmacSha256));
            return new JwtSecurityTokenHandler().WriteToken(token);
        }

        //The token's claims when this server signed it and, if asked, it has not expired; else null.
        private ClaimsPrincipal ReadToken(string token, bool checkLifetime)
        {
            try
            {
                var parameters = new TokenValidationParameters
                {
                    ValidateAudience = false,
                    ValidIssuer = BaseUrl,
                    IssuerSigningKey = m_SigningKey,
                    ValidateLifetime = checkLifetime,
                    ClockSkew = TimeSpan.Zero,
                };
                return new JwtSecurityTokenHandler().ValidateToken(token, parameters, out _);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private (int, string, string) SearchCustomers(JObject request)
        {
            JToken model = request["Model"];
            string name = (string)model?["CustomerName"];
            string id = (string)model?["CustomerId"];
            List<JToken> found = m_Data["customers"].Where(c => (string.IsNullOrEmpty(name) || ((string)c["FullName"]).IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                && (string.IsNullOrEmpty(id) || string.Equals((string)c["CustomerId"], id, StringComparison.OrdinalIgnoreCase))).ToList();
            int skip = (int?)request["Skip"] ?? 0;
            int top = (int?)request["Top"] ?? found.Count;
            return Json(new
            {
                Response = found.Skip(skip).Take(top),
                NextPageRequestBody = new { Model = model, Skip = skip + top, Top = top, TotalRecords = found.Count },
                TotalCount = found.Count,
            });
        }

        private static readonly Dictionary<string, (string section, string field)> EntitySections = new Dictionary<string, (string, string)>(StringComparer.OrdinalIgnoreCase)
        {
            { "Customer", ("customers", "CustomerId") },
            { "Employee", ("employees", "EmpCode") },
            { "Vendor", ("vendors", "VendorCode") },
            { "Company", ("companies", "CompanyCode") },
        };

        private (int, string, string) Record(string kind, JObject record, bool forClaim)
        {
            string entityType = (string)record["EntityType"];
            string entityId = (string)record["EntityId"];
            if (entityType == null || !EntitySections.TryGetValue(entityType, out var where) || Find(where.section, where.field, entityId) == null)
            {
                return Error(400, string.Format("Unknown entity {0} '{1}'.", entityType, entityId));
            }
            string action = (string)record["Action"];
            string actions = kind == "Activity" ? "activityActions" : "suspenseActions";
            if (string.IsNullOrWhiteSpace(action) || Find(actions, "ActionName", action) == null)
            {
                return Error(400, string.Format("'{0}' is not a {1} action code.", action, kind.ToLowerInvariant()));
            }
            if (forClaim && Find("claims", "ClaimId", (string)record["ClaimId"]) == null)
            {
                return Error(400, "Unknown claim.");
            }
            if (kind == "Suspense" && (Find("employees", "EmpCode", (string)record["AssignToEmployeeCode"]) == null || (DateTime)record["DueDate"] == default(DateTime)))
            {
                return Error(400, "A suspense needs an employee to assign it to and a due date.");
            }

            var attachments = new List<string>();
            foreach (JToken attachment in (JArray)record["Attachments"] ?? new JArray())
            {
                byte[] data = Convert.FromBase64String((string)attachment["Data"] ?? string.Empty);
                if ((bool?)attachment["Compressed"] == true)
                {
                    var inflated = new MemoryStream();
                    new InflaterInputStream(new MemoryStream(data)).CopyTo(inflated);
                    data = inflated.ToArray();
                }
                attachment["Data"] = null;
                attachment["Size"] = data.Length;
                attachments.Add(string.Format("{0} ({1} bytes)", attachment["SourceFileName"], data.Length));
            }

            Guid id = Guid.NewGuid();
            record[kind + "Id"] = id;
            record["Kind"] = kind;
            lock (m_Lock)
            {
                m_Records.Add(record);
            }
            Console.WriteLine("{0} {1} recorded for {2} {3}: action '{4}', {5} attachment(s){6}", kind, id, entityType, entityId, action,
                attachments.Count, attachments.Count == 0 ? string.Empty : ": " + string.Join(", ", attachments));
            return Json(new Dictionary<string, Guid> { { kind + "Id", id } });
        }

        //The page that AMS360 shows of the activities and suspenses recorded for one entity
        private string ActivitiesPage(string entityType, string entityId)
        {
            string policyOrClaim = (string)(Find("policies", "SequenceNumber", entityId) ?? Find("submissions", "SequenceNumber", entityId))?["PolicyId"];
            string claim = (string)Find("claims", "SequenceNumber", entityId)?["ClaimId"];
            List<JObject> records;
            lock (m_Lock)
            {
                records = m_Records.Where(r =>
                    string.Equals(entityType, "Policy", StringComparison.OrdinalIgnoreCase) ? policyOrClaim != null && string.Equals((string)r["PolicyId"], policyOrClaim, StringComparison.OrdinalIgnoreCase)
                    : string.Equals(entityType, "Claim", StringComparison.OrdinalIgnoreCase) ? claim != null && string.Equals((string)r["ClaimId"], claim, StringComparison.OrdinalIgnoreCase)
                    : string.Equals((string)r["EntityType"], entityType, StringComparison.OrdinalIgnoreCase) && string.Equals((string)r["EntityId"], entityId, StringComparison.OrdinalIgnoreCase)).ToList();
            }

            var page = new StringBuilder();
            page.AppendFormat("<html><head><title>AMS360 - Activities</title></head><body><h1>Activities of {0} {1}</h1><table border=\"1\">", HttpUtility.HtmlEncode(entityType), HttpUtility.HtmlEncode(entityId));
            page.Append("<tr><th>Kind</th><th>Date</th><th>Action</th><th>Description</th><th>Priority</th><th>Attachments</th></tr>");
            foreach (JObject r in records)
            {
                page.AppendFormat("<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td><td>{5}</td><td>{4}</td></tr>", r["Kind"], HttpUtility.HtmlEncode((string)(r["TransactionDate"] ?? r["DueDate"])),
                    HttpUtility.HtmlEncode((string)r["Action"]), HttpUtility.HtmlEncode((string)(r["TransactionComment"] ?? r["Description"])),
                    HttpUtility.HtmlEncode(string.Join(", ", (r["Attachments"] ?? new JArray()).Select(a => a["SourceFileName"] + " (" + a["Size"] + " bytes)"))), r["Priority"]);
            }
            return page.Append("</table></body></html>").ToString();
        }
    }
}
