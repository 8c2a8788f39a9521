using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	#region UltraTrackBarUIElement

	/// <summary>
	/// The main element of an UltraTrackBar: it fills the control's BackColor and holds the
	/// TrackBarEditor's element, on which the editor is kept in edit mode.
	/// </summary>
	internal class UltraTrackBarUIElement : ControlUIElementBase
	{
		private UltraTrackBar trackBar;
		private EmbeddableUIElementBase editorElement;

		internal UltraTrackBarUIElement( UltraTrackBar trackBar ) : base( trackBar, trackBar, true )
		{
			this.trackBar = trackBar;
		}

		protected override void PositionChildElements( )
		{
			TrackBarEditor editor = this.trackBar.TrackBarEditor;
			this.editorElement = editor.GetEmbeddableElement( this, this.trackBar.OwnerInfo, null, false, false, false, true, this.editorElement );
			this.editorElement.Rect = this.RectInsideBorders;
			this.ChildElements.Clear( );
			this.ChildElements.Add( this.editorElement );

			if ( editor.ElementBeingEdited != this.editorElement )
				editor.EnterEditMode( this.editorElement );
		}
	}

	#endregion // UltraTrackBarUIElement

	#region UltraTrackBarOwnerInfo

	/// <summary>
	/// The owner through which a TrackBarEditor reads the track bar's range, value, padding,
	/// appearance and button style.
	/// </summary>
	internal class UltraTrackBarOwnerInfo : EmbeddableEditorOwnerBase
	{
		private UltraTrackBar trackBar;

		internal UltraTrackBarOwnerInfo( UltraTrackBar trackBar )
		{
			this.trackBar = trackBar;
		}

		public override Control GetControl( object ownerContext )
		{
			return this.trackBar;
		}

		internal int GetMinValue( object ownerContext )
		{
			return this.trackBar.MinValue;
		}

		internal int GetMaxValue( object ownerContext )
		{
			return this.trackBar.MaxValue;
		}

		internal object GetValue( object ownerContext )
		{
			return this.trackBar.ValueObject;
		}

		internal Size GetPadding( object ownerContext )
		{
			return this.trackBar.Padding;
		}

		internal UIElementButtonStyle GetButtonStyle( object ownerContext )
		{
			return this.trackBar.ButtonStyleResolved;
		}

		internal void ResolveAppearance( object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.trackBar.ResolveAppearance( ref appearance, ref requestedProps );
		}
	}

	#endregion // UltraTrackBarOwnerInfo
}
