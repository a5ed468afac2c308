/*
 * The request body that EmsService.CreateSuspense posts as JSON. It names the entity, an optional
 * customer, policy and effective date, the assignee, due date, description, action and a short
 * priority.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class SuspensePostModel
    {
        public string EntityId{ get;set;}
        public string EntityType{ get;set;}
        public System.Nullable<System.Guid> CustomerId {get; set;}
        public System.Nullable<System.Guid> PolicyId {get;set;}
        public System.Nullable<System.DateTime> PolicyEffectiveDate {get;set;}
        public string AssignToEmployeeCode {get;set;}
        public System.DateTime DueDate {get;set;}
        public string Description {get;set;}
        public string Action {get;set;}
        public short Priority {get;set;}
    }
}
