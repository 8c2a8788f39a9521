using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region MouseMessageInfo

	/// <summary>
	/// The mouse message an element is about to process.
	/// </summary>
	public struct MouseMessageInfo
	{
	}

	#endregion // MouseMessageInfo

	#region UIElement

	/// <summary>
	/// A rectangle of a control that draws itself and its child elements and takes the mouse
	/// messages over it. Children are laid out on demand by PositionChildElements.
	/// </summary>
	public abstract class UIElement : IDisposable
	{
		#region Members

		protected Rectangle rectValue;
		private UIElement parent;
		private List<UIElement> childElements = new List<UIElement>( );
		private bool childElementsDirty = true;
		private bool disposed;

		#endregion // Members

		protected UIElement( UIElement parent )
		{
			this.parent = parent;
		}

		#region Properties

		public UIElement Parent { get { return this.parent; } }

		public virtual Control Control { get { return null != this.parent ? this.parent.Control : null; } }

		public List<UIElement> ChildElements { get { return this.childElements; } }

		public bool Disposed { get { return this.disposed; } }

		/// <summary>
		/// A new rectangle marks the child layout stale.
		/// </summary>
		public virtual Rectangle Rect
		{
			get { return this.rectValue; }
			set
			{
				if ( this.rectValue != value )
				{
					this.rectValue = value;
					this.childElementsDirty = true;
				}
			}
		}

		public virtual UIElementBorderStyle BorderStyle { get { return UIElementBorderStyle.None; } }

		public Rectangle RectInsideBorders
		{
			get
			{
				Rectangle r = this.rectValue;
				int b = DrawUtility.GetBorderThickness( this.BorderStyle );
				r.Inflate( -b, -b );
				return r;
			}
		}

		#endregion // Properties

		#region Layout

		/// <summary>
		/// Lays out the child elements; called when the layout is stale.
		/// </summary>
		protected virtual void PositionChildElements( )
		{
		}

		public void DirtyChildElements( )
		{
			this.DirtyChildElements( false );
		}

		/// <summary>
		/// Marks the layout stale (with descendants, also theirs) and invalidates the element.
		/// </summary>
		public void DirtyChildElements( bool dirtyDescendants )
		{
			this.childElementsDirty = true;

			if ( dirtyDescendants )
			{
				foreach ( UIElement child in this.childElements )
					child.DirtyChildElements( true );
			}

			Control c = this.Control;
			if ( null != c && !c.IsDisposed )
				c.Invalidate( this.rectValue );
		}

		/// <summary>
		/// Lays out the children when stale; recursive verifies the descendants too.
		/// </summary>
		public void VerifyChildElements( bool recursive )
		{
			if ( this.childElementsDirty )
			{
				this.childElementsDirty = false;
				this.PositionChildElements( );
			}

			if ( recursive )
			{
				foreach ( UIElement child in this.childElements.ToArray( ) )
					child.VerifyChildElements( true );
			}
		}

		/// <summary>
		/// The first element of the type below this one, laying out each level on the way.
		/// </summary>
		public UIElement GetDescendant( Type type )
		{
			this.VerifyChildElements( false );

			foreach ( UIElement child in this.childElements )
			{
				if ( type.IsInstanceOfType( child ) )
					return child;

				UIElement found = child.GetDescendant( type );
				if ( null != found )
					return found;
			}

			return null;
		}

		/// <summary>
		/// The deepest element containing the point, or null when this one does not.
		/// </summary>
		public UIElement ElementFromPoint( Point point )
		{
			this.VerifyChildElements( false );

			if ( !this.rectValue.Contains( point ) )
				return null;

			for ( int i = this.childElements.Count - 1; i >= 0; i-- )
			{
				UIElement hit = this.childElements[i].ElementFromPoint( point );
				if ( null != hit )
					return hit;
			}

			return this;
		}

		#endregion // Layout

		#region Drawing

		/// <summary>
		/// Resolves the appearance the element draws with; requestedProps holds what is still
		/// unresolved.
		/// </summary>
		protected virtual void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
		}

		/// <summary>
		/// Draws what lies on the background and borders, such as text or images.
		/// </summary>
		protected virtual void DrawForeground( Graphics g, ref AppearanceData appearance )
		{
		}

		/// <summary>
		/// Draws the element, then its children, where they meet invalidRect.
		/// </summary>
		public void Draw( Graphics g, Rectangle invalidRect )
		{
			this.VerifyChildElements( false );

			if ( !this.rectValue.IntersectsWith( invalidRect ) )
				return;

			AppearanceData app = new AppearanceData( );
			AppearancePropFlags flags = AppearancePropFlags.AllRender;
			this.InitAppearance( ref app, ref flags );

			Control c = this.Control;
			DrawUtility.DrawBackColor( c, g, ref app, this.rectValue, invalidRect, true );
			DrawUtility.DrawImageBackground( g, ref app, AlphaBlendMode.Optimized, this.rectValue, c, invalidRect, null, true );

			if ( DrawUtility.GetBorderThickness( this.BorderStyle ) > 0 )
				DrawUtility.DrawBorders( g, this.BorderStyle, Border3DSide.All, ref app, AlphaBlendMode.Optimized, this.rectValue, invalidRect, ColorRenderMode.Color );

			this.DrawForeground( g, ref app );

			foreach ( UIElement child in this.childElements.ToArray( ) )
				child.Draw( g, invalidRect );
		}

		#endregion // Drawing

		#region Mouse

		/// <summary>
		/// Invoked on every element from the hit one up to the root before a mouse down is
		/// processed; true drops the message.
		/// </summary>
		protected virtual bool OnPreMouseDown( ref MouseMessageInfo msgInfo )
		{
			return false;
		}

		/// <summary>
		/// True when handled; the element then gets the moves and the button up.
		/// </summary>
		protected virtual bool OnMouseDown( MouseEventArgs e )
		{
			return false;
		}

		protected virtual void OnMouseUp( MouseEventArgs e )
		{
		}

		protected virtual void OnMouseMove( MouseEventArgs e )
		{
		}

		protected virtual void OnMouseEnter( )
		{
		}

		protected virtual void OnMouseLeave( )
		{
		}

		/// <summary>
		/// Routes a mouse down to the element under the point and, unhandled, its ancestors.
		/// Returns the element that handled it.
		/// </summary>
		internal UIElement ProcessMouseDown( MouseEventArgs e )
		{
			UIElement hit = this.ElementFromPoint( e.Location );
			MouseMessageInfo info = new MouseMessageInfo( );

			for ( UIElement el = hit; null != el; el = el.parent )
			{
				if ( el.OnPreMouseDown( ref info ) )
					return null;
			}

			for ( UIElement el = hit; null != el; el = el.parent )
			{
				if ( el.OnMouseDown( e ) )
					return el;
			}

			return null;
		}

		internal static void RouteMouseUp( UIElement el, MouseEventArgs e )
		{
			if ( null != el && !el.disposed )
				el.OnMouseUp( e );
		}

		/// <summary>
		/// Sends the move to capture, or else to the element under the point after the
		/// enter and leave notices; returns the element under the point.
		/// </summary>
		internal UIElement ProcessMouseMove( MouseEventArgs e, UIElement capture, UIElement lastHover )
		{
			UIElement hit = this.ElementFromPoint( e.Location );

			if ( hit != lastHover )
			{
				RouteMouseLeave( lastHover );
				if ( null != hit )
					hit.OnMouseEnter( );
			}

			UIElement target = null != capture ? capture : hit;
			if ( null != target && !target.disposed )
				target.OnMouseMove( e );

			return hit;
		}

		internal static void RouteMouseLeave( UIElement el )
		{
			if ( null != el && !el.disposed )
				el.OnMouseLeave( );
		}

		#endregion // Mouse

		#region Dispose

		protected virtual void OnDispose( )
		{
		}

		public void Dispose( )
		{
			if ( this.disposed )
				return;

			this.disposed = true;
			foreach ( UIElement child in this.childElements )
				child.Dispose( );

			this.childElements.Clear( );
			this.OnDispose( );
		}

		#endregion // Dispose
	}

	#endregion // UIElement

	#region ControlUIElementBase

	/// <summary>
	/// The root element of a control.
	/// </summary>
	public abstract class ControlUIElementBase : UIElement
	{
		private Control control;
		private bool drawBackColor;
		private UIElement capture;
		private UIElement hover;

		/// <summary>
		/// control is where the elements draw; owningControl, the control they belong to, is
		/// that same control for every caller; drawBackColor fills the control's BackColor
		/// behind the elements.
		/// </summary>
		protected ControlUIElementBase( Control control, Control owningControl, bool drawBackColor ) : base( null )
		{
			this.control = control;
			this.drawBackColor = drawBackColor;
		}

		public override Control Control { get { return this.control; } }

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( this.drawBackColor && 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = this.control.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		internal void OnControlMouseDown( MouseEventArgs e )
		{
			this.capture = this.ProcessMouseDown( e );
		}

		internal void OnControlMouseUp( MouseEventArgs e )
		{
			UIElement el = null != this.capture ? this.capture : this.ElementFromPoint( e.Location );
			this.capture = null;
			RouteMouseUp( el, e );
		}

		internal void OnControlMouseMove( MouseEventArgs e )
		{
			this.hover = this.ProcessMouseMove( e, this.capture, this.hover );
		}

		internal void OnControlMouseLeave( )
		{
			RouteMouseLeave( this.hover );
			this.hover = null;
		}
	}

	#endregion // ControlUIElementBase
}
