/*
 * Draws a rounded box that shows its typed Text and opens a PrefixSearchList beneath it as a
 * drop-down. Key presses edit Text directly. Each Text change either has the drop-down select by
 * prefix or, when a FilteredListFactory is set, queues a FilteredListInvoker on the thread pool
 * whose list comes back through SetFilteredList to replace Items. A tap on a drop-down row sets
 * Text, which runs that same path again. When trialValid is false, click, key and text-change
 * handling stop after the base call, apart from a repaint.
 */
namespace EvreRex.RoundComboBox {
    /// <summary>
    /// The caller's source of filtered items. It may replace currentFilter through the ref argument.
    /// </summary>
    public delegate System.Collections.IList FilteredListFactory(object state, string filter, ref string currentFilter);
    /// <summary>
    /// A rounded combo box with a drop-down touch list and type-ahead prefix search. It is locked
    /// when the trial check fails or throws.
    /// </summary>
    public class RoundComboBox : System.Windows.Forms.Control {
        private PrefixSearchList dropDown;
        private StringItemSource itemSource;
        private bool trialValid;
        private EvreRex.RoundComboBox.FilteredListFactory filteredListFactory;
        private object filteredListState;
        public RoundComboBox() {
            int daysLeft;
            SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
            itemSource = new StringItemSource();
            // Starts empty rather than null, so OnClick can read Length before any Items are set;
            // an empty list opens a drop-down of zero height.
            itemSource.items = new string[0];
            dropDown = new PrefixSearchList();
            // Bound at once: a ListControl connects its DataSource only while it has a BindingContext.
            dropDown.BindingContext = new System.Windows.Forms.BindingContext();
            dropDown.ItemSource = itemSource;
            dropDown.ItemHeight = ThemeDefaults.itemHeight;
            dropDown.SelectedIndexChanged += OnDropDownSelectedIndexChanged;
            // trialValid is assigned only in this constructor, so a control locked here stays
            // locked.
            try {
                trialValid = new TrialManager("RoundComboBox").CheckTrial(out daysLeft);
            } catch (System.Exception) {
                trialValid = false;
            }
        }
        protected override System.Drawing.Size DefaultSize {
            get {
                return ThemeDefaults.defaultSize;
            }
        }
        public string[] Items {
            get {
                return itemSource.items;
            }
            // One array feeds both itemSource, which supplies row text and tap lookups, and
            // DataSource, whose DataManager count sets how many rows the drop-down has.
            set {
                itemSource.items = value;
                dropDown.DataSource = value;
                dropDown.Invalidate();
            }
        }
        public int SelectedIndex {
            get {
                return dropDown.SelectedIndex;
            }
        }
        public EvreRex.RoundComboBox.FilteredListFactory FilteredListFactory {
            get {
                return filteredListFactory;
            }
            set {
                filteredListFactory = value;
            }
        }
        /// <summary>
        /// Handed to the FilteredListFactory as its state argument.
        /// </summary>
        public object FilteredListState {
            get {
                return filteredListState;
            }
            set {
                filteredListState = value;
            }
        }
        protected override void OnClick(System.EventArgs e) {
            base.OnClick(e);
            // The Click event has already been raised by the base call, but a locked control never
            // opens the list.
            if (!trialValid) {
                return;
            }
            Focus();
            if (dropDown.Visible) {
                dropDown.Visible = false;
                return;
            }
            // Placed in the parent's coordinates right under this control at equal width, with one
            // row per item up to the theme's row limit: 10 items with a limit of 6 give a 6-row
            // list.
            dropDown.Bounds = new System.Drawing.Rectangle(Left, Bottom, Width,
            ThemeDefaults.itemHeight * System.Math.Min(itemSource.items.Length, ThemeDefaults.GetMaxVisibleRows()));
            // Parent must be set before the first click; the list becomes a sibling so it is not
            // clipped to this control's bounds.
            Parent.Controls.Add(dropDown);
            dropDown.BringToFront();
            dropDown.Visible = true;
        }
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e) {
            base.OnKeyPress(e);
            if (!trialValid) {
                return;
            }
            // Backspace drops the last character and does nothing on empty text, other control
            // characters are ignored, and each change to Text runs OnTextChanged.
            if (e.KeyChar == '\b') {
                if (Text.Length > 0) {
                    Text = Text.Substring(0, Text.Length - 1);
                }
            } else if (!char.IsControl(e.KeyChar)) {
                Text += e.KeyChar;
            }
            e.Handled = true;
        }
        protected override void OnTextChanged(System.EventArgs e) {
            base.OnTextChanged(e);
            // Repaints before the lock check, so a locked control still redraws.
            Invalidate();
            if (!trialValid) {
                return;
            }
            if (filteredListFactory == null) {
                // Without a factory the current items are searched: typing "ba" over Apple,
                // Apricot, Banana selects index 2, and "bax" then gives -1.
                dropDown.SelectByPrefix(Text);
            } else {
                // currentFilter is static, so every control and invoker shares it; the factory may
                // overwrite it through its ref argument.
                FilteredListInvoker.currentFilter = Text;
                System.Threading.ThreadPool.QueueUserWorkItem(new FilteredListInvoker(filteredListState, new FilteredListCallback(SetFilteredList), filteredListFactory, this).RefreshList);
            }
        }
        /// <summary>
        /// Runs on the UI thread with the factory's list.
        /// </summary>
        private void SetFilteredList(System.Collections.IList list) {
            string[] items = new string[list.Count];
            for (int index = 0; index < list.Count; index++) {
                items[index] = System.Convert.ToString(list[index]);
            }
            // Replacing Items changes every index, so the prefix selection is redone on the new
            // list: filter "ap" gives Apple and Apricot and selects index 0.
            Items = items;
            dropDown.SelectByPrefix(Text);
        }
        /// <summary>
        /// A tap on a row takes its item and closes the list; a selection made by search does not.
        /// </summary>
        private void OnDropDownSelectedIndexChanged(EvreRex.TouchList.SelectionType type) {
            if (type == EvreRex.TouchList.SelectionType.Touch) {
                // The list is closed before Text is set; setting Text then runs OnTextChanged,
                // which reselects by the item's full text or, with a factory, refilters by it.
                dropDown.Visible = false;
                Text = itemSource.items[dropDown.SelectedIndex];
            }
        }
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            base.OnPaint(e);
            int diameter = ThemeDefaults.cornerRadius * 2;
            // One pixel smaller than the client size, so the border's right and bottom edges fall
            // inside the drawable area.
            System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(0, 0, Width - 1, Height - 1);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath()) {
                path.AddArc(bounds.Left, bounds.Top, diameter, diameter, 180f, 90f);
                path.AddArc(bounds.Right - diameter, bounds.Top, diameter, diameter, 270f, 90f);
                path.AddArc(bounds.Right - diameter, bounds.Bottom - diameter, diameter, diameter, 0f, 90f);
                path.AddArc(bounds.Left, bounds.Bottom - diameter, diameter, diameter, 90f, 90f);
                path.CloseFigure();
                using (System.Drawing.SolidBrush fill = new System.Drawing.SolidBrush(Enabled ? ThemeDefaults.backColor : ThemeDefaults.disabledColor)) {
                    e.Graphics.FillPath(fill, path);
                }
                using (System.Drawing.Pen border = new System.Drawing.Pen(Enabled ? ThemeDefaults.borderColor : ThemeDefaults.disabledBorderColor)) {
                    e.Graphics.DrawPath(border, path);
                }
            }
            // Text starts after the corner radius and stops a full Height before the right edge,
            // which leaves a square for the arrow: Width 120, Height 24 and radius 6 give text
            // from x 6 with width 90.
            System.Windows.Forms.TextRenderer.DrawText(e.Graphics, trialValid ? Text : "Trial ended", Font,
            new System.Drawing.Rectangle(ThemeDefaults.cornerRadius, 0, Width - Height - ThemeDefaults.cornerRadius, Height), ThemeDefaults.textColor,
            System.Windows.Forms.TextFormatFlags.VerticalCenter | System.Windows.Forms.TextFormatFlags.EndEllipsis);
            using (System.Drawing.SolidBrush arrow = new System.Drawing.SolidBrush(ThemeDefaults.arrowColor)) {
                int middle = Width - Height / 2;
                e.Graphics.FillPolygon(arrow, new System.Drawing.Point[] { new System.Drawing.Point(middle - 4, Height / 2 - 2),
                new System.Drawing.Point(middle + 4, Height / 2 - 2), new System.Drawing.Point(middle, Height / 2 + 2) });
            }
        }
    }
}
