/*
 * Holds a tooltip's computed balloon size, location, target point and callout direction, and
 * renders the tooltip into a bitmap from them. GetToolTipImage builds an outline path: a rounded
 * rectangle, or for balloons a polygon with Bezier corners plus a callout triangle spliced into
 * its top or bottom edge. With regionShapeImage set it paints only a black shape on magenta;
 * otherwise it paints background, border, title image, title and body text. GetToolTipRegion turns
 * that mask into a Region. CalloutSize, TotalSize and ContentRect are recomputed on every read
 * from balloonSize and the tooltip's IsBalloon, so BalloonSize, Location, TargetPoint and
 * CalloutVAlignment should be set before drawing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace Infragistics.Win
{
	/// <summary>
	/// Encapsulates an intermediate calculated size and location of a <see cref="ToolTipManager"/>.
	/// </summary>
	internal class ToolTipMetrics
	{
		#region Private Data Members

		private ToolTip toolTip;

		private ToolTipMetrics.CalloutVAlign calloutVAlignment;

		private Size balloonSize = Size.Empty;

		private Point location = Point.Empty;

		/// <summary>
		/// Starts at the (-1, -1) nullTargetPoint until a caller assigns a real target.
		/// </summary>
		private Point targetPoint = nullTargetPoint;

		internal static readonly Point nullTargetPoint = new Point( -1, -1 );

		/// <summary>
		/// These static limits are not readonly, so changing them affects every instance; the
		/// callout side is clamped between minCalloutSize and maxCalloutSize.
		/// </summary>
		internal static int roundedCornerRadiusForBalloon = 7;

		internal static int roundedCornerRadiusForOffice2007 = 1;

		internal static int maxCalloutSize = 22;

		internal static int minCalloutSize = 11;

		/// <summary>
		/// Pixel gap added below the title before the body text begins.
		/// </summary>
		private const int TITLE_DIVIDER = 2;

		#endregion //Private Data Members

		#region Constructor

		internal ToolTipMetrics( ToolTip toolTip )
		{
			this.toolTip = toolTip;
		}

		#endregion // Constructor

		#region Private Properties

		#region ContentRect

		public Rectangle ContentRect
		{
			get
			{
				// Starts as the whole balloon at the origin; when the callout sits above the
				// balloon the rect moves down by the callout height, so text never overlaps the
				// callout.
				Rectangle rect = new Rectangle( Point.Empty, this.BalloonSize );

				if ( this.toolTip.IsBalloon && this.CalloutVAlignment == CalloutVAlign.Top )
				{
					rect.Offset( 0, this.CalloutSize.Height );
				}

				// A factor of -1 is passed so the rect is adjusted by the border and margin widths
				// to give the text area.
				this.toolTip.InflateForBorderAndMargin( ref rect, -1 );

				return rect;
			}
		}

		#endregion // ContentRect

		#region BalloonSize

		public Size BalloonSize
		{
			get
			{
				return this.balloonSize;
			}
			set
			{
				// The height limit is reduced by maxCalloutSize for balloons so that balloon
				// height plus the callout (at most 22) still fits in short.MaxValue; e.g. a
				// requested height of 40000 is stored as 32745. No lower bound is applied.
				int adjust = this.toolTip.IsBalloon
					? maxCalloutSize
					: 0;

				this.balloonSize = new Size( Math.Min( value.Width, short.MaxValue ),
					Math.Min( value.Height, short.MaxValue - adjust ) );
			}
		}

		#endregion // BalloonSize

		#region CalloutSize

		public Size CalloutSize
		{
			get
			{
				if ( !this.toolTip.IsBalloon )
					return Size.Empty;

				// The callout is a square whose side is a third of the balloon height, clamped to
				// 11..22: height 45 gives 15x15, 90 gives 22x22, 20 gives 11x11.
				return ToolTipMetrics.GetCalloutSize( this.BalloonSize );
			}
		}

		#endregion // CalloutSize

		#region MinimumCalloutDistanceFromEdge
		public int MinimumCalloutDistanceFromEdge
		{
			get
			{
				if ( !this.toolTip.IsBalloon )
					return 0;

				// From the balloon width: 8 for balloons narrower than 33, rising to 12 from 45 on.
				return GetMinimumCalloutOffDistanceFromEdge( this.BalloonSize ) - 3;
			}
		}

		#endregion //MinimumCalloutDistanceFromEdge

		#region CalloutVAlignment

		public CalloutVAlign CalloutVAlignment
		{
			get
			{

				return this.calloutVAlignment;
			}
			set
			{
				this.calloutVAlignment = value;
			}
		}

		#endregion // CalloutVAlignment

		#region Location

		public Point Location
		{
			get
			{
				return this.location;
			}
			set
			{
				this.location = value;
			}
		}

		#endregion // Location

		#region TargetPoint

		public Point TargetPoint
		{
			get
			{
				return this.targetPoint;
			}
			set
			{
				this.targetPoint = value;
			}
		}

		#endregion // TargetPoint

		#region FinalRect

		public Rectangle FinalRect
		{
			get
			{
				// Location plus TotalSize, so for balloons this includes the callout strip.
				return new Rectangle( this.location, this.TotalSize );
			}
		}

		#endregion // FinalRect

		#region  TotalSize

		public Size TotalSize
		{
			get
			{
				Size size = this.balloonSize;

				// The callout height is added whichever way the callout points; ContentRect and
				// GetToolTipImage decide whether that strip is above or below.
				if ( this.toolTip.IsBalloon )
					size.Height += this.CalloutSize.Height;

				return size;
			}
		}

		#endregion // TotalSize

		#endregion // Private Properties

		#region Methods

		#region Internal Methods

		#region GetToolTipImage

		public Bitmap GetToolTipImage( bool regionShapeImage )
		{
			bool isBalloon = this.toolTip.IsBalloon;
			bool isOffice2007 = this.toolTip.IsOffice2007;
			bool isVista = this.toolTip.IsWindowsVista;
			bool isVistaOr2007 = isVista || isOffice2007;

			// Used only for the non-balloon bitmap; the balloon bitmap below is sized separately
			// and is one pixel taller.
			Size outputImageSize = isBalloon
				? new Size( this.balloonSize.Width, this.balloonSize.Height + this.CalloutSize.Height )
				: this.balloonSize;

			Rectangle mainBalloonRect = Rectangle.Empty;
			GraphicsPath path = null;

			if ( isBalloon )
			{
				// leave room for the callout above the balloon when it points up.
				int top = this.CalloutVAlignment == CalloutVAlign.Top
					? this.CalloutSize.Height
					: 0;

				mainBalloonRect = new Rectangle( 0, top, this.balloonSize.Width, this.balloonSize.Height );

				// The amount to inset for the 'smoothing around the corners'.
				float spacing = .4f * roundedCornerRadiusForBalloon;

				// prepare the 'polygon' describing the outline of the balloon.
				int right = mainBalloonRect.Right - 1;
				// Last pixel row and column inside the balloon rect, so the outline stays within
				// the bitmap.
				int bottom = mainBalloonRect.Bottom - 1;

				// Draw the rounded callout outline.
				PointF[] points = new PointF[]{// Top right corner.
				new PointF(mainBalloonRect.Left + ToolTipMetrics.roundedCornerRadiusForBalloon, mainBalloonRect.Top),
				new PointF(right - ToolTipMetrics.roundedCornerRadiusForBalloon, mainBalloonRect.Top),
				new PointF(right - spacing, mainBalloonRect.Top),	new PointF(right, mainBalloonRect.Top + spacing),	new PointF(right, mainBalloonRect.Top + ToolTipMetrics.roundedCornerRadiusForBalloon),

				// Bottom right corner
				new PointF(right, bottom - ToolTipMetrics.roundedCornerRadiusForBalloon),	new PointF(right, bottom - spacing), new PointF(right - spacing, bottom),	new PointF(right - ToolTipMetrics.roundedCornerRadiusForBalloon, bottom),

				// Bottom left corner.
				new PointF(mainBalloonRect.Left + ToolTipMetrics.roundedCornerRadiusForBalloon, bottom),	new PointF(mainBalloonRect.Left + spacing, bottom),	new PointF(mainBalloonRect.Left, bottom - spacing),	new PointF(mainBalloonRect.Left, bottom - ToolTipMetrics.roundedCornerRadiusForBalloon),

				// Top left corner
				new PointF(mainBalloonRect.Left, mainBalloonRect.Top + ToolTipMetrics.roundedCornerRadiusForBalloon),	new PointF(mainBalloonRect.Left, mainBalloonRect.Top + spacing),	new PointF(mainBalloonRect.Left + spacing, mainBalloonRect.Top),

				// Back to the starting point.
				new PointF(mainBalloonRect.Left + ToolTipMetrics.roundedCornerRadiusForBalloon, mainBalloonRect.Top)};

				// One type per outline point (17 each); every corner is a Line point followed by
				// three Bezier control points, which GraphicsPath needs to form one cubic curve.
				byte[] pointTypes = new byte[]{
					(byte)PathPointType.Start,
					(byte)PathPointType.Line,
					(byte)PathPointType.Bezier,		// top right corner
					(byte)PathPointType.Bezier,
					(byte)PathPointType.Bezier,
					
					(byte)PathPointType.Line,
					(byte)PathPointType.Bezier,		// bottom right corner
					(byte)PathPointType.Bezier,
					(byte)PathPointType.Bezier,
					
					(byte)PathPointType.Line,
					(byte)PathPointType.Bezier,		// bottom left corner
					(byte)PathPointType.Bezier,
					(byte)PathPointType.Bezier,
					
					(byte)PathPointType.Line,
					(byte)PathPointType.Bezier,		// top left corner
					(byte)PathPointType.Bezier,
					(byte)PathPointType.Bezier};

				// Copied into lists so the three callout points can be inserted into the outline.
				List<PointF> pts = new List<PointF>( points );
				List<byte> pointTyp = new List<byte>( pointTypes );

				// calculate the point on the balloon edge that will be used
				// to locate the callout.
				Point adjustedPoint = new Point( this.TargetPoint.X - this.Location.X, this.TargetPoint.Y - this.Location.Y );

				int topOfCalloutInset = -1;
				int leftOfCalloutInset = -1;
				int rightOfCalloutInset = -1;
				int minimumCalloutDistance = -1;
				int maximumCalloutDistanceFn = -1;
				// Reused as the minimum distance along the edge between a balloon corner and the
				// callout.
				int calloutVerticalPosition = this.MinimumCalloutDistanceFromEdge;

				// With the callout on top, the outline runs left to right along the top edge, so
				// leftOfCalloutInset is the left base vertex and the right one is added after it.
				if ( this.CalloutVAlignment == CalloutVAlign.Top )
				{
					topOfCalloutInset = mainBalloonRect.Top;

					leftOfCalloutInset = adjustedPoint.X;
					minimumCalloutDistance = calloutVerticalPosition;
					// Example: width 200 and height 60 give a 20px callout and edge distance 12,
					// so the left vertex is clamped to 12..168; target X 5 yields 12..32 and
					// target X 180 yields 168..188.
					maximumCalloutDistanceFn = mainBalloonRect.Width - ( calloutVerticalPosition + this.CalloutSize.Width );

					if ( leftOfCalloutInset < minimumCalloutDistance )
					{
						// We can't move the callout past this edge.
						leftOfCalloutInset = minimumCalloutDistance;
					}
					else if ( leftOfCalloutInset > maximumCalloutDistanceFn )
					{
						// We can't move the callout past this edge. ( right edge ).
						leftOfCalloutInset = maximumCalloutDistanceFn;
					}

					rightOfCalloutInset = leftOfCalloutInset + this.CalloutSize.Width;

					// Make sure that the right edge of the callout stays at least the minimum distasnce inside the balloon.
					if ( rightOfCalloutInset > mainBalloonRect.Width - calloutVerticalPosition )
					{
						// Only reached when the balloon is too narrow for the clamped range; the
						// callout base then spans from one edge distance to the other.
						leftOfCalloutInset = calloutVerticalPosition;
						rightOfCalloutInset = mainBalloonRect.Width - calloutVerticalPosition;
					}

				}
				else
				{
					// Top will be in term of the real bitmap not just the balloon part, so it should be the balloon bitmap height.
					topOfCalloutInset = mainBalloonRect.Bottom - 1;

					leftOfCalloutInset = adjustedPoint.X;
					minimumCalloutDistance = calloutVerticalPosition + this.CalloutSize.Width;
					maximumCalloutDistanceFn = mainBalloonRect.Width - calloutVerticalPosition;

					// Example with width 200, callout 20 and distance 12: the limits are 32..188;
					// target X 20 becomes 40 (base 20..40), while target X 5 becomes 32 (base
					// 12..32).
					if ( leftOfCalloutInset < minimumCalloutDistance )
					{
						// If the left of the callout is near the minimum value add the width
						// of the callout to give us more room for growth.
						if ( leftOfCalloutInset > calloutVerticalPosition )
							leftOfCalloutInset = minimumCalloutDistance + ( leftOfCalloutInset - calloutVerticalPosition );
						else
							leftOfCalloutInset = minimumCalloutDistance;
					}
					else if ( leftOfCalloutInset > maximumCalloutDistanceFn )
					{
						// We can't move the callout past this edge. ( right edge ).
						leftOfCalloutInset = maximumCalloutDistanceFn;
					}

					rightOfCalloutInset = leftOfCalloutInset - this.CalloutSize.Width;

					// Make sure that the left edge of the callout isn't hidden.
					if ( rightOfCalloutInset < calloutVerticalPosition )
					{
						// Fallback for narrow balloons: the base is stretched between the two edge
						// distances.
						leftOfCalloutInset = mainBalloonRect.Width - calloutVerticalPosition;
						rightOfCalloutInset = calloutVerticalPosition;
					}
				}

				// The callout needs to fit along the balloon edge.
				if ( minimumCalloutDistance < maximumCalloutDistanceFn )
				{
					// The base points lie on the balloon edge and the apex is the unclamped target
					// point, so the tip can lean sideways when the base was clamped.
					PointF[] pointArray = new PointF[]
					{	new PointF( leftOfCalloutInset, topOfCalloutInset), // vertex point for callout: corner left of center
						new PointF( adjustedPoint.X, adjustedPoint.Y ),
						new PointF( rightOfCalloutInset, topOfCalloutInset ) // vertex point for callout: corner right of center
					};

					// Index 1 falls right after the top-left start point, on the top edge; index 9
					// falls right after the bottom-right corner curve, at the start of the bottom
					// edge.
					int insertAt = ( this.CalloutVAlignment == CalloutVAlign.Top ? 1 : 9 );

					for ( int i = 0; i < pointArray.Length; i++ )
					{
						pts.Insert( insertAt + i, pointArray[i] );
						pointTyp.Insert( insertAt + i, (byte)PathPointType.Line );
					}
				}

				points = pts.ToArray();
				pointTypes = pointTyp.ToArray();

				// Built only after the insertion so points and types stay the same length and in
				// step.
				path = new GraphicsPath( points, pointTypes );
			}
			else
			{
				mainBalloonRect = new Rectangle( 0, 0, this.balloonSize.Width, this.balloonSize.Height );
				// Non-balloon tooltips use a plain rounded rectangle with the Office 2007 radius
				// of 1.
				path = DrawUtility.GetRoundedRectPath( mainBalloonRect, ToolTipMetrics.roundedCornerRadiusForOffice2007 );
			}

			// The balloon bitmap is balloon height plus callout height plus one extra row.
			Bitmap resultImage = isBalloon
				? new Bitmap( mainBalloonRect.Width, mainBalloonRect.Height + this.CalloutSize.Height + 1 )
				: new Bitmap( outputImageSize.Width, outputImageSize.Height );

			AppearanceData appearance = new AppearanceData( );
			toolTip.GetResolvedToolTipAppearance( ref appearance );

			// Both the path and the Graphics are disposed when drawing ends.
			using ( path )
			using ( Graphics g = Graphics.FromImage( resultImage ) )
			{
				// Mask mode: magenta background with a black filled and outlined shape, which
				// GetToolTipRegion uses to separate the shape from the background.
				if ( regionShapeImage )
				{
					g.Clear( Color.Magenta );

					Color color2BeUsed = Color.Black;

                    using ( SolidBrush backBrush = new SolidBrush ( color2BeUsed ) )
                        g.FillPath( backBrush, path );

					g.DrawPath( System.Drawing.Pens.Black, path );
				}
				else
				{
					Rectangle outputImageRect = new Rectangle( Point.Empty, resultImage.Size );

					// The Info color shows wherever the appearance draws no background of its own;
					// background color and image then cover the whole bitmap, not just the path.
					g.Clear( System.Drawing.SystemColors.Info );

					DrawUtility.DrawBackColor( this.toolTip.Control, g, ref appearance, outputImageRect, outputImageRect, true );
					DrawUtility.DrawImageBackground( g, ref appearance, AlphaBlendMode.Optimized, outputImageRect, this.toolTip.Control, outputImageRect, null, true );

					UIElementBorderStyle resolvedBorderAppearance = this.GetResolvedBorderStyle( );
					if ( UIElementBorderStyle.None != resolvedBorderAppearance )
					{
						// Balloon and Vista/Office 2007 styles outline the same path used for the
						// shape; other styles draw rectangular borders, with the hard-coded raised
						// look used only when no 3D base color is set.
						if ( isBalloon || isVistaOr2007 )
						{
							using ( Pen borderPen = new Pen( appearance.BorderColor ) )
								g.DrawPath( borderPen, path );
						}

						else if ( UIElementBorderStyle.RaisedSoft == resolvedBorderAppearance
							&& !appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) )
						{
							ToolTipMetrics.DrawRaisedBorders( g, outputImageRect );
						}

						else
						{
							DrawUtility.DrawBorders( g, resolvedBorderAppearance, System.Windows.Forms.Border3DSide.All, ref appearance, AlphaBlendMode.Optimized, outputImageRect, outputImageRect, ColorRenderMode.Color );
						}
					}

					TextRenderingMode option = TextRenderingMode.Default;
					// Use the owning control's text rendering mode if it specifies one.
					//
					UltraControlBase c = this.toolTip.OwningControl as UltraControlBase;
					if ( null != c )
					{
						// Only explicit GDI or GDI+ modes are taken from the owning control; any
						// other value falls through to the global choice below.
						switch ( c.TextRenderingMode )
						{
							case TextRenderingMode.GDIPlus:
							case TextRenderingMode.GDI:
								option = c.TextRenderingMode;
								break;
						}
					}

					// if it's default, determine the mode accordingly
					//
					if ( option == TextRenderingMode.Default )
					{
						// When no text rendering mode is set, the mode is chosen from
						// DrawUtility.UseGDIPlusTextRendering: true selects GDI+ and false selects
						// GDI.
						option = DrawUtility.UseGDIPlusTextRendering ? TextRenderingMode.GDIPlus : TextRenderingMode.GDI;
					}

					// if we're supposed to use gdi, then we want to enable text antialiasing
					//
					if ( option == TextRenderingMode.GDI )
					{
						// The resolved mode is used only to set this hint; the draw calls below
						// take their flags from the owning control.
						g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
					}

					// draw the title if it's not empty
					Rectangle textRect = this.ContentRect;
					// The width is reduced by the border and margin widths.
					Size titleSize = this.toolTip.CalcTitleSize( g, this.toolTip.adjustInfo );
					titleSize.Width -= this.toolTip.TotalBorderWidth
						+ this.toolTip.LeftMarginResolved
						+ this.toolTip.RightMarginResolved;

					int divider = 0;
					if ( !titleSize.IsEmpty )
					{
						AppearanceData titleAppearanceData = new AppearanceData( );
						this.toolTip.GetResolvedToolTipTitleAppearance( ref titleAppearanceData );

						// The title occupies the top strip of the content rect, as tall as the
						// measured title.
						Rectangle titleRect = new Rectangle( textRect.Location.X, textRect.Location.Y, textRect.Width, titleSize.Height );
						Rectangle imageRect = Rectangle.Empty;
						Rectangle textTitleRect = Rectangle.Empty;
						int textTitleLeft = 0;

						// Draw the title image, falling back to the custom tooltip image
						// when the title appearance doesn't specify one.
						//
						Image titleImage = titleAppearanceData.GetImage( null );
						if ( null == titleImage )
							titleImage = this.toolTip.CustomToolTipImage;

						if ( null != titleImage )
						{
							imageRect = new Rectangle( textRect.Location, titleImage.Size );
							DrawUtility.AdjustVAlign( titleAppearanceData.ImageVAlign, ref imageRect, titleRect );
							DrawUtility.AdjustHAlign( titleAppearanceData.ImageHAlign, ref imageRect, titleRect );

							g.DrawImage( titleImage, imageRect,
								0, 0, imageRect.Width, imageRect.Height, System.Drawing.GraphicsUnit.Pixel );

							// Title text is pushed past the image plus a 2px gap.
							textTitleLeft = imageRect.Width + 2;
						}

						if ( null != this.toolTip.ToolTipTitle && this.toolTip.ToolTipTitle.Length > 0 )
						{
							textTitleRect = titleRect;

							if ( !titleRect.IsEmpty )
							{
								// Left or default image alignment shifts the text right of the
								// image, right alignment trims the text width instead, and
								// centered leaves the full width.
								switch ( titleAppearanceData.ImageHAlign )
								{
									default:
									case HAlign.Default:
									case HAlign.Left:
										textTitleRect.X += textTitleLeft;
										textTitleRect.Width -= textTitleLeft;
										break;
									case HAlign.Center:
										break;
									case HAlign.Right:
										textTitleRect.Width -= textTitleLeft;
										break;
								}
							}

							// The font is disposed only when GetToolTipFont reports that it
							// created a new one.
							bool disposeTitleFont = false;
							Font titleFont = null;

							try
							{
								titleFont = this.toolTip.GetToolTipFont( true, ref titleAppearanceData, out disposeTitleFont );

								using ( SolidBrush titleTextBrush = new SolidBrush( g.GetNearestColor( Utilities.GetNonSystemColor( titleAppearanceData.ForeColor ) ) ) )
								{
									// The alignment is written into the tooltip's own StringFormat
									// object each time this runs.
									StringFormat titleStringFormat = this.toolTip.TitleStringFormat;

									// set the x/y alignment
									ToolTipMetrics.SetStringFormat( titleStringFormat, titleAppearanceData.TextHAlign );
									ToolTipMetrics.SetStringFormat( titleStringFormat, titleAppearanceData.TextVAlign );

									DrawUtility.DrawString(
										g, this.toolTip.ToolTipTitle, titleFont, titleTextBrush, textTitleRect,
										titleStringFormat, DrawUtility.GetGdiDrawStringFlags( this.toolTip.OwningControl ) );
								}
							}
							finally
							{
								if ( disposeTitleFont )
									titleFont.Dispose( );
							}
						}

						// Body text starts this far down: title height plus TITLE_DIVIDER.
						divider = titleRect.Height + TITLE_DIVIDER;
					}

					// Formatted text is not drawn here; only plain, non-empty tooltip text is.
					if ( null != this.toolTip.ToolTipText && this.toolTip.ToolTipText.Length > 0
						&& this.toolTip.ToolTipTextStyle != ToolTipTextStyle.Formatted )
					{
						Rectangle textTextRect = textRect;

						textTextRect.Y += divider;
						textTextRect.Height -= divider;

						bool disposeTextFont = false;
						Font textFont = null;

						try
						{
							textFont = this.toolTip.GetToolTipFont( false, ref appearance, out disposeTextFont );

							using ( SolidBrush textBrush = new SolidBrush( g.GetNearestColor( Utilities.GetNonSystemColor( appearance.ForeColor ) ) ) )
							{
								StringFormat textStringFormat = this.toolTip.StringFormat;

								// set the x/y alignment
								ToolTipMetrics.SetStringFormat( textStringFormat, appearance.TextHAlign );
								// Default vertical alignment is top only for a non-balloon tooltip
								// without a title; balloons and titled tooltips center the body
								// text.
								ToolTipMetrics.SetStringFormat( textStringFormat, appearance.TextVAlign, isBalloon ? false : divider <= 0 );

								DrawUtility.DrawString(
									g, this.toolTip.ToolTipText, textFont, textBrush, textTextRect,
									textStringFormat, DrawUtility.GetGdiDrawStringFlags( this.toolTip.OwningControl ) );
							}
						}
						finally
						{
							if ( disposeTextFont )
								textFont.Dispose( );
						}
					}
				}
			}

			return resultImage; 
		} 

		#endregion // GetToolTipImage

		#region GetToolTipRegion

		public Region GetToolTipRegion( )
		{
			using ( Bitmap resultImage = this.GetToolTipImage( true ) )
			{
                // Magenta is the key color matching the background painted in mask mode.
                ImageRegion imageRegion = new ImageRegion( resultImage, Color.Magenta );
                return imageRegion.Region;
			}
		} 

		#endregion // GetToolTipRegion

		#endregion // Internal Methods

		#region Private Methods

		#region GetResolvedBorderStyle

		internal UIElementBorderStyle GetResolvedBorderStyle( )
		{
			// Default, None and Card are mapped explicitly; Card gives a soft raised border except
			// on balloons, which get a solid line, and any other value also resolves to Solid.
			switch ( this.toolTip.BorderStyleUnresolved )
			{
				case ToolTipBorderStyle.Default:
					return UIElementBorderStyle.Solid;
				case ToolTipBorderStyle.Card:
					return this.toolTip.IsBalloon
						? UIElementBorderStyle.Solid
						: UIElementBorderStyle.RaisedSoft;
				case ToolTipBorderStyle.None:
					return UIElementBorderStyle.None;
				default:
					return UIElementBorderStyle.Solid;
			}
		}

		#endregion // GetResolvedBorderStyle

		#region SetStringFormat

		private static void SetStringFormat( StringFormat stringFormat, HAlign hAlign )
		{
			switch ( hAlign )
			{
				default:
				case HAlign.Default:
				case HAlign.Left:
					stringFormat.Alignment = StringAlignment.Near;
					break;
				case HAlign.Center:
					stringFormat.Alignment = StringAlignment.Center;
					break;
				case HAlign.Right:
					stringFormat.Alignment = StringAlignment.Far;
					break;
			}
		}

		private static void SetStringFormat( StringFormat stringFormat, VAlign vAlign )
		{
			SetStringFormat( stringFormat, vAlign, false );
		}

		/// <summary>
		/// defaultToTop only affects VAlign.Default; explicit alignments map directly to Near,
		/// Center or Far.
		/// </summary>
		private static void SetStringFormat( StringFormat stringFormat, VAlign vAlign, bool defaultToTop )
		{
			switch ( vAlign )
			{
				default:
				case VAlign.Default:
					if ( defaultToTop )
						stringFormat.LineAlignment = StringAlignment.Near;
					else
						stringFormat.LineAlignment = StringAlignment.Center;
					break;
				case VAlign.Top:
					stringFormat.LineAlignment = StringAlignment.Near;
					break;
				case VAlign.Middle:
					stringFormat.LineAlignment = StringAlignment.Center;
					break;
				case VAlign.Bottom:
					stringFormat.LineAlignment = StringAlignment.Far;
					break;
			}
		} 

		#endregion // SetStringFormat

		#region DrawRaisedBorders

		private static void DrawRaisedBorders( Graphics g, Rectangle borderRect )
		{
			// dark area
			Pen pen1 = Pens.Black;

			// slightly darker then highlight (but lighter then control)
			Pen pen2 = System.Drawing.SystemPens.ControlLight;

			// The light lines run along the left and top edges and the black lines along the
			// bottom and right edges, one pixel in, giving a raised look.
			g.DrawLine( pen2, new Point( borderRect.Left, borderRect.Bottom ), new Point( borderRect.Left, borderRect.Top ) );
			g.DrawLine( pen2, new Point( borderRect.Left, borderRect.Top ), new Point( borderRect.Right, borderRect.Top ) );
			g.DrawLine( pen1, new Point( borderRect.Left, borderRect.Bottom - 1 ), new Point( borderRect.Right - 1, borderRect.Bottom - 1 ) );
			g.DrawLine( pen1, new Point( borderRect.Right - 1, borderRect.Bottom - 1 ), new Point( borderRect.Right - 1, borderRect.Top ) );
		} 

		#endregion // DrawRaisedBorders

		#region GetCalloutSize
		internal static Size GetCalloutSize( Size toolTipSize  )
		{
			// Example: height 45 gives 15; 90 is capped at 22; 20 is raised to 11.
			int size = Math.Max( Math.Min( toolTipSize.Height / 3, maxCalloutSize ), minCalloutSize );

			int height = size;
			int width = size;

			Size result = new Size( width, height );

			return result;
		}
		#endregion //GetCalloutSize

		#region GetMinimumCalloutOffDistanceFromEdge

		internal static int GetMinimumCalloutOffDistanceFromEdge( Size toolTipSize )
		{
			// Width/3 clamped to 11..15; e.g. width 60 gives 15 and width 30 gives 11.
			return Math.Max( Math.Min( toolTipSize.Width / 3, 15 ), 11 );
		} 
		#endregion // GetMinimumCalloutOffDistanceFromEdge

		#endregion // Private Methods

		#endregion // Methods

		#region CalloutVAlign enum

		/// <summary>
		/// GetToolTipImage and ContentRect test only for Top, so None is laid out like Bottom.
		/// </summary>
		internal enum CalloutVAlign
		{
			None,
			Top,
			Bottom
		}

		#endregion // CalloutVAlign enum
	}
}
