namespace Telverel.Activate
{
    /// <summary>
    /// Heights of the form region, from the designer's layout.
    /// </summary>
    internal static class SizeConstants
    {
        /// <summary>
        /// Values are pixels and must be kept in step with the designer layout when it changes.
        /// </summary>
        public const int CreateActivityHeight = 200;
        public const int CreatedHeight = 60;
        public const int TopMarginHeight = 3;
    }
}
