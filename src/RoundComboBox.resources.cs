[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class ImageResources {
    private static System.Resources.ResourceManager resourceManager;
    private static System.Globalization.CultureInfo resourceCulture;
    internal ImageResources() {
    }
    /// <summary>
    /// Built on the first call and cached in the static field; later calls return the same manager.
    /// </summary>
    internal static System.Resources.ResourceManager GetResourceManager() {
        if ((object)resourceManager == null) {
            System.Resources.ResourceManager manager = new System.Resources.ResourceManager(StringDecoder.DecodeString(-88413792), typeof(ImageResources).Assembly);
            resourceManager = manager;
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
        object resource = GetResourceManager().GetObject(StringDecoder.DecodeString(-88413805), resourceCulture);
        return ((System.Drawing.Bitmap)(resource));
    }
    internal static System.Drawing.Bitmap GetBitmapSecondary() {
        object resource = GetResourceManager().GetObject(StringDecoder.DecodeString(-88413725), resourceCulture);
        return ((System.Drawing.Bitmap)(resource));
    }
}
