/*
 * Report control that draws a progress bar as a panel brick holding one child brick. The child is
 * filled in the fore colour and its width is the panel width times Position divided by MaxValue.
 * Both setters silently ignore values out of range.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;


namespace BrateVan.Designer
{
    [ToolboxItem(true)]
    [DefaultBindablePropertyAttribute("Position")]
    public class TProgressBar : XRControl
    {
        private float               pos;
        private float               maxVal = 100;

        public TProgressBar ()
        {
            ForeColor   = SystemColors.Highlight;
        }

        [DefaultValue ( 100 )]
        public float MaxValue
        {
            get { return maxVal; }
            set
            {
                // Zero and negative values are rejected, so the division in PutStateToBrick never
                // divides by zero.
                if (value <= 0)
                    return;
                maxVal = value;
            }
        }

        [DefaultValue(0), Bindable(true), SRCategory(ReportStringId.CatLayout)]
        public float Position
        {
            get { return pos; }
            set
            {
                // Negative positions are ignored, while values above MaxValue are kept and give a
                // fill wider than the panel.
                if (value < 0)
                    return;
                pos = value;
            }
        }

        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks)
        {
            return new PanelBrick ( this );
        }

        protected override void PutStateToBrick(VisualBrick brick, PrintingSystem ps)
        {
            base.PutStateToBrick(brick, ps);

            PanelBrick            internal_brick = (PanelBrick)brick;
            VisualBrick           colorBrick = new VisualBrick ();

            colorBrick.Sides            = DevExpress.XtraPrinting.BorderSide.None;
            // The fill uses the fore colour the base copied into the panel brick's style.
            colorBrick.BackColor        = internal_brick.Style.ForeColor;
            // For a panel 200 wide with Position 30 and MaxValue 100, the fill is 200 * 0.3 = 60
            // wide.
            colorBrick.Rect             = new RectangleF ( 0, 0, ( internal_brick.Rect.Width * ( Position / MaxValue ) ), internal_brick.Rect.Height );

            internal_brick.Bricks.Add ( colorBrick );
        }
    }
}
