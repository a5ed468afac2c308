/*
 * Pairs an agency number with an optional customer id and an optional policy id.
 */
namespace Telverel.Activate.Service.AMS360.Models.Activity
{
    public class CustomerPolicyModel
    {
        public string AgencyNumber {get; set;}
        public System.Nullable<System.Guid> CustomerId {get; set;}
        public System.Nullable<System.Guid> PolicyId {get; set;}
    }
}
