/*
 * Holds one vendor: its VendorCode key, first and last name, and email.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class VendorModel
    {
        public string VendorCode {get; set;}
        public string FirstName {get; set;}
        public string LastName {get; set;}
        public string EMail {get; set;}
    }
}
