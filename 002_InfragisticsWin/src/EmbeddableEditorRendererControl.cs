using System;
using Infragistics.Shared;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region EmbeddableEditorRendererControl Class

	/// <summary>
	/// A control used to render an <see cref="EmbeddableEditorBase"/> without using an accompanying inplace <see cref="EditorWithText"/> control.
	/// </summary>
	internal class EmbeddableEditorRendererControl : UltraControlBase
	{
		private EmbeddableEditorBase				editor				 = null;
		private EmbeddableEditorOwnerBase			owner				 = null;
		private object								ownerContext		 = null;

		private ControlUIElementBase				controlElement		 = null;

		private System.Drawing.Font					fontToDispose	     = null;

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		internal EmbeddableEditorRendererControl()
		{
			// The control never takes focus and handles mouse input itself, so clicks do not
			// select it or raise the standard Click event.
			this.SetStyle( ControlStyles.Selectable, false );
			this.SetStyle( ControlStyles.UserMouse, true );
			this.SetStyle( ControlStyles.StandardClick, false );

			this.UpdateStyles();

			// Initialize the MainElement's rect
			//
			this.ControlUIElement.Rect = this.ClientRectangle;
        }
		#endregion //Constructor

		#region Initialize

		/// <summary>
		/// Binds the editor and owner that draw the content; editor and owner must not be null,
		/// while ownerContext may be null and is passed through to the owner as given.
		/// </summary>
		internal void Initialize( EmbeddableEditorBase editor, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			if ( editor == null )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_168"), SR.GetString("LE_ArgumentNullException_168") );

			if ( owner == null )
				throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_67"), SR.GetString("LE_ArgumentNullException_169") );

			this.editor			= editor;
			this.owner			= owner;
			this.ownerContext	= ownerContext;
			
			// The font is taken from the owner's control so the embedded editor draws with the
			// same font as its host.
			this.ApplyOwnerFont();

			// Marks the child elements dirty so the next layout asks the editor for an element
			// bound to the new owner.
			this.ControlUIElement.DirtyChildElements( );
		}

		#endregion

		#region ApplyOwnerFont

		/// <summary>
		/// Copies the owner control's font onto this control as a clone and keeps the clone in
		/// fontToDispose, so each clone this control owns is disposed once, either when it is
		/// replaced or on Dispose.
		/// </summary>
		private void ApplyOwnerFont()
		{
			if ( this.Owner != null )
			{
				{
					System.Windows.Forms.Control ownerControl = this.Owner.GetControl( this.OwnerContext );

					if ( null != ownerControl )
					{
						// Also if we're assigning the font from the owner control, then we should
						// cache the font we created by cloning the owner control's font and dispose
						// it when the control is disposed.
						//
						System.Drawing.Font newFont = null != ownerControl.Font ? (System.Drawing.Font)ownerControl.Font.Clone( ) : null;
						this.Font = newFont;

						// The Font setter can keep a different instance than the one passed in;
						// only the instance it actually kept is cached, and any other clone is
						// released here.
						if ( !object.ReferenceEquals( this.Font, newFont ) )
						{
							// The cloned font didn't get assigned by the setter in the base
							// class, so dispose it.
							//
							newFont.Dispose( );
						}
						else
						{
							// Dispose the old font if it's not null.
							//
							if ( null != this.fontToDispose )
								this.fontToDispose.Dispose( );

							// Cache the cloned font so we can dispose it later on.
							//
							this.fontToDispose = newFont;
						}
					}
				}
			}
		}

		#endregion
		
		#region OnFontChanged

		/// <summary>
		/// Every font change is routed back through ApplyOwnerFont, so this control's font follows
		/// the owner control's font.
		/// </summary>
		protected override void OnFontChanged(System.EventArgs e)
		{
			// Refresh the font in the base class from the owner control.
			//
			this.ApplyOwnerFont( );

			// Let the base Control class fire the event.
			//
			base.OnFontChanged( e );
		}

		#endregion

		#region Editor

		internal EmbeddableEditorBase Editor
		{
			get{ return this.editor;}
		}

		#endregion
			
		#region Owner

		internal EmbeddableEditorOwnerBase Owner
		{
			get{ return this.owner;}
		}

		#endregion
			
		#region OwnerContext

		internal object OwnerContext
		{
			get{ return this.ownerContext;}
		}

		#endregion
			
		#region ControlUIElement

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				// Created lazily because the constructor and the base class read ControlUIElement
				// before any field setup could run.
				if ( null == this.controlElement )
				{
					this.controlElement  = new MainUIElement( this );
				}

				return this.controlElement;
			}
		}

		#endregion ControlUIElement

		#region OnResize

        /// <summary>
        /// Children are dirtied before the base handler runs, and the element rect is updated after
        /// it, so the new layout uses the final client size.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            this.ControlUIElement.DirtyChildElements();
            base.OnResize(e);
            this.ControlUIElement.Rect = ClientRectangle;
        }

		#endregion // OnResize

		#region OnSizeChanged

        protected override void OnSizeChanged(System.EventArgs e)
        {
            this.ControlUIElement.DirtyChildElements();
            base.OnSizeChanged(e);
            this.ControlUIElement.Rect = ClientRectangle;
        }

		#endregion // OnSizeChanged

		#region Dispose

		// Dispose the font that we have cloned from the owner control in the ApplyOwnerFont method.
		//
		protected override void Dispose(bool disposing)
		{
			// Call the base class implementation of the Dispose method before disposing the font
			// since it may reset it to the owner control's font, which may call ApplyOwnerFont
			// again which'll create another font. That font will not get disposed hence the
			// memory leak.
			//
			base.Dispose( disposing );

			// Dispose the font if it's not null.
			//
			if ( null != this.fontToDispose )
			{
				// The field is cleared so a later call to Dispose does not dispose the same font
				// twice.
				this.fontToDispose.Dispose( );
				this.fontToDispose = null;
			}
		}

		#endregion

		#region MainUIElement Class

		/// <summary>
		/// Root element that hosts exactly one embeddable element, the one the editor returns,
		/// sized to fill the client area inside the borders.
		/// </summary>
		private class MainUIElement : ControlUIElementBase
		{
			#region Member Variables

			private EmbeddableEditorRendererControl		rendererControl;
			private EmbeddableUIElementBase				embeddableElement = null;				
			
			#endregion  // Member Variables

			#region Constructor

			internal MainUIElement( EmbeddableEditorRendererControl control ) : base( control, control, false )
			{
				if ( null == control )
					throw new ArgumentNullException( SR.GetString("LE_ArgumentNullException_170"), SR.GetString("LE_ArgumentNullException_170") );

				this.rendererControl = control;
			}

			#endregion // Constructor

			#region Base Class Overrides

			public override System.Drawing.Rectangle Rect 
			{
				get
				{
					return base.Rect;
				}
				set
				{
					// Also dirty the child elements when the rect changes.
					//
					if ( rectValue != value )
					{
						base.Rect = value;

						this.VerifyChildElements( true );
					}
				}
			}

			#region RendererControl

			private EmbeddableEditorRendererControl RendererControl
			{
				get{ return this.rendererControl; }
			}

			#endregion // RendererControl

			#region PositionChildElements

			/// <summary>
			/// Positions the child elements.
			/// </summary>
			protected override void PositionChildElements()
			{
				if ( null == this.RendererControl || null == this.RendererControl.Editor )
					return;

				if ( null == this.RendererControl.Owner )
					return;

				EmbeddableEditorBase editor = this.RendererControl.Editor;
				EmbeddableEditorOwnerBase owner = this.RendererControl.Owner;
				object ownerContext = this.RendererControl.OwnerContext;

				// The previous element is passed back so the editor can reuse it instead of
				// creating a new one on every layout.
				this.embeddableElement = editor.GetEmbeddableElement( this, owner, ownerContext, false, false, false, true, this.embeddableElement );

				// Clearing first means a null result from the editor leaves the control empty.
				this.ChildElements.Clear();
                
				if ( null != this.embeddableElement )
				{
					this.embeddableElement.Rect = this.RectInsideBorders;
					this.ChildElements.Add( this.embeddableElement  );
				}
			}

			#endregion PositionChildElements

			#region OnPreMouseDown
			/// <summary>
			/// Invoked after the element thinks a mouse down message has occurred but before any processing has been done.
			/// </summary>
			/// <param name="msgInfo">A reference to a <see cref="MouseMessageInfo"/> instance that contains information about the mouse messages - may not be null.</param>
			/// <returns>True if the mouse message should be dropped otherwise false.</returns>
			protected override bool OnPreMouseDown( ref MouseMessageInfo msgInfo )
			{
				// ignore all activity to this element
				return true;
			}
			#endregion //OnPreMouseDown

			#endregion //Base Class Overrides
		} 
		#endregion //MainUIElement Class
	
	}
	#endregion // EmbeddableEditorRendererControl Class

	#region EmbeddableEditorRendererControlEx Class
	/// <summary>
	/// A control used to render an <see cref="EmbeddableEditorBase"/> without using an accompanying inplace <see cref="EditorWithText"/> control.
	/// </summary>
	internal class EmbeddableEditorRendererControlEx : EmbeddableEditorRendererControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		internal EmbeddableEditorRendererControlEx()
        {
        }

		/// <summary>
		/// Called to process windows messages.
		/// </summary>
		/// <param name="m">Message to be processed</param>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			switch ( m.Msg )
			{
				// A hit-test result of -1 (HTTRANSPARENT) passes mouse messages to the window
				// underneath, making this control transparent to the mouse.
				case 0x84: // WM_NCHITTEST
					m.Result = (IntPtr)(-1);
					break;

				default:
					base.WndProc(ref m);
					break;
			}
		}
	}
    #endregion // EmbeddableEditorRendererControlEx Class
}
