using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A tooltip for a control: a title, a text and an optional image, shown in a top-most
	/// window beside a point, as a rectangle or as a balloon whose callout points at it.
	/// </summary>
	public class ToolTip
	{
		#region Members

		private Control owningControl;
		private ToolTipWindow window;
		private string title, text;
		private Image image;
		private ToolTipDisplayStyle displayStyle;
		private ToolTipBorderStyle borderStyle;
		private ToolTipTextStyle toolTipTextStyle;
		private StringFormat stringFormat = new StringFormat( );
		private StringFormat titleStringFormat = new StringFormat( StringFormatFlags.NoWrap );

		/// <summary>
		/// The width the title and the text wrap at; set by Show from the screen.
		/// </summary>
		internal int adjustInfo = short.MaxValue;

		#endregion // Members

		public ToolTip( Control owningControl )
		{
			this.owningControl = owningControl;
		}

		#region Properties

		/// <summary>
		/// The control the tooltip is for; its TextRenderingMode and font apply.
		/// </summary>
		public Control OwningControl { get { return this.owningControl; } }

		/// <summary>
		/// The tooltip window while shown, else null.
		/// </summary>
		public Control Control { get { return this.window; } }

		public string ToolTipTitle { get { return this.title; } set { this.title = value; } }

		public string ToolTipText { get { return this.text; } set { this.text = value; } }

		/// <summary>
		/// The image drawn before the title.
		/// </summary>
		public Image CustomToolTipImage { get { return this.image; } set { this.image = value; } }

		public ToolTipDisplayStyle DisplayStyle { get { return this.displayStyle; } set { this.displayStyle = value; } }

		public ToolTipBorderStyle BorderStyle { get { return this.borderStyle; } set { this.borderStyle = value; } }

		public ToolTipTextStyle ToolTipTextStyle { get { return this.toolTipTextStyle; } set { this.toolTipTextStyle = value; } }

		internal bool IsBalloon { get { return ToolTipDisplayStyle.BalloonTip == this.DisplayStyle; } }

		internal bool IsOffice2007 { get { return ToolTipDisplayStyle.Office2007 == this.DisplayStyle; } }

		internal bool IsWindowsVista { get { return ToolTipDisplayStyle.WindowsVista == this.DisplayStyle; } }

		internal ToolTipBorderStyle BorderStyleUnresolved { get { return this.BorderStyle; } }

		internal StringFormat StringFormat { get { return this.stringFormat; } }

		internal StringFormat TitleStringFormat { get { return this.titleStringFormat; } }

		#endregion // Properties

		#region Borders and margins

		/// <summary>
		/// The border width of both sides together.
		/// </summary>
		internal int TotalBorderWidth
		{
			get { return 2 * DrawUtility.GetBorderThickness( new ToolTipMetrics( this ).GetResolvedBorderStyle( ) ); }
		}

		/// <summary>
		/// The space between border and content: 4 pixels at the sides and 3 at the top and
		/// bottom, 4 more on each side of a balloon.
		/// </summary>
		internal int LeftMarginResolved { get { return this.IsBalloon ? 8 : 4; } }

		internal int RightMarginResolved { get { return this.LeftMarginResolved; } }

		internal int TopMarginResolved { get { return this.IsBalloon ? 7 : 3; } }

		internal int BottomMarginResolved { get { return this.TopMarginResolved; } }

		/// <summary>
		/// Grows rect by the border and margins per side times factor; -1 shrinks it.
		/// </summary>
		internal void InflateForBorderAndMargin( ref Rectangle rect, int factor )
		{
			int b = this.TotalBorderWidth / 2;
			rect = Rectangle.FromLTRB(
				rect.Left - factor * ( b + this.LeftMarginResolved ),
				rect.Top - factor * ( b + this.TopMarginResolved ),
				rect.Right + factor * ( b + this.RightMarginResolved ),
				rect.Bottom + factor * ( b + this.BottomMarginResolved ) );
		}

		#endregion // Borders and margins

		#region Appearance and fonts

		internal void GetResolvedToolTipAppearance( ref AppearanceData data )
		{
			this.ResolveDefaults( ref data, AppearancePropFlags.AllRender );
		}

		internal void GetResolvedToolTipTitleAppearance( ref AppearanceData data )
		{
			this.ResolveDefaults( ref data, AppearancePropFlags.AllRender );
		}

		private void ResolveDefaults( ref AppearanceData data, AppearancePropFlags flags )
		{
			bool vistaOr2007 = this.IsOffice2007 || this.IsWindowsVista;
			if ( 0 != ( flags & AppearancePropFlags.BackColor ) )
				data.BackColor = vistaOr2007 ? Color.White : SystemColors.Info;
			if ( 0 != ( flags & AppearancePropFlags.ForeColor ) )
				data.ForeColor = SystemColors.InfoText;
			if ( 0 != ( flags & AppearancePropFlags.BorderColor ) )
				data.BorderColor = vistaOr2007 ? Color.FromArgb( 118, 118, 118 ) : SystemColors.InfoText;
		}

		/// <summary>
		/// The owning control's font; bold, and to be disposed, for the title.
		/// </summary>
		internal Font GetToolTipFont( bool title, ref AppearanceData appearance, out bool dispose )
		{
			Font f = null != this.owningControl ? this.owningControl.Font : System.Windows.Forms.Control.DefaultFont;
			dispose = title;
			return title ? new Font( f, FontStyle.Bold ) : f;
		}

		#endregion // Appearance and fonts

		#region Measuring

		/// <summary>
		/// The title row: image, 2 pixels and title text wide plus the borders and margins,
		/// as high as the taller of image and text; no height without title or image.
		/// </summary>
		internal Size CalcTitleSize( Graphics g, int maxWidth )
		{
			AppearanceData data = new AppearanceData( );
			this.GetResolvedToolTipTitleAppearance( ref data );

			Size size = Size.Empty;
			if ( !string.IsNullOrEmpty( this.title ) )
			{
				bool dispose;
				Font f = this.GetToolTipFont( true, ref data, out dispose );
				size = DrawUtility.MeasureString( g, this.title, f, maxWidth, this.titleStringFormat, DrawUtility.GetGdiDrawStringFlags( this.owningControl ) );
				if ( dispose )
					f.Dispose( );
			}

			Image img = data.GetImage( null );
			if ( null == img )
				img = this.image;

			if ( null != img )
				size = new Size( size.Width + img.Width + 2, Math.Max( size.Height, img.Height ) );

			size.Width += this.TotalBorderWidth + this.LeftMarginResolved + this.RightMarginResolved;
			return size;
		}

		private Size CalcBalloonSize( int maxWidth )
		{
			int extraWidth = this.TotalBorderWidth + this.LeftMarginResolved + this.RightMarginResolved;
			AppearanceData data = new AppearanceData( );
			this.GetResolvedToolTipAppearance( ref data );

			using ( Bitmap b = new Bitmap( 1, 1 ) )
			using ( Graphics g = Graphics.FromImage( b ) )
			{
				Size title = this.CalcTitleSize( g, maxWidth );
				bool dispose;
				Font f = this.GetToolTipFont( false, ref data, out dispose );
				Size text = DrawUtility.MeasureString( g, this.text, f, maxWidth, this.stringFormat, DrawUtility.GetGdiDrawStringFlags( this.owningControl ) );
				if ( dispose )
					f.Dispose( );

				int divider = title.Width > extraWidth || title.Height > 0 ? title.Height + 2 : 0;
				return new Size( Math.Max( title.Width, text.Width + extraWidth ),
					divider + text.Height + this.TotalBorderWidth + this.TopMarginResolved + this.BottomMarginResolved );
			}
		}

		#endregion // Measuring

		#region Show / Hide

		/// <summary>
		/// Shows the tooltip beside targetPoint: below it, or above it where the screen ends;
		/// a balloon's callout points at it.
		/// </summary>
		public void Show( Point targetPoint )
		{
			this.Hide( );

			Rectangle screen = Screen.FromPoint( targetPoint ).WorkingArea;
			ToolTipMetrics m = new ToolTipMetrics( this );
			this.adjustInfo = screen.Width - this.TotalBorderWidth - this.LeftMarginResolved - this.RightMarginResolved;
			m.BalloonSize = this.CalcBalloonSize( this.adjustInfo );

			if ( this.IsBalloon )
			{
				// The edge distance grows with the width, so the width is widened until it holds.
				int minWidth;
				while ( m.BalloonSize.Width < ( minWidth = 2 * m.MinimumCalloutDistanceFromEdge + m.CalloutSize.Width + 1 ) )
					m.BalloonSize = new Size( minWidth, m.BalloonSize.Height );
			}

			Size total = m.TotalSize;
			int x = this.IsBalloon ? targetPoint.X - m.MinimumCalloutDistanceFromEdge : targetPoint.X;
			x = Math.Max( screen.Left, Math.Min( x, screen.Right - total.Width ) );

			bool below = targetPoint.Y + total.Height <= screen.Bottom;
			int y = below ? targetPoint.Y : targetPoint.Y - total.Height + ( this.IsBalloon ? 1 : 0 );
			m.CalloutVAlignment = !this.IsBalloon ? ToolTipMetrics.CalloutVAlign.None
				: below ? ToolTipMetrics.CalloutVAlign.Top : ToolTipMetrics.CalloutVAlign.Bottom;

			m.TargetPoint = targetPoint;
			m.Location = new Point( x, y );

			this.window = new ToolTipWindow( m.GetToolTipImage( false ) );
			this.window.Bounds = m.FinalRect;
			this.window.Region = m.GetToolTipRegion( );

			// Showing a window may take the focus where ShowWithoutActivation is not honoured, so
			// the owning control gets it back.
			bool hadFocus = null != this.OwningControl && this.OwningControl.Focused;
			this.window.Show( );
			if ( hadFocus )
				this.OwningControl.Focus( );
		}

		/// <summary>
		/// Closes the tooltip window.
		/// </summary>
		public void Hide( )
		{
			if ( null != this.window )
			{
				this.window.Close( );
				this.window.Dispose( );
				this.window = null;
			}
		}

		#endregion // Show / Hide

		#region ToolTipWindow

		private class ToolTipWindow : Form
		{
			private Bitmap image;

			internal ToolTipWindow( Bitmap image )
			{
				this.image = image;
				this.FormBorderStyle = FormBorderStyle.None;
				this.StartPosition = FormStartPosition.Manual;
				this.ShowInTaskbar = false;
				this.TopMost = true;
				this.MinimumSize = Size.Empty;
			}

			protected override bool ShowWithoutActivation { get { return true; } }

			protected override void OnPaintBackground( PaintEventArgs e )
			{
			}

			protected override void OnPaint( PaintEventArgs e )
			{
				e.Graphics.DrawImageUnscaled( this.image, 0, 0 );
			}

			protected override void Dispose( bool disposing )
			{
				if ( disposing )
					this.image.Dispose( );

				base.Dispose( disposing );
			}
		}

		#endregion // ToolTipWindow
	}
}
