/*
 * Tests where a tooltip window is placed, what its region covers and how it is drawn. Shown tips
 * are checked through tip.Control, the form that Show creates and Hide disposes. Layout is checked
 * through a ToolTipMetrics built on a tip. Its BalloonSize, TargetPoint, Location and callout
 * alignment can be set by hand, and it then yields the callout size, total size, region and
 * rendered image. Each test that shows a tip hides it in a finally block.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Xunit;
using ToolTip = Infragistics.Win.ToolTip;

public class ToolTipTests
{
	/// <summary>
	/// Builds a balloon-style tip with the given owner, title and text; the owner may be null.
	/// </summary>
	static ToolTip Balloon( Control owner, string title, string text )
	{
		return new ToolTip( owner ) { ToolTipTitle = title, ToolTipText = text, DisplayStyle = ToolTipDisplayStyle.BalloonTip };
	}

	/// <summary>
	/// Counts a color as dark text when every channel is below 100.
	/// </summary>
	static bool Dark( Color c ) { return c.R < 100 && c.G < 100 && c.B < 100; }

	[Fact]
	public void BalloonForAFormsControl_OpensBelowThePoint_AndHideClosesIt()
	{
		using ( Form form = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle( 50, 50, 400, 300 ) } )
		{
			Button button = new Button { Text = "Target", Location = new Point( 40, 40 ) };
			form.Controls.Add( button );
			form.Show( );
			Application.DoEvents( );

			ToolTip tip = Balloon( button, "Title", "The balloon's text." );
			// Aims at the middle of the button's bottom edge, in screen coordinates.
			Point target = button.PointToScreen( new Point( button.Width / 2, button.Height ) );
			// Focus is set before Show so the next block can confirm that the tip leaves focus on
			// the button.
			button.Focus( );
			tip.Show( target );
			Application.DoEvents( );
			Form window = (Form)tip.Control;
			try
			{
				Assert.True( button.Focused );
				Assert.True( window.Visible && window.TopMost );
				Assert.Contains( window, Application.OpenForms.Cast<Form>( ) );
				// The window opens below the point: its top is the target's row, the target column
				// at row 0 lies in the region, and the top-right corner does not.
				Assert.Equal( target.Y, window.Top );
				Point tipInWindow = new Point( target.X - window.Left, 0 );
				Assert.True( window.Region.IsVisible( tipInWindow ) );
				Assert.False( window.Region.IsVisible( new Point( window.Width - 1, 0 ) ) );
			}
			finally
			{
				tip.Hide( );
			}

			// Hide clears Control and disposes the window, which also drops it from OpenForms.
			Assert.Null( tip.Control );
			Assert.True( window.IsDisposed );
			Assert.DoesNotContain( window, Application.OpenForms.Cast<Form>( ) );
		}
	}

	[Theory]
	[InlineData( ToolTipDisplayStyle.BalloonTip, 20, 11 )]
	[InlineData( ToolTipDisplayStyle.BalloonTip, 45, 15 )]
	[InlineData( ToolTipDisplayStyle.BalloonTip, 90, 22 )]
	[InlineData( ToolTipDisplayStyle.Standard, 90, 0 )]
	public void CalloutSize_IsAThirdOfTheBalloonHeight_Within11And22( ToolTipDisplayStyle style, int height, int expected )
	{
		// No owner is needed for metrics. The callout is a square whose side is a third of the
		// balloon height, held between 11 and 22: 45 gives 15, 20 gives 11 at the floor and 90
		// gives 22 at the cap. A standard tip has no callout.
		ToolTip tip = new ToolTip( null ) { DisplayStyle = style };
		ToolTipMetrics m = new ToolTipMetrics( tip ) { BalloonSize = new Size( 100, height ) };
		Assert.Equal( new Size( expected, expected ), m.CalloutSize );
		// The total height adds the callout's height to the balloon's.
		Assert.Equal( height + expected, m.TotalSize.Height );
	}

	[Theory]
	[InlineData( 640, 300, true )]
	[InlineData( 1279, 300, true )]
	[InlineData( 0, 300, true )]
	[InlineData( 640, 1020, false )]
	[InlineData( 1279, 1020, false )]
	public void Callout_PointsAtTheTarget_AndItsBaseStaysInsideTheBalloon( int x, int y, bool below )
	{
		ToolTip tip = Balloon( null, "Title", "Some text of the tooltip" );
		Point target = new Point( x, y );
		tip.Show( target );
		try
		{
			Rectangle bounds = tip.Control.Bounds;
			Region region = tip.Control.Region;
			Assert.True( Screen.FromPoint( target ).WorkingArea.Contains( bounds ) );
			// When the tip opens above the target, the window's bottom row is y, so its top is y -
			// Height + 1.
			Assert.Equal( below ? y : y - bounds.Height + 1, bounds.Top );

			// Translated into window coordinates, the target must fall inside the region, so the
			// callout reaches it.
			Point tipInWindow = new Point( x - bounds.Left, y - bounds.Top );
			Assert.True( region.IsVisible( tipInWindow ) );

			// the callout's row next to the balloon edge (the balloon's middle column has no
			// callout), within a pixel of its slant
			int[] balloonRows = Enumerable.Range( 0, bounds.Height ).Where( r => region.IsVisible( bounds.Width / 2, r ) ).ToArray( );
			int row = below ? balloonRows.Min( ) - 1 : balloonRows.Max( ) + 1;
			// The callout may not start closer than this distance to either side of the window.
			int edge = new ToolTipMetrics( tip ).MinimumCalloutDistanceFromEdge;
			int[] xs = Enumerable.Range( 0, bounds.Width ).Where( i => region.IsVisible( i, row ) ).ToArray( );
			Assert.NotEmpty( xs );
			Assert.True( xs.Min( ) >= edge - 1 );
			Assert.True( xs.Max( ) <= bounds.Width - edge + 1 );
		}
		finally
		{
			tip.Hide( );
		}
	}

	[Theory]
	[InlineData( ToolTipDisplayStyle.Standard, ToolTipBorderStyle.None, "Info", "Info", true )]
	[InlineData( ToolTipDisplayStyle.Standard, ToolTipBorderStyle.Card, "ControlLight", "Black", true )]
	[InlineData( ToolTipDisplayStyle.Standard, ToolTipBorderStyle.Default, "InfoText", "InfoText", true )]
	[InlineData( ToolTipDisplayStyle.Office2007, ToolTipBorderStyle.Default, "Gray118", "Gray118", false )]
	[InlineData( ToolTipDisplayStyle.BalloonTip, ToolTipBorderStyle.Card, "InfoText", "InfoText", false )]
	public void BorderStyle_DrawsTheEdges_AndTheRoundedStylesCutTheCorner( ToolTipDisplayStyle style, ToolTipBorderStyle border, string top, string bottom, bool square )
	{
		// Maps a name to an ARGB value: Gray118 is RGB 118, 118, 118, Black is Color.Black, and
		// any other name is read by reflection as a SystemColors property.
		Func<string, int> color = n => n == "Gray118" ? Color.FromArgb( 118, 118, 118 ).ToArgb( )
			: ( n == "Black" ? Color.Black : (Color)typeof( SystemColors ).GetProperty( n ).GetValue( null, null ) ).ToArgb( );

		ToolTip tip = new ToolTip( null ) { ToolTipText = "A text long enough for the edges", DisplayStyle = style, BorderStyle = border };
		// A target at x 20 places the callout near the left. Balloons get the callout on top, so
		// their balloon starts below it.
		ToolTipMetrics m = new ToolTipMetrics( tip ) { BalloonSize = new Size( 200, 40 ), TargetPoint = new Point( 20, 0 ) };
		if ( ToolTipDisplayStyle.BalloonTip == style )
			m.CalloutVAlignment = ToolTipMetrics.CalloutVAlign.Top;

		// For the other styles CalloutSize is empty, so the balloon starts at row 0.
		int topRow = m.CalloutSize.Height;
		using ( Bitmap image = m.GetToolTipImage( false ) )
		using ( Region region = m.GetToolTipRegion( ) )
		{
			// Samples 12 pixels in from the right, away from the callout and the corner.
			int x = image.Width - 12;
			Assert.Equal( color( top ), image.GetPixel( x, topRow ).ToArgb( ) );
			Assert.Equal( color( bottom ), image.GetPixel( x, topRow + m.BalloonSize.Height - 1 ).ToArgb( ) );

			// a rectangle's top edge runs into its corner pixel; a rounded outline leaves it
			// undrawn and outside the region
			Assert.Equal( square, color( top ) == image.GetPixel( 0, topRow ).ToArgb( ) );
			Assert.True( square || !region.IsVisible( 0, topRow ) );
		}
	}

	[Fact]
	public void TitleImageAndTitle_LieAboveTheText()
	{
		ToolTip tip = new ToolTip( null ) { ToolTipTitle = "Title", ToolTipText = "Text below" };
		// A solid red 16x16 image makes its pixels easy to count: 256 red pixels means it is drawn
		// whole and unscaled.
		Bitmap red = new Bitmap( 16, 16 );
		using ( Graphics g = Graphics.FromImage( red ) )
			g.Clear( Color.Red );
		tip.CustomToolTipImage = red;
		tip.Show( new Point( 300, 300 ) );
		try
		{
			// a rectangular tooltip's balloon is its window
			ToolTipMetrics m = new ToolTipMetrics( tip ) { BalloonSize = tip.Control.Size };
			Rectangle content = m.ContentRect;
			int titleHeight;
			// Measures the title height on a throwaway 1x1 graphics, using the tip's internal
			// adjustInfo.
			using ( Bitmap b = new Bitmap( 1, 1 ) )
			using ( Graphics g = Graphics.FromImage( b ) )
				titleHeight = tip.CalcTitleSize( g, tip.adjustInfo ).Height;

			using ( Bitmap image = m.GetToolTipImage( false ) )
			{
				var pixels = ( from px in Enumerable.Range( 0, image.Width )
							   from py in Enumerable.Range( 0, image.Height )
							   select new { X = px, Y = py, C = image.GetPixel( px, py ) } ).ToList( );
				var reds = pixels.Where( p => p.C.ToArgb( ) == Color.Red.ToArgb( ) ).ToList( );
				Assert.Equal( 256, reds.Count );
				Assert.Equal( content.X, reds.Min( p => p.X ) );
				// The image is centred vertically in the title row: a title 20 high puts its top
				// (20 - 16) / 2 = 2 below the content top.
				Assert.Equal( content.Y + ( titleHeight - 16 ) / 2, reds.Min( p => p.Y ) );

				// Pixels on the image's outermost edge are excluded, so the border is not counted
				// as text.
				var dark = pixels.Where( p => Dark( p.C ) && p.X > 0 && p.Y > 0 && p.X < image.Width - 1 && p.Y < image.Height - 1 ).ToList( );
				var title = dark.Where( p => p.Y < content.Y + titleHeight ).ToList( );
				Assert.NotEmpty( title );
				// The title text starts at least 18 pixels right of the content, which is the
				// 16-pixel image plus 2.
				Assert.True( title.Min( p => p.X ) >= content.X + 18 );
				// A 2-pixel band below the title stays free of text, and the body text lies
				// beneath it.
				Assert.DoesNotContain( dark, p => p.Y >= content.Y + titleHeight && p.Y < content.Y + titleHeight + 2 );
				Assert.Contains( dark, p => p.Y >= content.Y + titleHeight + 2 );
			}
		}
		finally
		{
			tip.Hide( );
		}
	}

	[Fact]
	public void BalloonRegion_CutsTheCornersAndBesideTheCallout()
	{
		ToolTip tip = Balloon( null, null, "Region of a balloon tooltip" );
		ToolTipMetrics m = new ToolTipMetrics( tip )
		{
			BalloonSize = new Size( 150, 45 ), Location = new Point( 300, 300 ), TargetPoint = new Point( 330, 300 ),
			CalloutVAlignment = ToolTipMetrics.CalloutVAlign.Top
		};
		// top is the first balloon row below the callout, and bottom is the last row of the whole
		// window.
		int top = m.CalloutSize.Height, w = m.BalloonSize.Width, bottom = m.TotalSize.Height - 1;
		using ( Region region = m.GetToolTipRegion( ) )
		{
			Assert.True( region.IsVisible( w / 2, top + m.BalloonSize.Height / 2 ) );
			// The callout's point is on row 0, at the target column 330 - 300 = 30 pixels from the
			// left.
			Assert.True( region.IsVisible( m.TargetPoint.X - m.Location.X, 0 ) );
			// The four corners are rounded off. Above the balloon's middle the callout row is
			// empty, because the callout sits only at the target.
			foreach ( Point p in new[] { new Point( 0, top ), new Point( w - 1, top ), new Point( 0, bottom ), new Point( w - 1, bottom ), new Point( w / 2, top / 2 ) } )
				Assert.False( region.IsVisible( p ), p.ToString( ) );
		}
	}
}
