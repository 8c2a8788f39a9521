/*
 * Hosts a DevExpress report preview inside a WinForms panel. ShowPreview must run first: it
 * registers Office skins, sets the skin, installs localizers, loads a report layout from file,
 * points it at an XML data path, builds the document and docks a PrintControl that shows it,
 * raising ProgressChanged at fixed percentages along the way. Print, PDF, zoom and page navigation
 * then act on that report or control. CloseReport disposes both and clears the fields.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.XPath;
using System.Xml.Xsl;
using DevExpress.XtraReports.UI;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting.Control;
using DevExpress.UserSkins;
using DevExpress.LookAndFeel;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Localization;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraPrintingLinks;
using System.Threading;
using System.Globalization;
using BrateVan.Help;


namespace BrateVan.Designer
{
    /// <summary>
    /// ShowPreview maps each value to a DevExpress skin name; any value outside these three falls
    /// through to the black skin.
    /// </summary>
    public enum TRColorScheme
    {
        Office2007Blue = 0,
        Office2007Black,
        Office2007Silver
    }

    public class TRPreviewPanel : Panel
    {
        /// <summary>
        /// Both fields are set by ShowPreview and cleared by CloseReport; the other public methods
        /// use them without a null check, so a preview must be open.
        /// </summary>
        private PrintControl m_printControl;
        private XtraReport m_report;

        public event EventHandler ProgressChanged;
                
        public void ShowPreview(TRColorScheme colorScheme, String strXMLData, String strReportFile)
        {
            this.OnProgressChanged(20);
            String strColorScheme = String.Empty;

            // Registers the Office skins so the names chosen below are available to the
            // look-and-feel settings.
            OfficeSkins.Register();

            switch (colorScheme)
            {
                case TRColorScheme.Office2007Blue:
                    strColorScheme = "Office 2007 Blue";
                    break;
                case TRColorScheme.Office2007Silver:
                    strColorScheme = "Office 2007 Silver";
                    break;
                case TRColorScheme.Office2007Black:
                default:
                    strColorScheme = "Office 2007 Black";
                    break;
            }

            // UserLookAndFeel.Default is process-wide, so this skin also applies to other
            // DevExpress controls, not just this panel.
            UserLookAndFeel.Default.SkinName = strColorScheme;

            // set the default resource localizer
            ReportLocalizer.Active = new MyReportResLocalizer();
            PreviewLocalizer.Active = new MyPreviewPrintResLocalizer();

            this.OnProgressChanged(30);

            m_report = XtraReport.FromFile(strReportFile, true);
                                                

            this.OnProgressChanged(50);

            m_report.XmlDataPath = strXMLData;

            // Runs after XmlDataPath is set so the pages are generated from that data.
            m_report.CreateDocument();

            this.OnProgressChanged(70);

            m_printControl = new PrintControl();

            this.OnProgressChanged(80);

            m_printControl.Dock = DockStyle.Fill;
            m_printControl.ShowPageMargins = false;
            
            this.Controls.Add(m_printControl);

            this.OnProgressChanged(90);

            // Attaching the report's printing system makes the control display the pages
            // CreateDocument already built.
            m_printControl.PrintingSystem = m_report.PrintingSystem;

            this.OnProgressChanged(100);
        }

        public void CloseReport()
        {
            if (m_report != null)
            {
                m_report.ClosePreview();
                m_report.Dispose();
                m_report = null;
            }

            if (m_printControl != null)
            {
                m_printControl.Dispose();
                m_printControl = null;
            }
        }

        public void Print()
        {
            // Opens the print dialog for the report built in ShowPreview.
            m_report.PrintDialog();
        }

        public void PDF(String strFilename)
        {
            PdfExportOptions ops = new PdfExportOptions();
            ops.DocumentOptions.Application = "Obbera IRSoft";
            ops.DocumentOptions.Author = "Obbera AG";
            ops.ShowPrintDialogOnOpen = false;
            ops.ImageQuality = PdfJpegImageQuality.High; //Compression setting                                
            
            CultureInfo ciCurr = Thread.CurrentThread.CurrentUICulture;

            // For these four UI culture LCIDs the thread switches to en-US for the export and back
            // in the finally block; other cultures export unchanged.
            if (ciCurr.LCID == 0x12 || ciCurr.LCID == 0x412 || ciCurr.LCID == 0x4 || ciCurr.LCID == 0x804)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-us");
            }

            try
            {
                m_report.ExportToPdf(strFilename, ops);
            }
            finally
            {
                // This list must match the one above, or the thread keeps en-us after export or has
                // its culture reset when it was never changed. A failed export restores it too.
                if (ciCurr.LCID == 0x12 || ciCurr.LCID == 0x412 || ciCurr.LCID == 0x4 || ciCurr.LCID == 0x804)
                {
                    Thread.CurrentThread.CurrentUICulture = ciCurr;
                }
            }
        }

        public void ZoomIn()
        {
            m_printControl.ZoomIn();
        }

        public void ZoomOut()
        {
            m_printControl.ZoomOut();
        }

        public void FirstPage()
        {
            // Page navigation is passed to the print control as printing-system commands.
            m_printControl.ExecCommand(PrintingSystemCommand.FirstPage);
        }

        public void PreviousPage()
        {
            m_printControl.ExecCommand(PrintingSystemCommand.PreviousPage);
        }

        public void NextPage()
        {
            m_printControl.ExecCommand(PrintingSystemCommand.NextPage);
        }

        public void LastPage()
        {
            m_printControl.ExecCommand(PrintingSystemCommand.LastPage);
        }

        private int m_iProgressState;

        /// <summary>
        /// Stores the percentage before raising the event, so handlers reading ProgressState see
        /// the new value, for example 50 right after the report file loads.
        /// </summary>
        private void OnProgressChanged(int iState)
        {
            m_iProgressState = iState;

            if(ProgressChanged != null)
            {
                ProgressChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Last reported percentage: 20 through 100 during ShowPreview, and 0 before any preview
        /// has started.
        /// </summary>
        public int ProgressState
        {
            get
            {
                return m_iProgressState;
            }
        }
    }

}
