/*
 * Defines a report label that grows with its text and suppresses null values, plus the designer
 * attached by name through XRDesigner. In design mode the brick shows the localized name in
 * brackets, in blue on a pale background without wrapping. Outside design mode the text stays as
 * the base wrote it.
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
	/// The string must match TLabelDesigner's full type name and assembly, or the designer is not
	/// found.
	/// </summary>
	[DevExpress.XtraReports.XRDesigner("BrateVan.Designer.TLabelDesigner, BrateVan")]
	[ToolboxItem(true)]
	public class TLabel : XRLabel
	{
		public TLabel()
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
			base.PutStateToBrick(brick, ps);
			if (brick is LabelBrick)
			{
				(brick as LabelBrick).Angle = this.Angle;

				if (this.DesignMode)
				{
					// A name without an entry shows as itself, so "Customer" becomes "[Customer]".
					brick.Text = "[" + BrateVan.Designer.LocalizerDictionary.Instance.GetLocalizedName(this.Text) + "]";

                    brick.BackColor = System.Drawing.Color.PaleGoldenrod;

                    BrickStringFormat strFormat = brick.Style.StringFormat;
                    BrickStringFormat strFormatNew = strFormat.ChangeFormatFlags(strFormat.FormatFlags | System.Drawing.StringFormatFlags.NoWrap);
                    brick.Style = BrickStyleHelper.ChangeStringFormat(brick.Style, strFormatNew);
                    // The result of each helper is assigned back, so the colour change builds on
                    // the new string format.
                    brick.Style = BrickStyleHelper.ChangeForeColor(brick.Style, System.Drawing.Color.Blue);



				}
			}
		}
	}
	public class TLabelDesigner : XRLabelDesigner
	{
		protected override System.ComponentModel.Design.DesignerActionListCollection CreateActionLists()
		{
			System.ComponentModel.Design.DesignerActionListCollection coll = new System.ComponentModel.Design.DesignerActionListCollection();
			// This single action list replaces the base designer's lists in the smart tag.
			coll.Add(new XRLabelDesignerActionList3(this));
			return coll;
		}
	}
}
