using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.CompilerServices;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Shared.Serialization;
namespace Infragistics.Win.UltraWinEditors {
    [
    LicenseProvider(typeof(UltraLicenseProvider)), 
    DefaultProperty("Value"), 
    DefaultEvent("ValueChanged"), 
    Designer(typeof(Design.UltraTrackBarDesigner)), 
    DefaultBindingProperty("Value"), 
    ToolboxBitmap(typeof(UltraTrackBar), "ToolboxBitmaps.CLR2.UltraTrackBar.bmp"), 
    ToolboxItem(true),
    UltraLicense("UltraTrackBar"),
    LocalizedDescriptionAttribute("LD_UltraTrackBar")
    ]
    public class UltraTrackBar : UltraControlBase, IProvidesEmbeddableEditor, IUltraLicensedComponent, ISupportInitialize 
    {
		#region Member Variables
		private UltraTrackBarUIElement mainElement;
		
		private int trackThickness = -1;
		private int maxValue = 10;
		private int largeChange = 5;
		private int smallChange = 1;

		private UltraLicense license;
        private System.ComponentModel.Container components;

        // Main UltraTrackBarUiElements
        private const int DefaultValue = 0;
		private static Size DefaultHorizontalPadding = new Size(8, 2);
		private static Size DefaultVerticalPadding = new Size(2, 8);
        
		private TrackBarEditor editor;
        private UltraTrackBarOwnerInfo ownerInfo;
        private TrackBarViewStyle viewStyle;
        private Orientation orientation;
        private int minValue;
        private TrackClickAction trackClickAction;
        private TrackBarEditor providedEditor;
        private int originalValue;

        private AppearanceHolder appearanceHolder;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;

		private UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;

		private Size padding;
		private Size defaultPadding;

		private bool isInitializingAutoSize;

		private bool isInitializing;
		#endregion //Member Variables					

        #region Constructor

        public UltraTrackBar()
		{
			try
			{
				// When the license file cannot be found, the exception is swallowed and license
				// stays null. IUltraLicensedComponent.License then returns null.
				this.license = LicenseManager.Validate( typeof(UltraTrackBar), this ) as UltraLicense;
			}
			catch ( System.IO.FileNotFoundException )
			{
			}

			// Needed so that a transparent BackColor, which the BackColor override passes to the
			// base control, is accepted.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// required for VS support
            
            this.InitializeComponent();

			// orientation still holds its enum default, Horizontal, at this point, so construction
			// always starts from the horizontal padding of (8, 2).
			if ( this.orientation == Orientation.Horizontal )
				this.defaultPadding = DefaultHorizontalPadding;
			else
				this.defaultPadding = DefaultVerticalPadding;				
			
			
			this.padding	 = this.defaultPadding;
			// The flag is set before AutoSize is switched on. The AutoSize setter's UpdateSize
			// call then does nothing, because sizing must wait until OnCreateControl clears the
			// flag.
			this.isInitializingAutoSize = true;

			// base.AutoSize is assigned directly, so no AutoSize property-change notification is
			// raised during construction.
			base.AutoSize = true;
			
		}

        private void InitializeComponent()
        {
           
                this.components = new System.ComponentModel.Container();
        }


		#endregion Constructor
		
		#region Base class overrides

		#region AutoSize

		#region AutoSize [DefaultValue(true)]

		/// <summary>
		/// Determines whether the control is automatically resized to display its entire contents.
		/// </summary>
		/// <value>
		/// A value indicating if the control should automatically resize when its content changes. The default is true.
		/// </value>
		/// <remarks>
		/// <p class="body">This property determines whether the control will automatically resize to accomodate the minimum thickness needed to display its contents. If the AutoSizeMode property and AutoSizeEdges property are also set then the preferred width and position of the control will also be adjusted based on the relationship between those properties.</p>
		/// </remarks>
		[LocalizedCategory(LocalizedString.LC_Behavior)]
		[LocalizedDescription("LD_UltraTrackBar_P_AutoSize")]
		[DefaultValue(true)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool AutoSize 
		{
			get { return base.AutoSize; }
			set 
			{
				// Computed before assignment because the comparison is meaningless afterwards.
				// Switching AutoSize on resizes at once, while switching it off leaves the current
				// size unchanged.
				bool notify = base.AutoSize != value;

				base.AutoSize = value;

				if ( value )
					this.UpdateSize();

				// set the value of the member variable
				if ( notify )
					this.NotifyPropChange( TrackBarPropertyIds.AutoSize );
			}
		}

		#endregion // AutoSize

		#endregion

		#region BackColor

		/// <summary>
		/// Hide the BackColor
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				// The color is also copied into Appearance, which creates the appearance holder if
				// it is missing. After this, HasAppearance may report true.
				base.BackColor = value;
				this.Appearance.BackColor = value;
			}
		}

		#endregion // BackColor

		#region BackgroundImage

		/// <summary>
		/// Hide the BackgroundImage
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public override System.Drawing.Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
			}
		}

		#endregion // BackgroundImage

		#region ControlUIElement

			/// <summary>
			/// Overridden. Returns the top level element associated with the control.
			/// </summary>
			protected override ControlUIElementBase ControlUIElement			
			{
				get
				{
					// The main element is created on first request and sized to the control's
					// bounds at that moment.
					if ( null == this.mainElement)
					{
						this.mainElement = new UltraTrackBarUIElement(this);
						mainElement.Rect = this.Bounds;
					}
					return this.mainElement;
				}
			}

		#endregion // ControlUIElement

		#region CreateAccessibilityInstance

		/// <summary>
		/// Creates a new instance of the accessibility object
		/// </summary>
		/// <returns>The AccessibleObject instance</returns>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new UltraTrackBarAccessibleObject(this);
		}

		#endregion // CreateAccessibilityInstance

		#region CreateComponentRole

		/// <summary>
		/// Returns a new <see cref="Infragistics.Win.AppStyling.ComponentRole"/> instance that represents the style to apply to the control..
		/// </summary>
		/// <returns>A <see cref="Infragistics.Win.AppStyling.ComponentRole"/> instance that is initialized with the UltraTrackBar element role.</returns>
		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{			
			return new WinEditorsControlRole( this, StyleUtils.ComponentType.UltraTrackBar );
		}

		#endregion //CreateComponentRole		
	
		#region Cursor

		/// <summary>
		/// Hide the Cursor
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override Cursor Cursor
		{
			get
			{
				return base.Cursor;
			}
			set
			{
				// Mirrored into Appearance so the elements draw with it. This also creates the
				// appearance holder on first use.
				base.Cursor = value;
				this.Appearance.Cursor = value;
			}
		}

		#endregion // Cursor

		#region DefaultSize

		/// <summary>
		/// Overridden. Returns the default size of the control.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				// The defaults are 150 x 31 for a horizontal bar. For a vertical bar the two
				// values are swapped.
				return this.Orientation == System.Windows.Forms.Orientation.Horizontal
					   ? new Size(150, 31)
					   : new Size(31, 150);
			}
		}

		#endregion // DefaultSize

		#region Dispose

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="UltraTrackBar"/> control and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
				
				// Handlers are removed before the editor is disposed, so events raised during
				// disposal do not reach a control that is already being torn down.
				if (this.editor != null)
				{
					// remove the event handlers
					this.editor.ValueObjectChanging -= new TrackBarValueChangingEventHandler(this.TrackBarEditor_ValueObjectChanging);
					this.editor.ValueChanged        -= new System.EventHandler(this.TrackBarEditor_ValueChanged);
					this.editor.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					this.editor.Dispose();

					this.editor = null;
				}

				if (this.providedEditor != null)
				{

					// The clone belongs to this control, so it is disposed here. Clearing the
					// field makes a later Editor access produce a fresh clone.
					this.providedEditor.Dispose();

					// Set the provideEditor to null here since it is dependent on the current
					// Editor and after you get it get again we need to create a new copy.
					//
					this.providedEditor = null;
				}

				// cleanup uielements
				if (null != this.mainElement && !this.mainElement.Disposed )
				{
					this.mainElement.Dispose();
				}	           
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose

		#region Font

		/// <summary>
		/// Hide the Font
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}

		#endregion // Font

		#region ForeColor

		/// <summary>
		/// Hide the ForeColor
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				// Mirrored into Appearance so the elements draw with it. This also creates the
				// appearance holder on first use.
				base.ForeColor = value;
				this.Appearance.ForeColor = value;
			}
		}

		#endregion // ForeColor

		#region GetPreferredSize

		/// <summary>
		/// Returns the preferred size of the control when it is resized using automatic sizing.
		/// </summary>
		/// <param name="proposedSize">Suggested size the object should use as a starting point when calculating its preferred size.</param>
		/// <returns>
		/// The <see cref="Size"/> object representing the minimum size necessary to fully display the contents of the control as specified by this <see cref="System.Windows.Forms.Control"/>.
		/// </returns>
		public override Size GetPreferredSize(Size proposedSize)
		{
			// Only the dimension across the track is computed. The length along the track is taken
			// from proposedSize.
			int thickness = this.TrackBarEditor.CalculatePreferredThickness();

			if ( this.Orientation == System.Windows.Forms.Orientation.Horizontal )
			{
				int width = proposedSize.Width;
				// int.MaxValue means the layout engine places no limit on that side. The current
				// length is kept rather than being stretched to that value.
				if ( width == int.MaxValue )
					width = this.Width;
				else if ( width == 0 && this.isInitializingAutoSize )
					width = this.Width;

				return new Size(width, thickness);
			}
			else
			{
				int height = proposedSize.Height;
				if ( height == int.MaxValue )
					height = this.Height;
				else if ( height == 0 && this.isInitializingAutoSize )
					height = this.Height;

				return new Size(thickness, height);
			}
		}

		#endregion // GetPreferredSize

		#region IsInputKey

		/// <summary>
		/// Overridden. Forwards the call to the editor and returns the value.
		/// </summary>
		/// <param name="keyData"> An object that specifies the Keys to process.</param>
		/// <returns> True if the editor processed the key press, otherwise false.</returns>
		protected override bool IsInputKey(Keys keyData)
		{
			// The editor decides which keys the control keeps for itself. Keys it does not claim
			// are left to normal form processing, such as Tab navigation.
			bool result = this.TrackBarEditor.IsInputKey(keyData);
			return result;
		}

		#endregion // IsInputKey


		#region OnCreateControl
		/// <summary>
		/// Overridden. Performs further initialization of the control once windows specific
		/// resources have been created.
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// When autoSize is enabled, it is too early to calculate the autosized
			// bounds during construction, so the flag is being cleared here to
			// prevent calculations from taking place until after the control is created.
			this.isInitializingAutoSize = false;
		}
		#endregion OnCreateControl

		#region OnGotFocus

		/// <summary>
		/// Notifies clients of the keyboard focus.
		/// </summary>
		/// <param name="e">EventArgs for this event.</param>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// AccessibilityNotifyClients needs a window handle. Focus can be reported before the
			// handle exists during creation.
			if (this.IsHandleCreated)
				this.AccessibilityNotifyClients(AccessibleEvents.Focus, 1);
		}

		#endregion // OnGotFocus

		
		#region OnKeyDown

		/// <summary>
		/// Fires the <see cref="ControlBase.KeyDown"/> event.
		/// </summary>
		/// <param name="e">A <see cref="System.Windows.Forms.KeyEventArgs"/> that contains the event data.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The owner raises its key event to the editor before the base class raises the
			// control's KeyDown event.
			this.OwnerInfo.RaiseKeyDown(e);
			base.OnKeyDown(e);
		}

		#endregion // OnKeyDown

		
		#region PropertyChanged

		/// <summary>
		/// Notifies the control of a specific property change.
		/// </summary>
		/// <param name="e"><see cref="Infragistics.Win.PropertyChangedEventArgs"/> that contains the property notification.</param>
		protected override void OnPropertyChanged(Infragistics.Win.PropertyChangedEventArgs e)
		{
			// only invalidate if the handle was created
			if ( this.IsHandleCreated )
			{

				// check the notification to see if the thumb rect changed
				PropChangeInfo info = e.ChangeInfo.FindTrigger(null);
				if ( info != null )
				{
					if ( info.PropId is TrackBarPropertyIds )
					{
						switch( (TrackBarPropertyIds)info.PropId)
						{
							// A padding change is listed so that it is explicitly excluded from
							// raising an accessibility event.
							case TrackBarPropertyIds.Padding:
								break;

							case TrackBarPropertyIds.Orientation:
							case TrackBarPropertyIds.ViewStyle:
							case TrackBarPropertyIds.ThumbOffset:
								this.AccessibilityNotifyClients(AccessibleEvents.Reorder, -1);
								break;

							case TrackBarPropertyIds.ValueObject:
							case TrackBarPropertyIds.Value:
								this.AccessibilityNotifyClients(AccessibleEvents.ValueChange, 0);
								break;
						}
					}
				}
			}
				
				

			// The base notification is passed on whether or not a handle exists.
			base.OnPropertyChanged(e);
		}

		#endregion // OnPropertyChanged

		#region Padding

		/// <summary>
		/// Padding in pixels along the x and y axis
		/// </summary>
		[LocalizedCategory(LocalizedString.LC_Appearance)]
		[LocalizedDescription("LD_UltraTrackBar_P_Padding")]
		public Size Padding
		{
			get
			{
				return this.padding;
			}
			
			set
			{
				// Assigning an equal size returns without resizing, repainting or notifying.
				if(this.padding != value)
				{
					this.padding = value;

					this.UpdateSize();

					// Child elements are dirtied only when a handle exists. Before that there is
					// nothing drawn to invalidate.
					if (this.IsHandleCreated)
						this.ControlUIElement.DirtyChildElements();

					this.NotifyPropChange( TrackBarPropertyIds.Padding);
				}
			}
		}

		/// <summary>
		/// Returns true if the padding is not the default padding
		/// </summary>
		/// <returns>True if the padding is not the default padding</returns>
		protected bool ShouldSerializePadding()
		{
			// Compared against the orientation-specific default. The same Size can therefore be
			// persisted for one orientation and skipped for the other.
			return this.padding != this.defaultPadding;
		}
		
		/// <summary>
		/// Resets the padding property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetPadding()
		{
			this.Padding = this.defaultPadding;
		}

		#endregion // Padding

		#region SetBoundsCore
		
		/// <summary>
		/// Overridden. Overrides the <see cref="ControlBase.SetBoundsCore"/> method to automatically adjust based
		/// on the <see cref="UltraTrackBar.AutoSize"/> and <see cref="UltraTrackBar.Orientation"/> properties.
		/// </summary>
		/// <param name="x">The new left property value of the item.</param>
		/// <param name="y">The new top property value of the item.</param>
		/// <param name="width">The new width property value of the item.</param>
		/// <param name="height">The new height property value of the item.</param>
		/// <param name="specified">Specifies what was passed in as parameter.</param>
		protected override void SetBoundsCore(int x, int y, int width, int height, System.Windows.Forms.BoundsSpecified specified)
		{
			// When autosized, only the dimension perpendicular to the orientation
			// is adjusted to the preferred thickness of the track bar.
			// 
			if ( this.AutoSize && !this.isInitializingAutoSize )
			{
				if ( this.orientation == Orientation.Horizontal )
				{
					if ( 0 != (specified & BoundsSpecified.Height) )
						height	 = this.TrackBarEditor.CalculatePreferredThickness();
				}
				else
				{
					if ( 0 != (specified & BoundsSpecified.Width) )
						width = this.TrackBarEditor.CalculatePreferredThickness();         				
				}
                
			}

			base.SetBoundsCore( x, y, width, height, specified );			
		}
		#endregion // SetBoundsCore

		#region Text
		/// <summary>
		/// Hide the Text
		/// </summary>
		[ Browsable( false ), EditorBrowsable(EditorBrowsableState.Never) ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get
			{
				// We do not want to return null or else the designer may call
				// this back and try to set the text into the editor.
				//
				return string.Empty;
			}
			set
			{
			
				throw new NotSupportedException( SR.GetString("LE_NotSupportedException_Text") );
			}
		}
		#endregion // Text

		#endregion // Base class overrides

		#region Events

		#region ValueChanged
		/// <summary>
		/// Event is triggered when the value of the trackbar changes.
		/// </summary>
		[LocalizedDescription("LD_TrackBar_E_ValueChanged")]
		public event System.EventHandler ValueChanged;

		/// <summary>
		/// Fires the <see cref="ValueChanged"/> EvengHandler.
		/// </summary>
		private void FireValueChanged()
		{
			if (this.ValueChanged != null)
				this.ValueChanged(this, EventArgs.Empty);
		}
		#endregion // ValueChanged

		#region ValueObjectChanged

		/// <summary>
		/// Event is triggered when the value of the trackbar changes.
		/// </summary>
		[LocalizedDescription("LD_TrackBar_E_ValueObjectChanged")]
		public event System.EventHandler ValueObjectChanged;

		/// <summary>
		/// Fires the <see cref="ValueObjectChanged"/> eventhandler.
		/// </summary>
		private void FireValueObjectChanged( )
		{
			if (this.ValueObjectChanged != null)
				this.ValueObjectChanged( this, EventArgs.Empty);
		}

		#endregion // ValueObjectChanged

		#region ValueObjectChanging
		/// <summary>
		/// Event is triggered when the value of the trackbar is about to change.
		/// </summary>
		[LocalizedDescription("LD_TrackBar_E_ValueObjectChanging")]
		public event TrackBarValueChangingEventHandler ValueObjectChanging;

		/// <summary>
		/// Fires the ValueChanging event handler.
		/// </summary>
		/// <param name="e">The ValueChanging event args.</param>
		private void FireValueObjectChanging( TrackBarValueChangingEventArgs e)
		{
			// Handlers see owner-side values rather than editor-side ones, so both values go
			// through the data filter (EditorToOwner) before the event is raised. If a handler
			// replaced NewValue, the replacement is converted back (OwnerToEditor) and written
			// into the editor's args. The editor then stores that value instead of the one the
			// user produced.
			if ( this.ValueObjectChanging != null)
			{
				//get the old value
				EmbeddableEditorBase editorBeingModified = this.TrackBarEditor;
				object oldValue = editorBeingModified.GetDataFilteredDestinationValue(e.OldValue, ConversionDirection.EditorToOwner, editorBeingModified.ElementBeingEdited.Owner, editorBeingModified.ElementBeingEdited.OwnerContext);
				object newValue = editorBeingModified.GetDataFilteredDestinationValue(e.NewValue, ConversionDirection.EditorToOwner, editorBeingModified.ElementBeingEdited.Owner, editorBeingModified.ElementBeingEdited.OwnerContext);

				TrackBarValueChangingEventArgs changingArgs = new TrackBarValueChangingEventArgs(newValue, oldValue, e.Source);
				this.ValueObjectChanging(this, changingArgs);
				
				// The converted value is written back only when the handler actually replaced
				// NewValue. An untouched value keeps the editor's own object and skips a second
				// conversion.
				if (!object.Equals(changingArgs.NewValue, newValue) )
				{
					object ownerNewValue = editorBeingModified.GetDataFilteredDestinationValue(changingArgs.NewValue, ConversionDirection.OwnerToEditor, editorBeingModified.ElementBeingEdited.Owner, editorBeingModified.ElementBeingEdited.OwnerContext);
					e.NewValue = ownerNewValue;

				}
			}
		}
		#endregion // ValueObjectChanging

		#endregion
		
		#region Private Methods

		#region OnSubObjectPropChanged

		private void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			if ( propChange.PropId is TrackBarPropertyIds )
			{
				switch( (TrackBarPropertyIds)propChange.PropId)
				{
					// A value of Orientation changes here. Outside of ISupportInitialize the size
					// is swapped, so 150 x 31 becomes 31 x 150. During initialization the
					// serialized code sets the size explicitly and must not be swapped a second
					// time.
					case TrackBarPropertyIds.Orientation:
						//if the orientation changes we want to invalidate  and swap the height and width of the control 
						// if we are intialized we want to swap the width and height
						// if we are intializing - the user has explicity set the new height and width so we should not touch it
						if( !this.isInitializing )
						{
							this.Size = new Size(this.Size.Height, this.Size.Width);
						}
						this.ControlUIElement.DirtyChildElements();
						break;

					// The editor can change its range on its own. These two cases copy its
					// MinValue and MaxValue back into the fields returned by the control's
					// getters.
					case TrackBarPropertyIds.MinValue:
						this.minValue = this.TrackBarEditor.MinValue;
						break;

					case TrackBarPropertyIds.MaxValue:
						this.maxValue = this.TrackBarEditor.MaxValue;
						break;

					case TrackBarPropertyIds.Decimals:
					case TrackBarPropertyIds.EditAs:
					case TrackBarPropertyIds.FormatInfo:
					case TrackBarPropertyIds.TickmarkSettingsMajor:
					case TrackBarPropertyIds.TickmarkSettingsMinor:
					case TrackBarPropertyIds.TrackThickness:
						this.UpdateSize();
						this.ControlUIElement.DirtyChildElements();
						break;

					case TrackBarPropertyIds.Format:
					case TrackBarPropertyIds.MaskInput:
					case TrackBarPropertyIds.MaskDataMode:
						this.UpdateSize( );
						this.ControlUIElement.DirtyChildElements();
						break;

					case TrackBarPropertyIds.SpinWrap:
						this.ControlUIElement.DirtyChildElements();
						break;

					case TrackBarPropertyIds.Padding:
					case TrackBarPropertyIds.ViewStyle:
					case TrackBarPropertyIds.ThumbOffset:
					case TrackBarPropertyIds.MaskClipMode:
					case TrackBarPropertyIds.MaskDisplayMode:
					case TrackBarPropertyIds.PromptChar:
						break;
					
				}
			}
			else if ( this.HasAppearance &&
				this.appearanceHolder.RootAppearance == propChange.Source)
			{
				// if the RootAppearance of our appearanceholder has changed - pass it on as an Appearance
				// notification to our UI elements
				this.ControlUIElement.DirtyChildElements();
				
				this.NotifyPropChange( (Enum)TrackBarPropertyIds.Appearance, propChange );
				return;
			}

			// Every other change, including the cases listed with no action, is passed on
			// unchanged to this control's listeners.
			this.NotifyPropChange( propChange.PropId, propChange.Trigger );  
		}

        #endregion // OnSubObjectPropChanged

		#region UpdateSize

		private void UpdateSize( )
		{
			// Does nothing while AutoSize is off or the control is not yet created. Passing the
			// current Size keeps the track length and recalculates only the thickness.
			if ( this.AutoSize && ! this.isInitializingAutoSize )
				this.Size = this.GetPreferredSize( this.Size ); 
		}

		#endregion // UpdateSize

		#endregion // Private Methods

		#region Public Methods

		#region PerformAction

		/// <summary>
		/// Performs a specified TrackBarAction.
		/// </summary>
		/// <param name="actionCode">TrackBarAction to be invoked.</param>
		/// <param name="shift">True is the shift key is pressed.</param>
		/// <param name="control">True is the control key is pressed.</param>
		/// <returns>True if the action was performed, false otherwise.</returns>
		public virtual bool PerformAction(TrackBarAction actionCode, bool shift, bool control)
		{
			return this.TrackBarEditor.PerformAction(actionCode, shift, control);
		}

		#endregion //PerformAction	
	
		#region ResolveAppearance

		/// <summary>
		/// Resolves the appearance based on it's ancestor classes.
		/// </summary>
		/// <param name="appearance">AppearanceData that will get the resolved values.</param>
		/// <param name="requestedProps">AppearancePropFlags enum value that specifies which properties are being requested/resolved.</param>
		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The order fixes precedence. A style role applied before the control's own appearance
			// can resolve properties first, and one applied after only fills what is still
			// requested in requestedProps.
			ResolutionOrderInfo resInfo = StyleUtils.GetResolutionOrder( this );
			UIRole role = StyleUtils.GetMainRole( this );

			if ( resInfo.UseStyleBefore && null != role )
				role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );

			if ( resInfo.UseControlInfo && this.HasAppearance )
				this.Appearance.MergeData(ref appearance, ref requestedProps);

			if ( resInfo.UseStyleAfter && null != role )
				role.ResolveAppearance( ref appearance, ref requestedProps, AppStyling.RoleState.Normal );
		}

		#endregion //ResolveAppearance

		#endregion //Public Methods	
	
		#region Properties

		#region Private Properties

		private SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// Created once and cached so the same delegate instance can be both added to and
				// removed from the editor's event.
				if (this.subObjectPropChangeHandler == null)
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

		#endregion // Private Properties

		#region Public Properties

		#region About

		/// <summary>
		/// Displays infromation about the control.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never ) ]
		[LocalizedDescription("LD_UltraTrackBar_P_About")]
		[ParenthesizePropertyName( true ) ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DesignOnly( true )]
		[LocalizedCategory(LocalizedString.LC_Design)]
		[Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public object About
		{
			get
			{
				// returns null
				return null;
			}
		}

		#endregion //About
	
		#region Appearance

		/// <summary>
		/// An object that defines display layout properties.
		/// </summary>
		/// <value>
		/// An <see cref="AppearanceBase"/>
		/// </value>
		[LocalizedDescription("LD_TrackBar_P_Appearance")]
		[LocalizedCategory(LocalizedString.LC_Appearance)]
		public AppearanceBase Appearance
		{
			get
			{
				// The holder is created lazily and hooked to the shared handler, so changes inside
				// the appearance reach OnSubObjectPropChanged.
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder();

					// Hook the appearanceHolder up to the SubObjPropChanged event so we can
					// re-generate the control when necessary
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearanceHolder.Appearance;
			}

			set
			{
				// A new value is stored when no holder exists, when the holder is empty, or when a
				// different appearance object is supplied.
				if ( null == this.appearanceHolder || !this.appearanceHolder.HasAppearance ||											 
					 value != this.appearanceHolder.Appearance )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder();

						// Hook the appearanceHolder up to the SubObjPropChanged event so we can
						// re-generate the control when necessary
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange( TrackBarPropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns a boolean flag indicating if the Appearance property has been set.
		/// </summary>
		[ Browsable( false ) ]
		public bool HasAppearance
		{
			// Unlike the Appearance getter, this never creates the holder.
			get { return null != this.appearanceHolder && this.appearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Determines if the <see cref="UltraTrackBar.Appearance"/> property needs to be serialized.
		/// </summary>
		/// <returns>True if the property needs to be persisted.</returns>
		// Method is called before writing the Appearance property to the InitializeComponent
		// method. This Method indicates whether the Appearance property value needs to be persisted or not.
		//
		protected bool ShouldSerializeAppearance()
		{
			// HasAppearance is checked first so that asking about serialization does not create a
			// holder.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="UltraTrackBar.Appearance"/> property to its default state.
		/// </summary>
		// Method is called by the property browser to reset the
		// Appearance property to its default value.
		//
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAppearance()
		{
			// Nothing happens when no appearance has been set, so resetting never creates a
			// holder.
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset();
				this.ControlUIElement.DirtyChildElements();
				this.NotifyPropChange( TrackBarPropertyIds.Appearance );
			}
		}

		#endregion // Appearance

		#region ButtonSettings

		/// <summary>
		/// An Object exposing properties used to override TrackBarButton appearance of <see cref="UltraTrackBar"/> in each of the element's UI states.
		/// </summary>
		/// <value>
		/// A <see cref="TrackBarButtonSettings"/> object.
		/// </value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_TrackBar_P_ButtonSettings")]
		[LocalizedCategory(LocalizedString.LC_Appearance)]
		public TrackBarButtonSettings ButtonSettings
		{
			get
			{
				return this.TrackBarEditor.ButtonSettings;
			}
		}

		#region ShouldSerializeButtonSettings

		/// <summary>
		/// Used to determine if the Button Settings property needs to be serialized
		/// </summary>
		/// <returns>Boolean indicating if the property needs to be persisted</returns>
		protected bool ShouldSerializeButtonSettings()
		{
			return this.ButtonSettings.ShouldSerialize();
		}
		#endregion ShouldSerializeButtonSettings

		#region ResetButtonSettings

		/// <summary>
		/// Resets the Button Settings property
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetButtonSettings()
		{
			this.ButtonSettings.Reset();
		}
		#endregion ResetButtonSettings

		#endregion ButtonSettings

		#region ButtonStyle

		/// <summary>
		/// An enum value that specifies the button style that will be used to paint the thumb.
		/// </summary>
		/// <value>
		/// An enum value of the <see cref="UIElementButtonStyle"/> enumeration.
		/// </value>
		/// <remarks>
		/// <p class="body">A value of UIElementButtonStyle.Default (the default if not set) specified that the ButtonElement will inherit its value from the ButtonStyle property off the UltraTrackBar. If the ButtonStyle property is also set to Default it will use the current theme (XP, Office2003 or Flat) when drawing the buttons.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraTrackBar_P_ButtonStyle")]
		[LocalizedCategory(LocalizedString.LC_Appearance)]
		[DefaultValue(UIElementButtonStyle.Default)]
		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.buttonStyle;
			}

			set
			{
				if( this.buttonStyle != value )
				{
					// The value is validated only when it differs from the current one. Assigning
					// the current value returns even if it is undefined.
					if ( !Enum.IsDefined( typeof(UIElementButtonStyle), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "value", (int)value, typeof(UIElementButtonStyle ) );

					this.buttonStyle = value;

					// invalidate the control only when the handle has been created.
					if ( this.IsHandleCreated )
						this.UIElement.DirtyChildElements();

					this.NotifyPropChange( TrackBarPropertyIds.ButtonStyle );
				}
			}
		}



		#endregion ButtonStyle 

		#region ButtonStyleResolved

		/// <summary>
		/// Returns the button style resolved from the ButtonStyle property and UIRole's ButtonStyle property.
		/// Read-Only.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UIElementButtonStyle ButtonStyleResolved
		{
			get
			{
				// FlatBorderless is passed as the style used when nothing more specific resolves.
				return StyleUtils.GetResolvedButtonStyle( this, StyleUtils.GetMainRole( this ), this.buttonStyle, UIElementButtonStyle.FlatBorderless );
			}
		}

		#endregion

		#region CurrentState

		/// <summary>
		/// Returns the current TrackBarState of the internal editor.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public TrackBarState CurrentState
		{
			get
			{
				return this.TrackBarEditor.CurrentState;
			}
		}

		#endregion CurrentState

		#region DataFilter
		/// <summary>
		/// Provides the ability to filter data being read into and written from the control.
		/// </summary>
		[LocalizedDescription("LD_UltraEditorControl_P_DataFilter")]
		[DefaultValue(null)]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public IEditorDataFilter DataFilter
		{
			get 
			{ 
				// The getter reads from the clone handed out by Editor, which creates that clone
				// if it does not exist yet.
				IEditorDataFilter filter = this.Editor.DataFilter;
				return filter; 
			}
			// The filter is stored on both editors because the clone does not follow the main
			// editor.
			set 
			{ 
				// set the filter on the given editor 
				this.TrackBarEditor.DataFilter = value; 
				
				// set it also on the editor provided to the designer
				this.Editor.DataFilter = value; 
			}
		}
		#endregion DataFilter
		
		#region KeyActionMappings

		/// <summary>
		/// Returns the key action mappings used by the track bar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TrackBarKeyActionMappings KeyActionMappings
		{
			get
			{
				return this.TrackBarEditor.KeyActionMappings;
			}
		}

		#endregion // KeyActionMappings

		#region LargeChange

		/// <summary>
		/// The amount of change in value when the user presses a "page up" or "page down" key.
		/// </summary>
		/// <value>Type: <see cref="System.Int32"/></value>
		/// <remarks>
		/// <p class="body">This property returns or sets the number of units added or subtracted from the <see cref="UltraTrackBar.Value"/> property value when the mouse is clicked on the track of the control or the right or down arrow key is pressed, or subtracted when the left or up arrow keys are pressed.</p>
		/// </remarks>
		[LocalizedCategory(LocalizedString.LC_Behavior)]
		[LocalizedDescription("LD_TrackBar_P_LargeChange")]
		public int LargeChange
		{
			get
			{
				return this.largeChange;
			}
			set
			{
				// The value is always forwarded to the editor, even when unchanged. The repaint
				// below runs only on an actual change.
				this.TrackBarEditor.LargeChange = value;

				if( this.largeChange != value)
				{
					this.largeChange = value;
					this.ControlUIElement.DirtyChildElements();
				}
			}
		}

		
		#region ShouldSerializeLargeChange

		/// <summary>
		/// Returns true if it should be serialized
		/// </summary>
		/// <returns>Boolean value indicating if the property should be persisted</returns>
		protected bool ShouldSerializeLargeChange()
		{
			// 5 is the initial largeChange and the value ResetLargeChange assigns.
			return ! ( this.largeChange == 5 );
		}
		#endregion ShouldSerializeLargeChange

		#region ResetLargeChange
		/// <summary>
		/// Resets the property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetLargeChange()
		{
			this.LargeChange = 5;
		}
		#endregion ResetLargeChange

		#endregion // LargeChange

		#region MaxValue
		/// <summary>
		/// The maximum value that can be set to the control.
		/// </summary>
		[LocalizedDescription("LD_TrackBar_P_MaxValue")]
		[LocalizedCategory(LocalizedString.LC_Behavior)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public int MaxValue
		{
			get
			{
				return this.maxValue;
			}
			set
			{					
				// If value is different set the value
				//
				if ( this.maxValue == value )
					return;

				// If the value param is lower than the current MinValue
				// then set the MinValue to the value param.
				//
				if ( value < this.MinValue )
					this.MinValue = value;

				// If the value param is lower than the current value
				// then set the value to the value param
				//
				if ( this.TrackBarEditor.IsInEditMode && value < this.Value )
				{
					object newVal = this.TrackBarEditor.GetDataFilteredDestinationValue(value, ConversionDirection.EditorToOwner, this.TrackBarEditor.ElementBeingEdited.Owner, this.TrackBarEditor.ElementBeingEdited.OwnerContext);
					this.ValueObject = newVal;
				}

				// Set it on the member var to track the application-specified value.
				this.maxValue = value;
				this.ControlUIElement.DirtyChildElements();

				this.NotifyPropChange( TrackBarPropertyIds.MaxValue );
			}
		}

		
		#region ShouldSerializeMaxValue

		/// <summary>
		/// Returns true if it should be serialized
		/// </summary>
		/// <returns>Boolean value indicating if the property should be persisted</returns>
		protected bool ShouldSerializeMaxValue()
		{
			// 10 is the initial maxValue and the value ResetMaxValue assigns.
			return ! ( this.maxValue == 10 );
		}
		#endregion ShouldSerializeMaxValue

		#region ResetMaxValue
		/// <summary>
		/// Resets the property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMaxValue()
		{
			this.MaxValue = 10;
		}
		#endregion ResetMaxValue
	
		#endregion // MaxValue

		#region MidpointSettings

		/// <summary>
		/// Returns an object that holds all properties associated with the midpoint tickmark settings
		/// </summary>
		[LocalizedDescription("LD_TrackBar_P_MidpointSettings")]
		[LocalizedCategory(LocalizedString.LC_Appearance)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public MidpointSettings MidpointSettings
		{
			get
			{
				return this.TrackBarEditor.MidpointSettings;
			}
		}
								
		#region ShouldSerializeMidpointSettings
		/// <summary>
		/// Used to determine if the MidpointSettings should be serialized
		/// </summary>
		/// <returns>Boolean value indicating if the property value should be persisted</returns>
		protected bool ShouldSerializeMidpointSettings()
		{

			return this.TrackBarEditor.HasMidpointSettings && this.TrackBarEditor.MidpointSettings.ShouldSerialize();
		}
		#endregion ShouldSerializeMidpointSettings

		#region ResetMidpointSettings
		/// <summary>
		/// Resets the property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMidpointSettings()
		{
			if (this.TrackBarEditor.HasMidpointSettings)
				this.TrackBarEditor.MidpointSettings.Reset();
		}
		#endregion ResetMidpointSettings

		#endregion MidpointSettings
		
		#region MinValue
		/// <summary>
		/// The minimum value that can be set to the control.
		/// </summary>
		[LocalizedDescription("LD_TrackBar_P_MinValue")]
		[LocalizedCategory(LocalizedString.LC_Behavior)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public int MinValue
		{
			get
			{
				return this.minValue;
			}
			set
			{				
				// If value is different set the value
				//
				if ( this.minValue == value )
					return;

				// If the value param is greater than the current MaxValue
				// then set the MaxValue to the value param.
				//
				if ( value > this.MaxValue )
					this.MaxValue = value;

				// If the value param is greater than the current value
				// then set the value to the value param
				//
				if ( this.TrackBarEditor.IsInEditMode && value > this.Value )
				{
					object newVal = this.TrackBarEditor.GetDataFilteredDestinationValue(value, ConversionDirection.EditorToOwner, this.TrackBarEditor.ElementBeingEdited.Owner, this.TrackBarEditor.ElementBeingEdited.OwnerContext);
					this.ValueObject = newVal;
				}
		
				// Set it on the member var to track the application-specified value.
				//
				this.minValue = value;
				this.ControlUIElement.DirtyChildElements();
				this.NotifyPropChange( TrackBarPropertyIds.MinValue );
			}
		}

		
		#region ShouldSerializeMinValue

		/// <summary>
		/// Returns true if it should be serialized
		/// </summary>
		/// <returns>Boolean value indicating if the property should be persisted</returns>
		protected bool ShouldSerializeMinValue()
		{
			// 0 is the initial minValue and the value ResetMinValue assigns.
			return ! ( this.minValue == 0 );
		}
		#endregion ShouldSerializeMinValue

		#region ResetMinValue
		/// <summary>
		/// Resets the property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMinValue()
		{
			this.MinValue = 0;
		}
		#endregion ResetMinValue

		#endregion // MinValue

		#region Orientation

		/// <summary>
		/// Gets or sets the orientation of the UltraTrackBar object.
		/// </summary>
		[LocalizedCategory(LocalizedString.LC_Behavior)]
		[LocalizedDescription("LD_TrackBar_P_Orientation")]
		public Orientation Orientation
		{
			get
			{
				return this.orientation;
			}
			set
			{
				if( this.orientation != value )
				{
					// The field is assigned before the editor and the padding are updated. The
					// Padding setter calls UpdateSize, which must already see the new orientation.
					this.orientation = value;
					this.TrackBarEditor.Orientation = value;					
					
					// defaultPadding is switched before Padding is swapped. A padding that was at
					// the old default, such as (8, 2) horizontally, then becomes (2, 8) and still
					// matches the default, so ShouldSerializePadding stays false.
					if ( this.orientation == System.Windows.Forms.Orientation.Horizontal )
						this.defaultPadding = DefaultHorizontalPadding;
					else
						this.defaultPadding = DefaultVerticalPadding;

					this.Padding = new Size( this.Padding.Height, this.Padding.Width );					
					this.ControlUIElement.DirtyChildElements( true );
				}
			}
		}

		
		#region ShouldSerializeOrientation

		/// <summary>
		/// Returns true if it should be serialized
		/// </summary>
		/// <returns>Boolean value indicating if the property should be persisted</returns>
		protected bool ShouldSerializeOrientation()
		{
			return ! ( this.orientation == Orientation.Horizontal );
		}
		#endregion ShouldSerializeOrientation

		#region ResetOrientation
		/// <summary>
		/// Resets the property ppersistance status
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetOrientation()
		{
			this.Orientation = Orientation.Horizontal;
		}
		#endregion ResetOrientation

		#endregion // Orientation

		#region SmallChange

		/// <summary>
		/// The amount of change in value when the user clicks an arrow on the UltraTrackBar or presses an arrow key.
		/// </summary>
		/// <value>Type: <see cref="System.Int32"/></value>
		[LocalizedCategory(LocalizedString.LC_Behavior)]
		[LocalizedDescription("LD_TrackBar_P_SmallChange")]
		[ DefaultValue( 1 ) ]
		public int SmallChange
		{
			get
			{
				return this.smallChange;
			}
			set
			{
				// The value is always forwarded to the editor, even when unchanged. The repaint
				// below runs only on an actual change.
				this.TrackBarEditor.SmallChange = value;

				if( this.smallChange != value)
				{
					this.smallChange = value;
					this.ControlUIElement.DirtyChildElements();
				}
			}
		}

		
		#region ShouldSerializeSmallChange

		/// <summary>
		/// Returns true if it should be serialized
		/// </summary>
		/// <returns>Boolean value indicating if the property should be persisted</returns>
		protected bool ShouldSerializeSmallChange()
		{
			return ! ( this.smallChange == 1 );
		}
		#endregion ShouldSerializeSmallChange

		#region ResetSmallChange
		/// <summary>
		/// Resets the property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSmallChange()
		{
			this.SmallChange = 1;
		}
		#endregion ResetSmallChange

		#endregion // SmallChange

		#region ThumbAppearance

		/// <summary>
		/// Gets or sets the appearance object that defines the display of the slider within this object.
		/// </summary>
		[LocalizedDescription("LD_TrackBar_P_ThumbAppearance")]
		[LocalizedCategory(LocalizedString.LC_Appearance)]
		public AppearanceBase ThumbAppearance
		{
			get
			{
				return this.TrackBarEditor.ThumbAppearance;
			}

			set
			{
				this.TrackBarEditor.ThumbAppearance = value;
			}
		}

		#region ShouldSerializeThumbAppearance

		/// <summary>
		/// Returns true if property value needs to be serialized
		/// </summary>
		/// <returns>Boolean value indicating if the property should be persisted</returns>
		protected bool ShouldSerializeThumbAppearance()
		{
			return this.TrackBarEditor.HasThumbAppearance && this.TrackBarEditor.ThumbAppearance.ShouldSerialize();
		}
		#endregion ShouldSerializeThumbAppearance

		#region ResetThumbAppearance

		/// <summary>
		/// Restets the ThumbAppearance property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetThumbAppearance()
		{
			this.TrackBarEditor.ResetThumbAppearance();
		}
		#endregion ResetThumbAppearance

		#endregion ThumbAppearance

		#region ThumbHotTrackAppearance

		/// <summary>
		/// Gets or sets the appearance object that defines the display of the slider within this object when the mouse
		/// hovers it.
		/// </summary>
		[LocalizedDescription("LD_TrackBar_P_ThumbHotTrackAppearance")]
		[LocalizedCategory(LocalizedString.LC_Appearance)]
		public AppearanceBase ThumbHotTrackAppearance
		{
			get
			{
				return this.TrackBarEditor.ThumbHotTrackAppearance;
			}

			set
			{
				this.TrackBarEditor.ThumbHotTrackAppearance = value;
			}
		}

		#region ShouldSerializeThumbHotTrackAppearance

		/// <summary>
		/// Returns true if it should be serialized
		/// </summary>
		/// <returns>Boolean value indicating if the property should be persisted</returns>
		protected bool ShouldSerializeThumbHotTrackAppearance()
		{
			return this.TrackBarEditor.HasThumbHotTrackAppearance && this.TrackBarEditor.ThumbHotTrackAppearance.ShouldSerialize();
		}
		#endregion ShouldSerializeThumbHotTrackAppearance

		#region ResetThumbHotTrackAppearance
		/// <summary>
		/// Resets the property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetThumbHotTrackAppearance()
		{
			this.TrackBarEditor.ResetThumbHotTrackAppearance();
		}
		#endregion ResetThumbHotTrackAppearance
		
		#endregion ThumbHotTrackAppearance

		#region ThumbOffset

		/// <summary>
		/// Returns or sets a point that defines the upper left position of the thumb, relative to the trackbar boundaries
		/// </summary>
		[LocalizedDescription("LD_TrackBar_P_ThumbOffset")]
		[LocalizedCategory(LocalizedString.LC_Appearance)]
		public Point ThumbOffset
		{
			get
			{
				return this.TrackBarEditor.ThumbOffset;
			}
			set
			{
				this.TrackBarEditor.ThumbOffset = value;
			}
		}

		#region ShouldSerializeThumbOffset

		/// <summary>
		/// Indicates if the ThumbOffset needs to be serialized
		/// </summary>
		/// <returns>Boolean value indicating if the property needs to be persisted</returns>
		protected bool ShouldSerializeThumbOffset()
		{
			return this.ThumbOffset != Point.Empty;
		}
		#endregion ShouldSerializeThumbOffset

		#region ResetThumbOffset

		/// <summary>
		/// Resets the property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetThumbOffset()
		{
			this.ThumbOffset = Point.Empty;
		}
		#endregion ResetThumbOffset
		
		#endregion ThumbOffset

		#region ThumbPressedAppearance

		/// <summary>
		/// Gets or sets the appearance object that defines the display of the slider within this object when the mouse
		/// hovers it and it is pressed down with mouse left button.
		/// </summary>
		[LocalizedDescription("LD_TrackBar_P_ThumbPressedAppearance")]
		[LocalizedCategory(LocalizedString.LC_Appearance)]
		public AppearanceBase ThumbPressedAppearance
		{
			get
			{
				return this.TrackBarEditor.ThumbPressedAppearance;
			}

			set
			{
				this.TrackBarEditor.ThumbPressedAppearance = value;
			}
		}

		#region ShouldSerializeThumbPressedAppearance

		/// <summary>
		/// Returns true if it shoudl be serialized
		/// </summary>
		/// <returns>True to indicate the property should be persisted</returns>
		protected bool ShouldSerializeThumbPressedAppearance()
		{
			return this.TrackBarEditor.HasThumbPressedAppearance && this.TrackBarEditor.ThumbPressedAppearance.ShouldSerialize();
		}
		#endregion ShouldSerializeThumbPressedAppearance

		#region ResetThumbPressedAppearance
		/// <summary>
		/// Resets the ThumbPressedAppearance property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetThumbPressedAppearance()
		{
			this.TrackBarEditor.ResetThumbPressedAppearance();
		}
		#endregion ResetThumbPressedAppearance
		
		#endregion ThumbPressedAppearance

		#region TickmarkSettingsMajor

		/// <summary>
		/// An Object exposing properties used to override tick mark appearance of <see cref="UltraTrackBar"/> in each of the element's UI states.
		/// </summary>
		/// <value>
		/// A <see cref="TickmarkSettings"/> object.
		/// </value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_TrackBar_P_TickmarkSettingsMajor")]
		[LocalizedCategory(LocalizedString.LC_Appearance)]
		public TickmarkSettings TickmarkSettingsMajor
		{
			get
			{
				return this.TrackBarEditor.TickmarkSettingsMajor;
			}
		}

		#region ShouldSerializeTickmarkSettingsMajor

		/// <summary>
		/// Used to determine if Tick Mark Settings Major needs to be serialized
		/// </summary>
		/// <returns>True if the property needs to be persisted, False if it should not.</returns>
		protected bool ShouldSerializeTickmarkSettingsMajor()
		{
			return this.TickmarkSettingsMajor.ShouldSerialize();
		}
		#endregion ShouldSerializeTickmarkSettingsMajor

		#region ResetTickmarkSettingsMajor
		/// <summary>
		/// Resets the Tick mark Settings Major property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetTickmarkSettingsMajor()
		{
			this.TickmarkSettingsMajor.Reset();
		}
		#endregion ResetTickmarkSettingsMajor

		#endregion TickMarkSettingsMajor

		#region TickmarkSettingsMinor

		/// <summary>
		/// An Object exposing properties used to override tick mark appearance of <see cref="UltraTrackBar"/> in each of the element's UI states..
		/// </summary>
		/// <value>
		/// A <see cref="TickmarkSettings"/> object.
		/// </value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_TrackBar_P_TickmarkSettingsMinor")]
		[LocalizedCategory(LocalizedString.LC_Appearance)]
		public TickmarkSettings TickmarkSettingsMinor
		{
			get
			{
				return this.TrackBarEditor.TickmarkSettingsMinor;
			}
		}

		#region ShouldSerializeTickmarkSettingsMinor

		/// <summary>
		/// Used to determine if Tick Mark Settings Minor needs to be serialized
		/// </summary>
		/// <returns>True if the property needs to be persisted, False if it should not.</returns>
		protected bool ShouldSerializeTickmarkSettingsMinor()
		{
			return this.TickmarkSettingsMinor.ShouldSerialize();
		}
		#endregion ShouldSerializeTickmarkSettingsMinor

		#region ResetTickmarkSettingsMinor
		/// <summary>
		/// Resets the Tick mark Settings Minor property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetTickmarkSettingsMinor()
		{
			this.TickmarkSettingsMinor.Reset();
		}
		#endregion ResetTickmarkSettingsMinor

		#endregion TickMarkSettingsMinor

		#region TrackAppearance

		/// <summary>
		/// Gets or sets the appearance object that defines the display of the track within this object.
		/// </summary>
		[LocalizedDescription("LD_TrackBar_P_TrackAppearance")]
		[LocalizedCategory(LocalizedString.LC_Appearance)]
		public AppearanceBase TrackAppearance
		{
			get
			{
				return this.TrackBarEditor.TrackAppearance;
			}

			set
			{
				this.TrackBarEditor.TrackAppearance = value;
			}
		}

		#region ShouldSerializeTrackAppearance

		/// <summary>
		/// Returns true if property needs to be serialized
		/// </summary>
		/// <returns>Boolean value indicating if the property should be persisted</returns>
		protected bool ShouldSerializeTrackAppearance()
		{
			return this.TrackBarEditor.HasTrackAppearance && this.TrackBarEditor.TrackAppearance.ShouldSerialize();
		}
		#endregion ShouldSerializeTrackAppearance

		#region ResetTrackAppearance
		/// <summary>
		/// Used to reset TrackAppearance property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetTrackAppearance()
		{
			this.TrackBarEditor.ResetTrackAppearance();
		}
		#endregion ResetTrackAppearance

		#endregion TrackAppearance

		#region TrackClickAction

		/// <summary>
		/// Gets or sets the action that will occur when the user clicks the track.
		/// </summary>
		[LocalizedDescription("LD_TrackBar_P_TrackClickAction")]
		[LocalizedCategory(LocalizedString.LC_Behavior)]
		public TrackClickAction TrackClickAction
		{
			get
			{
				return this.trackClickAction;
			}
			set
			{
				// Assigning the current action returns before the editor is updated.
				if ( value == this.trackClickAction )
					return;

				this.trackClickAction = value;
				this.TrackBarEditor.TrackClickAction = value;
			}
		}

		#region ShouldSerializeTrackClickAction

		/// <summary>
		/// Returns true if the property needs to be serialized
		/// </summary>
		/// <returns>Boolean value indicating if the proprty needs to be persisted</returns>
		protected bool ShouldSerializeTrackClickAction()
		{
			return this.trackClickAction != TrackClickAction.Default;
		}
		#endregion ShouldSerializeTrackClickAction

		#region ResetTrackClickAction

		/// <summary>
		/// Resets the property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetTrackClickAction()
		{
			this.TrackClickAction = TrackClickAction.Default;
		}
		#endregion ResetTrackClickAction

		#endregion TrackClickAction

		#region TrackThickness

		/// <summary>
		/// Thickness of the trackbar in pixels (measured along the non-selected axis). Set to -1 to have the object calculate its own thickness (based on its font and the thumb size).
		/// </summary>
		/// <value>Type: <see cref="System.Int32"/></value>
		/// <remarks>
		/// <p class="body">This is the thickness of the track measured perpendicularly from the orientation of the trackbar.</p>
		/// </remarks>
		[LocalizedDescription("LD_TrackBar_P_TrackThickness")]
		[LocalizedCategory(LocalizedString.LC_Appearance)]
		[ DefaultValue( -1 ) ]
		public int TrackThickness
		{
			get
			{
				return this.trackThickness;
			}

			set
			{
				// Forwarded to the editor on every assignment. -1 leaves the thickness to the
				// editor, which TrackThicknessResolved reports.
				this.TrackBarEditor.TrackThickness = value;

				if (this.trackThickness != value)
				{
					this.trackThickness = value;
					
					// Passing true dirties the whole element tree, not just its direct children,
					// because the thickness affects every element across the track.
					this.ControlUIElement.DirtyChildElements( true );
				}
			}
		}

		/// <summary>
		/// Returns the track thickness. If you don't explicitly set the track thickness then 
		/// this property will return a value that the control calculates.
		/// </summary>
		[ Browsable( false ) ]
		public int TrackThicknessResolved
		{
			get
			{
				return this.TrackBarEditor.TrackThicknessResolved;
			}
		}

		#region ShouldSerializeTrackThickness

		/// <summary>
		/// Returns true of the property needs to be serialized
		/// </summary>
		/// <returns>Boolean value indicating if the property needs to be persisted</returns>
		protected bool ShouldSerializeTrackThickness()
		{
			// -1 is the initial trackThickness and means the thickness is left to the editor.
			return ! ( this.trackThickness == -1 );
		}
		#endregion ShouldSerializeTrackThickness

		#region ResetTrackThickness
		/// <summary>
		/// Resets the property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetTrackThickness()
		{
			this.TrackThickness = -1;
		}
		#endregion ResetTrackThickness

		#endregion TrackThickness



		#region UIElement
		/// <summary>
		/// Returns the UIElement of the control.
		/// </summary>
		[Browsable(false)]
		public UIElement UIElement
		{
			get
			{
				return this.ControlUIElement;
			}
		}
		#endregion UIElement

		#region Value

		/// <summary>
		/// Gets or sets the value represented by the UltraTrackBar object.
		/// </summary>
		/// <value>Type: <see cref="System.Int32"/></value>
		/// <remarks>
		/// <p class="body">You can use the UltraTrackBar control to represent a value in a relative fashion; that is, the thumb’s position relative to the extremes of the UltraTrackBar control indicates the value that the control represents. The control fires the <see cref="ValueChanged"/> event each time you change the value. If you set one of these properties, and the value of the <see cref="MaxValue"/> and <see cref="MinValue"/> properties change, Value adjusts so that it is within the new MaxValue/MinValue range.</p>
		/// </remarks>
		[LocalizedCategory(LocalizedString.LC_Data)]
		[LocalizedDescription("LD_TrackBar_P_Value")]
		[Bindable(BindableSupport.Yes)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public int Value
		{
			get
			{
				// The stored object is read back through the data filter. A null or DBNull result
				// reads as MinValue, so with MinValue 2 and no value set, Value returns 2.
				object v = this.TrackBarEditor.GetDataFilteredDestinationValue( this.ValueObject, ConversionDirection.OwnerToEditor, this.TrackBarEditor.ElementBeingEdited.Owner, this.TrackBarEditor.ElementBeingEdited.OwnerContext);
				return EditorUtilities.IsNullOrDBNull(v) ? this.MinValue : (int)v;
			}
			set
			{
				// The setter converts the integer through the data filter and always goes through
				// ValueObject. The ValueObject setter is where the change snapshot is taken.
				object newVal = this.TrackBarEditor.GetDataFilteredDestinationValue(value, ConversionDirection.EditorToOwner, this.TrackBarEditor.ElementBeingEdited.Owner, this.TrackBarEditor.ElementBeingEdited.OwnerContext);
				this.ValueObject = newVal;
			}
		}

		#region ShouldSerizlizeValue

		/// <summary>
		/// Returns true if this property should be serialized.
		/// </summary>
		/// <returns>Boolean indicating if this property should be serialized.</returns>
		protected bool ShouldSerializeValue()
		{
			// Don't serialize if it is using its default value
			//
			if ( EditorUtilities.IsNullOrDBNull( this.ValueObject ) && this.Value == this.MinValue )
				return false;
			else
				return this.Value != 0;
		}

		#endregion ShouldSerializeValue

		#region ResetValue
		/// <summary>
		/// Resets the property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetValue()
		{
			this.ResetValueObject();
		}
		#endregion ResetValue

		#endregion // Value

		#region ValueObject
		/// <summary>
		/// An object value representing the value to be shown in the text box
		/// portion of the object.
		/// </summary>
		[LocalizedCategory(LocalizedString.LC_Data)]
		[LocalizedDescription("LD_TrackBar_P_ValueObject")]
		[ TypeConverter( typeof(StringConverter) ) ]
		[Bindable(BindableSupport.Yes)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public object ValueObject
		{
			get
			{
				return this.TrackBarEditor.Value;
			}
			set
			{
				// The property grid edits ValueObject through a StringConverter, so clearing the
				// field in the designer arrives as an empty string. It is stored as null.
				if (this.DesignMode && value is string && 0 == ((string)value).Length)
					value = null;

				// The integer view is captured before the editor receives the new object.
				// TrackBarEditor_ValueChanged compares against it to decide whether ValueChanged
				// and the Value notification are due.
				this.originalValue = this.Value;
				this.TrackBarEditor.Value = value;
			}
		}

		#region ShouldSerizlizeValueObject

		/// <summary>
		/// Returns true if ValueObject should be serialized
		/// </summary>
		/// <returns>Boolean value indicating if the property should be persisted</returns>
		protected bool ShouldSerializeValueObject()
		{
			// The default being compared against is the integer 0, the same value ResetValueObject
			// assigns.
			return ! EditorUtilities.AreValuesEqual( this.ValueObject, (object)DefaultValue );
		}

		#endregion ShouldSerializeValueObject

		#region ResetValueObject

		/// <summary>
		/// Resets the property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetValueObject()
		{
			this.ValueObject = DefaultValue;
		}
		#endregion ResetValueObject

		#endregion

		#region ViewStyle

		/// <summary>
		/// Indicates which of the UltraTrackBar control representations to display.
		/// </summary>
		/// <value>
		/// An enum value of the <see cref="TrackBarViewStyle"/> enumeration.
		/// </value>
		/// <remarks>
		/// <p class="body">You can decorate the UltraTrackBar with various settings for the tickmarks and their spacing.</p>
		/// </remarks>
		[LocalizedCategory(LocalizedString.LC_Appearance)]
		[LocalizedDescription("LD_TrackBar_P_ViewStyle")]
		public TrackBarViewStyle ViewStyle
		{
			get
			{
				return this.viewStyle;
			}
			set
			{
				// Forwarded to the editor on every assignment. The control is resized and redrawn
				// only when the style actually changes, because the preferred thickness can depend
				// on it.
				this.TrackBarEditor.ViewStyle = value;

				if( this.viewStyle != value)
				{
					this.viewStyle = value;
					this.UpdateSize();
					
					this.ControlUIElement.DirtyChildElements(true);
				}
			}
		}

		
		#region ShouldSerializeViewStyle

		/// <summary>
		/// Returns true if it should be serialized
		/// </summary>
		/// <returns>Boolean value indicating if the property should be persisted</returns>
		protected bool ShouldSerializeViewStyle()
		{
			// Range is treated as the default view style, both here and in ResetViewStyle.
			return ! ( this.viewStyle == TrackBarViewStyle.Range );
		}
		#endregion ShouldSerializeViewStyle

		#region ResetViewStyle
		/// <summary>
		/// Resets the property
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetViewStyle()
		{
			this.ViewStyle = TrackBarViewStyle.Range;
		}
		#endregion ResetViewStyle

		#endregion


		#endregion

		#region IsDesignMode
		internal bool IsDesignMode
		{
			get { return this.DesignMode; }
		}
		#endregion IsDesignMode

		#region OwnerInfo
		internal EmbeddableEditorOwnerBase OwnerInfo
		{
			get
			{
				if ( this.ownerInfo == null ) 
					this.ownerInfo = new UltraTrackBarOwnerInfo( this );

				return this.ownerInfo;
			}
		}
		#endregion //OwnerInfo

		#region TrackBarEditor
		internal TrackBarEditor TrackBarEditor
		{
			get
			{
				// The editor is created on first access and owns the value. All its events are
				// routed back through this control, and the control's field values are forwarded
				// to it by the property setters.
				if ( this.editor == null)
				{
					this.editor = new TrackBarEditor(this.OwnerInfo);
					this.editor.ValueObjectChanging	+= new TrackBarValueChangingEventHandler(this.TrackBarEditor_ValueObjectChanging);
					this.editor.ValueChanged		+= new System.EventHandler(this.TrackBarEditor_ValueChanged);
					this.editor.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					// Subscribed so that the reference is dropped if the editor is disposed by
					// someone else.
					this.editor.SubObjectDisposed += new SubObjectDisposedEventHandler(this.TrackBarEditor_SubObjectDisposed);
					
					
					// Just to make sure the ui element has been created..
					// Originally we ere doing it so that the main element has the editor
					// uielements created so that they register the listeners. However we 
					// have already done that after the rewrite of backcolor converter.
					// So now this code is really not doing anything.
					//
					TrackBarEmbeddableUIElement elem = 
						(TrackBarEmbeddableUIElement)this.ControlUIElement.GetDescendant( typeof(TrackBarEmbeddableUIElement) );					
				}

				return this.editor;
			}
		}

		#region Event Handlers

		private void TrackBarEditor_ValueObjectChanging( object sender, TrackBarValueChangingEventArgs e)
		{
			this.FireValueObjectChanging( e );
		}

		private void TrackBarEditor_SubObjectDisposed( SubObjectBase notifier )
		{
			// Only a disposal of the current editor is handled. The handlers are unhooked and the
			// field is cleared, so the next TrackBarEditor access builds a new editor.
			if ( notifier == this.editor )
			{
				editor.ValueObjectChanging -= new TrackBarValueChangingEventHandler(this.TrackBarEditor_ValueObjectChanging);
				editor.ValueChanged		-= new System.EventHandler(this.TrackBarEditor_ValueChanged);
				editor.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				editor.SubObjectDisposed -= new SubObjectDisposedEventHandler(this.TrackBarEditor_SubObjectDisposed);

				this.editor = null;
			}
		}

		/// <summary>
		/// Raised by the editor after every change of its value object. ValueObjectChanged always
		/// fires, but ValueChanged fires only when the integer view differs from the snapshot taken
		/// in the ValueObject setter. For example, with MinValue 0, going from a null ValueObject
		/// to 0 reads as Value 0 both times, so only ValueObjectChanged is raised.
		/// </summary>
		private void TrackBarEditor_ValueChanged( object sender, EventArgs e )
		{
			// the super section covering any background uielements will need to get redrawn too
			this.ControlUIElement.DirtyChildElements( true );

			int value = this.Value;
			if (!EditorUtilities.AreValuesEqual(value, this.originalValue))
			{
				// The snapshot is advanced here as well as in the ValueObject setter. A change
				// that reaches the editor without passing through that setter is then still
				// compared against the last reported integer.
				this.originalValue = value;
				this.NotifyPropChange( TrackBarPropertyIds.Value );
				this.FireValueChanged( );
			}

			this.NotifyPropChange( TrackBarPropertyIds.ValueObject );
			this.FireValueObjectChanged( );
		}
		#endregion Event Handlers
		#endregion // TrackBarEditor

        #region Editor

        /// <summary>
        /// A copy of the editor that can be used to provide to UltraGrid's EmbeddableEditorHelper
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable( false ),
        EditorBrowsable(EditorBrowsableState.Advanced)
        ]
        public EmbeddableEditorBase Editor
        {
            get
            {
                // The clone is made once with this control's OwnerInfo and cached. It is a
                // separate object, so later changes to the main editor reach it only where a
                // setter updates it too, as DataFilter does.
                if ( null == this.providedEditor )
                    this.providedEditor = this.TrackBarEditor.Clone( this.OwnerInfo ) as TrackBarEditor;

                return this.providedEditor;

            }
		}

		#endregion //Editor

		#region IUltraLicensedComponent
		/// <summary>
		/// IUltraLicensedComponent license interface requirement
		/// </summary>
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		UltraLicense IUltraLicensedComponent.License
		{
			get
			{
				return this.license;
			}
		}

		#endregion //IUltraLicensedComponent

		#endregion // Properties

		#region ISupportInitialize
		/// <summary>
		/// While this flag is set, an orientation change does not swap the control's size, because
		/// the serialized code supplies the size itself.
		/// </summary>
		void ISupportInitialize.BeginInit()
		{
			this.isInitializing = true;
		}

		void ISupportInitialize.EndInit()
		{
			this.isInitializing = false;
		}
		#endregion // ISupportInitialize

		#region UltraTrackBarAccessibleObject
		/// <summary>
		/// Class to provide accessibility for the UltraTrackBar
		/// </summary>
		protected class UltraTrackBarAccessibleObject : Control.ControlAccessibleObject
		{
			private AccessibleObject trackbar;
			private UltraTrackBar trackBarControl;


			/// <summary>
			/// Initializes a new instance of the UltraTrackBarAccessibleObject class
			/// </summary>
			/// <param name="ownerControl">Owner control of the UltraTrackBarAccessibleObject</param>
			public UltraTrackBarAccessibleObject(UltraTrackBar ownerControl) : base(ownerControl)
			{
				this.trackBarControl = ownerControl;
			}

			/// <summary>
			/// Gets the child accessibleObject at the specified index. This is of type TrackBarEmbeddableUIElementAccessibleObject.
			/// </summary>
			/// <param name="index">Index of the child accessibleObject</param>
			/// <returns>The child accessible object</returns>
			public override AccessibleObject GetChild(int index)
			{
				// Index 0 is the track bar's own accessible object. It is created once through the
				// editor and then reused. Every other index falls back to the base class.
				if (index == 0)
				{
					if(this.trackbar == null)
						this.trackbar = this.trackBarControl.TrackBarEditor.CreateAccessibilityInstance(this, this.trackBarControl.OwnerInfo, this.Owner);
							
					return this.trackbar;
				}

				return base.GetChild(index);
			}

			/// <summary>
			/// Returns the child count.
			/// </summary>
			/// <returns>Count of child accessibleObjects. 1 in UltraTrackBar</returns>
			public override int GetChildCount()
			{
				// The control always reports exactly one accessible child, the one returned for
				// index 0.
				return 1;
			}

			/// <summary>
			/// Gets the role of this accessibleObject. If not set, accessibility client applications retrieve the role.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.Slider;
				}
			}

		}
		#endregion //UltraTrackBarAccessibleObject


	}

	
}
