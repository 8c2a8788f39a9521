/*
 * Report picture box that adds a PreviewID, saved in the report layout alongside the base
 * properties. In design mode the ID is looked up in LocalizerDictionary as an image file path and
 * that file is shown if it exists. Outside design mode the image is cleared only when there is no
 * ImageUrl. Histogram and Profile previews are stretched, all others zoomed, and a brick without
 * an image is collapsed to zero size.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using System.IO;
using BrateVan.Help;

namespace BrateVan.Designer
{
  [ToolboxItem ( true )]
  [XRDesigner ( "BrateVan.Designer.TPictureBoxDesigner, BrateVan" )]
  public class TPictureBox : XRPictureBox
  {
    private String                  m_strDataBindings;
    /// <summary>
    /// An empty ID means no preview image.
    /// </summary>
    private String                  m_strPreviewID = String.Empty;

    public TPictureBox ()
    {
      Width             = 96;
      Height            = 96;
    }

    public string PreviewID
    {
      get { return m_strPreviewID; }
      set { m_strPreviewID = value; }
    }

    /// <summary>
    /// Unlike PreviewID, this value is not written by SerializeProperties.
    /// </summary>
    public String dataBindings
    {
      get { return m_strDataBindings; }
      set { m_strDataBindings = value; }
    }

    protected override void SerializeProperties ( XRSerializer serializer )
    {
      base.SerializeProperties ( serializer );
      serializer.SerializeString ( "PreviewID", m_strPreviewID );
    }

    protected override void DeserializeProperties ( XRSerializer serializer )
    {
      base.DeserializeProperties ( serializer );
      // Layouts without the key give an empty ID.
      m_strPreviewID = serializer.DeserializeString ( "PreviewID", String.Empty );
    }

    protected override void PutStateToBrick ( VisualBrick brick, PrintingSystem ps )
    {
      base.PutStateToBrick ( brick, ps );

      // The cast throws for any other brick type, so subclasses must handle other bricks before
      // calling this (TDetailPictureBox does).
      ImageBrick                    iBrick = ( ImageBrick )brick;

      if ( DesignMode )
      {
        // Without an entry the ID itself is tried as the file path.
        String                      strFile = LocalizerDictionary.Instance.GetLocalizedName ( m_strPreviewID );

        if ( File.Exists ( strFile ) )
        {
          // The bitmap is a copy, so it needs neither the stream nor the file once they are closed.
          using ( Stream              sr = File.OpenRead ( strFile ) )
          using ( System.Drawing.Image im = System.Drawing.Image.FromStream ( sr ) )
            iBrick.Image          = new System.Drawing.Bitmap ( im );
        }
        else
        {
          iBrick.Image          = null;
        }

        // Clearing the URL makes the brick use only the image set above.
        iBrick.HtmlImageUrl     = String.Empty;
      }
      else
      {
        // With an ImageUrl the image the base placed on the brick is kept.
        if ( ImageUrl.Length == 0 )
          iBrick.Image          = null;

        iBrick.HtmlImageUrl     = String.Empty;
      }

      // Only these two IDs fill the box exactly, at the cost of the aspect ratio. Zoom keeps the
      // aspect ratio.
      if ( m_strPreviewID == "Histogram" || m_strPreviewID == "Profile" )
      {
        iBrick.SizeMode         = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      }
      else
      {
        iBrick.SizeMode         = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      }

      iBrick.UseImageResolution = true;

    }

    protected override void GetStateFromBrick ( VisualBrick brick )
    {
      base.GetStateFromBrick ( brick );

      ImageBrick                brickIm = ( ImageBrick )brick;

      Image                     = brickIm.Image;
      ImageUrl                  = brickIm.HtmlImageUrl;
    }

    protected override void UpdateBrickBounds ( VisualBrick brick )
    {
      ImageBrick                brickIm = ( ImageBrick )brick;

      if ( brickIm.Image == null )
      {
        // Only an image-less brick is changed here. It keeps its location with width and height 0,
        // and bricks with an image keep their bounds.
        VisualBrickHelper.SetBrickBounds ( brick, new System.Drawing.Rectangle ( GetBrickBounds ( brick ).Location, new System.Drawing.Size ( 0, 0 ) ), Dpi );
      }
    }
  }
}
