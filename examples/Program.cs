/// <summary>
/// A Form with one RoundComboBox whose FilteredListFactory returns the fruits that start with the
/// typed filter.
/// </summary>
internal static class Program {
    /// <summary>
    /// Ignores currentFilter and leaves it unchanged; state must be a string array. Matching is a
    /// case-insensitive prefix test, so "ap" gives a new array of Apple and Apricot.
    /// </summary>
    private static System.Collections.IList StartingWith(object state, string filter, ref string currentFilter) {
        return System.Array.FindAll((string[])state, item => item.StartsWith(filter, System.StringComparison.OrdinalIgnoreCase));
    }
    [System.STAThreadAttribute]
    private static void Main() {
        System.Windows.Forms.Form form = new System.Windows.Forms.Form();
        EvreRex.RoundComboBox.RoundComboBox box = new EvreRex.RoundComboBox.RoundComboBox();
        string[] fruits = new string[] { "Apple", "Apricot", "Banana", "Blueberry", "Cherry", "Grape", "Lemon" };
        form.Text = "RoundComboBox example";
        box.Location = new System.Drawing.Point(20, 20);
        // Items shows the full list until the first keystroke; the factory then replaces Items
        // with filtered copies while the state keeps the full array.
        box.Items = fruits;
        box.FilteredListState = fruits;
        box.FilteredListFactory = StartingWith;
        form.Controls.Add(box);
        System.Windows.Forms.Application.Run(form);
    }
}
