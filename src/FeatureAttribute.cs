/// <summary>
/// Attribute that can be applied more than once to almost any code element. It holds four settable
/// values: visible, editable and required flags that all start true, and a label taken from
/// StringDecoder when it is constructed.
/// </summary>
[System.AttributeUsageAttribute(
System.AttributeTargets.Assembly | System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum
| System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Event
| System.AttributeTargets.Interface | System.AttributeTargets.Parameter | System.AttributeTargets.Delegate,
AllowMultiple = true, Inherited = false)]
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
internal sealed class FeatureAttribute : System.Attribute {
    private bool visible;
    private bool editable;
    private string label;
    private bool required;
    public FeatureAttribute() {
        visible = true;
        editable = true;
        // The default label is looked up by id once per attribute instance. The Label setter can
        // replace it, including with null.
        label = StringDecoder.DecodeString(-88413257);
        required = true;
    }
    /// <summary>
    /// Plain get/set pairs with no validation, so a value set after construction replaces the
    /// default outright.
    /// </summary>
    public bool IsVisible {
        get {
            return visible;
        }
        set {
            visible = value;
        }
    }
    public bool IsEditable {
        get {
            return editable;
        }
        set {
            editable = value;
        }
    }
    public string Label {
        get {
            return label;
        }
        set {
            label = value;
        }
    }
    public bool IsRequired {
        get {
            return required;
        }
        set {
            required = value;
        }
    }
}
