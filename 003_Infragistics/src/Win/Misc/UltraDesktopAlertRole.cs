using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
	/// <summary>
	/// The style definitions of the desktop alert.
	/// </summary>
	public static class UltraDesktopAlertRole
	{
		/// <summary>
		/// The desktop alert's roles, its main role first.
		/// </summary>
		public static class Roles
		{
			internal static readonly string[] Names = { "UltraDesktopAlert", "DesktopAlertCaption", "DesktopAlertText", "DesktopAlertCloseButton" };

			public static UIRoleDefinition[] UIRoleDefinitions
			{
				get { return System.Array.ConvertAll<string, UIRoleDefinition>( Names, delegate( string n ) { return new UIRoleDefinition( n ); } ); }
			}
		}

		public static ComponentRoleDefinition GetComponentRoleDefinition( )
		{
			ComponentRoleDefinition def = new ComponentRoleDefinition( "UltraDesktopAlert", "Infragistics.Win.Misc.UltraDesktopAlert" );
			def.RelatedRoles = (string[])Roles.Names.Clone( );
			def.CustomProperties = new string[] { "ButtonStyle" };
			def.SupportedProperties = AppearancePropFlags.AllRender;
			def.UsesToolTips = true;
			return def;
		}
	}
}
