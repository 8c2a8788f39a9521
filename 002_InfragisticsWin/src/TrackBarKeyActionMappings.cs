using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Infragistics.Win
{
	#region TrackBarKeyActionMapping

	/// <summary>
	/// Maps a key to a track bar action, unless the track bar is in one of StateDisallowed.
	/// </summary>
	public class TrackBarKeyActionMapping
	{
		private Keys keyCode;
		private TrackBarAction actionCode;
		private TrackBarState stateDisallowed;

		public TrackBarKeyActionMapping( Keys keyCode, TrackBarAction actionCode, TrackBarState stateDisallowed )
		{
			this.keyCode = keyCode;
			this.actionCode = actionCode;
			this.stateDisallowed = stateDisallowed;
		}

		public Keys KeyCode { get { return this.keyCode; } }

		public TrackBarAction ActionCode { get { return this.actionCode; } }

		public TrackBarState StateDisallowed { get { return this.stateDisallowed; } }
	}

	#endregion // TrackBarKeyActionMapping

	#region TrackBarKeyActionMappings

	/// <summary>
	/// The key action mappings of a track bar; starts with the arrows, Page Up/Down and Home/End.
	/// </summary>
	public class TrackBarKeyActionMappings : Collection<TrackBarKeyActionMapping>
	{
		public TrackBarKeyActionMappings( )
		{
			this.Add( Keys.Right, TrackBarAction.SmallIncrement, TrackBarState.AtMaxValue );
			this.Add( Keys.Up, TrackBarAction.SmallIncrement, TrackBarState.AtMaxValue );
			this.Add( Keys.Left, TrackBarAction.SmallDecrement, TrackBarState.AtMinValue );
			this.Add( Keys.Down, TrackBarAction.SmallDecrement, TrackBarState.AtMinValue );
			this.Add( Keys.PageUp, TrackBarAction.LargeIncrement, TrackBarState.AtMaxValue );
			this.Add( Keys.PageDown, TrackBarAction.LargeDecrement, TrackBarState.AtMinValue );
			this.Add( Keys.Home, TrackBarAction.MoveToMinValue, TrackBarState.AtMinValue );
			this.Add( Keys.End, TrackBarAction.MoveToMaxValue, TrackBarState.AtMaxValue );
		}

		private void Add( Keys keyCode, TrackBarAction action, TrackBarState stateDisallowed )
		{
			this.Add( new TrackBarKeyActionMapping( keyCode, action, stateDisallowed ) );
		}

		/// <summary>
		/// The first mapping of keyCode allowed in state, or null.
		/// </summary>
		internal TrackBarKeyActionMapping Find( Keys keyCode, TrackBarState state )
		{
			foreach ( TrackBarKeyActionMapping m in this )
			{
				if ( m.KeyCode == keyCode && 0 == ( m.StateDisallowed & state ) )
					return m;
			}

			return null;
		}

		/// <summary>
		/// True when some mapping uses keyCode.
		/// </summary>
		internal bool IsKeyMapped( Keys keyCode )
		{
			foreach ( TrackBarKeyActionMapping m in this )
			{
				if ( m.KeyCode == keyCode )
					return true;
			}

			return false;
		}
	}

	#endregion // TrackBarKeyActionMappings
}
