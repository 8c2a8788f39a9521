using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.Design
{
	#region UltraTrackBarDesigner

	/// <summary>
	/// Designer of the UltraTrackBar: while AutoSize is on, the thickness is fixed, so only the
	/// ends along the orientation can be dragged.
	/// </summary>
	public class UltraTrackBarDesigner : ControlDesigner
	{
		public override SelectionRules SelectionRules
		{
			get
			{
				UltraTrackBar trackBar = (UltraTrackBar)this.Control;
				SelectionRules sizing = !trackBar.AutoSize ? SelectionRules.AllSizeable
					: Orientation.Horizontal == trackBar.Orientation ? SelectionRules.LeftSizeable | SelectionRules.RightSizeable
					: SelectionRules.TopSizeable | SelectionRules.BottomSizeable;

				return SelectionRules.Visible | SelectionRules.Moveable | sizing;
			}
		}
	}

	#endregion // UltraTrackBarDesigner
}
