/*
 * Holds a customer's Guid, full name and primary and secondary emails.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class CustomerBasicInfo
    {
        public System.Guid CustomerId {get; set;}
        public string FullName {get; set;}
        public string PrimaryEmail {get; set;}
        public string SecondaryEmail {get; set;}
    }
}
