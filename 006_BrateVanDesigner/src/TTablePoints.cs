/*
 * Table report control whose first row, on the first design-time render, is set up as five
 * growable, wrapping, bottom-and-side-bordered cells. Each cell is bound to one entry of the
 * semicolon-separated dataBindings string. A first row with three cells first gets two more cells
 * added. A label brick gets a localized wrong-band message instead of the table output. In the
 * designer the table brick shows its localized name in brackets, in blue on a pale background, as
 * TRichText does.
 */
using System;
using System.Drawing;
using System.ComponentModel.Design;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraReports.UI;
using System.Reflection;
using System.Resources;
using BrateVan.Help;

namespace BrateVan.Designer
{
	[
	System.ComponentModel.ToolboxItem(true)]
	public class TTablePoints :  XRTable
	{
		string m_strDataBindings;
		public string dataBindings 
		{
			get { return m_strDataBindings; }
			set { m_strDataBindings = value; }
		}

		/// <summary>
		/// Cleared on the first design-time render, so cell setup and bindings run once per
		/// instance instead of on every render.
		/// </summary>
		bool m_bCreate = true;
		public TTablePoints()
		{
			this.Location = new Point(0, 0);
			this.Width = 600;
			this.Height = 20;
			this.CanGrow = true;
			this.CanShrink = true;
			this.ProcessNullValues = ValueSuppressType.SuppressAndShrink;

			this.BorderWidth = 1;
		}
 
		protected override VisualBrick CreateBrick( VisualBrick[] childrenBricks) 
		{
			VisualBrick brick = base.CreateBrick( childrenBricks);

			return brick;
		}
		string GetBinding( string dataBindings)
		{
			string[] tempData = dataBindings.Split(';');
			if( tempData[0].Length == dataBindings.Length)return "";
			string[] tempData1 = tempData[0].Split('.');
			if( tempData[0].Length == tempData1[0].Length)return "";
			return tempData1[0] + "." + tempData1[1];
		}
		protected override void PutStateToBrick( VisualBrick brick, PrintingSystem ps)
		{
			// A label brick gets a fixed 700x50 size and the "Designer.ErrMsg.WrongDataBand" text,
			// and returns before the base state is applied.
			if( brick is LabelBrick)
			{
				ResourceManager rm = new ResourceManager("BrateVan.BrateVan", this.GetType().Assembly);	
				brick.Text = Localize.GetText(rm, "Designer.ErrMsg.WrongDataBand");
				brick.Size = new System.Drawing.Size (700, 50);
				brick.BorderWidth = 1f;
				return;
			}
			brick.BorderWidth = 1f;
			base.PutStateToBrick (brick, ps);
			if( brick is TableBrick && DesignMode)
			{
				if (m_bCreate)
				{	
					m_bCreate = false;
					// Up to five entries separated by ';'; those missing, or all while dataBindings
					// is unset, bind to an empty member.
					string[] tempData =  (dataBindings + ";;;;").Split(';');

					// Three cells are widened to five so the loop below can index cells 0 to 4.
					if (base.Rows.FirstRow.Cells.Count == 3)
					{	// old table
						base.Rows.FirstRow.Cells.Add(new XRTableCell());
						base.Rows.FirstRow.Cells.Add(new XRTableCell());
					}
			
					for( int i = 0;i<=4;i++)
					{
						base.Rows.FirstRow.Cells[i].CanGrow = true;
						base.Rows.FirstRow.Cells[i].CanShrink=true;
						base.Rows.FirstRow.Cells[i].WordWrap=true;
						base.Rows.FirstRow.Cells[i].Multiline=true;
						base.Rows.FirstRow.Cells[i].Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
						base.Rows.FirstRow.Cells[i].BorderWidth = 1;
						base.Rows.FirstRow.Cells[i].ProcessNullValues = ValueSuppressType.SuppressAndShrink;
						// For dataBindings "A.x;A.y" the padded split gives "A.x", "A.y", "", "",
						// "", "", so cells 2 to 4 bind to an empty member.
						base.Rows.FirstRow.Cells[i].DataBindings.Add("Text", null, tempData[i]);
					}
				}				
				brick.Text = "[" + LocalizerDictionary.Instance.GetLocalizedName( this.Text) + "]";
				brick.BackColor = System.Drawing.Color.PaleGoldenrod;
				BrickStringFormat format = brick.Style.StringFormat;
				BrickStringFormat newFormat = format.ChangeFormatFlags( format.FormatFlags | StringFormatFlags.NoWrap);
				brick.Style = BrickStyleHelper.ChangeStringFormat( brick.Style, newFormat);
				brick.Style = BrickStyleHelper.ChangeForeColor( brick.Style, System.Drawing.Color.Blue);
			}
		}
	}

}
