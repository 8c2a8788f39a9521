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
				SelectionRules rules = base.SelectionRules;
				UltraTrackBar trackBar = this.Control as UltraTrackBar;

				if ( null != trackBar && trackBar.AutoSize )
				{
					rules &= Orientation.Horizontal == trackBar.Orientation
						? ~( SelectionRules.TopSizeable | SelectionRules.BottomSizeable )
						: ~( SelectionRules.LeftSizeable | SelectionRules.RightSizeable );
				}

				return rules;
			}
		}
	}

	#endregion // UltraTrackBarDesigner
}
