/// <summary>
/// Constants only; the values are fixed at compile time.
/// </summary>
internal class AssemblyRef
{
    #region Member Variables

    /// <summary>
    /// The base (neutral) resource name for Infragistics.Win.UltraWingGrid.
    /// </summary>
    public const string BaseResourceName = "Infragistics.Win.UltraWinGrid.strings";

    // For some reason, even with a the <Prefix>v8.1 in the project settings, the built code still
    // refers to Infragistics.
    private const string AssemblyPrefix = "Pelvalio";
    /// <summary>
    /// Full strong name, so the design-time assembly resolves only at this exact version and public
    /// key token; changing the build version here without changing the companion assembly breaks
    /// the match.
    /// </summary>
    public const string Design = ("Pelvalio.Win.v8.1.Design, Version=8.1.20081.2046, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb");
    public const string FormulaBuilderDesign = ("Pelvalio.Win.UltraWinCalcManager.v8.1.FormulaBuilder, Version=8.1.20081.2046, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb");

    /// <summary>
    /// The names of valid, allowed dependent assemblies.
    /// </summary>
    internal static readonly string[] AllowedAssemblyPrefixes =
     {
            "Infragistics",
            AssemblyPrefix,
	 };

    /// <summary>
    /// Same value as AssemblyName; the two must stay equal if both are used to identify this
    /// assembly.
    /// </summary>
    internal const string BinderAssemblyName = "Pelvalio.Win.UltraWinGrid.v8.1";
    internal const string AssemblyName = "Pelvalio.Win.UltraWinGrid.v8.1";
    internal const string AssemblyProduct = "Pelvalio.Win.UltraWinGrid";
    internal const string AssemblyDescriptionBase = "Infragistics UltraGrid control class library";
    internal const string Configuration = "Release";
    internal const string ProductTitleSuffix = "";

    #endregion Member Variables
};
