namespace Telverel.Activate
{
    /// <summary>
    /// An item of a combo box: the text shown and the value it stands for.
    /// </summary>
    public class ComboboxData<TText, TValue>
    {
        public ComboboxData(TText text, TValue value)
        {
            Text = text;
            Value = value;
        }

        public TText Text { get; }

        public TValue Value { get; }

        /// <summary>
        /// Returns Text so the combo box displays it; a null Text yields null.
        /// </summary>
        public override string ToString()
        {
            return Text?.ToString();
        }
    }
}
