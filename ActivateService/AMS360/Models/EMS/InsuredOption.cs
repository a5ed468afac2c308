/*
 * Exposes three lowercase string constants, which are inlined at compile time wherever they are
 * used.
 */
namespace Telverel.Activate.Service.AMS360.Models.EMS
{
    public class InsuredOption
    {
        public const string Customers = "customers";
        public const string Prospects = "prospects";
        public const string AllParties = "allparties";
    }
}
