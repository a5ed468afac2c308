/*
 * Links a company code to one address id and that address's email.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class CompanyAddressModel
    {
        public string CompanyCode {get; set;}
        public System.Guid CompanyAddressId {get; set;}
        public string Email {get; set;}
    }
}
