/*
 * Holds one policy transaction: the policy id, type, description, effective date, and the date it
 * was entered.
 */
using System;

namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class PolicyTransactionModel
    {
        public Guid PolicyId { get; set; }
        public DateTime TransactionEffectiveDate { get; set; }
        public string TransactionType { get; set; }
        public string Description { get; set; }
        public DateTime EnteredDate { get; set; }
    }
}
