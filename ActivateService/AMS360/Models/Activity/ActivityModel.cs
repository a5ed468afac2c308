/*
 * A plain property bag for an activity: optional policy and customer ids, an agency number, an
 * employee code, an action and a description.
 */
namespace Telverel.Activate.Service.AMS360.Models.Activity
{
    public class ActivityModel
    {
        public System.Nullable<System.Guid> PolicyId  {get; set;}
        public System.Nullable<System.Guid> CustomerId  {get; set;}
        public string AgencyNumber  {get; set;}
        public string EmployeeCode  {get; set;}
        public string Action  {get; set;}
        public string Description  {get; set;}
    }
}
