/*
 * Defines a report label that grows and shrinks with its text and suppresses null values, plus a
 * designer that the XRDesigner attribute attaches to it by type name. In design mode the brick
 * shows the text looked up in LocalizerDictionary, in blue on a pale background without wrapping.
 * Outside design mode it shows the label's own text unchanged.
 */
using System.ComponentModel;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Design;
using System.ComponentModel.Design;
using DevExpress.XtraReports.Localization;
using System.Drawing;
using DevExpress.XtraPrinting.Native;


namespace BrateVan.Designer
{
	/// <summary>
	/// The string must match the designer's full type name and assembly, so renaming
	/// TEmptyLabelDesigner breaks the lookup.
	/// </summary>
	[DevExpress.XtraReports.XRDesigner("BrateVan.Designer.TEmptyLabelDesigner, BrateVan")]
	[ToolboxItem(true)]
	public class TEmptyLabel : XRLabel
	{
		public TEmptyLabel()
		{
			Width = 320;
			Height = 20;
			CanGrow = true;
			CanShrink = true;
			WordWrap = true;
			Multiline = true;
			// A null bound value prints nothing and lets the label shrink.
			ProcessNullValues = ValueSuppressType.SuppressAndShrink;
			BorderWidth = 0;

		}

		protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks)
		{
			return new LabelBrick(this);
		}

		protected override void PutStateToBrick(VisualBrick brick, PrintingSystem ps)
		{
			// The base runs first so the text, colours and style set below override what it wrote.
			base.PutStateToBrick(brick, ps);
			if (brick is LabelBrick)
			{
				(brick as LabelBrick).Angle = this.Angle;

				if (this.DesignMode)
				{
					brick.Text = BrateVan.Designer.LocalizerDictionary.Instance.GetLocalizedName(this.Text);
                    brick.BackColor = System.Drawing.Color.PaleGoldenrod;

                    BrickStringFormat strFormat = brick.Style.StringFormat;
                    // The OR adds NoWrap while keeping the existing format flags.
                    BrickStringFormat strFormatNew = strFormat.ChangeFormatFlags(strFormat.FormatFlags | System.Drawing.StringFormatFlags.NoWrap);
                    // The helpers produce a new style that is assigned back, one change at a time.
                    brick.Style = BrickStyleHelper.ChangeStringFormat(brick.Style, strFormatNew);
                    brick.Style = BrickStyleHelper.ChangeForeColor(brick.Style, System.Drawing.Color.Blue);
				}
				else
				{
					brick.Text = this.Text;
					
				}

			}
		}

		
	}

	public class TEmptyLabelDesigner : XRLabelDesigner
	{
		protected override System.ComponentModel.Design.DesignerActionListCollection CreateActionLists()
		{
			System.ComponentModel.Design.DesignerActionListCollection coll = new System.ComponentModel.Design.DesignerActionListCollection();
			// The smart tag offers only this one action list in place of the base designer's
			// lists.
			coll.Add(new XRLabelDesignerActionList3(this));
			return coll;
		}
	}
}
