using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region DrawUtility

	/// <summary>
	/// Drawing helpers shared by the elements and the tooltip.
	/// </summary>
	public static class DrawUtility
	{
		private static bool useGDIPlusTextRendering;

		/// <summary>
		/// True draws text with GDI+ where a control leaves its TextRenderingMode at Default.
		/// </summary>
		public static bool UseGDIPlusTextRendering
		{
			get { return useGDIPlusTextRendering; }
			set { useGDIPlusTextRendering = value; }
		}

		#region GetRoundedRectPath

		/// <summary>
		/// An outline along the rectangle's outer pixels (to Right - 1 and Bottom - 1) with
		/// corners of the given radius; a radius of 1, whose arc would round no pixel, cuts
		/// each corner pixel off with a diagonal.
		/// </summary>
		public static GraphicsPath GetRoundedRectPath( Rectangle rect, int radius )
		{
			GraphicsPath path = new GraphicsPath( );
			int right = rect.Right - 1, bottom = rect.Bottom - 1;
			int d = Math.Min( 2 * radius, Math.Min( right - rect.Left, bottom - rect.Top ) );

			if ( d <= 0 )
			{
				path.AddRectangle( Rectangle.FromLTRB( rect.Left, rect.Top, right, bottom ) );
				return path;
			}

			if ( d <= 2 )
			{
				int c = d / 2;
				path.AddPolygon( new Point[] {
					new Point( rect.Left + c, rect.Top ), new Point( right - c, rect.Top ),
					new Point( right, rect.Top + c ), new Point( right, bottom - c ),
					new Point( right - c, bottom ), new Point( rect.Left + c, bottom ),
					new Point( rect.Left, bottom - c ), new Point( rect.Left, rect.Top + c ) } );
				return path;
			}

			path.AddArc( rect.Left, rect.Top, d, d, 180, 90 );
			path.AddArc( right - d, rect.Top, d, d, 270, 90 );
			path.AddArc( right - d, bottom - d, d, d, 0, 90 );
			path.AddArc( rect.Left, bottom - d, d, d, 90, 90 );
			path.CloseFigure( );
			return path;
		}

		#endregion // GetRoundedRectPath

		#region DrawBackColor / DrawImageBackground

		/// <summary>
		/// Fills rect with the appearance's BackColor, where set.
		/// </summary>
		public static void DrawBackColor( Control control, Graphics g, ref AppearanceData appearance, Rectangle rect, Rectangle invalidRect, bool enabled )
		{
			if ( !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				return;

			rect.Intersect( invalidRect );
			using ( SolidBrush brush = new SolidBrush( appearance.BackColor ) )
				g.FillRectangle( brush, rect );
		}

		/// <summary>
		/// Stretches the appearance's ImageBackground over rect.
		/// </summary>
		public static void DrawImageBackground( Graphics g, ref AppearanceData appearance, AlphaBlendMode alphaBlendMode, Rectangle rect, Control control, Rectangle invalidRect, ImageAttributes imageAttributes, bool enabled )
		{
			Image image = appearance.ImageBackground;
			if ( null == image || !rect.IntersectsWith( invalidRect ) )
				return;

			GraphicsState state = g.Save( );
			g.SetClip( invalidRect, CombineMode.Intersect );
			g.DrawImage( image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttributes );
			g.Restore( state );
		}

		#endregion // DrawBackColor / DrawImageBackground

		#region Borders

		internal static int GetBorderThickness( UIElementBorderStyle style )
		{
			return UIElementBorderStyle.None == style || UIElementBorderStyle.Default == style ? 0 : 1;
		}

		/// <summary>
		/// Solid draws a line of BorderColor; RaisedSoft lights the top and left sides and
		/// darkens the others, from BorderColor3DBase (Control when unset).
		/// </summary>
		public static void DrawBorders( Graphics g, UIElementBorderStyle borderStyle, Border3DSide sides, ref AppearanceData appearance, AlphaBlendMode alphaBlendMode, Rectangle rect, Rectangle invalidRect, ColorRenderMode colorRenderMode )
		{
			if ( 0 == GetBorderThickness( borderStyle ) || !rect.IntersectsWith( invalidRect ) )
				return;

			Color light, dark;
			if ( UIElementBorderStyle.Solid == borderStyle )
				light = dark = appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor ) ? appearance.BorderColor : SystemColors.WindowFrame;
			else
			{
				Color baseColor = appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) ? appearance.BorderColor3DBase : SystemColors.Control;
				light = ControlPaint.LightLight( baseColor );
				dark = ControlPaint.Dark( baseColor );
			}

			int r = rect.Right - 1, b = rect.Bottom - 1;
			using ( Pen lp = new Pen( light ) )
			using ( Pen dp = new Pen( dark ) )
			{
				if ( 0 != ( sides & Border3DSide.Left ) ) g.DrawLine( lp, rect.Left, rect.Top, rect.Left, b );
				if ( 0 != ( sides & Border3DSide.Top ) ) g.DrawLine( lp, rect.Left, rect.Top, r, rect.Top );
				if ( 0 != ( sides & Border3DSide.Right ) ) g.DrawLine( dp, r, rect.Top, r, b );
				if ( 0 != ( sides & Border3DSide.Bottom ) ) g.DrawLine( dp, rect.Left, b, r, b );
			}
		}

		#endregion // Borders

		#region Alignment

		/// <summary>
		/// Places rect horizontally in container; Default is Left.
		/// </summary>
		public static void AdjustHAlign( HAlign hAlign, ref Rectangle rect, Rectangle container )
		{
			if ( HAlign.Center == hAlign )
				rect.X = container.X + ( container.Width - rect.Width ) / 2;
			else if ( HAlign.Right == hAlign )
				rect.X = container.Right - rect.Width;
			else
				rect.X = container.X;
		}

		/// <summary>
		/// Places rect vertically in container; Default is Middle.
		/// </summary>
		public static void AdjustVAlign( VAlign vAlign, ref Rectangle rect, Rectangle container )
		{
			if ( VAlign.Top == vAlign )
				rect.Y = container.Y;
			else if ( VAlign.Bottom == vAlign )
				rect.Y = container.Bottom - rect.Height;
			else
				rect.Y = container.Y + ( container.Height - rect.Height ) / 2;
		}

		#endregion // Alignment

		#region Text

		/// <summary>
		/// UseGdi when the control (an UltraControlBase) asks for GDI, or leaves it to the
		/// default while UseGDIPlusTextRendering is false.
		/// </summary>
		public static GdiDrawStringFlags GetGdiDrawStringFlags( Control control )
		{
			UltraControlBase c = control as UltraControlBase;
			TextRenderingMode mode = null != c ? c.TextRenderingMode : TextRenderingMode.Default;

			if ( TextRenderingMode.Default == mode )
				mode = UseGDIPlusTextRendering ? TextRenderingMode.GDIPlus : TextRenderingMode.GDI;

			return TextRenderingMode.GDI == mode ? GdiDrawStringFlags.UseGdi : GdiDrawStringFlags.None;
		}

		public static void DrawString( Graphics g, string text, Font font, Brush brush, Rectangle rect, StringFormat format, GdiDrawStringFlags flags )
		{
			if ( 0 != ( flags & GdiDrawStringFlags.UseGdi ) )
			{
				// GDI text colours have no alpha.
				Color c = brush is SolidBrush ? ( (SolidBrush)brush ).Color : SystemColors.ControlText;
				TextRenderer.DrawText( g, text, font, rect, Color.FromArgb( c.R, c.G, c.B ), GetTextFormatFlags( format ) );
			}
			else
				g.DrawString( text, font, brush, rect, format );
		}

		/// <summary>
		/// The size DrawString needs for text wrapped at maxWidth.
		/// </summary>
		public static Size MeasureString( Graphics g, string text, Font font, int maxWidth, StringFormat format, GdiDrawStringFlags flags )
		{
			if ( string.IsNullOrEmpty( text ) )
				return Size.Empty;

			if ( 0 != ( flags & GdiDrawStringFlags.UseGdi ) )
				return TextRenderer.MeasureText( g, text, font, new Size( maxWidth, int.MaxValue ), GetTextFormatFlags( format ) );

			return Size.Ceiling( g.MeasureString( text, font, maxWidth, format ) );
		}

		private static TextFormatFlags GetTextFormatFlags( StringFormat format )
		{
			TextFormatFlags f = TextFormatFlags.NoPrefix;
			if ( 0 == ( format.FormatFlags & StringFormatFlags.NoWrap ) )
				f |= TextFormatFlags.WordBreak;

			switch ( format.Alignment )
			{
				case StringAlignment.Center: f |= TextFormatFlags.HorizontalCenter; break;
				case StringAlignment.Far: f |= TextFormatFlags.Right; break;
			}

			switch ( format.LineAlignment )
			{
				case StringAlignment.Center: f |= TextFormatFlags.VerticalCenter; break;
				case StringAlignment.Far: f |= TextFormatFlags.Bottom; break;
			}

			return f;
		}

		#endregion // Text
	}

	#endregion // DrawUtility

	#region Utilities

	public static class Utilities
	{
		/// <summary>
		/// The plain colour a system colour currently stands for.
		/// </summary>
		public static Color GetNonSystemColor( Color color )
		{
			return color.IsSystemColor ? Color.FromArgb( color.ToArgb( ) ) : color;
		}
	}

	#endregion // Utilities

	#region ImageRegion

	/// <summary>
	/// The region of a bitmap's pixels that are not the key colour.
	/// </summary>
	public class ImageRegion
	{
		private Region region;

		public ImageRegion( Bitmap bitmap, Color keyColor )
		{
			int key = keyColor.ToArgb( );
			Rectangle all = new Rectangle( Point.Empty, bitmap.Size );
			BitmapData data = bitmap.LockBits( all, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb );
			int[] row = new int[bitmap.Width];

			using ( GraphicsPath path = new GraphicsPath( ) )
			{
				for ( int y = 0; y < bitmap.Height; y++ )
				{
					System.Runtime.InteropServices.Marshal.Copy( new IntPtr( data.Scan0.ToInt64( ) + (long)y * data.Stride ), row, 0, row.Length );

					for ( int x = 0; x < row.Length; x++ )
					{
						if ( row[x] == key )
							continue;

						int start = x;
						while ( x < row.Length && row[x] != key )
							x++;

						path.AddRectangle( new Rectangle( start, y, x - start, 1 ) );
					}
				}

				bitmap.UnlockBits( data );
				this.region = new Region( path );
			}
		}

		public Region Region { get { return this.region; } }
	}

	#endregion // ImageRegion
}
