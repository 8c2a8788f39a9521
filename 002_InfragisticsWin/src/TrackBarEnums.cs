using System;

namespace Infragistics.Win
{
	#region TrackBarPropertyIds

	/// <summary>
	/// Ids of the track bar's property change notifications.
	/// </summary>
	public enum TrackBarPropertyIds
	{
		Appearance,
		AutoSize,
		ButtonSettings,
		ButtonStyle,
		Color,
		Decimals,
		EditAs,
		Format,
		FormatInfo,
		Frequency,
		MaskClipMode,
		MaskDataMode,
		MaskDisplayMode,
		MaskInput,
		MaxValue,
		MidpointSettings,
		MinValue,
		Orientation,
		Padding,
		PromptChar,
		SpinWrap,
		ThumbAppearance,
		ThumbHotTrackAppearance,
		ThumbOffset,
		ThumbPressedAppearance,
		TickmarkSettingsMajor,
		TickmarkSettingsMinor,
		TrackAppearance,
		TrackThickness,
		Value,
		ValueObject,
		ViewStyle,
		Visible
	}

	#endregion // TrackBarPropertyIds

	#region TrackBarAction

	/// <summary>
	/// The actions a track bar performs for a key or a call of PerformAction.
	/// </summary>
	public enum TrackBarAction
	{
		SmallIncrement,
		SmallDecrement,
		LargeIncrement,
		LargeDecrement,
		MoveToMinValue,
		MoveToMaxValue
	}

	#endregion // TrackBarAction

	#region TrackBarState

	/// <summary>
	/// The states a key action mapping can depend on.
	/// </summary>
	[Flags]
	public enum TrackBarState
	{
		None = 0,
		AtMinValue = 1,
		AtMaxValue = 2
	}

	#endregion // TrackBarState

	#region TrackClickAction

	/// <summary>
	/// What a click on the track does; Default moves the value by LargeChange.
	/// </summary>
	public enum TrackClickAction
	{
		Default,
		SmallChange,
		MoveToPosition
	}

	#endregion // TrackClickAction

	#region TrackBarViewStyle

	/// <summary>
	/// How the track is shown; Range fills the track from MinValue up to the thumb.
	/// </summary>
	public enum TrackBarViewStyle
	{
		Range
	}

	#endregion // TrackBarViewStyle

	#region TrackBarValueChangingEventArgs

	public delegate void TrackBarValueChangingEventHandler( object sender, TrackBarValueChangingEventArgs e );

	/// <summary>
	/// Arguments of the ValueObjectChanging event; a handler may replace NewValue.
	/// </summary>
	public class TrackBarValueChangingEventArgs : EventArgs
	{
		private object newValue;
		private object oldValue;
		private object source;

		/// <summary>
		/// source is what caused the change: the TrackBarAction performed, or null.
		/// </summary>
		public TrackBarValueChangingEventArgs( object newValue, object oldValue, object source )
		{
			this.newValue = newValue;
			this.oldValue = oldValue;
			this.source = source;
		}

		public object NewValue { get { return this.newValue; } set { this.newValue = value; } }

		public object OldValue { get { return this.oldValue; } }

		public object Source { get { return this.source; } }
	}

	#endregion // TrackBarValueChangingEventArgs
}
