/*
 * Holds a single activity id as a Guid.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class ActivityResponseModel
    {
        public System.Guid ActivityId { get; set; }
    }
}
