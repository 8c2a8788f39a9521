using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win
{
	#region TrackBarElementSettings

	/// <summary>
	/// Whether a part of the track bar is drawn and its colour (Empty: the resolved ForeColor).
	/// </summary>
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public abstract class TrackBarElementSettings : SubObjectBase
	{
		private bool defaultVisible;
		private bool visible;
		private Color color = Color.Empty;

		protected TrackBarElementSettings( bool defaultVisible )
		{
			this.defaultVisible = this.visible = defaultVisible;
		}

		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if ( this.visible != value )
				{
					this.visible = value;
					this.NotifyPropChange( TrackBarPropertyIds.Visible );
				}
			}
		}

		public Color Color
		{
			get { return this.color; }
			set
			{
				if ( this.color != value )
				{
					this.color = value;
					this.NotifyPropChange( TrackBarPropertyIds.Color );
				}
			}
		}

		public override bool ShouldSerialize( )
		{
			return this.visible != this.defaultVisible || !this.color.IsEmpty;
		}

		public override void Reset( )
		{
			this.Visible = this.defaultVisible;
			this.Color = Color.Empty;
		}

		/// <summary>
		/// Takes the settings of source, without notifying.
		/// </summary>
		internal virtual void InitializeFrom( TrackBarElementSettings source )
		{
			this.visible = source.visible;
			this.color = source.color;
		}
	}

	#endregion // TrackBarElementSettings

	#region TickmarkSettings

	/// <summary>
	/// The major or minor tick marks: shown by default, one every Frequency units
	/// (0: every LargeChange for the major, every SmallChange for the minor ones).
	/// </summary>
	public class TickmarkSettings : TrackBarElementSettings
	{
		private int frequency;

		public TickmarkSettings( ) : base( true )
		{
		}

		public int Frequency
		{
			get { return this.frequency; }
			set
			{
				if ( this.frequency != value )
				{
					this.frequency = value;
					this.NotifyPropChange( TrackBarPropertyIds.Frequency );
				}
			}
		}

		public override bool ShouldSerialize( )
		{
			return base.ShouldSerialize( ) || 0 != this.frequency;
		}

		public override void Reset( )
		{
			base.Reset( );
			this.Frequency = 0;
		}

		internal override void InitializeFrom( TrackBarElementSettings source )
		{
			base.InitializeFrom( source );
			this.frequency = ( (TickmarkSettings)source ).frequency;
		}
	}

	#endregion // TickmarkSettings

	#region MidpointSettings

	/// <summary>
	/// The mark at the middle of the range; hidden by default.
	/// </summary>
	public class MidpointSettings : TrackBarElementSettings
	{
		public MidpointSettings( ) : base( false )
		{
		}
	}

	#endregion // MidpointSettings

	#region TrackBarButtonSettings

	/// <summary>
	/// The decrement and increment buttons at the ends of the track; hidden by default.
	/// Color is the colour of their arrows.
	/// </summary>
	public class TrackBarButtonSettings : TrackBarElementSettings
	{
		public TrackBarButtonSettings( ) : base( false )
		{
		}
	}

	#endregion // TrackBarButtonSettings
}
