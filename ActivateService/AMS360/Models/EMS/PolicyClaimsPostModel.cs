/*
 * An internal claim shape with claim and policy ids, claim number, cause of loss, and loss,
 * reported, policy-effective and policy-end dates.
 */
using System;

namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    internal class PolicyClaimsPostModel
    {
        public Guid ClaimId { get; set; }
        public Guid PolicyId { get; set; }
        public string ClaimNumber { get; set; }
        public string CauseOfLoss { get; set; }
        public DateTime LossDate { get; set; }
        public DateTime ReportedDate { get; set; }
        public DateTime PolicyEndDate { get; set; }
        public DateTime PolicyEffectiveDate { get; set; }
    }
}
