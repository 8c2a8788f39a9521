using System;
using System.Collections.Generic;

using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The style table of the Misc components: for each one its name, class, roles (its main
	/// role, named as the component, first), properties and scrollbar and tooltip use.
	/// </summary>
	internal static class StyleUtils
	{
		#region ComponentType

		[Flags]
		internal enum ComponentType
		{
			None = 0,
			UltraButton = 1,
			UltraLabel = 2,
			UltraGroupBox = 4,
			UltraExpandableGroupBox = 8,
			UltraPanel = 16,
			UltraFormattedLinkLabel = 32,
			UltraPrintPreviewControl = 64,
			UltraPrintPreviewThumbnail = 128,
			UltraDropDownButton = 256,
			All = 511
		}

		#endregion // ComponentType

		#region Table

		private sealed class Entry
		{
			internal string TypeName;
			internal string[] Roles;
			internal string[] Custom;
			internal AppearancePropFlags Supported;
			internal bool Scrollbars;
			internal bool ToolTips;

			internal Entry( string typeName, string[] roles, string[] custom, AppearancePropFlags supported, bool scrollbars, bool toolTips )
			{
				this.TypeName = typeName;
				this.Roles = roles;
				this.Custom = custom;
				this.Supported = supported;
				this.Scrollbars = scrollbars;
				this.ToolTips = toolTips;
			}
		}

		private const AppearancePropFlags Frame = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.BorderColor;
		private static readonly string[] NoProps = new string[0];
		private static readonly string[] ButtonProps = { "ButtonStyle" };

		// One entry per flag, in flag order.
		private static readonly Entry[] Table =
		{
			new Entry( "Infragistics.Win.Misc.UltraButton", new[] { "UltraButton" }, ButtonProps, AppearancePropFlags.AllRender, false, true ),
			new Entry( "Infragistics.Win.Misc.UltraLabel", new[] { "UltraLabel" }, NoProps, AppearancePropFlags.AllRender, false, false ),
			new Entry( "Infragistics.Win.Misc.UltraGroupBox", new[] { "UltraGroupBox", "GroupBoxHeader", "GroupBoxContentArea" }, NoProps, AppearancePropFlags.AllRender, false, false ),
			new Entry( "Infragistics.Win.Misc.UltraExpandableGroupBox", new[] { "UltraExpandableGroupBox", "GroupBoxHeader", "GroupBoxContentArea", "GroupBoxExpansionIndicator" }, ButtonProps, AppearancePropFlags.AllRender, false, false ),
			new Entry( "Infragistics.Win.Misc.UltraPanel", new[] { "UltraPanel" }, NoProps, Frame | AppearancePropFlags.ImageBackground, true, false ),
			new Entry( "Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel", new[] { "UltraFormattedLinkLabel", "FormattedLinkLabelLink" }, NoProps, AppearancePropFlags.AllRender, true, true ),
			new Entry( "Infragistics.Win.Printing.UltraPrintPreviewControl", new[] { "UltraPrintPreviewControl", "PrintPreviewPage" }, NoProps, Frame, true, false ),
			new Entry( "Infragistics.Win.Printing.UltraPrintPreviewThumbnail", new[] { "UltraPrintPreviewThumbnail", "PrintPreviewPage", "PrintPreviewThumbnailViewBox" }, NoProps, Frame, true, false ),
			new Entry( "Infragistics.Win.Misc.UltraDropDownButton", new[] { "UltraDropDownButton", "DropDownButtonArrow" }, ButtonProps, AppearancePropFlags.AllRender, false, true ),
		};

		/// <summary>The entry of a single component type: the one at its flag's position.</summary>
		private static Entry Get( ComponentType componentType )
		{
			int i = 0;
			while ( i < Table.Length && (int)componentType != 1 << i )
				i++;

			return Table[i];
		}

		#endregion // Table

		#region Component members

		internal static string GetComponentName( ComponentType componentType )
		{
			return Get( componentType ).Roles[0];
		}

		/// <summary>The full name of the component's class.</summary>
		internal static string GetComponentType( ComponentType componentType )
		{
			return Get( componentType ).TypeName;
		}

		/// <summary>The embeddable editor the component uses; none of the Misc components uses one.</summary>
		internal static Type GetComponentEditorType( ComponentType componentType )
		{
			return null;
		}

		internal static string[] GetRoleNames( ComponentType componentType )
		{
			return (string[])Get( componentType ).Roles.Clone( );
		}

		internal static string[] GetCustomProperties( ComponentType componentType )
		{
			return (string[])Get( componentType ).Custom.Clone( );
		}

		internal static AppearancePropFlags GetSupportedProperties( ComponentType componentType )
		{
			return Get( componentType ).Supported;
		}

		internal static bool UseScrollbars( ComponentType componentType )
		{
			return Get( componentType ).Scrollbars;
		}

		internal static bool UseToolTips( ComponentType componentType )
		{
			return Get( componentType ).ToolTips;
		}

		#endregion // Component members

		#region Roles

		/// <summary>
		/// The roles of the given component types, each once, in table order.
		/// </summary>
		internal static UIRoleDefinition[] GetRoleDefinitions( ComponentType componentTypes )
		{
			List<UIRoleDefinition> defs = new List<UIRoleDefinition>( );
			foreach ( string name in GetRoleNameList( componentTypes ) )
				defs.Add( new UIRoleDefinition( name ) );

			return defs.ToArray( );
		}

		/// <summary>
		/// A new array of all the Misc role names, sorted ordinally.
		/// </summary>
		internal static string[] GetSortedRoleNamesForCaching( )
		{
			string[] names = GetRoleNameList( ComponentType.All ).ToArray( );
			Array.Sort( names, StringComparer.Ordinal );
			return names;
		}

		private static List<string> GetRoleNameList( ComponentType componentTypes )
		{
			List<string> names = new List<string>( );
			for ( int i = 0; i < Table.Length; i++ )
			{
				if ( 0 == ( (int)componentTypes & 1 << i ) )
					continue;

				foreach ( string name in Table[i].Roles )
				{
					if ( !names.Contains( name ) )
						names.Add( name );
				}
			}

			return names;
		}

		#endregion // Roles
	}
}
