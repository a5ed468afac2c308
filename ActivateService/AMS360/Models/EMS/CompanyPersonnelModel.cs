/*
 * Describes one person at a company: company code, personnel id, name, email, and an optional
 * company address id.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class CompanyPersonnelModel
    {
        public string CompanyCode {get; set;}
        public System.Guid PersonnelId {get; set;}
        public System.Nullable<System.Guid> CompanyAddressId {get; set;}
        public string Name {get; set;}
        public string Email {get; set;}
    }
}
