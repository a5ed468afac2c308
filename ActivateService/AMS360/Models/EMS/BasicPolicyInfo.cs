/*
 * Summarizes one policy: its id and customer id, company and writing-company codes, company name,
 * number, effective and expiration dates, CSR and executive codes, line of business and subtype.
 */
using System;

namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class BasicPolicyInfo
    {
        public Guid PolicyId { get; set; }
        public Guid CustomerId { get; set; }
        public string CompanyCode { get; set; }
        public string CompanyName { get; set; }
        public string WritingCompanyCode { get; set; }
        public string PolicyNumber { get; set; }
        public DateTime PolicyEffectiveDate { get; set; }
        public DateTime PolicyExpirationDate { get; set; }
        public string CSRCode { get; set; }
        public string ExecutiveCode { get; set; }
        public string LineOfBusiness { get; set; }
        public string PolicySubType { get; set; }
    }
}
