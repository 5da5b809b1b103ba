/// <summary>
/// Supplies row items from a string array by index. An index past the end yields an empty RowItem
/// instead of throwing, but items must not be null.
/// </summary>
internal sealed class StringItemSource : EvreRex.TouchList.IGatheringItem {
    internal string[] items;
    public StringItemSource() {
    }
    public void GatheringItem(out EvreRex.TouchList.RowItem item, int index, EvreRex.TouchList.ItemStyle style, bool selected) {
        if (index >= items.Length) {
            item = new EvreRex.TouchList.RowItem();
            return;
        }
        item = new EvreRex.TouchList.RowItem();
        item.Data = items[index];
    }
}
