/*
 * Holds one contact tied to a customer id, with name, business phone, two emails, and a
 * ContactType.
 */
using System;

namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class CustomerContactModel
    {
        public Guid CustId { get; set; }
        public EntityType ContactType { get; set; }
        public string BusinessPhone { get; set; }
        public string Name { get; set; }
        public string EMail1 { get; set; }
        public string EMail2 { get; set; }

        /// <summary>
        /// The explicit values keep each member's number fixed even if members are reordered;
        /// Json.NET writes these integers by default.
        /// </summary>
        public enum EntityType : int
        {
            Customer = 0,
            Contact = 1,
            Dependent = 2,
        }
    }
}
