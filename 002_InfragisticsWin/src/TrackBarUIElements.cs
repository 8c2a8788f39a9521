/*
 * Lays out a track bar inside an embeddable editor element, draws its parts and turns mouse input
 * into value changes. PositionChildElements computes the shared layout fields, such as the value
 * range, TrackStart, Travel, ThumbWidth and the across offsets, and the part elements read them
 * when they draw and hit-test, so layout must run before any part draws. PositionOf and ValueAt
 * convert between values and offsets along the track, and Map turns along and across offsets into
 * rectangles for either orientation. Track clicks go through ClickTrack, button presses call
 * PerformAction, and thumb drags call SetEditorValue with a value from ValueAt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win
{
	#region TrackBarEmbeddableUIElement

	/// <summary>
	/// The element a TrackBarEditor draws into: it lays out the track, the tick marks, the
	/// midpoint, the buttons and the thumb. Positions are kept as offsets along the track (from
	/// the left, or from the bottom when vertical) and across it (from the top, or the left).
	/// </summary>
	public class TrackBarEmbeddableUIElement : EmbeddableUIElementBase
	{
		#region Member Variables

		private TrackBarTrackUIElement track;
		private TrackBarTickmarksUIElement minorTicks;
		private TrackBarTickmarksUIElement majorTicks;
		private TrackBarMidpointUIElement midpoint;
		private TrackBarButtonUIElement decrementButton;
		private TrackBarButtonUIElement incrementButton;
		private TrackBarThumbUIElement thumb;

		private bool horizontal = true;
		/// <summary>
		/// Written only by PositionChildElements. Travel is how many pixels the thumb's start moves
		/// over the whole range, TrackAcross is the track's offset across, and TickAcross places
		/// the tick marks just past the track.
		/// </summary>
		internal int MinValue, MaxValue, TrackStart, Travel, ThumbWidth, TrackAcross, TrackThickness, TickAcross;

		#endregion // Member Variables

		public TrackBarEmbeddableUIElement( UIElement parent, EmbeddableEditorOwnerBase owner, TrackBarEditor editor, object ownerContext ) : base( parent, owner, editor, ownerContext )
		{
			// The parts are created once and reused. Each layout clears ChildElements and adds
			// back only the visible parts.
			this.track = new TrackBarTrackUIElement( this );
			this.minorTicks = new TrackBarTickmarksUIElement( this, false );
			this.majorTicks = new TrackBarTickmarksUIElement( this, true );
			this.midpoint = new TrackBarMidpointUIElement( this );
			this.decrementButton = new TrackBarButtonUIElement( this, false );
			this.incrementButton = new TrackBarButtonUIElement( this, true );
			this.thumb = new TrackBarThumbUIElement( this );
		}

		internal TrackBarEditor TrackBarEditor { get { return (TrackBarEditor)this.Editor; } }

		internal UltraTrackBarOwnerInfo OwnerInfo { get { return (UltraTrackBarOwnerInfo)this.Owner; } }

		#region Layout

		protected override void PositionChildElements( )
		{
			TrackBarEditor editor = this.TrackBarEditor;
			Size padding = this.OwnerInfo.GetPadding( this.OwnerContext );
			// Map depends on this flag, so it is set before any rectangle is mapped.
			this.horizontal = Orientation.Horizontal == editor.Orientation;
			this.MinValue = this.OwnerInfo.GetMinValue( this.OwnerContext );
			this.MaxValue = this.OwnerInfo.GetMaxValue( this.OwnerContext );

			int t = this.TrackThickness = editor.TrackThicknessResolved;
			// Padding is taken off both ends along the track. For a horizontal element 200 wide
			// with padding width 5, a0 is 5 and a1 is 195.
			int across = this.TrackAcross = this.horizontal ? padding.Height : padding.Width;
			int a0 = this.horizontal ? padding.Width : padding.Height;
			int a1 = ( this.horizontal ? this.Rect.Width : this.Rect.Height ) - a0;
			// With a track thickness of 10, the thumb is 6 wide.
			this.ThumbWidth = t / 2 + 1;
			this.TickAcross = across + t + TrackBarEditor.TickGap;
			// The order of the adds below sets the drawing order, because later children draw on
			// top. It also sets hit-test order, because ElementFromPoint tries the last child
			// first. The thumb is added last, so it covers the track and takes the clicks over it.
			this.ChildElements.Clear( );

			if ( editor.ButtonSettings.Visible )
			{
				// Each button is a t by t square at one end. The track then shrinks by t plus
				// TickGap on each side.
				this.decrementButton.Rect = this.Map( a0, across, t, t );
				this.incrementButton.Rect = this.Map( a1 - t, across, t, t );
				a0 += t + TrackBarEditor.TickGap;
				a1 -= t + TrackBarEditor.TickGap;
			}

			this.TrackStart = a0;
			// With a0 at 5, a1 at 195 and ThumbWidth 6, Travel is 184. A track shorter than the
			// thumb gives 0.
			this.Travel = Math.Max( 0, a1 - a0 - this.ThumbWidth );
			this.track.Rect = this.Map( a0, across, a1 - a0, t );
			this.ChildElements.Add( this.track );
			this.AddTicks( this.minorTicks, editor.TickmarkSettingsMinor.Visible, a0, a1 - a0, TrackBarEditor.MinorTickLength );
			this.AddTicks( this.majorTicks, editor.TickmarkSettingsMajor.Visible, a0, a1 - a0, TrackBarEditor.MajorTickLength );
			// The midpoint is a 3-pixel mark centred on where the thumb's centre sits halfway
			// through Travel. With a0 5, ThumbWidth 6 and Travel 184, it starts at 99 and spans 99
			// to 101 around 100.
			this.AddTicks( this.midpoint, editor.HasMidpointSettings && editor.MidpointSettings.Visible, a0 + this.ThumbWidth / 2 + this.Travel / 2 - 1, 3, TrackBarEditor.MajorTickLength );

			if ( editor.ButtonSettings.Visible )
			{
				this.ChildElements.Add( this.decrementButton );
				this.ChildElements.Add( this.incrementButton );
			}

			Rectangle thumbRect = this.Map( this.PositionOf( editor.GetElementValue( this ) ), across, this.ThumbWidth, t );
			// The offset moves the rectangle by x and y after mapping, not along and across.
			// PositionOf and ValueAt ignore it.
			thumbRect.Offset( editor.ThumbOffset );
			this.thumb.Rect = thumbRect;
			this.ChildElements.Add( this.thumb );
		}

		private void AddTicks( UIElement element, bool visible, int along, int length, int thickness )
		{
			if ( visible )
			{
				element.Rect = this.Map( along, this.TickAcross, length, thickness );
				this.ChildElements.Add( element );
			}
		}

		/// <summary>
		/// The rectangle of a part given along and across the track.
		/// </summary>
		internal Rectangle Map( int along, int across, int alongLength, int acrossLength )
		{
			Rectangle r = this.Rect;
			// In the vertical case, across becomes the X offset and along is measured up from the
			// bottom. With Bottom 200, along 5 and length 10, the rectangle spans Y 185 to 195.
			return this.horizontal
				? new Rectangle( r.X + along, r.Y + across, alongLength, acrossLength )
				: new Rectangle( r.X + across, r.Bottom - along - alongLength, acrossLength, alongLength );
		}

		internal bool IsHorizontal { get { return this.horizontal; } }

		/// <summary>
		/// Offset along the track of the thumb's start for value.
		/// </summary>
		internal int PositionOf( int value )
		{
			// long arithmetic keeps ranges near the int limits from overflowing. An empty or
			// inverted range puts the thumb at TrackStart. With the range 0 to 100, Travel 184 and
			// value 50, the result is TrackStart + 92.
			long range = (long)this.MaxValue - this.MinValue;
			return this.TrackStart + ( range > 0 ? (int)( ( (long)value - this.MinValue ) * this.Travel / range ) : 0 );
		}

		/// <summary>
		/// The value whose thumb starts at the offset along the track, kept inside the range.
		/// </summary>
		internal int ValueAt( int along )
		{
			// With no room to move, every offset maps to MinValue.
			if ( this.Travel <= 0 )
				return this.MinValue;

			// This is the inverse of PositionOf, rounded to the nearest value and then clamped. An
			// offset 46 past TrackStart, with range 100 and Travel 184, gives MinValue + 25.
			long v = this.MinValue + (long)Math.Round( (double)( along - this.TrackStart ) * ( (long)this.MaxValue - this.MinValue ) / this.Travel );
			return (int)Math.Max( this.MinValue, Math.Min( this.MaxValue, v ) );
		}

		internal int AlongOf( Point point )
		{
			// Measured up from the bottom when vertical, matching Map.
			return this.horizontal ? point.X - this.Rect.X : this.Rect.Bottom - point.Y;
		}

		#endregion // Layout

		#region Drawing and track click

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.OwnerInfo.ResolveAppearance( this.OwnerContext, ref appearance, ref requestedProps );
		}

		/// <summary>
		/// color when set, else the resolved ForeColor, else ControlText.
		/// </summary>
		internal Color ResolveColor( Color color )
		{
			if ( !color.IsEmpty )
				return color;

			AppearanceData app = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.ForeColor;
			this.OwnerInfo.ResolveAppearance( this.OwnerContext, ref app, ref flags );
			return app.ForeColor.IsEmpty ? SystemColors.ControlText : app.ForeColor;
		}

		internal UIElementButtonStyle ButtonStyle { get { return this.OwnerInfo.GetButtonStyle( this.OwnerContext ); } }

		/// <summary>
		/// Draws the border of the thumb or a button in the resolved button style.
		/// </summary>
		internal void DrawButtonBorder( Graphics g, Rectangle rect, bool pressed )
		{
			UIElementButtonStyle style = this.ButtonStyle;
			// Flat draws a solid ControlDark line and FlatBorderless draws nothing. Every other
			// style draws a raised 3D border, or a sunken one when pressed.
			if ( UIElementButtonStyle.Flat == style )
				ControlPaint.DrawBorder( g, rect, SystemColors.ControlDark, ButtonBorderStyle.Solid );
			else if ( UIElementButtonStyle.FlatBorderless != style )
				ControlPaint.DrawBorder3D( g, rect, pressed ? Border3DStyle.SunkenOuter : Border3DStyle.Raised );
		}

		/// <summary>
		/// A click on the track at point, acting as the TrackClickAction says.
		/// </summary>
		internal void ClickTrack( Point point )
		{
			TrackBarEditor editor = this.TrackBarEditor;
			// Taking half the thumb width off treats the click as the thumb's centre, so along
			// compares with PositionOf, which gives the thumb's start. A click exactly there
			// counts as a decrement.
			int along = this.AlongOf( point ) - this.ThumbWidth / 2;
			bool up = along > this.PositionOf( editor.GetElementValue( this ) );

			switch ( editor.TrackClickAction )
			{
				case TrackClickAction.MoveToPosition:
					editor.SetEditorValue( this.ValueAt( along ), TrackClickAction.MoveToPosition );
					break;
				case TrackClickAction.SmallChange:
					editor.PerformAction( up ? TrackBarAction.SmallIncrement : TrackBarAction.SmallDecrement, false, false );
					break;
				default:
					editor.PerformAction( up ? TrackBarAction.LargeIncrement : TrackBarAction.LargeDecrement, false, false );
					break;
			}
		}

		#endregion // Drawing and track click
	}

	#endregion // TrackBarEmbeddableUIElement

	#region TrackBarPartUIElement

	/// <summary>
	/// Base of the parts of a TrackBarEmbeddableUIElement.
	/// </summary>
	internal abstract class TrackBarPartUIElement : UIElement
	{
		protected TrackBarPartUIElement( TrackBarEmbeddableUIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Parts are only constructed with a TrackBarEmbeddableUIElement parent, so this cast
		/// holds.
		/// </summary>
		protected TrackBarEmbeddableUIElement Element { get { return (TrackBarEmbeddableUIElement)this.Parent; } }

		protected TrackBarEditor Editor { get { return this.Element.TrackBarEditor; } }

		protected static void Fill( Graphics g, Color color, Rectangle rect )
		{
			using ( SolidBrush brush = new SolidBrush( color ) )
				g.FillRectangle( brush, rect );
		}
	}

	#endregion // TrackBarPartUIElement

	#region TrackBarTrackUIElement

	/// <summary>
	/// The track: a groove (TrackAppearance BackColor and BorderColor) filled from MinValue to the
	/// thumb (ForeColor) in the Range view style. A click on it acts as TrackClickAction says.
	/// </summary>
	internal class TrackBarTrackUIElement : TrackBarPartUIElement
	{
		internal TrackBarTrackUIElement( TrackBarEmbeddableUIElement parent ) : base( parent )
		{
		}

		protected override void DrawForeground( Graphics g, ref AppearanceData appearance )
		{
			TrackBarEmbeddableUIElement el = this.Element;
			AppearanceData app = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.BorderColor | AppearancePropFlags.ForeColor;
			this.Editor.MergeAppearances( ref app, ref flags, 3 );

			// The groove is 4 pixels thick, centred across the track. It runs from the thumb's
			// centre at MinValue to its centre at MaxValue, which is Travel + 1 pixels. With
			// TrackAcross 5 and thickness 10, it covers 8 to 11.
			int start = el.TrackStart + el.ThumbWidth / 2;
			int across = el.TrackAcross + el.TrackThickness / 2 - 2;
			Rectangle groove = el.Map( start, across, el.Travel + 1, 4 );
			Fill( g, app.BackColor.IsEmpty ? SystemColors.Window : app.BackColor, groove );

			if ( TrackBarViewStyle.Range == this.Editor.ViewStyle )
			{
				// The fill length is the thumb's offset from TrackStart, so it is 0 at MinValue
				// and Travel at MaxValue.
				int length = el.PositionOf( this.Editor.GetElementValue( el ) ) - el.TrackStart;
				Fill( g, app.ForeColor.IsEmpty ? SystemColors.Highlight : app.ForeColor, el.Map( start, across, length, 4 ) );
			}

			// The border is drawn last, so it stays visible over both fills.
			ControlPaint.DrawBorder( g, groove, app.BorderColor.IsEmpty ? SystemColors.ControlDark : app.BorderColor, ButtonBorderStyle.Solid );
		}

		protected override bool OnMouseDown( MouseEventArgs e )
		{
			// Returning false for other buttons lets ProcessMouseDown offer the press to the
			// ancestors.
			if ( MouseButtons.Left != e.Button )
				return false;

			this.Element.ClickTrack( e.Location );
			return true;
		}
	}

	#endregion // TrackBarTrackUIElement

	#region TrackBarTickmarksUIElement

	/// <summary>
	/// The major or minor tick marks: one at MinValue and every Frequency units after it, the
	/// major ones also at MaxValue. Marks closer than 2 pixels are left out.
	/// </summary>
	internal class TrackBarTickmarksUIElement : TrackBarPartUIElement
	{
		private bool major;

		internal TrackBarTickmarksUIElement( TrackBarEmbeddableUIElement parent, bool major ) : base( parent )
		{
			this.major = major;
		}

		protected override void DrawForeground( Graphics g, ref AppearanceData appearance )
		{
			TrackBarEmbeddableUIElement el = this.Element;
			TickmarkSettings settings = this.major ? this.Editor.TickmarkSettingsMajor : this.Editor.TickmarkSettingsMinor;
			// Frequency when positive, otherwise LargeChange for the major marks or SmallChange
			// for the minor ones.
			int step = settings.Frequency > 0 ? settings.Frequency : this.major ? this.Editor.LargeChange : this.Editor.SmallChange;
			int length = this.major ? TrackBarEditor.MajorTickLength : TrackBarEditor.MinorTickLength;
			long range = (long)el.MaxValue - el.MinValue;
			// Marks would be step * Travel / range pixels apart, so they are skipped when that is
			// under 2. With range 100 and Travel 184, a step of 1 gives 184 < 200 and draws
			// nothing, while a step of 2 draws. A step of 0 or less would keep the loop from
			// advancing.
			if ( step <= 0 || (long)step * el.Travel < 2 * range )
				return;

			using ( SolidBrush brush = new SolidBrush( el.ResolveColor( settings.Color ) ) )
			{
				// A long counter cannot overflow when adding step near int.MaxValue. Each mark is
				// 1 pixel wide at the thumb's centre for that value.
				for ( long v = el.MinValue; v <= el.MaxValue; v += step )
					g.FillRectangle( brush, el.Map( el.PositionOf( (int)v ) + el.ThumbWidth / 2, el.TickAcross, 1, length ) );

				// The range need not be a multiple of step, so the major marks always get one at
				// MaxValue. When it is a multiple, the mark is drawn twice in the same place.
				if ( this.major )
					g.FillRectangle( brush, el.Map( el.PositionOf( el.MaxValue ) + el.ThumbWidth / 2, el.TickAcross, 1, length ) );
			}
		}
	}

	#endregion // TrackBarTickmarksUIElement

	#region TrackBarMidpointUIElement

	/// <summary>
	/// A mark 3 pixels wide at the middle of the track.
	/// </summary>
	internal class TrackBarMidpointUIElement : TrackBarPartUIElement
	{
		internal TrackBarMidpointUIElement( TrackBarEmbeddableUIElement parent ) : base( parent )
		{
		}

		protected override void DrawForeground( Graphics g, ref AppearanceData appearance )
		{
			Fill( g, this.Element.ResolveColor( this.Editor.MidpointSettings.Color ), this.Rect );
		}
	}

	#endregion // TrackBarMidpointUIElement

	#region TrackBarButtonUIElement

	/// <summary>
	/// The decrement (left or bottom) or increment (right or top) button; a press moves the
	/// value by SmallChange.
	/// </summary>
	internal class TrackBarButtonUIElement : TrackBarPartUIElement
	{
		private bool increment;
		private bool pressed;

		internal TrackBarButtonUIElement( TrackBarEmbeddableUIElement parent, bool increment ) : base( parent )
		{
			this.increment = increment;
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The button background is always Control, whatever the appearances say.
			appearance.BackColor = SystemColors.Control;
		}

		protected override void DrawForeground( Graphics g, ref AppearanceData appearance )
		{
			TrackBarEmbeddableUIElement el = this.Element;
			el.DrawButtonBorder( g, this.Rect, this.pressed );

			Rectangle r = this.Rect;
			// The arrow's half-size is a quarter of the button's smaller side, at least 2. For a
			// horizontal track, d points the tip right for increment. For a vertical track, screen
			// Y grows downward, so increment puts the tip above the centre.
			int s = Math.Max( 2, Math.Min( r.Width, r.Height ) / 4 );
			Point c = new Point( r.X + r.Width / 2, r.Y + r.Height / 2 );
			int d = this.increment ? 1 : -1;
			Point[] arrow = el.IsHorizontal
				? new Point[] { new Point( c.X + d * s, c.Y ), new Point( c.X - d * s, c.Y - s ), new Point( c.X - d * s, c.Y + s ) }
				: new Point[] { new Point( c.X, c.Y - d * s ), new Point( c.X - s, c.Y + d * s ), new Point( c.X + s, c.Y + d * s ) };

			using ( SolidBrush brush = new SolidBrush( el.ResolveColor( this.Editor.ButtonSettings.Color ) ) )
				g.FillPolygon( brush, arrow );
		}

		protected override bool OnMouseDown( MouseEventArgs e )
		{
			if ( MouseButtons.Left != e.Button )
				return false;

			// Returning true makes this button the capture, so its OnMouseUp clears pressed even
			// when the release happens elsewhere.
			this.pressed = true;
			this.DirtyChildElements( );
			this.Editor.PerformAction( this.increment ? TrackBarAction.SmallIncrement : TrackBarAction.SmallDecrement, false, false );
			return true;
		}

		protected override void OnMouseUp( MouseEventArgs e )
		{
			this.pressed = false;
			this.DirtyChildElements( );
		}
	}

	#endregion // TrackBarButtonUIElement

	#region TrackBarThumbUIElement

	/// <summary>
	/// The thumb, drawn as a button with the thumb appearances for its state. Dragging it moves
	/// the value to the thumb's position.
	/// </summary>
	internal class TrackBarThumbUIElement : TrackBarPartUIElement
	{
		private bool hot;
		private bool pressed;
		private int grabOffset;

		internal TrackBarThumbUIElement( TrackBarEmbeddableUIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Pressed, then hot-tracked, then the plain thumb appearance; the BackColor defaults to
		/// Highlight for a borderless thumb, else Control.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( this.pressed )
				this.Editor.MergeAppearances( ref appearance, ref requestedProps, 2 );
			if ( this.hot )
				this.Editor.MergeAppearances( ref appearance, ref requestedProps, 1 );
			this.Editor.MergeAppearances( ref appearance, ref requestedProps, 0 );

			// BackColor is defaulted only when no merged appearance has resolved it.
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
				appearance.BackColor = UIElementButtonStyle.FlatBorderless == this.Element.ButtonStyle ? SystemColors.Highlight : SystemColors.Control;
		}

		protected override void DrawForeground( Graphics g, ref AppearanceData appearance )
		{
			this.Element.DrawButtonBorder( g, this.Rect, this.pressed );
		}

		protected override void OnMouseEnter( )
		{
			this.hot = true;
			this.DirtyChildElements( );
		}

		protected override void OnMouseLeave( )
		{
			this.hot = false;
			this.DirtyChildElements( );
		}

		protected override bool OnMouseDown( MouseEventArgs e )
		{
			if ( MouseButtons.Left != e.Button )
				return false;

			TrackBarEmbeddableUIElement el = this.Element;
			this.pressed = true;
			// This keeps the distance from the thumb's start to the press point. A thumb grabbed 4
			// pixels in stays 4 pixels behind the cursor instead of jumping.
			this.grabOffset = el.AlongOf( e.Location ) - el.PositionOf( this.Editor.GetElementValue( el ) );
			this.DirtyChildElements( );
			return true;
		}

		protected override void OnMouseMove( MouseEventArgs e )
		{
			if ( this.pressed )
				this.Editor.SetEditorValue( this.Element.ValueAt( this.Element.AlongOf( e.Location ) - this.grabOffset ), null );
		}

		protected override void OnMouseUp( MouseEventArgs e )
		{
			this.pressed = false;
			this.DirtyChildElements( );
		}
	}

	#endregion // TrackBarThumbUIElement
}
