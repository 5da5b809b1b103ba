// Stand-in for the maker's library EvreRex.TouchList (not served by any registry): a list control
// that paints its rows from an IGatheringItem and scrolls and selects by touch, with only the
// members that RoundComboBox's files use.
namespace EvreRex.TouchList {
    public enum SelectionType {
        Touch = 1,
        Search = 2
    }
    public enum ItemStyle {
        Normal
    }
    public sealed class RowItem {
        public object Data;
    }
    public interface IGatheringItem {
        void GatheringItem(out RowItem item, int index, ItemStyle style, bool selected);
    }
    /// <summary>
    /// DataSource, DisplayMember and DataManager are ListControl's own; the base class moves
    /// SelectedIndex to DataManager.Position whenever Position moves.
    /// </summary>
    public class TouchList : System.Windows.Forms.ListControl {
        private int selectedIndex = -1;
        private int scrollOffset;
        protected TouchTool m_TouchTool;
        public IGatheringItem ItemSource;
        public int ItemHeight = 22;
        public event System.Action<SelectionType> SelectedIndexChanged;
        public TouchList() {
            m_TouchTool = new TouchTool(this);
        }
        protected bool IsDesignMode {
            get {
                return DesignMode;
            }
        }
        public override int SelectedIndex {
            get {
                return selectedIndex;
            }
            set {
                selectedIndex = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Whether a tap on a row gives the list the focus.
        /// </summary>
        protected virtual bool FocusMe() {
            return true;
        }
        protected virtual void OnSelectedIndexChanged(SelectionType type) {
            if (SelectedIndexChanged != null) {
                SelectedIndexChanged(type);
            }
        }
        protected override void RefreshItem(int index) {
            Invalidate();
        }
        protected override void SetItemsCore(System.Collections.IList items) {
            Invalidate();
        }
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            base.OnPaint(e);
            if (ItemSource == null || DataManager == null) {
                return;
            }
            for (int index = scrollOffset / ItemHeight; index < DataManager.Count && index * ItemHeight - scrollOffset < ClientSize.Height; index++) {
                EvreRex.TouchList.RowItem row;
                bool selected = index == selectedIndex;
                ItemSource.GatheringItem(out row, index, ItemStyle.Normal, selected);
                System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(0, index * ItemHeight - scrollOffset, ClientSize.Width, ItemHeight);
                if (selected) {
                    e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight, bounds);
                }
                System.Windows.Forms.TextRenderer.DrawText(e.Graphics, System.Convert.ToString(row.Data), Font, bounds,
                selected ? System.Drawing.SystemColors.HighlightText : ForeColor, System.Windows.Forms.TextFormatFlags.VerticalCenter);
            }
        }
        /// <summary>
        /// A press that moves more than a few pixels drags the rows; one that does not is a tap,
        /// which selects the row under it as a touch selection.
        /// </summary>
        protected sealed class TouchTool {
            private TouchList list;
            private int downY = -1;
            private int downOffset;
            private bool dragged;
            public TouchTool(TouchList list) {
                this.list = list;
            }
            public void MouseDown(System.Windows.Forms.MouseEventArgs e) {
                downY = e.Y;
                downOffset = list.scrollOffset;
                dragged = false;
            }
            public void MouseMove(System.Windows.Forms.MouseEventArgs e) {
                if (downY < 0 || list.DataManager == null) {
                    return;
                }
                if (System.Math.Abs(e.Y - downY) > 4) {
                    dragged = true;
                }
                if (dragged) {
                    int maxOffset = System.Math.Max(0, list.DataManager.Count * list.ItemHeight - list.ClientSize.Height);
                    list.scrollOffset = System.Math.Min(maxOffset, System.Math.Max(0, downOffset - (e.Y - downY)));
                    list.Invalidate();
                }
            }
            public void MouseUp(System.Windows.Forms.MouseEventArgs e) {
                int index = (e.Y + list.scrollOffset) / list.ItemHeight;
                if (downY >= 0 && !dragged && list.DataManager != null && index < list.DataManager.Count) {
                    if (list.FocusMe()) {
                        list.Focus();
                    }
                    list.DataManager.Position = index;
                    list.SelectedIndex = index;
                    list.OnSelectedIndexChanged(SelectionType.Touch);
                }
                downY = -1;
            }
        }
    }
}
