/*
 * Describes an underwriter: company code, id, name, email, and an optional company address id.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class UnderwriterModel
    {
        public string CompanyCode {get; set;}
        public System.Guid UnderwriterId {get; set;}
        public string Name {get; set;}
        public string Email {get; set;}
        public System.Nullable<System.Guid> CompanyAddressId {get; set;}
    }
}
