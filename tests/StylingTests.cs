/*
 * Tests the styling of the misc controls in four parts: the assembly's list of roles and
 * components, repainting when a style library is loaded and reset, the cached role-name list, and
 * a track bar's button style under a library's resolution order. Each library is written as XML to
 * a temporary file and loaded through the static StyleManager. Every test that loads one calls
 * StyleManager.Reset in a finally block, so the next test starts with no library. Colors are
 * checked by drawing the control to a bitmap and comparing ARGB values.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.Misc;
using Xunit;
using Infragistics.Win.UltraWinEditors;
using MiscStyle = Infragistics.Win.Misc.StyleUtils;

public class StylingTests
{
	#region Helpers

	/// <summary>
	/// Builds its role with the UltraPanel component type; OtherMiscControlIsLeftAlone checks that
	/// it still stays unpainted when the library defines UltraPanel.
	/// </summary>
	private class OtherMiscControl : Infragistics.Win.Misc.UltraControlBase
	{
		protected override ComponentRole CreateComponentRole( ) { return new MiscControlRole( this, MiscStyle.ComponentType.UltraPanel ); }
	}

	/// <summary>
	/// Exposes the protected GetRoleNames so the returned array can be compared by reference.
	/// </summary>
	private class ProbeRole : MiscControlRole
	{
		public ProbeRole( ) : base( new OtherMiscControl( ), MiscStyle.ComponentType.UltraPanel ) { }
		public string[] Names( ) { return this.GetRoleNames( ); }
	}

	/// <summary>
	/// Always writes to the same temp file name, overwriting any earlier library, and then loads
	/// that file into StyleManager.
	/// </summary>
	private static void LoadLibrary( string xml )
	{
		string path = Path.Combine( Path.GetTempPath( ), "styling-test.xml" );
		File.WriteAllText( path, xml );
		StyleManager.Load( path );
	}

	/// <summary>
	/// Renders the whole control to a bitmap and reads one pixel, which gives what the control
	/// paints at (x, y).
	/// </summary>
	private static Color PixelAt( Control c, int x, int y )
	{
		using ( Bitmap b = new Bitmap( c.Width, c.Height ) )
		{
			c.DrawToBitmap( b, new Rectangle( 0, 0, c.Width, c.Height ) );
			return b.GetPixel( x, y );
		}
	}

	/// <summary>
	/// Compares by ARGB because Color equality also compares known-color identity and name, so a
	/// system color would not equal the same value read back from a bitmap.
	/// </summary>
	private static bool Same( Color a, Color b ) { return a.ToArgb( ) == b.ToArgb( ); }

	#endregion // Helpers

	#region MiscAssemblyStyleInfo

	[Fact]
	public void AssemblyStyleInfoListsRolesThenComponents( )
	{
		MiscAssemblyStyleInfo info = new MiscAssemblyStyleInfo( );

		// The roles list all misc role definitions first, then the desktop alert roles, then the
		// navigation bar roles, in that order.
		string[] roles = info.GetRoles( ).Select( r => r.Name ).ToArray( );
		string[] misc = MiscStyle.GetRoleDefinitions( MiscStyle.ComponentType.All ).Select( r => r.Name ).ToArray( );
		Assert.Equal( misc.Concat( new[] { "UltraDesktopAlert", "DesktopAlertCaption", "DesktopAlertText", "DesktopAlertCloseButton",
			"UltraNavigationBar", "NavigationBarLocation", "NavigationBarActionButton" } ), roles );
		Assert.Equal( "UltraButton", roles[0] );
		// The group-box header role appears exactly once in the list.
		Assert.Single( roles, "GroupBoxHeader" );

		ComponentRoleDefinition[] comps = info.GetComponents( );
		Assert.Equal( new[] { "UltraButton", "UltraLabel", "UltraGroupBox", "UltraExpandableGroupBox", "UltraPanel", "UltraFormattedLinkLabel",
			"UltraPrintPreviewControl", "UltraPrintPreviewThumbnail", "UltraDropDownButton", "UltraDesktopAlert", "UltraNavigationBar" }, comps.Select( c => c.Name ) );
		// No component names an editor type.
		Assert.All( comps, c => Assert.Null( c.EditorType ) );

		// Index 5 is UltraFormattedLinkLabel in the list above; its TypeName must match the real
		// type's full name.
		ComponentRoleDefinition link = comps[5];
		Assert.Equal( "Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel", link.TypeName );
		Assert.Equal( typeof( Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel ).FullName, link.TypeName );
		Assert.Equal( new[] { "UltraFormattedLinkLabel", "FormattedLinkLabelLink" }, link.RelatedRoles );
		Assert.Empty( link.CustomProperties );
		Assert.Equal( AppearancePropFlags.AllRender, link.SupportedProperties );
		Assert.True( link.UsesScrollbars && link.UsesToolTips );

		ComponentRoleDefinition button = comps[0];
		Assert.Equal( new[] { "ButtonStyle" }, button.CustomProperties );
		Assert.False( button.UsesScrollbars );

		// The last two components come from the appended groups, and the alert's first related
		// role is its own name.
		Assert.Equal( "Infragistics.Win.Misc.UltraNavigationBar", comps[10].TypeName );
		Assert.Equal( "UltraDesktopAlert", comps[9].RelatedRoles[0] );
	}

	#endregion // MiscAssemblyStyleInfo

	#region MiscControlRole

	/// <summary>
	/// Each role gives its own back and border color, so the pixel checks can tell which role
	/// painted which control. UltraPanel has a back color only.
	/// </summary>
	private const string Library =
		"<styleLibrary>" +
		"<role name='UltraLabel'><state name='Normal' backColor='#102030' borderColor='#FF0000' /></role>" +
		"<role name='UltraGroupBox'><state name='Normal' backColor='#203040' borderColor='#00FF00' /></role>" +
		"<role name='UltraFormattedLinkLabel'><state name='Normal' backColor='#304050' borderColor='#0000FF' /></role>" +
		"<role name='UltraPrintPreviewControl'><state name='Normal' backColor='#405060' borderColor='#FFFF00' /></role>" +
		"<role name='UltraPanel'><state name='Normal' backColor='#506070' /></role>" +
		"</styleLibrary>";

	/// <summary>
	/// Each row maps a control type to the colors it should take from the library; ControlBase
	/// takes the UltraLabel role.
	/// </summary>
	[Theory]
	[InlineData( typeof( ControlBase ), "#102030", "#FF0000" )]
	[InlineData( typeof( UltraGroupBox ), "#203040", "#00FF00" )]
	[InlineData( typeof( Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel ), "#304050", "#0000FF" )]
	[InlineData( typeof( Infragistics.Win.Printing.UltraPrintPreviewControlBase ), "#405060", "#FFFF00" )]
	public void LoadingAndResettingTheLibraryRepaintsEachTarget( Type kind, string back, string border )
	{
		using ( Form form = new Form( ) )
		{
			Control c = (Control)Activator.CreateInstance( kind );
			c.SetBounds( 10, 10, 40, 30 );
			form.Controls.Add( c );
			form.Show( );
			Application.DoEvents( );
			// Before any library is loaded, the interior at (20, 15) shows the system control
			// color.
			Assert.True( Same( SystemColors.Control, PixelAt( c, 20, 15 ) ) );

			try
			{
				LoadLibrary( Library );
				// With the library loaded, the interior shows the role's back color and the corner
				// pixel (0, 0) shows its border color.
				Assert.True( Same( ColorTranslator.FromHtml( back ), PixelAt( c, 20, 15 ) ) );
				Assert.True( Same( ColorTranslator.FromHtml( border ), PixelAt( c, 0, 0 ) ) );
			}
			finally
			{
				StyleManager.Reset( );
			}

			// After Reset, the interior returns to the system control color and the border to the
			// window frame color.
			Assert.True( Same( SystemColors.Control, PixelAt( c, 20, 15 ) ) );
			Assert.True( Same( SystemColors.WindowFrame, PixelAt( c, 0, 0 ) ) );
		}
	}

	[Fact]
	public void OtherMiscControlIsLeftAlone( )
	{
		using ( Form form = new Form( ) )
		{
			OtherMiscControl c = new OtherMiscControl( );
			c.SetBounds( 10, 10, 40, 30 );
			form.Controls.Add( c );
			form.Show( );
			Application.DoEvents( );
			Assert.True( Same( SystemColors.Control, PixelAt( c, 20, 15 ) ) );

			try
			{
				LoadLibrary( Library );
				// The UltraPanel role can be found through the control's component role, yet the
				// interior stays unpainted.
				Assert.NotNull( c.ComponentRole.GetRole( "UltraPanel" ) );
				Assert.True( Same( SystemColors.Control, PixelAt( c, 20, 15 ) ) );
			}
			finally
			{
				StyleManager.Reset( );
			}
		}
	}

	[Fact]
	public void RoleNamesAreSortedAndFetchedOnce( )
	{
		ProbeRole role = new ProbeRole( );
		string[] names = role.Names( );

		// The names match the cached list, in ordinal order and without duplicates.
		Assert.Equal( MiscStyle.GetSortedRoleNamesForCaching( ), names );
		Assert.Equal( names.OrderBy( n => n, StringComparer.Ordinal ), names );
		Assert.Equal( names.Distinct( ), names );
		// A second call returns the same array instance, and so does a call after Reset, so the
		// list is fetched only once.
		Assert.Same( names, role.Names( ) );

		StyleManager.Reset( );
		Assert.Same( names, role.Names( ) );
	}

	#endregion // MiscControlRole

	#region Style library rules

	[Fact]
	public void BadFileKeepsTheLoadedLibrary( )
	{
		using ( UltraTrackBar bar = new UltraTrackBar( ) )
		{
			try
			{
				// The first library sets the track bar's button style to Flat. The next two loads
				// fail with FormatException, one for a state image value and one for an unknown
				// resolution order, and must not replace it.
				LoadLibrary( "<styleLibrary><role name='UltraTrackBar' buttonStyle='Flat' /></styleLibrary>" );
				Assert.Throws<FormatException>( ( ) => LoadLibrary( "<styleLibrary><role name='UltraTrackBar'><state name='Normal' image='x' /></role></styleLibrary>" ) );
				Assert.Throws<FormatException>( ( ) => LoadLibrary( "<styleLibrary resolutionOrder='Sideways' />" ) );
				Assert.Equal( UIElementButtonStyle.Flat, bar.ButtonStyleResolved );
			}
			finally
			{
				StyleManager.Reset( );
			}
		}
	}

	// No library: the control's style, else the default; ControlThenStyle: the control's, else
	// the role's; StyleThenControl: the role's first.
	[Theory]
	[InlineData( null, UIElementButtonStyle.Button, UIElementButtonStyle.FlatBorderless )]
	[InlineData( "ControlThenStyle", UIElementButtonStyle.Button, UIElementButtonStyle.Flat )]
	[InlineData( "StyleThenControl", UIElementButtonStyle.Flat, UIElementButtonStyle.Flat )]
	public void ButtonStyleFollowsTheResolutionOrder( string order, UIElementButtonStyle expected, UIElementButtonStyle expectedUnset )
	{
		using ( UltraTrackBar bar = new UltraTrackBar( ) )
		{
			try
			{
				// When order is null no library is loaded, which matches the first row.
				if ( null != order )
					LoadLibrary( "<styleLibrary resolutionOrder='" + order + "'><role name='UltraTrackBar' buttonStyle='Flat' /></styleLibrary>" );

				// Button is an explicit control setting, while Default leaves the style unset so
				// the library or the fallback decides.
				bar.ButtonStyle = UIElementButtonStyle.Button;
				Assert.Equal( expected, bar.ButtonStyleResolved );
				bar.ButtonStyle = UIElementButtonStyle.Default;
				Assert.Equal( expectedUnset, bar.ButtonStyleResolved );
			}
			finally
			{
				StyleManager.Reset( );
			}
		}
	}

	#endregion // Style library rules
}
