/*
 * Holds one customer's business phone and postal address, keyed by its Guid CustomerId and numeric
 * CustomerNumber.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class CustomerAdditionalInfoModel
    {
        public System.Guid CustomerId {get; set;}
        public int CustomerNumber {get; set;}
        public string BusinessPhone {get; set;}
        public string Address {get; set;}
        public string City {get; set;}
        public string State {get; set;}
        public string ZipCode {get; set;}
    }
}
