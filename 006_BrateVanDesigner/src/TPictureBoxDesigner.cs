/*
 * Designer named in TPictureBox's XRDesigner attribute. Its smart tag offers only
 * XRPictureBoxDesignerActionList3 instead of the base lists.
 */
using System.ComponentModel.Design;
using DevExpress.XtraReports.Design;

namespace BrateVan.Designer
{
  public class TPictureBoxDesigner : XRPictureBoxDesigner
  {
    protected override DesignerActionListCollection CreateActionLists ()
    {
      DesignerActionListCollection      coll = new DesignerActionListCollection ();
      coll.Add ( new XRPictureBoxDesignerActionList3 ( this ) );
      return ( coll );
    }

  }

}
