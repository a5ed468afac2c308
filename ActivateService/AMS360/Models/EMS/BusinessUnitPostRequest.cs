/*
 * A business-unit filter with division, branch, department and group codes. It is carried in
 * CustomerFilterPostRequest.BusinessUnitFilter.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class BusinessUnitPostRequest
    {
        /// <summary>
        /// Copies each code only when it is not null, empty or whitespace. For example, ("D1", " ",
        /// null, "G2") sets DivisionCode and GroupCode and leaves BranchCode and DepartmentCode
        /// null.
        /// </summary>
        public BusinessUnitPostRequest(string divCode, string branchCode, string deptCode, string groupCode)
        {
            if (!string.IsNullOrWhiteSpace(divCode))
            {
                this.DivisionCode = divCode;
            }

            if ( !string.IsNullOrWhiteSpace(branchCode))
            {
                this.BranchCode = branchCode;
            }    

            if ( !string.IsNullOrWhiteSpace(deptCode))
            {
                this.DepartmentCode = deptCode;
            }

            if ( !string.IsNullOrWhiteSpace(groupCode))
            {
                this.GroupCode = groupCode;
            }
        }

        public string DivisionCode { get; set; }
        public string DepartmentCode { get; set; }
        public string BranchCode { get; set; }
        public string GroupCode { get; set; }
    }
}
