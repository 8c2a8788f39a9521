using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
	/// <summary>
	/// The style definitions of the navigation bar.
	/// </summary>
	public static class UltraNavigationBarRole
	{
		/// <summary>
		/// The navigation bar's roles, its main role first.
		/// </summary>
		public static class Roles
		{
			internal static readonly string[] Names = { "UltraNavigationBar", "NavigationBarLocation", "NavigationBarActionButton" };

			public static UIRoleDefinition[] UIRoleDefinitions
			{
				get { return System.Array.ConvertAll<string, UIRoleDefinition>( Names, delegate( string n ) { return new UIRoleDefinition( n ); } ); }
			}
		}

		public static ComponentRoleDefinition GetComponentRoleDefinition( )
		{
			ComponentRoleDefinition def = new ComponentRoleDefinition( "UltraNavigationBar", "Infragistics.Win.Misc.UltraNavigationBar" );
			def.RelatedRoles = (string[])Roles.Names.Clone( );
			def.CustomProperties = new string[] { "ButtonStyle" };
			def.SupportedProperties = AppearancePropFlags.AllRender;
			def.UsesToolTips = true;
			return def;
		}
	}
}
