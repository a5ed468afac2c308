/*
 * Holds a single suspense id as a Guid.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class SuspenseResponseModel
    {
        public System.Guid SuspenseId { get; set; }
    }
}
