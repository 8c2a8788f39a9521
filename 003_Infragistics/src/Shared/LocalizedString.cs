namespace Infragistics.Shared
{
	/// <summary>
	/// Keys of the localized property categories in the string table.
	/// </summary>
	internal static class LocalizedString
	{
		internal const string LC_Appearance	= "LC_Appearance";
		internal const string LC_Behavior	= "LC_Behavior";
		internal const string LC_Data		= "LC_Data";
		internal const string LC_Design		= "LC_Design";
	}
}
