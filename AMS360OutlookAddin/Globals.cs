namespace Telverel.Activate
{
    internal sealed partial class Globals
    {
        /// <summary>
        /// Private: the class only holds the static references that ThisAddIn sets when Outlook
        /// creates it.
        /// </summary>
        private Globals()
        {
        }

        /// <summary>
        /// Gets the factory that Outlook hands the add-in at its start.
        /// </summary>
        internal static Microsoft.Office.Tools.Outlook.Factory Factory { get; set; }

        /// <summary>
        /// Gets the add-in that Outlook created.
        /// </summary>
        internal static ThisAddIn ThisAddIn { get; set; }
    }
}
