/*
 * AppearanceData holds raw appearance values, and SetProps derives from them a mask of the
 * properties that are set. Merge copies only the properties that are both requested and set, then
 * clears them from the request. Callers such as AppearanceBase.MergeData and
 * UIRole.ResolveAppearance can therefore chain several sources, and whichever source fills a
 * property first wins. AppearanceBase wraps one AppearanceData and notifies listeners only on real
 * changes. AppearanceHolder creates an Appearance on first read and relays its change events
 * through Hook.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	#region AppearanceData

	/// <summary>
	/// Resolved appearance values; an empty colour, a null object or a Default alignment
	/// counts as not set.
	/// </summary>
	public struct AppearanceData
	{
		/// <summary>
		/// Every field starts as an empty colour, null or Default, so a new AppearanceData has no
		/// property set; assigning one of these values clears the property rather than setting it.
		/// </summary>
		private Color backColor;
		private Color foreColor;
		private Color borderColor;
		private Color borderColor3DBase;
		private object image;
		private Image imageBackground;
		private HAlign imageHAlign;
		private VAlign imageVAlign;
		private HAlign textHAlign;
		private VAlign textVAlign;
		private Cursor cursor;

		public Color BackColor { get { return this.backColor; } set { this.backColor = value; } }
		public Color ForeColor { get { return this.foreColor; } set { this.foreColor = value; } }
		public Color BorderColor { get { return this.borderColor; } set { this.borderColor = value; } }
		public Color BorderColor3DBase { get { return this.borderColor3DBase; } set { this.borderColor3DBase = value; } }

		/// <summary>
		/// The Image that GetImage returns.
		/// </summary>
		public object Image { get { return this.image; } set { this.image = value; } }
		public Image ImageBackground { get { return this.imageBackground; } set { this.imageBackground = value; } }
		public HAlign ImageHAlign { get { return this.imageHAlign; } set { this.imageHAlign = value; } }
		public VAlign ImageVAlign { get { return this.imageVAlign; } set { this.imageVAlign = value; } }
		public HAlign TextHAlign { get { return this.textHAlign; } set { this.textHAlign = value; } }
		public VAlign TextVAlign { get { return this.textVAlign; } set { this.textVAlign = value; } }
		public Cursor Cursor { get { return this.cursor; } set { this.cursor = value; } }

		/// <summary>
		/// True when any of the given properties has a value.
		/// </summary>
		public bool HasPropertyBeenSet( AppearancePropFlags props )
		{
			// Tests overlap with the set mask; for example, with only Cursor set, asking for
			// BackColor | Cursor returns true.
			return 0 != ( this.SetProps & props );
		}

		/// <summary>
		/// Recomputed from the field values on each read, so no stored mask has to be kept in step.
		/// Each property needs one check here and one copy line in Merge, or it is never merged.
		/// </summary>
		internal AppearancePropFlags SetProps
		{
			get
			{
				AppearancePropFlags f = 0;
				if ( !this.BackColor.IsEmpty ) f |= AppearancePropFlags.BackColor;
				if ( !this.ForeColor.IsEmpty ) f |= AppearancePropFlags.ForeColor;
				if ( !this.BorderColor.IsEmpty ) f |= AppearancePropFlags.BorderColor;
				if ( !this.BorderColor3DBase.IsEmpty ) f |= AppearancePropFlags.BorderColor3DBase;
				if ( null != this.Image ) f |= AppearancePropFlags.Image;
				if ( null != this.ImageBackground ) f |= AppearancePropFlags.ImageBackground;
				if ( HAlign.Default != this.ImageHAlign ) f |= AppearancePropFlags.ImageHAlign;
				if ( VAlign.Default != this.ImageVAlign ) f |= AppearancePropFlags.ImageVAlign;
				if ( HAlign.Default != this.TextHAlign ) f |= AppearancePropFlags.TextHAlign;
				if ( VAlign.Default != this.TextVAlign ) f |= AppearancePropFlags.TextVAlign;
				if ( null != this.Cursor ) f |= AppearancePropFlags.Cursor;
				return f;
			}
		}

		/// <summary>
		/// Returns the stored object only when it is an Image; any other object, or null, gives
		/// null.
		/// </summary>
		public Image GetImage( ImageList imageList )
		{
			return this.Image as Image;
		}

		/// <summary>
		/// Copies the properties of source that are set and still requested, and removes them
		/// from requested.
		/// </summary>
		internal static void Merge( ref AppearanceData data, ref AppearancePropFlags requested, ref AppearanceData source )
		{
			// Example: requested is BackColor | ForeColor and source sets BackColor and Cursor, so
			// f is BackColor. Only data.BackColor is copied, and requested is left as ForeColor.
			AppearancePropFlags f = requested & source.SetProps;
			if ( 0 != ( f & AppearancePropFlags.BackColor ) ) data.BackColor = source.BackColor;
			if ( 0 != ( f & AppearancePropFlags.ForeColor ) ) data.ForeColor = source.ForeColor;
			if ( 0 != ( f & AppearancePropFlags.BorderColor ) ) data.BorderColor = source.BorderColor;
			if ( 0 != ( f & AppearancePropFlags.BorderColor3DBase ) ) data.BorderColor3DBase = source.BorderColor3DBase;
			if ( 0 != ( f & AppearancePropFlags.Image ) ) data.Image = source.Image;
			if ( 0 != ( f & AppearancePropFlags.ImageBackground ) ) data.ImageBackground = source.ImageBackground;
			if ( 0 != ( f & AppearancePropFlags.ImageHAlign ) ) data.ImageHAlign = source.ImageHAlign;
			if ( 0 != ( f & AppearancePropFlags.ImageVAlign ) ) data.ImageVAlign = source.ImageVAlign;
			if ( 0 != ( f & AppearancePropFlags.TextHAlign ) ) data.TextHAlign = source.TextHAlign;
			if ( 0 != ( f & AppearancePropFlags.TextVAlign ) ) data.TextVAlign = source.TextVAlign;
			if ( 0 != ( f & AppearancePropFlags.Cursor ) ) data.Cursor = source.Cursor;
			// Clearing the copied flags keeps a later source in the chain from overwriting them,
			// and requested reaching zero means every property has been resolved.
			requested &= ~f;
		}
	}

	#endregion // AppearanceData

	#region AppearanceBase

	/// <summary>
	/// A set of appearance values that notifies its listeners of each change.
	/// </summary>
	public abstract class AppearanceBase : SubObjectBase
	{
		/// <summary>
		/// The only storage; each setter below compares before it writes.
		/// </summary>
		private AppearanceData data;

		/// <summary>
		/// A setter raises one notification, carrying only its own flag, and only when the value
		/// differs; Image and ImageBackground are compared by reference.
		/// </summary>
		public Color BackColor { get { return this.data.BackColor; } set { if ( this.data.BackColor != value ) { this.data.BackColor = value; this.NotifyPropChange( AppearancePropFlags.BackColor ); } } }
		public Color ForeColor { get { return this.data.ForeColor; } set { if ( this.data.ForeColor != value ) { this.data.ForeColor = value; this.NotifyPropChange( AppearancePropFlags.ForeColor ); } } }
		public Color BorderColor { get { return this.data.BorderColor; } set { if ( this.data.BorderColor != value ) { this.data.BorderColor = value; this.NotifyPropChange( AppearancePropFlags.BorderColor ); } } }
		public Color BorderColor3DBase { get { return this.data.BorderColor3DBase; } set { if ( this.data.BorderColor3DBase != value ) { this.data.BorderColor3DBase = value; this.NotifyPropChange( AppearancePropFlags.BorderColor3DBase ); } } }
		public object Image { get { return this.data.Image; } set { if ( this.data.Image != value ) { this.data.Image = value; this.NotifyPropChange( AppearancePropFlags.Image ); } } }
		public Image ImageBackground { get { return this.data.ImageBackground; } set { if ( this.data.ImageBackground != value ) { this.data.ImageBackground = value; this.NotifyPropChange( AppearancePropFlags.ImageBackground ); } } }
		public HAlign ImageHAlign { get { return this.data.ImageHAlign; } set { if ( this.data.ImageHAlign != value ) { this.data.ImageHAlign = value; this.NotifyPropChange( AppearancePropFlags.ImageHAlign ); } } }
		public VAlign ImageVAlign { get { return this.data.ImageVAlign; } set { if ( this.data.ImageVAlign != value ) { this.data.ImageVAlign = value; this.NotifyPropChange( AppearancePropFlags.ImageVAlign ); } } }
		public HAlign TextHAlign { get { return this.data.TextHAlign; } set { if ( this.data.TextHAlign != value ) { this.data.TextHAlign = value; this.NotifyPropChange( AppearancePropFlags.TextHAlign ); } } }
		public VAlign TextVAlign { get { return this.data.TextVAlign; } set { if ( this.data.TextVAlign != value ) { this.data.TextVAlign = value; this.NotifyPropChange( AppearancePropFlags.TextVAlign ); } } }
		public Cursor Cursor { get { return this.data.Cursor; } set { if ( this.data.Cursor != value ) { this.data.Cursor = value; this.NotifyPropChange( AppearancePropFlags.Cursor ); } } }

		/// <summary>
		/// Fills the properties in requestedProps that this appearance has set and removes
		/// them from requestedProps, leaving the others to later sources.
		/// </summary>
		public void MergeData( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// The field is passed by ref, but Merge only reads the source, so this appearance is
			// not changed.
			AppearanceData.Merge( ref appearance, ref requestedProps, ref this.data );
		}

		public override bool ShouldSerialize( )
		{
			// Serialized only when at least one value is set.
			return 0 != this.data.SetProps;
		}

		public override void Reset( )
		{
			// The mask must be taken before clearing, since afterwards SetProps is zero. Listeners
			// get one notification with every formerly set flag, and none when nothing was set.
			AppearancePropFlags was = this.data.SetProps;
			this.data = new AppearanceData( );
			if ( 0 != was )
				this.NotifyPropChange( was );
		}
	}

	#endregion // AppearanceBase

	#region Appearance

	/// <summary>
	/// The concrete appearance that AppearanceHolder creates when none has been assigned.
	/// </summary>
	public class Appearance : AppearanceBase
	{
	}

	#endregion // Appearance

	#region AppearanceHolder

	/// <summary>
	/// Holds a component's appearance, creating it on first use, and passes its change
	/// notifications on unchanged.
	/// </summary>
	public class AppearanceHolder : SubObjectBase
	{
		/// <summary>
		/// Null until Appearance is first read or assigned; HasAppearance and RootAppearance do not
		/// create it.
		/// </summary>
		private AppearanceBase appearance;

		public AppearanceBase Appearance
		{
			get
			{
				// Creating through Hook subscribes to the new appearance, so its changes reach the
				// holder's listeners from the start.
				if ( null == this.appearance )
					this.Hook( new Appearance( ) );

				return this.appearance;
			}
			set
			{
				// Assigning the current instance again does nothing, so it is never subscribed
				// twice. Assigning null unhooks it, and the next read creates a fresh one.
				if ( value != this.appearance )
					this.Hook( value );
			}
		}

		/// <summary>
		/// The appearance whose notifications this holder passes on.
		/// </summary>
		public AppearanceBase RootAppearance { get { return this.appearance; } }

		public bool HasAppearance { get { return null != this.appearance; } }

		public override bool ShouldSerialize( )
		{
			// Checks HasAppearance first, so asking whether to serialize never creates an
			// appearance.
			return this.HasAppearance && this.appearance.ShouldSerialize( );
		}

		/// <summary>
		/// Lets go of the appearance; the next read of Appearance creates a new one.
		/// </summary>
		public override void Reset( )
		{
			this.Hook( null );
		}

		protected override void OnDispose( )
		{
			// Unhooking on dispose removes this holder's handler from the appearance's event.
			this.Hook( null );
		}

		private void Hook( AppearanceBase app )
		{
			// The old appearance must be unsubscribed before the field is replaced; otherwise it
			// would keep raising notifications through this holder after being swapped out.
			if ( null != this.appearance )
				this.appearance.SubObjectPropChanged -= this.RaisePropChanged;

			this.appearance = app;

			// A null app leaves the holder empty and unsubscribed.
			if ( null != app )
				app.SubObjectPropChanged += this.RaisePropChanged;
		}
	}

	#endregion // AppearanceHolder
}
