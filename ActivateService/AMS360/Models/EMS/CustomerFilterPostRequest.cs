/*
 * The customer search filter that EmsService.SearchCustomers sends as a PagingRequest Model. The
 * three include flags start true and the other criteria start null.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class CustomerFilterPostRequest
    {
        public System.Nullable<bool> IncludeCustomers {get; set;} = true;
        public System.Nullable<bool> IncludeProspects {get; set;} = true;
        public System.Nullable<bool> IncludeSuspects {get; set;} = true;
        public System.Nullable<System.Guid> CustomerId { get; set; }
        public System.Nullable<int> CustomerNumber { get; set; }
        public string CustomerName { get; set; }
        /// <summary>
        /// GetPageRequestModel sets this to false.
        /// </summary>
        public System.Nullable<bool> AnyStatus { get; set; }
        public BusinessUnitPostRequest BusinessUnitFilter { get; set; }
    }
}
