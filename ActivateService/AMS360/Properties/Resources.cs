namespace Telverel.Activate.Service.AMS360.Properties
{
    /// <summary>
    /// Texts of the agency service shown to the user.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// These are fixed English texts read directly. Editing them changes what users see.
        /// </summary>
        public static string ApplicationName { get; } = "Telverel Activate for AMS360";

        public static string ActivityCreated { get; } = "The Activity has been recorded in AMS360.";

        public static string ActivityAlreadyCreated { get; } = "An Activity has already been recorded for this email message.";
    }
}
