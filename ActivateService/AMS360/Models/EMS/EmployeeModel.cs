/*
 * Holds one employee: its EmpCode key, first, middle and last name, and email.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class EmployeeModel
    {
        public string EmpCode {get; set;}
        public string FirstName {get; set;}
        public string LastName {get; set;}
        public string MiddleName {get; set;}
        public string EMail {get; set;}
    }
}
