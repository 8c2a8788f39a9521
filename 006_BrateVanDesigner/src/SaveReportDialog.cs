/*
 * Shows a modal dialog for choosing or typing the name of a report template stored as a .repx file
 * in a user directory, and creates that directory if it is missing. The constructor lays out the
 * controls top to bottom, fills the list from the directory's .repx files and sizes the form from
 * the last controls. Selecting a list item copies its name into the text box, and any non-empty
 * text enables OK. OK validates the name and stores the full path in UserReportTemplate, which the
 * caller reads after DialogResult.OK. Pressing Delete on a selected item deletes its file after a
 * confirmation and reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Drawing;
using Infragistics.Win.UltraWinToolbars;
using BrateVan.Help;

namespace BrateVan.Designer
{
  public class SaveReportDialog : Form
  {
    /// <summary>
    /// Source of every localized string, the icon and both template bitmaps.
    /// </summary>
    private ResourceManager      m_rm;
    private Panel                m_panel;
    private String               m_strUserReportDirectory;
    /// <summary>
    /// Full template path. It stays empty until the caller sets it or OK builds it from the typed
    /// name.
    /// </summary>
    private String               m_strReportTemplate;
    private ListView             m_listView;
    private TextBox              m_textName;
    private Button               m_buttonOK;
    private Button               m_buttonCancel;

    public SaveReportDialog ( String strUserReportDirectory )
    {
      // Creating the directory first keeps Directory.GetFiles in FillList from failing on a
      // missing path.
      if ( !Directory.Exists ( strUserReportDirectory ) )
      {
        Directory.CreateDirectory ( strUserReportDirectory );
      }

      m_strUserReportDirectory        = strUserReportDirectory;
      m_strReportTemplate             = String.Empty;

      m_rm                            = new ResourceManager ( "BrateVan.BrateVan", GetType ().Assembly );

      // Layout is deferred until ResumeLayout at the end of the constructor, after all controls
      // are added and the form is sized.
      SuspendLayout ();

      UltraToolbarsManager            toolbarManager = new UltraToolbarsManager ();

      toolbarManager.Office2007UICompatibility  = true;
      toolbarManager.FormDisplayStyle           = FormDisplayStyle.RoundedSizable;
      toolbarManager.DockWithinContainer        = this;

      FormBorderStyle                 = FormBorderStyle.FixedDialog;
      Icon                            = ( Icon )m_rm.GetObject ( "Icon.Obbera" );
      MaximizeBox                     = false;
      MinimizeBox                     = false;
      ShowInTaskbar                   = false;
      Location                        = new Point ( 0, 0 );
      StartPosition                   = FormStartPosition.CenterParent;
      Text                            = Localize.GetText ( m_rm, "Header.SaveReportTemplate.Text" );

      m_panel                         = new Panel ();
      m_panel.BackColor               = Color.Transparent;
      m_panel.Dock                    = DockStyle.Fill;

      Controls.Add ( m_panel );

      Label                           aLabel = new Label ();
      aLabel.Left                     = 10;
      aLabel.AutoSize                 = true;
      aLabel.Top                      = 10;
      aLabel.Text                     = Localize.GetText ( m_rm, "Label.AvailableReportTemplates.Text" );

      m_panel.Controls.Add ( aLabel );

      Bitmap                          bm16 = ( Bitmap )m_rm.GetObject ( "ReportTemplate16.Bitmap" );

      // The colour of the top-left pixel is taken as the background and made transparent in the
      // whole bitmap.
      bm16.MakeTransparent ( bm16.GetPixel ( 0, 0 ) );

      Bitmap                          bm32 = ( Bitmap )m_rm.GetObject ( "ReportTemplate32.Bitmap" );

      bm32.MakeTransparent ( bm32.GetPixel ( 0, 0 ) );

      // Each image list holds one image, which is why FillList gives every item ImageIndex 0.
      ImageList                       imageList32 = new ImageList ();

      imageList32.ImageSize           = new Size ( 32, 32 );
      imageList32.Images.Add ( bm32 );

      ImageList                       imageList16 = new ImageList ();

      imageList16.ImageSize           = new Size ( 16, 16 );
      imageList16.Images.Add ( bm16 );

      m_listView                      = new ListView ();
      m_listView.Left                 = aLabel.Left;
      // Each control is placed from the Bottom or Right of the one before, so moving or resizing
      // one shifts everything below it.
      m_listView.Top                  = aLabel.Bottom + 10;
      m_listView.Width                = 400;
      m_listView.Height               = 300;
      m_listView.MultiSelect          = false;
      m_listView.FullRowSelect        = true;
      m_listView.GridLines            = true;
      m_listView.HeaderStyle          = ColumnHeaderStyle.Nonclickable;
      m_listView.View                 = View.Tile;
      m_listView.SmallImageList       = imageList16;
      m_listView.LargeImageList       = imageList32;
      m_listView.KeyUp               += new KeyEventHandler ( OnKeyListUp );
      m_listView.SelectedIndexChanged+= new EventHandler ( OnSelectionChanged );
      m_listView.Columns.Add ( Localize.GetText ( m_rm, "Column.Identifier.Text" ), 200 );
      m_listView.Columns.Add ( Localize.GetText ( m_rm, "Column.LastChanges.Text" ), 190 );

      m_panel.Controls.Add ( m_listView );


      Label                           aLabel2 = new Label ();
      aLabel2.Left                    = m_listView.Left;
      aLabel2.AutoSize                = true;
      aLabel2.Top                     = m_listView.Bottom + 15;
      aLabel2.Text                    = Localize.GetText ( m_rm, "Label.ReportName.Text" ); ;

      m_panel.Controls.Add ( aLabel2 );

      m_textName                      = new TextBox ();
      // MaxLength only limits typing. Text set through UserReportTemplate or a list selection can
      // still be longer, which is why OnOKClicked checks the length again.
      m_textName.MaxLength            = 240;
      m_textName.Left                 = m_listView.Left;
      m_textName.Width                = m_listView.Width;
      m_textName.Top                  = aLabel2.Bottom + 10;
      m_textName.TextChanged         += new EventHandler ( OnReportTemplateNameChanged );

      m_panel.Controls.Add ( m_textName );

      m_buttonOK                      = new Button ();
      m_buttonOK.Width                = 130;
      // OK starts disabled. OnReportTemplateNameChanged enables it once the name is non-empty.
      m_buttonOK.Enabled              = false;
      m_buttonOK.Text                 = Localize.GetText ( m_rm, "Button.OK.Text" );
      m_buttonOK.Left                 = m_textName.Left;
      m_buttonOK.Top                  = m_textName.Bottom + 15;
      m_buttonOK.Click               += new EventHandler ( OnOKClicked );

      m_panel.Controls.Add ( m_buttonOK );

      m_buttonCancel                  = new Button ();
      m_buttonCancel.Width            = 130;
      m_buttonCancel.Text             = Localize.GetText ( m_rm, "Button.Cancel.Text" );
      m_buttonCancel.Left             = m_buttonOK.Right + 15;
      m_buttonCancel.Top              = m_buttonOK.Top;
      m_buttonCancel.Click           += new EventHandler ( OnCancelClicked );

      m_panel.Controls.Add ( m_buttonCancel );

      AcceptButton                    = m_buttonOK;
      CancelButton                    = m_buttonCancel;

      // The list must exist before it is filled, and the form size below depends on the laid-out
      // controls.
      FillList ();

      // The margins leave room for the form frame around the panel.
      Width                           = m_listView.Right + 24;
      Height                          = m_buttonOK.Bottom + 85;

      ResumeLayout ();
    }

    /// <summary>
    /// The getter returns the value exactly as it was set until OK replaces it with directory, name
    /// and ".repx".
    /// </summary>
    public String UserReportTemplate
    {
      get
      {
        return ( m_strReportTemplate );
      }
      set
      {
        m_strReportTemplate   = value;
        // Only the bare name is shown, for example "C:\R\Sales.repx" becomes "Sales". The change
        // also fires TextChanged, which enables OK.
        m_textName.Text       = Path.GetFileNameWithoutExtension ( m_strReportTemplate );
      }
    }

    private void OnOKClicked ( Object sender, EventArgs e )
    {
      // For "a/b" the index is 1, so "#" in the message is replaced by "/", the first invalid
      // character found.
      char[]              invalidChars = Path.GetInvalidFileNameChars ();
      int                 i = m_textName.Text.IndexOfAny ( invalidChars );

      if ( i >= 0 )
      {
        String            s = Localize.GetText ( m_rm, "Label.InvalidName.Text" ).Replace ( "#", m_textName.Text.Substring ( i, 1 ) );
        String            t = Localize.GetText ( m_rm, "Label.Information.Text" );

        MessageBox.Show ( s, t, MessageBoxButtons.OK, MessageBoxIcon.Information );
        return;
      }

      // An empty name can still arrive through Enter, and a name over 240 characters only through
      // text that was not typed.
      if ( m_textName.Text.Length == 0 || m_textName.Text.Length > 240 )
      {
        String            s = Localize.GetText ( m_rm, "Label.InvalidLength.Text" );
        String            t = Localize.GetText ( m_rm, "Label.Information.Text" );

        MessageBox.Show ( s, t, MessageBoxButtons.OK, MessageBoxIcon.Information );
        return;
      }

      // For directory "C:\Reports" and name "Q1" this gives "C:\Reports\Q1.repx". An existing file
      // of that name is chosen again without any prompt.
      m_strReportTemplate   = m_strUserReportDirectory + "\\" + m_textName.Text + ".repx";
      DialogResult          = DialogResult.OK;
      Close ();
    }

    private void OnCancelClicked ( Object sender, EventArgs e )
    {
      DialogResult    = DialogResult.Cancel;
      Close ();
    }

    /// <summary>
    /// Strips everything from the last dot of the file name on, so "a.b.repx" becomes "a.b" and a
    /// name without a dot stays unchanged.
    /// </summary>
    private string GetFileName(string strFullName)
    {
        FileInfo fi = new FileInfo(strFullName);
        string s = fi.Name;
        for (int i = s.Length - 1; i >= 0; i--)
            if (s[i] == '.')
            {
                s = s.Remove(i);
                break;
            }
        return s;
    }

    private void OnReportTemplateNameChanged ( Object sender, EventArgs e )
    {
      // This keeps OK enabled exactly while the name is non-empty.
      m_buttonOK.Enabled    = ( m_textName.Text.Length > 0 );
    }

    private void FillList ()
    {
      // Only the top level of the user directory is searched.
      String[]          files = Directory.GetFiles ( m_strUserReportDirectory, "*.repx", SearchOption.TopDirectoryOnly );

      for ( int i = 0; i < files.Length; i++ )
      {
        ListViewItem    item = new ListViewItem ();

        // The Tag keeps the full path for deletion, while the visible text drops directory and
        // extension.
        item.Tag        = files[i];
        item.ImageIndex = 0;
        item.Text       = Path.GetFileNameWithoutExtension ( files[i] );
        // The second column shows the last write time in the culture's general date and long time
        // format.
        item.SubItems.Add ( File.GetLastWriteTime ( files[i] ).ToString ( "G" ) );

        m_listView.Items.Add ( item );
      }
    }

    private void OnSelectionChanged ( Object sender, EventArgs e )
    {
      // Clearing a selection raises this event with no item selected, and that case leaves the
      // typed name untouched.
      if ( m_listView.SelectedItems.Count != 1 )
        return;

      m_textName.Text = m_listView.SelectedItems[0].Text;
    }

    private void OnKeyListUp ( object sender, KeyEventArgs e )
    {
      // KeyData matches only a plain Delete, not Delete with Shift, Ctrl or Alt.
      if ( e.KeyData == Keys.Delete )
      {
        if ( m_listView.SelectedItems.Count == 1 )
        {
          e.Handled         = true;

          String            s = Localize.GetText ( m_rm, "Label.DeleteTemplate.Text" ).Replace ( "#", m_listView.SelectedItems[0].Text );
          String            t = Localize.GetText ( m_rm, "Label.Question.Text" );

          if ( MessageBox.Show ( s, t, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
          {
            try
            {
              // The list is rebuilt from disk after the attempt whether or not the delete failed,
              // so it shows what actually exists.
              File.Delete ( ( String )m_listView.SelectedItems[0].Tag );
            }
            catch
            {
              String            s2 = Localize.GetText ( m_rm, "Label.DeleteTemplateError.Text" ).Replace ( "#", ( String )m_listView.SelectedItems[0].Tag );
              String            t2 = Localize.GetText ( m_rm, "Label.Information.Text" );

              MessageBox.Show ( s2, t2, MessageBoxButtons.OK, MessageBoxIcon.Error );
            }

            m_listView.Items.Clear ();
            FillList ();
          }
        }
      }

      // Passing the event on raises the form's own KeyUp with the same arguments.
      base.OnKeyUp ( e );
    }
  }
}
