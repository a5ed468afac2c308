/*
 * Paging envelopes. SearchCustomers puts the count already fetched in Skip and the page size in
 * Top, so Skip 1000, Top 1000 asks for items 1001 to 2000.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{

    public class PagingRequest<T>
    {
        public T Model { get; set; }
        public int? Skip { get; set; }
        public int? Top { get; set; }
        public int? TotalRecords { get; set; }
    }

    public class PagingRequest 
    {
        public int? Skip { get; set; }
        public int? Top { get; set; }
        public int? TotalRecords { get; set; }
    }
}
