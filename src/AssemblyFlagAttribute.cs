/// <summary>
/// Assembly-level attribute that can be applied at most once. It carries a flag fixed at
/// construction and read through GetFlagged, and an Enabled switch that starts true and can be
/// changed afterwards.
/// </summary>
[System.AttributeUsageAttribute(System.AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
internal sealed class AssemblyFlagAttribute : System.Attribute {
    private bool flagged;
    private bool enabled;
    public AssemblyFlagAttribute(bool flagged) {
        this.flagged = flagged;
        enabled = true;
    }
    public bool GetFlagged() {
        return flagged;
    }
    public bool Enabled {
        get {
            return enabled;
        }
        set {
            enabled = value;
        }
    }
}
