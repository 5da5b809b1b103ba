/// <summary>
/// List control, built on the touch list base class, that starts hidden and returns false from
/// FocusMe. It sends mouse input only to its touch tool, and only outside design mode.
/// ContainsPrefix and SelectByPrefix both scan the bound DataManager list for the first item whose
/// text starts with a prefix. SelectByPrefix also moves the selection and the currency position to
/// that item, or clears the selection when nothing matches.
/// </summary>
internal sealed class PrefixSearchList : EvreRex.TouchList.TouchList {
    public PrefixSearchList() {
        Visible = false;
    }
    protected override bool FocusMe() {
        return false;
    }
    /// <summary>
    /// The base mouse handlers are not called. Input goes only to m_TouchTool and is dropped when
    /// the tool is null or in design mode; the same rule holds for move and up below.
    /// </summary>
    protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
        if (m_TouchTool != null && !IsDesignMode) {
            m_TouchTool.MouseDown(e);
        }
    }
    protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
        if (m_TouchTool != null && !IsDesignMode) {
            m_TouchTool.MouseMove(e);
        }
    }
    protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
        if (m_TouchTool != null && !IsDesignMode) {
            m_TouchTool.MouseUp(e);
        }
    }
    public bool ContainsPrefix(string prefix) {
        // Items are matched by ToString with a culture-sensitive, case-sensitive IndexOf. This
        // differs from SelectByPrefix, which ignores case.
        if (DataManager != null && string.IsNullOrEmpty(DisplayMember)) {
            for (int index = 0; index < DataManager.List.Count; index++) {
                // An empty prefix matches the first item, because IndexOf returns 0 for it. A null
                // prefix throws ArgumentNullException.
                if (DataManager.List[index].ToString().IndexOf(prefix) == 0) {
                    return true;
                }
            }
        }
        return false;
    }
    public bool SelectByPrefix(string prefix) {
        if (DataManager != null) {
            bool found = false;
            // With a DisplayMember set, the compared text is that property's value, read through
            // the DataManager's property descriptors. Without one, the item's ToString is used.
            if (!string.IsNullOrEmpty(DisplayMember)) {
                for (int index = 0; index < DataManager.List.Count; index++) {
                    System.ComponentModel.PropertyDescriptorCollection properties = DataManager.GetItemProperties();
                    System.ComponentModel.PropertyDescriptor property = properties.Find(DisplayMember, false);
                    // IndexOf(...) == 0 means the text starts with the prefix.
                    // InvariantCultureIgnoreCase lets "ab" match "Abc". A null property value
                    // throws on ToString.
                    if (property != null && property.GetValue(DataManager.List[index]).ToString().IndexOf(prefix,
                    System.StringComparison.InvariantCultureIgnoreCase) == 0) {
                        // If the match is already selected, nothing changes. If SelectedIndex
                        // differs from DataManager.Position, both are set and a Search-type change
                        // is raised. Otherwise only Position moves.
                        if (SelectedIndex != index) {
                            if (SelectedIndex != DataManager.Position) {
                                DataManager.Position = index;
                                SelectedIndex = index;
                                OnSelectedIndexChanged(EvreRex.TouchList.SelectionType.Search);
                            } else {
                                DataManager.Position = index;
                            }
                        }
                        found = true;
                        break;
                    }
                }
            } else {
                for (int index = 0; index < DataManager.List.Count; index++) {
                    if (DataManager.List[index].ToString().IndexOf(prefix, System.StringComparison.InvariantCultureIgnoreCase) == 0) {
                        if (SelectedIndex != index) {
                            if (SelectedIndex != DataManager.Position) {
                                DataManager.Position = index;
                                SelectedIndex = index;
                                OnSelectedIndexChanged(EvreRex.TouchList.SelectionType.Search);
                            } else {
                                DataManager.Position = index;
                            }
                        }
                        found = true;
                        break;
                    }
                }
            }
            // When nothing matches, the selection is cleared to -1. The change event is raised
            // only if an item was selected before.
            if (!found) {
                if (SelectedIndex != -1) {
                    SelectedIndex = -1;
                    OnSelectedIndexChanged(EvreRex.TouchList.SelectionType.Search);
                }
            }
            return found;
        }
        // Without a DataManager, nothing is searched and the result is false.
        return false;
    }
}
