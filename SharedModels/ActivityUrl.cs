/*
 * Holds a single agency activity URL string as a settable property.
 */
namespace SharedModels
{
    public class ActivityUrl
    {
        public string AgencyActivityUrl { get; set; }
    }
}
