/*
 * Defines a rich-text report control and its designer. In design mode only, the control renders as
 * its localized Text in brackets, in blue non-wrapping text on a pale background. The designer
 * offers a single action list.
 */
using System.Drawing;
using System.ComponentModel.Design;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Design;

namespace BrateVan.Designer
{
	#region TRichText

	[
	System.ComponentModel.ToolboxItem(true), 
	XRDesignerAttribute("BrateVan.Designer.TRichTextDesigner, BrateVan")
	]
	public class TRichText : DevExpress.XtraReports.UI.XRRichText
	{
		protected override void PutStateToBrick( VisualBrick brick, PrintingSystem ps)
		{
			base.PutStateToBrick (brick, ps);
			if( DesignMode)
			{
				// A control whose Text is X shows "[<localized X>]" in the designer; outside
				// design mode the brick keeps what the base call put there.
				brick.Text = "[" + LocalizerDictionary.Instance.GetLocalizedName( this.Text) + "]";
				brick.BackColor = System.Drawing.Color.PaleGoldenrod;
				BrickStringFormat format = brick.Style.StringFormat;
				// NoWrap is ORed into the current flags, so the other format flags are kept.
				BrickStringFormat newFormat = format.ChangeFormatFlags( format.FormatFlags | StringFormatFlags.NoWrap);
				brick.Style = BrickStyleHelper.ChangeStringFormat( brick.Style, newFormat);
				brick.Style = BrickStyleHelper.ChangeForeColor( brick.Style, System.Drawing.Color.Blue);
			}
		}
	}
	#endregion
	#region TRichTextDesigner

	public class TRichTextDesigner : XRRichTextDesigner
	{
		protected override DesignerActionListCollection CreateActionLists()
		{
			// The base lists are not included, so XRRichTextDesignerActionList3 is the only action
			// list shown.
			DesignerActionListCollection actionLists = new DesignerActionListCollection();
			actionLists.Add( new XRRichTextDesignerActionList3(this));
			return actionLists;
		}
	}
	#endregion
}
