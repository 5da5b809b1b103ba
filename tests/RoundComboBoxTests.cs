/*
 * Drives RoundComboBox in a shown Form by calling its protected handlers through reflection,
 * setting its private trialValid and reading its private dropDown. Host fills three items and can
 * unlock the control, and Type feeds key presses one by one. Parallel runs are off because
 * FilteredListInvoker's currentFilter and activeCount are static, so concurrent tests would share
 * them.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public class RoundComboBoxTests {
    private static System.Windows.Forms.Form Host(EvreRex.RoundComboBox.RoundComboBox box, bool unlock) {
        System.Windows.Forms.Form form = new System.Windows.Forms.Form();
        if (unlock) {
            // The trial check throws here (its registry names are hidden strings); a test unlocks its own control.
            typeof(EvreRex.RoundComboBox.RoundComboBox).GetField("trialValid", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(box, true);
        }
        box.Items = new string[] { "Apple", "Apricot", "Banana" };
        form.Controls.Add(box);
        form.Show();
        return form;
    }
    private static object Call(object target, System.Type type, string method, object argument) {
        // The method is found by the argument's exact runtime type; looking it up on a base type
        // still runs the control's override, because invoking a virtual method dispatches
        // virtually.
        return type.GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] { argument.GetType() }, null).Invoke(target, new object[] { argument });
    }
    private static void Type(EvreRex.RoundComboBox.RoundComboBox box, string keys) {
        foreach (char key in keys) {
            Call(box, typeof(System.Windows.Forms.Control), "OnKeyPress", new System.Windows.Forms.KeyPressEventArgs(key));
        }
    }
    private static PrefixSearchList DropDown(EvreRex.RoundComboBox.RoundComboBox box) {
        return (PrefixSearchList)typeof(EvreRex.RoundComboBox.RoundComboBox).GetField("dropDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
    }

    [Xunit.Fact]
    public void TypingSelectsTheFirstItemWithThatPrefix() {
        EvreRex.RoundComboBox.RoundComboBox box = new EvreRex.RoundComboBox.RoundComboBox();
        using (Host(box, true)) {
            Type(box, "ba");
            Xunit.Assert.Equal(2, box.SelectedIndex);
            Type(box, "x");
            Xunit.Assert.Equal(-1, box.SelectedIndex);
            // Backspace restores "ba", and Banana at index 2 is selected again.
            Type(box, "\b");
            Xunit.Assert.Equal("ba", box.Text);
            Xunit.Assert.Equal(2, box.SelectedIndex);
        }
    }

    [Xunit.Fact]
    public void ClickOpensTheDropDownAndATapTakesARow() {
        EvreRex.RoundComboBox.RoundComboBox box = new EvreRex.RoundComboBox.RoundComboBox();
        using (Host(box, true)) {
            PrefixSearchList dropDown = DropDown(box);
            Call(box, typeof(System.Windows.Forms.Control), "OnClick", System.EventArgs.Empty);
            Xunit.Assert.True(dropDown.Visible);
            // Three items give a list three rows high directly under the box.
            Xunit.Assert.Equal(new System.Drawing.Rectangle(box.Left, box.Bottom, box.Width, 66), dropDown.Bounds);
            Call(box, typeof(System.Windows.Forms.Control), "OnClick", System.EventArgs.Empty);
            Xunit.Assert.False(dropDown.Visible);
            Call(box, typeof(System.Windows.Forms.Control), "OnClick", System.EventArgs.Empty);
            // A press and release at one point with no movement count as a tap; at y 30 with no
            // scrolling, the test expects row 1.
            System.Windows.Forms.MouseEventArgs tap = new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 10, 30, 0);
            Call(dropDown, typeof(PrefixSearchList), "OnMouseDown", tap);
            Call(dropDown, typeof(PrefixSearchList), "OnMouseUp", tap);
            Xunit.Assert.Equal("Apricot", box.Text);
            Xunit.Assert.Equal(1, box.SelectedIndex);
            Xunit.Assert.False(dropDown.Visible);
            EvreRex.TouchList.RowItem row;
            // Index 3 is past the last of the three items; the item source gives a row with null
            // Data rather than throwing.
            new StringItemSource { items = box.Items }.GatheringItem(out row, 3, EvreRex.TouchList.ItemStyle.Normal, false);
            Xunit.Assert.Null(row.Data);
        }
    }

    [Xunit.Fact]
    public void TypingRefreshesTheFilteredListOffTheUiThread() {
        EvreRex.RoundComboBox.RoundComboBox box = new EvreRex.RoundComboBox.RoundComboBox();
        int uiThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
        System.Collections.Generic.List<string> filters = new System.Collections.Generic.List<string>();
        // Starts equal to the UI thread, so the inequality check fails if the factory never runs.
        int factoryThread = uiThread;
        box.FilteredListState = new string[] { "Apple", "Apricot", "Banana" };
        box.FilteredListFactory = delegate (object state, string filter, ref string currentFilter) {
            lock (filters) {
                filters.Add(filter);
            }
            factoryThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
            // Writing through ref lets the test check that the factory's value ends up in
            // FilteredListInvoker.currentFilter.
            currentFilter = filter.ToUpperInvariant();
            return System.Array.FindAll((string[])state, item => item.StartsWith(filter, System.StringComparison.OrdinalIgnoreCase));
        };
        using (Host(box, true)) {
            foreach (char key in "ap") {
                Type(box, key.ToString());
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                // Pumps messages so the callback that applies the list can run on this thread. It
                // waits until the factory has seen one filter per typed character and no
                // invocation is active, or until five seconds pass.
                while ((filters.Count < box.Text.Length || FilteredListInvoker.activeCount != 0) && watch.ElapsedMilliseconds < 5000) {
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            // The test expects one factory call per keystroke, each with the whole text so far.
            Xunit.Assert.Equal(new string[] { "a", "ap" }, filters);
            Xunit.Assert.NotEqual(uiThread, factoryThread);
            Xunit.Assert.Equal(new string[] { "Apple", "Apricot" }, box.Items);
            // The filtered list is reselected by prefix, which picks Apple at index 0.
            Xunit.Assert.Equal(0, box.SelectedIndex);
            Xunit.Assert.Equal("AP", FilteredListInvoker.currentFilter);
        }
    }

    [Xunit.Fact]
    public void AControlWithoutATrialIsLocked() {
        EvreRex.RoundComboBox.RoundComboBox box = new EvreRex.RoundComboBox.RoundComboBox();
        using (Host(box, false)) {
            // The control was not unlocked, so the trial check in its constructor leaves it
            // locked.
            int selected = box.SelectedIndex;
            Call(box, typeof(System.Windows.Forms.Control), "OnClick", System.EventArgs.Empty);
            Xunit.Assert.False(DropDown(box).Visible);
            // Key presses are ignored, so Text stays empty and the selection is unchanged.
            Type(box, "ba");
            Xunit.Assert.Equal("", box.Text);
            Xunit.Assert.Equal(selected, box.SelectedIndex);
        }
    }

    [Xunit.Fact]
    public void DateCipherRoundTripsAndRejectsAWrongPassPhrase() {
        // Encrypting and then decrypting with identical arguments must give back the plaintext;
        // the failing call differs only in the last character of the second argument.
        string cipherText = DateCipher.EncryptString("12/13/2026", "0123456789abcdef", "salt", "SHA1", 2, "fedcba9876543210", 256);
        Xunit.Assert.Equal("12/13/2026", DateCipher.DecryptString(cipherText, "0123456789abcdef", "salt", "SHA1", 2, "fedcba9876543210", 256));
        Xunit.Assert.ThrowsAny<System.Exception>(() => DateCipher.DecryptString(cipherText, "0123456789abcdeg", "salt", "SHA1", 2, "fedcba9876543210", 256));
    }
}
