/// <summary>
/// Holds static style defaults for the control: colours, ink style, layout ratios and base sizes,
/// all set by field initialisers or the static constructor before first use. Two values are exposed
/// through methods. GetScaledWidth multiplies a private width scale by baseSize.Width, and
/// GetMaxVisibleRows returns the private row limit.
/// </summary>
internal sealed class ThemeDefaults {
    /// <summary>
    /// These fields are private and only read by the getters below. GetScaledWidth therefore
    /// returns 1f * baseSize.Width, which is 1 while baseSize stays at (1, 1). baseSize itself is
    /// public and can be changed.
    /// </summary>
    private static float widthScale = 1f;
    private static int maxVisibleRows = 6;
    /// <summary>
    /// Public static fields that can be changed, so an assignment affects every reader from then
    /// on.
    /// </summary>
    public static System.Drawing.Color backColor;
    public static System.Drawing.Color borderColor;
    public static EvreRex.Common.Drawing.GradientFill.FillDirection gradientDirection = EvreRex.Common.Drawing.GradientFill.FillDirection.Vertical;
    public static int defaultIndex = 0;
    public static EvreRex.Common.Drawing.InkColor inkStyle;
    public static int inkWidth = 25;
    public static System.Drawing.Color hoverColor;
    public static System.Drawing.Color textColor;
    public static System.Drawing.Color buttonColor;
    public static System.Drawing.Color buttonBorderColor;
    public static System.Drawing.Color pressedColor;
    public static System.Drawing.Color pressedBorderColor;
    public static System.Drawing.Color disabledColor;
    public static System.Drawing.Color disabledBorderColor;
    public static System.Drawing.Color separatorColor;
    public static System.Drawing.Color arrowColor;
    public static System.Drawing.Color selectedTextColor;
    /// <summary>
    /// Fixed ratios. For example, headerRatio 4/11 is about 0.364 and itemRatio 3/11 is about
    /// 0.273.
    /// </summary>
    public static readonly float headerRatio = 4f / 11f;
    public static readonly float footerRatio = 5f / 16f;
    public static readonly float thumbRatio = 7f / 40f;
    public static readonly float maxScale = 1f;
    public static readonly float itemRatio = 3f / 11f;
    public static readonly float paddingRatio = 3f / 8f;
    public static readonly float shadowRatioX = 0.06153846f;
    public static readonly float shadowRatioY = 0.06153846f;
    /// <summary>
    /// defaultSize uses this height and the width in defaultWidth (150); keep those two in step.
    /// </summary>
    public static readonly int itemHeight = 22;
    public static System.Drawing.Color accentColor;
    public static System.Drawing.SizeF baseSize;
    public static readonly int cornerRadius = 5;
    public static readonly int borderWidth = 5;
    /// <summary>
    /// defaultSize and defaultWidth have no initialiser. They are assigned in the static
    /// constructor, and readonly blocks any later change.
    /// </summary>
    public static readonly System.Drawing.Size defaultSize;
    public static readonly int defaultWidth;
    static ThemeDefaults() {
        backColor = System.Drawing.Color.FromArgb(254, 254, 254);
        borderColor = System.Drawing.Color.FromArgb(207, 207, 207);
        inkStyle = new EvreRex.Common.Drawing.InkColor(
        System.Drawing.Color.FromArgb(74, 77, 74)
        , System.Drawing.Color.Empty, System.Drawing.Color.Empty, System.Drawing.Color.FromArgb(33, 33, 33));
        hoverColor = System.Drawing.Color.LightGray;
        textColor = System.Drawing.Color.FromArgb(76, 76, 76);
        buttonColor = System.Drawing.Color.FromArgb(254, 254, 254);
        buttonBorderColor = System.Drawing.Color.FromArgb(207, 207, 207);
        pressedColor = System.Drawing.Color.FromArgb(254, 254, 254);
        pressedBorderColor = System.Drawing.Color.FromArgb(207, 207, 207);
        disabledColor = System.Drawing.Color.FromArgb(254, 254, 254);
        disabledBorderColor = System.Drawing.Color.FromArgb(207, 207, 207);
        separatorColor = System.Drawing.Color.FromArgb(162, 162, 162);
        arrowColor = System.Drawing.Color.FromArgb(87, 87, 87);
        selectedTextColor = System.Drawing.Color.White;
        accentColor = System.Drawing.Color.FromArgb(76, 76, 76);
        baseSize = new System.Drawing.SizeF(1f, 1f);
        // Static field initialisers run before the static constructor body, so itemHeight is
        // already 22 here and defaultSize becomes (150, 22).
        defaultSize = new System.Drawing.Size(150, itemHeight);
        defaultWidth = 150;
    }
    public ThemeDefaults() {
    }
    public static float GetScaledWidth() {
        return widthScale * baseSize.Width;
    }
    public static int GetMaxVisibleRows() {
        return maxVisibleRows;
    }
}
