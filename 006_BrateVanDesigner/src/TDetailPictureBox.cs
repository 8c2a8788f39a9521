/*
 * Extends TPictureBox so that a label brick shows a localized wrong-data-band message in a
 * bordered 700 by 50 box instead of a picture. Any other brick is handled by TPictureBox.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraPrinting;

namespace BrateVan.Designer
{
    [ToolboxItem(true)]
	public class TDetailPictureBox : TPictureBox
    {

        public TDetailPictureBox()
        {

        }

        protected override void PutStateToBrick(VisualBrick brick, PrintingSystem ps)
        {
			// The label case returns before the base call, which casts the brick to ImageBrick and
			// would throw for a LabelBrick.
			if (brick is LabelBrick)
			{
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager ( "BrateVan.BrateVan", this.GetType().Assembly);
              (brick as LabelBrick).Text = BrateVan.Help.Localize.GetText (resources, "Designer.ErrMsg.WrongDataBand");
              brick.Size = new System.Drawing.Size(700, 50);
              brick.BorderWidth = 1;
              return;
            }

            base.PutStateToBrick(brick, ps);
        }

		protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks)
		{
			return base.CreateBrick(childrenBricks);
		}

		private string GetBinding(string dataBindings)
		{
			// "Table.Field" gives "Table", while "Table.Field_X" and plain "Table" give "".
			string[] arr = dataBindings.Split('.');

			if (arr[0].Length == dataBindings.Length)
				return "";

			string[] arr2 = arr[1].Split('_');
			if (arr[1].Length == arr2[0].Length)
				return arr[0];

			return "";
		}

	}
}
