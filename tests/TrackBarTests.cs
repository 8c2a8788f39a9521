/*
 * Tests the track bar control from end to end. It covers drawing, value clamping and change
 * events, keyboard and mouse actions, orientation and auto-size, data filtering, style-library
 * appearance, accessibility, serialization defaults, the embeddable editor clone, designer sizing
 * and the About editor. The Bar subclass opens protected input handlers and counts property-change
 * notifications, so tests drive the control without real input. The pixel tests rely on ShowBar's
 * 200-pixel width and the default 0 to 10 range, from which the thumb and tick positions are
 * computed.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinEditors;
using Xunit;

public class TrackBarTests
{
	#region Helpers

	/// <summary>
	/// Exposes the protected key and mouse handlers as public calls, and counts OnPropertyChanged
	/// notifications in Changes.
	/// </summary>
	public class Bar : UltraTrackBar
	{
		/// <summary>
		/// Returns the event args so a test can read Handled after the key is processed.
		/// </summary>
		public KeyEventArgs Key( Keys key ) { KeyEventArgs e = new KeyEventArgs( key ); this.OnKeyDown( e ); return e; }
		public bool InputKey( Keys key ) { return this.IsInputKey( key ); }
		/// <summary>
		/// Down, Drag and Up send a left-button press, a move with the button held, and a release,
		/// at a point relative to the control.
		/// </summary>
		public void Down( int x, int y ) { this.OnMouseDown( new MouseEventArgs( MouseButtons.Left, 1, x, y, 0 ) ); }
		public void Drag( int x, int y ) { this.OnMouseMove( new MouseEventArgs( MouseButtons.Left, 0, x, y, 0 ) ); }
		public void Up( int x, int y ) { this.OnMouseUp( new MouseEventArgs( MouseButtons.Left, 1, x, y, 0 ) ); }
		public int Changes;
		protected override void OnPropertyChanged( Infragistics.Win.PropertyChangedEventArgs e ) { this.Changes++; base.OnPropertyChanged( e ); }
	}

	/// <summary>
	/// A bar 200 wide on a shown form: thumb 11 wide starting at 8 + value * 17.3, 2 to 22 down.
	/// </summary>
	internal static Bar ShowBar( Form form )
	{
		// Showing the form and pumping messages creates the handle and lays the bar out, so
		// drawing and hit-testing use real bounds.
		Bar bar = new Bar { Width = 200 };
		form.Controls.Add( bar );
		form.Show( );
		Application.DoEvents( );
		return bar;
	}

	/// <summary>
	/// The caller owns the returned bitmap and must dispose it.
	/// </summary>
	internal static Bitmap Draw( Control c )
	{
		Bitmap b = new Bitmap( c.Width, c.Height );
		c.DrawToBitmap( b, new Rectangle( Point.Empty, c.Size ) );
		return b;
	}

	/// <summary>
	/// Lists, in increasing order, the x positions in row y whose pixel has exactly the given ARGB.
	/// </summary>
	internal static int[] ColumnsOf( Bitmap b, int y, Color color )
	{
		return Enumerable.Range( 0, b.Width ).Where( x => b.GetPixel( x, y ).ToArgb( ) == color.ToArgb( ) ).ToArray( );
	}

	/// <summary>
	/// Converts between the owner's text "Level n" and the editor's int. Toward the owner it adds
	/// the "Level " prefix; back from the owner it parses from index 6, just past that prefix. Null
	/// or DBNull is left unhandled and yields null.
	/// </summary>
	private class Filter : IEditorDataFilter
	{
		public object Convert( EditorDataFilterConvertArgs args )
		{
			args.Handled = !EditorUtilities.IsNullOrDBNull( args.Value );
			if ( args.Direction == ConversionDirection.EditorToOwner )
				return args.Handled ? "Level " + args.Value : null;
			return args.Handled ? (object)int.Parse( ( (string)args.Value ).Substring( 6 ) ) : null;
		}
	}

	#endregion // Helpers

	[Fact]
	public void OnAForm_ItDrawsTrackTicksAndThumbAtItsValue_WithoutALicence( )
	{
		using ( Form form = new Form( ) )
		{
			Bar bar = ShowBar( form );
			bar.Value = 5;
			// The bar still draws without a license; License stays null.
			Assert.Null( ( (IUltraLicensedComponent)bar ).License );
			Assert.Equal( new Size( 200, 31 ), bar.Size );

			using ( Bitmap b = Draw( bar ) )
			{
				// At value 5 the thumb starts at 8 + 5 * 17.3 = 94.5, cut to 94. It is 11 wide, so
				// row 4 shows highlight from 94 to 104.
				int[] thumb = ColumnsOf( b, 4, SystemColors.Highlight );
				Assert.Equal( new[] { 94, 104 }, new[] { thumb.First( ), thumb.Last( ) } );
				// The track left of the thumb is filled with highlight, and the track right of it
				// with the window color.
				Assert.Equal( SystemColors.Highlight.ToArgb( ), b.GetPixel( 50, 12 ).ToArgb( ) );
				Assert.Equal( SystemColors.Window.ToArgb( ), b.GetPixel( 150, 12 ).ToArgb( ) );

				// Major ticks (5 long) at 0, 5 and 10, minor ones (3 long) at every unit.
				Assert.Equal( new[] { 13, 30, 47, 64, 82, 99, 116, 134, 151, 168, 186 }, ColumnsOf( b, 25, SystemColors.ControlText ) );
				// Tick columns are 13 + value * 17.3, cut to whole pixels: value 4 gives 82.2, so
				// 82, and value 10 gives 186. Row 28 is reached only by the longer major ticks.
				Assert.Equal( new[] { 13, 99, 186 }, ColumnsOf( b, 28, SystemColors.ControlText ) );
			}
		}
	}

	[Fact]
	public void Value_RaisesValueChangedOnlyWhenTheIntChanges_AndStaysInTheRange( )
	{
		using ( Bar bar = new Bar( ) )
		{
			int changed = 0, objectChanged = 0;
			bar.ValueChanged += delegate { changed++; };
			bar.ValueObjectChanged += delegate { objectChanged++; };

			// A new bar has no value. The first set to 0 changes the object from null but not the
			// int, so only ValueObjectChanged is raised.
			Assert.Null( bar.ValueObject );
			bar.Value = 0;
			Assert.Equal( new[] { 0, 1 }, new[] { changed, objectChanged } );
			bar.Value = 3;
			// Setting the same value twice raises each event only once.
			bar.Value = 3;
			Assert.Equal( new[] { 1, 2 }, new[] { changed, objectChanged } );

			// Values outside the range are clamped: 50 becomes MaxValue 10, and the string "-4" is
			// converted and clamped to 0.
			bar.Value = 50;
			Assert.Equal( 10, bar.Value );
			bar.ValueObject = "-4";
			Assert.Equal( 0, bar.ValueObject );
		}
	}

	[Fact]
	public void ValueObjectChanging_HandlerCanReplaceTheNewValue( )
	{
		using ( Bar bar = new Bar( ) )
		{
			bar.Value = 2;
			object[] seen = null;
			// Records the arguments of the last ValueObjectChanging event, and replaces 3 with 7
			// and 8 with 50 to test substitution.
			bar.ValueObjectChanging += ( s, e ) => { seen = new[] { e.NewValue, e.OldValue, e.Source }; if ( 3.Equals( e.NewValue ) ) e.NewValue = 7; if ( 8.Equals( e.NewValue ) ) e.NewValue = 50; };

			bar.PerformAction( TrackBarAction.SmallIncrement, false, false );
			// SmallIncrement from 2 proposes 3, which the handler turns into 7, and Source is the
			// action.
			Assert.Equal( new object[] { 3, 2, TrackBarAction.SmallIncrement }, seen );
			Assert.Equal( 7, bar.Value );

			// A replacement outside the range is kept inside it.
			bar.Value = 8;
			// The handler turns 8 into 50, which is clamped to MaxValue 10.
			Assert.Equal( 10, bar.Value );

			// Clearing the value passes null to the handler; Value then reads as MinValue.
			bar.ValueObject = null;
			// Source is null when the value is set directly rather than by an action.
			Assert.Equal( new object[] { null, 10, null }, seen );
			Assert.Equal( new object[] { null, 0 }, new[] { bar.ValueObject, bar.Value } );
		}
	}

	[Fact]
	public void MaxValueBelowValueMovesValue_MinValueAboveMaxValueRaisesMaxValue( )
	{
		using ( Bar bar = new Bar( ) )
		{
			bar.Value = 8;
			// Lowering MaxValue below the value pulls Value down to 6.
			bar.MaxValue = 6;
			Assert.Equal( 6, bar.Value );

			// A MinValue above MaxValue drags both MaxValue and Value up to 9, so the bar is at
			// both ends at once.
			bar.MinValue = 9;
			Assert.Equal( new[] { 9, 9, 9 }, new[] { bar.MinValue, bar.MaxValue, bar.Value } );
			Assert.Equal( TrackBarState.AtMinValue | TrackBarState.AtMaxValue, bar.CurrentState );
		}
	}

	[Fact]
	public void Keys_MoveTheValueThroughTheKeyActionMappings( )
	{
		using ( Form form = new Form( ) )
		{
			Bar bar = ShowBar( form );
			bar.MaxValue = 20;
			// Arrow keys are input keys that the bar consumes; Tab is left for focus navigation.
			Assert.True( bar.InputKey( Keys.Right ) );
			Assert.False( bar.InputKey( Keys.Tab ) );

			// From 0, with max 20 and the default steps of 1 and 5, the keys give: Right 1, Up 2,
			// PageUp 7, Left 6, End 20, PageDown 15, Down 14, Home 0.
			Keys[] keys = { Keys.Right, Keys.Up, Keys.PageUp, Keys.Left, Keys.End, Keys.PageDown, Keys.Down, Keys.Home };
			int[] values = keys.Select( k => { bar.Key( k ); return bar.Value; } ).ToArray( );
			Assert.Equal( new[] { 1, 2, 7, 6, 20, 15, 14, 0 }, values );

			// At MinValue the decrement mappings are not allowed, so the key is left unhandled.
			Assert.False( bar.Key( Keys.Left ).Handled );
			Assert.Equal( TrackBarState.AtMinValue, bar.CurrentState );

			// With the mappings replaced by a single one for A, Right goes unhandled, while A
			// moves the value to MaxValue 20.
			bar.KeyActionMappings.Clear( );
			bar.KeyActionMappings.Add( new TrackBarKeyActionMapping( Keys.A, TrackBarAction.MoveToMaxValue, TrackBarState.AtMaxValue ) );
			Assert.False( bar.Key( Keys.Right ).Handled );
			Assert.True( bar.Key( Keys.A ).Handled );
			Assert.Equal( 20, bar.Value );
		}
	}

	[Fact]
	public void PerformAction_MovesAsTheKeysDo_AndSaysWhetherTheValueChanged( )
	{
		using ( Bar bar = new Bar { SmallChange = 2, LargeChange = 4 } )
		{
			// LargeIncrement moves 0 to 4 and SmallDecrement moves it to 2; each returns true
			// because the value moved.
			Assert.True( bar.PerformAction( TrackBarAction.LargeIncrement, false, false ) );
			Assert.True( bar.PerformAction( TrackBarAction.SmallDecrement, false, false ) );
			Assert.Equal( 2, bar.Value );
			Assert.True( bar.PerformAction( TrackBarAction.MoveToMaxValue, false, false ) );
			// At MaxValue a further increment leaves the value unchanged and returns false.
			Assert.False( bar.PerformAction( TrackBarAction.SmallIncrement, false, false ) );
		}
	}

	[Fact]
	public void TrackClick_ActsAsTrackClickActionSays_AndDraggingTheThumbMovesTheValue( )
	{
		using ( Form form = new Form( ) )
		{
			Bar bar = ShowBar( form );
			// With the default TrackClickAction, a click right of the thumb (thumb at value 0)
			// moves the value by LargeChange, to 5.
			bar.Down( 150, 12 );
			Assert.Equal( 5, bar.Value );
			bar.TrackClickAction = TrackClickAction.SmallChange;
			// With SmallChange, a click left of the thumb moves the value one step toward it, from
			// 5 to 4.
			bar.Down( 20, 12 );
			Assert.Equal( 4, bar.Value );
			bar.TrackClickAction = TrackClickAction.MoveToPosition;
			// With MoveToPosition the value jumps to the one under the click: x 151 sits on value
			// 8's tick, 13 + 8 * 17.3 = 151.4.
			bar.Down( 151, 12 );
			Assert.Equal( 8, bar.Value );

			// Thumb at 8 starts at 146; grabbed 2 pixels in, dragged 35 pixels left.
			bar.Down( 148, 12 );
			// The grab offset is kept: 113 - 2 = 111 is where the thumb starts for value 6 (8 + 6
			// * 17.3 = 111.8).
			bar.Drag( 113, 12 );
			Assert.Equal( 6, bar.Value );
			bar.Up( 113, 12 );
			// Once the button is released, moving the mouse no longer drags.
			bar.Drag( 30, 12 );
			Assert.Equal( 6, bar.Value );

			// A range wider than an int: the thumb at 0 is in the middle (94), a drag stops at the ends.
			bar.MinValue = -2000000000;
			bar.MaxValue = 2000000000;
			bar.Value = 0;
			// Grabbing at 99 leaves the value at 0. Dragging past either end clamps to MaxValue or
			// MinValue, even though the range spans 4,000,000,000.
			bar.Down( 99, 12 );
			Assert.Equal( 0, bar.Value );
			bar.Drag( 300, 12 );
			Assert.Equal( 2000000000, bar.Value );
			bar.Drag( -100, 12 );
			Assert.Equal( -2000000000, bar.Value );
		}
	}

	[Fact]
	public void Orientation_SwapsSizeAndPadding_AndAutoSizeFixesTheThickness( )
	{
		using ( Form form = new Form( ) )
		{
			Bar bar = ShowBar( form );
			// With AutoSize the height is fixed by the track thickness: 31 by default and 41 with
			// TrackThickness 30.
			bar.Height = 80;
			Assert.Equal( 31, bar.Height );
			bar.TrackThickness = 30;
			Assert.Equal( 41, bar.Height );
			bar.ResetTrackThickness( );

			// Going vertical swaps the width and height, and also the padding's two parts.
			bar.Orientation = Orientation.Vertical;
			Assert.Equal( new Size( 31, 200 ), bar.Size );
			Assert.Equal( new Size( 2, 8 ), bar.Padding );
			bar.Width = 60;
			Assert.Equal( 31, bar.Width );

			// Without AutoSize the thickness can be set freely.
			bar.AutoSize = false;
			bar.Width = 60;
			Assert.Equal( 60, bar.Width );
		}
	}

	[Fact]
	public void DataFilter_ConvertsBetweenTheIntAndTheOwnersValue( )
	{
		using ( Bar bar = new Bar( ) )
		{
			bar.DataFilter = new Filter( );
			// The filter parses "Level 7" to 7. Setting 12 is clamped to 10, which comes back as
			// "Level 10".
			bar.ValueObject = "Level 7";
			Assert.Equal( 7, bar.Value );
			bar.Value = 12;
			Assert.Equal( "Level 10", bar.ValueObject );
			// The control passes its filter on to its editor.
			Assert.Same( bar.DataFilter, bar.Editor.DataFilter );
		}
	}

	[Fact]
	public void ResolveAppearance_MergesAppearanceAndTheStyleLibrarysRoleInItsOrder( )
	{
		string path = Path.Combine( Path.GetTempPath( ), "trackbar-style.xml" );
		using ( Bar bar = new Bar( ) )
		{
			bar.Appearance.BackColor = Color.Red;
			try
			{
				// The control's Appearance sets only a red back color, while the role adds a blue
				// back and a green fore color. ControlThenStyle keeps red and StyleThenControl
				// takes blue; fore is green in both because only the role sets it.
				foreach ( string order in new[] { "ControlThenStyle", "StyleThenControl" } )
				{
					File.WriteAllText( path, "<styleLibrary resolutionOrder='" + order + "'><role name='UltraTrackBar' buttonStyle='Flat'>"
						+ "<state name='Normal' backColor='Blue' foreColor='Green' /></role></styleLibrary>" );
					StyleManager.Load( path );

					// flags names the properties to resolve, and data receives the merged values.
					AppearanceData data = new AppearanceData( );
					AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor;
					bar.ResolveAppearance( ref data, ref flags );
					Assert.Equal( order == "ControlThenStyle" ? Color.Red : Color.Blue, data.BackColor );
					Assert.Equal( Color.Green, data.ForeColor );
					Assert.Equal( UIElementButtonStyle.Flat, bar.ButtonStyleResolved );
				}
			}
			finally
			{
				StyleManager.Reset( );
			}
		}
	}

	[Fact]
	public void AccessibleChild_IsASliderWithTheValue( )
	{
		using ( Bar bar = new Bar { Value = 4 } )
		{
			// The bar's accessible object has exactly one child, a slider whose Value is the
			// current value as text.
			AccessibleObject child = bar.AccessibilityObject.GetChild( 0 );
			Assert.Equal( 1, bar.AccessibilityObject.GetChildCount( ) );
			Assert.Equal( AccessibleRole.Slider, child.Role );
			Assert.Equal( "4", child.Value );
			Assert.Same( bar.AccessibilityObject, child.Parent );
		}
	}

	[Fact]
	public void ShouldSerializeAndReset_ReportAndRestoreTheDefaults( )
	{
		using ( Bar bar = new Bar( ) )
		{
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties( bar );
			string[] names = { "MaxValue", "MinValue", "LargeChange", "SmallChange", "Orientation", "Padding", "TrackThickness", "ThumbOffset",
				"TrackClickAction", "ViewStyle", "Appearance", "ThumbAppearance", "TrackAppearance", "TickmarkSettingsMajor", "TickmarkSettingsMinor",
				"MidpointSettings", "ButtonSettings", "ValueObject" };
			// Only the first 17 names, all but ValueObject, are checked on the new bar.
			Assert.All( names.Take( 17 ), n => Assert.False( props[n].ShouldSerializeValue( bar ), n ) );

			bar.MaxValue = 20; bar.MinValue = 1; bar.LargeChange = 3; bar.SmallChange = 2; bar.Orientation = Orientation.Vertical;
			bar.Padding = new Size( 1, 1 ); bar.TrackThickness = 9; bar.ThumbOffset = new Point( 1, 0 ); bar.TrackClickAction = TrackClickAction.SmallChange;
			bar.Appearance.ForeColor = Color.Red; bar.ThumbAppearance.BackColor = Color.Red; bar.TrackAppearance.BorderColor = Color.Red;
			bar.TickmarkSettingsMajor.Frequency = 2; bar.TickmarkSettingsMinor.Visible = false; bar.MidpointSettings.Visible = true;
			bar.ButtonSettings.Color = Color.Red; bar.Value = 5;

			// ViewStyle was not changed, so it is left out; every other property now reports a
			// value that differs from its default.
			Assert.All( names.Where( n => n != "ViewStyle" ), n => Assert.True( props[n].ShouldSerializeValue( bar ), n ) );
			// Resetting each property restores its default, including the size of 150 x 31.
			foreach ( string n in names )
				props[n].ResetValue( bar );
			Assert.All( names, n => Assert.False( props[n].ShouldSerializeValue( bar ), n ) );
			Assert.Equal( new Size( 150, 31 ), bar.Size );
		}
	}

	[Fact]
	public void Text_CannotBeSet( )
	{
		using ( Bar bar = new Bar( ) )
		{
			// Setting Text throws with the string table's message, and Text stays empty.
			Assert.Equal( SR.GetString( "LE_NotSupportedException_Text" ), Assert.Throws<NotSupportedException>( ( ) => bar.Text = "x" ).Message );
			Assert.Equal( string.Empty, bar.Text );
		}
	}

	[Fact]
	public void Editor_IsACloneBoundToTheControl( )
	{
		using ( Bar bar = new Bar { SmallChange = 3, Orientation = Orientation.Vertical } )
		{
			bar.TickmarkSettingsMajor.Frequency = 2;
			TrackBarEditor editor = (TrackBarEditor)bar.Editor;
			// Editor is a separate clone of TrackBarEditor. The same clone is returned through
			// IProvidesEmbeddableEditor, it takes the bar's OwnerInfo as its default owner, and it
			// starts with the bar's settings.
			Assert.NotSame( bar.TrackBarEditor, editor );
			Assert.Same( editor, ( (IProvidesEmbeddableEditor)bar ).Editor );
			Assert.Same( bar.OwnerInfo, editor.DefaultOwner );
			Assert.Equal( new object[] { 3, Orientation.Vertical, 2 }, new object[] { editor.SmallChange, editor.Orientation, editor.TickmarkSettingsMajor.Frequency } );

			// The clone's settings are its own copies: changing them leaves the bar alone.
			int changes = bar.Changes;
			editor.TickmarkSettingsMajor.Frequency = 4;
			editor.KeyActionMappings.Clear( );
			// The bar keeps Frequency 2 and its 8 key mappings, and raises no property change.
			Assert.Equal( new[] { 2, 8, 0 }, new[] { bar.TickmarkSettingsMajor.Frequency, bar.KeyActionMappings.Count, bar.Changes - changes } );
			Assert.False( editor.IsInEditMode );
			// The bar's own editor is editing the embeddable element found in the bar's UI tree.
			Assert.Same( bar.TrackBarEditor.ElementBeingEdited, bar.UIElement.GetDescendant( typeof( TrackBarEmbeddableUIElement ) ) );
		}
	}

	[Fact]
	public void Designer_SizesOnlyAlongTheTrackWhileAutoSized( )
	{
		using ( Container container = new Container( ) )
		{
			Bar bar = new Bar( );
			container.Add( bar, "trackBar1" );
			// CreateDesigner returns the designer registered for the bar's type.
			UltraTrackBarDesigner designer = (UltraTrackBarDesigner)TypeDescriptor.CreateDesigner( bar, typeof( IDesigner ) );

			// Mono's ControlDesigner.Initialize binds the control, then names it through Text, which
			// the track bar refuses; its Dispose then fails, so the designer is left undisposed.
			try { designer.Initialize( bar ); } catch ( NotSupportedException ) { }

			SelectionRules sizing = SelectionRules.AllSizeable;
			// While auto-sized and horizontal, only the left and right edges size; vertical, only
			// top and bottom. Without AutoSize every edge sizes, and the bar is also movable and
			// visible.
			Assert.Equal( SelectionRules.LeftSizeable | SelectionRules.RightSizeable, designer.SelectionRules & sizing );
			bar.Orientation = Orientation.Vertical;
			Assert.Equal( SelectionRules.TopSizeable | SelectionRules.BottomSizeable, designer.SelectionRules & sizing );
			bar.AutoSize = false;
			Assert.Equal( sizing | SelectionRules.Moveable | SelectionRules.Visible, designer.SelectionRules );
		}
	}

	[Fact]
	public void AboutEditor_ShowsProductNameAndVersionInAModalDialog( )
	{
		using ( Bar bar = new Bar( ) )
		{
			PropertyDescriptor about = TypeDescriptor.GetProperties( bar )["About"];
			// The About property's editor uses a modal edit style.
			AboutDialogEditor editor = (AboutDialogEditor)about.GetEditor( typeof( System.Drawing.Design.UITypeEditor ) );
			Assert.Equal( System.Drawing.Design.UITypeEditorEditStyle.Modal, editor.GetEditStyle( null ) );

			string title = null, text = null;
			bool modal = false;
			// The modal dialog blocks EditValue, so a timer on the same message loop finds the
			// modal form, reads its title and its single label, and closes it.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				Form dialog = Application.OpenForms.Cast<Form>( ).FirstOrDefault( f => f.Modal );
				if ( null == dialog )
					return;
				timer.Stop( );
				modal = true;
				title = dialog.Text;
				text = dialog.Controls.OfType<Label>( ).Single( ).Text;
				dialog.Close( );
			};
			timer.Start( );
			// EditValue returns null once the dialog has closed.
			Assert.Null( editor.EditValue( new Context( bar ), null, null ) );
			timer.Dispose( );

			Assert.True( modal );
			Assert.Equal( "About UltraTrackBar", title );
			string product = ( (UltraLicenseBaseAttribute)Attribute.GetCustomAttribute( typeof( UltraTrackBar ), typeof( UltraLicenseBaseAttribute ) ) ).GetLicensedWithProducts( )[0].ProductName;
			// The label has three lines: the control name, the first licensed product's name and
			// the version.
			Assert.Equal( new[] { "UltraTrackBar", product, "Version 8.1.20081.2046" }, text.Split( new[] { Environment.NewLine }, StringSplitOptions.None ) );
		}
	}

	/// <summary>
	/// A minimal context that exposes only the component instance; every other member returns null
	/// or does nothing.
	/// </summary>
	private class Context : ITypeDescriptorContext
	{
		private object instance;
		public Context( object instance ) { this.instance = instance; }
		public object Instance { get { return this.instance; } }
		public IContainer Container { get { return null; } }
		public PropertyDescriptor PropertyDescriptor { get { return null; } }
		public void OnComponentChanged( ) { }
		public bool OnComponentChanging( ) { return true; }
		public object GetService( Type serviceType ) { return null; }
	}
}
