using System.Drawing;

namespace Telverel.Activate.Properties
{
    /// <summary>
    /// Texts and images of the add-in.
    /// </summary>
    internal static class Resources
    {
        /// <summary>The property of ComboboxData shown in a combo box.</summary>
        internal static string DisplayMember { get; } = "Text";

        /// <summary>The property of ComboboxData a combo box gives as its value.</summary>
        internal static string ValueMember { get; } = "Value";

        /// <summary>A policy in the Policy box: number, line of business, effective date.</summary>
        internal static string PolicyFormat { get; } = "{0} - {1} - {2:d}";

        /// <summary>The AMS360 logo; a blank placeholder image of the logo's size.</summary>
        internal static Bitmap AMS360_Full_Color_With_Tag_RGB => new Bitmap(117, 45);
    }
}
