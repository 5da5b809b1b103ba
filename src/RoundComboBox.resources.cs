[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class ImageResources {
    private static System.Resources.ResourceManager resourceManager;
    private static System.Globalization.CultureInfo resourceCulture;
    internal ImageResources() {
    }
    /// <summary>
    /// Built on the first call and cached in the static field; later calls return the same manager.
    /// </summary>
    internal static System.Resources.ResourceManager GetResourceManager() {
        if (resourceManager == null) {
            resourceManager = new System.Resources.ResourceManager(StringDecoder.DecodeString(-88413792), typeof(ImageResources).Assembly);
        }
        return resourceManager;
    }
    /// <summary>
    /// A null culture makes ResourceManager use the current UI culture.
    /// </summary>
    internal static System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }
    internal static void SetCulture(System.Globalization.CultureInfo culture) {
        resourceCulture = culture;
    }
    /// <summary>
    /// Returns null if the resource is missing; throws InvalidCastException if it is not a bitmap.
    /// </summary>
    internal static System.Drawing.Bitmap GetBitmapPrimary() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject(StringDecoder.DecodeString(-88413805), resourceCulture);
    }
    internal static System.Drawing.Bitmap GetBitmapSecondary() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject(StringDecoder.DecodeString(-88413725), resourceCulture);
    }
}
