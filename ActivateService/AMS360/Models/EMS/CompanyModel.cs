/*
 * Holds a company's code, its Guid id and its name.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class CompanyModel
    {
        public string CompanyCode {get; set;}
        public System.Guid CompanyId {get; set;}
        public string Name {get; set;}
    }
}
