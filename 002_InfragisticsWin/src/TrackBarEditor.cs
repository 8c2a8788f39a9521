using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win
{
	#region TrackBarEditor

	/// <summary>
	/// An editor that shows an integer as a thumb on a track with tick marks, a midpoint mark
	/// and buttons. The range, padding, appearance and button style come from its owner; its
	/// Value is the owner-side value, kept inside the range.
	/// </summary>
	public class TrackBarEditor : EmbeddableEditorBase
	{
		#region Member Variables

		internal const int TickGap = 2, MajorTickLength = 5, MinorTickLength = 3;
		private const int DefaultTrackThickness = 20;

		// Thumb, hot-tracked thumb, pressed thumb and track.
		private static readonly TrackBarPropertyIds[] AppearanceIds = { TrackBarPropertyIds.ThumbAppearance, TrackBarPropertyIds.ThumbHotTrackAppearance, TrackBarPropertyIds.ThumbPressedAppearance, TrackBarPropertyIds.TrackAppearance };
		private AppearanceHolder[] holders = new AppearanceHolder[4];

		private int trackThickness = -1;
		private Orientation orientation;
		private TrackBarViewStyle viewStyle;
		private Point thumbOffset;
		private TrackBarKeyActionMappings keyActionMappings;
		private TickmarkSettings tickmarkSettingsMajor;
		private TickmarkSettings tickmarkSettingsMinor;
		private MidpointSettings midpointSettings;
		private TrackBarButtonSettings buttonSettings;
		private int smallChange;
		private int largeChange;
		private TrackClickAction trackClickAction;

		#endregion // Member Variables

		#region Constructor

		public TrackBarEditor( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
			this.SmallChange = 1;
			this.LargeChange = 5;
		}

		#endregion // Constructor

		#region Events

		/// <summary>
		/// Raised before a change of the value with editor-side values; a handler may replace NewValue.
		/// </summary>
		public event TrackBarValueChangingEventHandler ValueObjectChanging;

		#endregion // Events

		#region Settings

		public int SmallChange { get { return this.smallChange; } set { this.smallChange = value; } }

		public int LargeChange { get { return this.largeChange; } set { this.largeChange = value; } }

		public TrackClickAction TrackClickAction { get { return this.trackClickAction; } set { this.trackClickAction = value; } }

		public Orientation Orientation
		{
			get { return this.orientation; }
			set { this.SetProperty( ref this.orientation, value, TrackBarPropertyIds.Orientation ); }
		}

		public TrackBarViewStyle ViewStyle
		{
			get { return this.viewStyle; }
			set { this.SetProperty( ref this.viewStyle, value, TrackBarPropertyIds.ViewStyle ); }
		}

		/// <summary>
		/// Thickness of the track across its axis; -1 leaves it to TrackThicknessResolved.
		/// </summary>
		public int TrackThickness
		{
			get { return this.trackThickness; }
			set { this.SetProperty( ref this.trackThickness, value, TrackBarPropertyIds.TrackThickness ); }
		}

		/// <summary>
		/// TrackThickness when above 0, else what the font and the default thumb size need.
		/// </summary>
		public int TrackThicknessResolved
		{
			get
			{
				if ( this.trackThickness > 0 )
					return this.trackThickness;

				return Math.Max( DefaultTrackThickness, this.CurrentOwner.GetControl( this.CurrentContext ).Font.Height + 4 );
			}
		}

		/// <summary>
		/// Offset of the thumb from its place on the track.
		/// </summary>
		public Point ThumbOffset
		{
			get { return this.thumbOffset; }
			set { this.SetProperty( ref this.thumbOffset, value, TrackBarPropertyIds.ThumbOffset ); }
		}

		public TrackBarKeyActionMappings KeyActionMappings
		{
			get
			{
				if ( null == this.keyActionMappings )
					this.keyActionMappings = new TrackBarKeyActionMappings( );

				return this.keyActionMappings;
			}
		}

		public TickmarkSettings TickmarkSettingsMajor { get { return this.Hook( ref this.tickmarkSettingsMajor, TrackBarPropertyIds.TickmarkSettingsMajor ); } }

		public TickmarkSettings TickmarkSettingsMinor { get { return this.Hook( ref this.tickmarkSettingsMinor, TrackBarPropertyIds.TickmarkSettingsMinor ); } }

		public MidpointSettings MidpointSettings { get { return this.Hook( ref this.midpointSettings, TrackBarPropertyIds.MidpointSettings ); } }

		public bool HasMidpointSettings { get { return null != this.midpointSettings; } }

		public TrackBarButtonSettings ButtonSettings { get { return this.Hook( ref this.buttonSettings, TrackBarPropertyIds.ButtonSettings ); } }

		#endregion // Settings

		#region Appearances

		public AppearanceBase ThumbAppearance { get { return this.GetAppearance( 0 ); } set { this.SetAppearance( 0, value ); } }
		public bool HasThumbAppearance { get { return this.HasAppearance( 0 ); } }
		public void ResetThumbAppearance( ) { this.ResetAppearance( 0 ); }

		public AppearanceBase ThumbHotTrackAppearance { get { return this.GetAppearance( 1 ); } set { this.SetAppearance( 1, value ); } }
		public bool HasThumbHotTrackAppearance { get { return this.HasAppearance( 1 ); } }
		public void ResetThumbHotTrackAppearance( ) { this.ResetAppearance( 1 ); }

		public AppearanceBase ThumbPressedAppearance { get { return this.GetAppearance( 2 ); } set { this.SetAppearance( 2, value ); } }
		public bool HasThumbPressedAppearance { get { return this.HasAppearance( 2 ); } }
		public void ResetThumbPressedAppearance( ) { this.ResetAppearance( 2 ); }

		public AppearanceBase TrackAppearance { get { return this.GetAppearance( 3 ); } set { this.SetAppearance( 3, value ); } }
		public bool HasTrackAppearance { get { return this.HasAppearance( 3 ); } }
		public void ResetTrackAppearance( ) { this.ResetAppearance( 3 ); }

		private AppearanceBase GetAppearance( int i )
		{
			return this.Hook( ref this.holders[i], AppearanceIds[i] ).Appearance;
		}

		private void SetAppearance( int i, AppearanceBase value )
		{
			this.Hook( ref this.holders[i], AppearanceIds[i] ).Appearance = value;
			this.OnSettingChanged( AppearanceIds[i], null );
		}

		private bool HasAppearance( int i )
		{
			return null != this.holders[i] && this.holders[i].HasAppearance;
		}

		private void ResetAppearance( int i )
		{
			if ( this.HasAppearance( i ) )
			{
				this.holders[i].Reset( );
				this.OnSettingChanged( AppearanceIds[i], null );
			}
		}

		/// <summary>
		/// Merges the set appearances of index in order into appearance.
		/// </summary>
		internal void MergeAppearances( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, params int[] index )
		{
			foreach ( int i in index )
			{
				if ( this.HasAppearance( i ) )
					this.holders[i].Appearance.MergeData( ref appearance, ref requestedProps );
			}
		}

		#endregion // Appearances

		#region Range and value

		private EmbeddableEditorOwnerBase CurrentOwner { get { return this.IsInEditMode ? this.ElementBeingEdited.Owner : this.DefaultOwner; } }

		private object CurrentContext { get { return this.IsInEditMode ? this.ElementBeingEdited.OwnerContext : null; } }

		public int MinValue { get { return ( (UltraTrackBarOwnerInfo)this.CurrentOwner ).GetMinValue( this.CurrentContext ); } }

		public int MaxValue { get { return ( (UltraTrackBarOwnerInfo)this.CurrentOwner ).GetMaxValue( this.CurrentContext ); } }

		public TrackBarState CurrentState
		{
			get
			{
				int v = this.GetIntValue( base.Value, this.CurrentOwner, this.CurrentContext );
				TrackBarState state = TrackBarState.None;
				if ( v <= this.MinValue )
					state |= TrackBarState.AtMinValue;
				if ( v >= this.MaxValue )
					state |= TrackBarState.AtMaxValue;
				return state;
			}
		}

		/// <summary>
		/// The owner-side value; a new one is converted to the editor's int, kept inside the range
		/// and passed through ValueObjectChanging, whose value is kept inside the range and stored.
		/// </summary>
		public override object Value
		{
			get { return base.Value; }
			set { this.SetEditorValue( EditorUtilities.IsNullOrDBNull( value ) ? value : this.Filter( value, ConversionDirection.OwnerToEditor ), null ); }
		}

		/// <summary>
		/// Stores an editor-side value; returns true when the stored value changed.
		/// </summary>
		internal bool SetEditorValue( object value, object source )
		{
			if ( !EditorUtilities.IsNullOrDBNull( value ) )
				value = this.Clamp( value );

			object old = base.Value;
			if ( EditorUtilities.AreValuesEqual( this.Filter( value, ConversionDirection.EditorToOwner ), old ) )
				return false;

			TrackBarValueChangingEventArgs e = new TrackBarValueChangingEventArgs( value, this.Filter( old, ConversionDirection.OwnerToEditor ), source );
			if ( null != this.ValueObjectChanging )
				this.ValueObjectChanging( this, e );

			value = e.NewValue;
			base.Value = EditorUtilities.IsNullOrDBNull( value ) ? value : this.Filter( this.Clamp( value ), ConversionDirection.EditorToOwner );
			return !EditorUtilities.AreValuesEqual( old, base.Value );
		}

		/// <summary>
		/// The editor-side int of an owner-side value; MinValue for null or DBNull.
		/// </summary>
		internal int GetIntValue( object ownerValue, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			object v = this.GetDataFilteredDestinationValue( ownerValue, ConversionDirection.OwnerToEditor, owner, ownerContext );
			return EditorUtilities.IsNullOrDBNull( v ) ? ( (UltraTrackBarOwnerInfo)owner ).GetMinValue( ownerContext ) : ToInt( v );
		}

		/// <summary>
		/// The int an element shows: the editor's own value where it edits, else the owner's.
		/// </summary>
		internal int GetElementValue( EmbeddableUIElementBase element )
		{
			object v = element == this.ElementBeingEdited ? base.Value : ( (UltraTrackBarOwnerInfo)element.Owner ).GetValue( element.OwnerContext );
			return this.GetIntValue( v, element.Owner, element.OwnerContext );
		}

		private object Filter( object value, ConversionDirection direction )
		{
			return this.GetDataFilteredDestinationValue( value, direction, this.CurrentOwner, this.CurrentContext );
		}

		private int Clamp( object value )
		{
			return Math.Max( this.MinValue, Math.Min( this.MaxValue, ToInt( value ) ) );
		}

		private static int ToInt( object value )
		{
			return Convert.ToInt32( value, CultureInfo.InvariantCulture );
		}

		#endregion // Range and value

		#region Actions and keys

		/// <summary>
		/// Moves the value as the action says; true when the value changed.
		/// </summary>
		public bool PerformAction( TrackBarAction actionCode, bool shift, bool control )
		{
			int v = this.GetIntValue( base.Value, this.CurrentOwner, this.CurrentContext );
			switch ( actionCode )
			{
				case TrackBarAction.SmallIncrement: v += this.SmallChange; break;
				case TrackBarAction.SmallDecrement: v -= this.SmallChange; break;
				case TrackBarAction.LargeIncrement: v += this.LargeChange; break;
				case TrackBarAction.LargeDecrement: v -= this.LargeChange; break;
				case TrackBarAction.MoveToMinValue: v = this.MinValue; break;
				case TrackBarAction.MoveToMaxValue: v = this.MaxValue; break;
			}

			return this.SetEditorValue( v, actionCode );
		}

		/// <summary>
		/// True for the keys the key action mappings use.
		/// </summary>
		public override bool IsInputKey( Keys keyData )
		{
			return this.KeyActionMappings.IsKeyMapped( keyData & Keys.KeyCode );
		}

		/// <summary>
		/// Performs the action mapped to the key in the current state, while editing.
		/// </summary>
		protected override void OnOwnerKeyDown( object sender, KeyEventArgs e )
		{
			if ( !this.IsInEditMode || e.Handled )
				return;

			TrackBarKeyActionMapping mapping = this.KeyActionMappings.Find( e.KeyCode, this.CurrentState );
			if ( null != mapping )
			{
				this.PerformAction( mapping.ActionCode, e.Shift, e.Control );
				e.Handled = true;
			}
		}

		#endregion // Actions and keys

		#region Layout

		/// <summary>
		/// Thickness of the tick mark area below (or right of) the track; 0 when nothing is shown there.
		/// </summary>
		internal int TickAreaThickness
		{
			get
			{
				bool ticks = this.TickmarkSettingsMajor.Visible || this.TickmarkSettingsMinor.Visible || ( this.HasMidpointSettings && this.midpointSettings.Visible );
				return ticks ? TickGap + MajorTickLength : 0;
			}
		}

		/// <summary>
		/// The thickness across the axis the editor needs: padding, track and tick marks.
		/// </summary>
		public int CalculatePreferredThickness( )
		{
			Size padding = ( (UltraTrackBarOwnerInfo)this.CurrentOwner ).GetPadding( this.CurrentContext );
			int across = Orientation.Horizontal == this.orientation ? padding.Height : padding.Width;
			return 2 * across + this.TrackThicknessResolved + this.TickAreaThickness;
		}

		#endregion // Layout

		#region EmbeddableEditorBase overrides

		public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parent, EmbeddableEditorOwnerBase owner, object ownerContext, bool showButtons, bool reserveButtonSpace, bool drawBorders, bool active, EmbeddableUIElementBase previousElement )
		{
			TrackBarEmbeddableUIElement element = previousElement as TrackBarEmbeddableUIElement;
			if ( null == element || element.Disposed || element.Editor != this || element.Parent != parent || element.Owner != owner || !object.Equals( element.OwnerContext, ownerContext ) )
				element = new TrackBarEmbeddableUIElement( parent, owner, this, ownerContext );

			return element;
		}

		/// <summary>
		/// A new editor for defaultOwner with copies of this one's settings; it shares the appearances.
		/// </summary>
		public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner )
		{
			TrackBarEditor clone = new TrackBarEditor( defaultOwner );
			clone.SmallChange = this.SmallChange;
			clone.LargeChange = this.LargeChange;
			clone.TrackClickAction = this.TrackClickAction;
			clone.orientation = this.orientation;
			clone.viewStyle = this.viewStyle;
			clone.trackThickness = this.trackThickness;
			clone.thumbOffset = this.thumbOffset;
			clone.DataFilter = this.DataFilter;
			clone.KeyActionMappings.Clear( );
			foreach ( TrackBarKeyActionMapping m in this.KeyActionMappings )
				clone.KeyActionMappings.Add( m );
			clone.TickmarkSettingsMajor.InitializeFrom( this.TickmarkSettingsMajor );
			clone.TickmarkSettingsMinor.InitializeFrom( this.TickmarkSettingsMinor );
			if ( this.HasMidpointSettings )
				clone.MidpointSettings.InitializeFrom( this.midpointSettings );
			clone.ButtonSettings.InitializeFrom( this.ButtonSettings );
			for ( int i = 0; i < this.holders.Length; i++ )
			{
				if ( this.HasAppearance( i ) )
					clone.SetAppearance( i, this.holders[i].Appearance );
			}

			return clone;
		}

		public override AccessibleObject CreateAccessibilityInstance( AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return new TrackBarEditorAccessibleObject( this, parent, owner, ownerContext );
		}

		#endregion // EmbeddableEditorBase overrides

		#region Change notifications

		private void SetProperty<T>( ref T field, T value, TrackBarPropertyIds id )
		{
			if ( !object.Equals( field, value ) )
			{
				field = value;
				this.OnSettingChanged( id, null );
			}
		}

		/// <summary>
		/// Creates a settings object on first use and passes its changes on under id.
		/// </summary>
		private T Hook<T>( ref T settings, TrackBarPropertyIds id ) where T : SubObjectBase, new( )
		{
			if ( null == settings )
			{
				settings = new T( );
				settings.SubObjectPropChanged += delegate( PropChangeInfo info ) { this.OnSettingChanged( id, info ); };
			}

			return settings;
		}

		/// <summary>
		/// Lays out the edited element again and notifies the listeners.
		/// </summary>
		private void OnSettingChanged( TrackBarPropertyIds id, PropChangeInfo trigger )
		{
			if ( this.IsInEditMode )
				this.ElementBeingEdited.DirtyChildElements( true );

			this.NotifyPropChange( id, trigger );
		}

		#endregion // Change notifications
	}

	#endregion // TrackBarEditor

	#region TrackBarEditorAccessibleObject

	/// <summary>
	/// The accessible object of a track bar editor: a slider with the owner's value.
	/// </summary>
	internal class TrackBarEditorAccessibleObject : AccessibleObject
	{
		private TrackBarEditor editor;
		private AccessibleObject parent;
		private EmbeddableEditorOwnerBase owner;
		private object ownerContext;

		internal TrackBarEditorAccessibleObject( TrackBarEditor editor, AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			this.editor = editor;
			this.parent = parent;
			this.owner = owner;
			this.ownerContext = ownerContext;
		}

		public override AccessibleRole Role { get { return AccessibleRole.Slider; } }

		public override AccessibleObject Parent { get { return this.parent; } }

		public override string Value
		{
			get
			{
				object v = ( (UltraTrackBarOwnerInfo)this.owner ).GetValue( this.ownerContext );
				return this.editor.GetIntValue( v, this.owner, this.ownerContext ).ToString( CultureInfo.CurrentCulture );
			}
		}
	}

	#endregion // TrackBarEditorAccessibleObject
}
