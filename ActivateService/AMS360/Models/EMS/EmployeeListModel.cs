/*
 * Wraps a list of EmployeeModel items in a single EmployeeList property.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class EmployeeListModel
    {
        public System.Collections.Generic.List<EmployeeModel> EmployeeList { get; set; }
    }
}
