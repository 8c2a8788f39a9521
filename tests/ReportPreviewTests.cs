/*
 * Drives the preview panel over a generated sample: a saved layout with one 400-high bound label
 * and a data file of five rows, which print as three pages. Show loads the sample in a chosen
 * colour scheme and can record each progress state. Caption reads the status label inside the
 * panel's print control. The tests cover paging and zoom, the skin each scheme sets, the
 * localizers in use, PDF export under different cultures, and Print opening a dialog.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BrateVan.Designer;
using DevExpress.LookAndFeel;
using DevExpress.XtraPrinting.Control;
using DevExpress.XtraPrinting.Localization;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;
using Xunit;

public class ReportPreviewTests : IDisposable
{
	public void Dispose() { ReportKit.DeleteTempDirs(); }

	/// <summary>A layout of one tall label bound to Name, so two rows fill a page, and its data of five rows.</summary>
	static string[] Sample()
	{
		string layout = Path.Combine(ReportKit.TempDir(), "sample.repx");
		XtraReport report = new XtraReport();
		TLabel label = new TLabel { Height = 400 };
		label.DataBindings.Add("Text", null, "Row.Name");
		report.Controls.Add(label);
		report.SaveLayout(layout);
		string[] names = { "Anna", "Ben", "Cleo", "Dan", "Eva" };
		// Returns the data file first and the layout second, the order in which ShowPreview takes
		// them.
		return new[] { ReportKit.Data(names.Select(n => "<Name>" + n + "</Name>").ToArray()), layout };
	}

	static TRPreviewPanel Show(TRColorScheme scheme, List<int> progress = null)
	{
		string[] sample = Sample();
		TRPreviewPanel panel = new TRPreviewPanel();
		// Records ProgressState on each ProgressChanged, so the sequence of states can be
		// compared.
		if (progress != null) panel.ProgressChanged += (s, e) => progress.Add(panel.ProgressState);
		panel.ShowPreview(scheme, sample[0], sample[1]);
		return panel;
	}

	/// <summary>
	/// Expects exactly one print control holding exactly one label.
	/// </summary>
	static string Caption(TRPreviewPanel panel) { return panel.Controls.OfType<PrintControl>().Single().Controls.OfType<Label>().Single().Text; }

	[Fact]
	public void ShowPreview_ShowsTheFirstPage_ZoomsAndTurnsPages()
	{
		List<int> progress = new List<int>();
		using (TRPreviewPanel panel = Show(TRColorScheme.Office2007Blue, progress))
		{
			// Five rows at two per page give three pages.
			Assert.Equal(new[] { 20, 30, 50, 70, 80, 90, 100 }, progress);
			Assert.Equal("Page 1 of 3    Zoom 100%", Caption(panel));
			// One zoom step in goes from 100% to 125%, and ZoomOut returns to 100%.
			panel.ZoomIn();
			Assert.EndsWith("Zoom 125%", Caption(panel));
			panel.ZoomOut();
			Assert.EndsWith("Zoom 100%", Caption(panel));
			panel.NextPage();
			Assert.StartsWith("Page 2 of 3", Caption(panel));
			panel.LastPage();
			Assert.StartsWith("Page 3 of 3", Caption(panel));
			panel.PreviousPage();
			Assert.StartsWith("Page 2 of 3", Caption(panel));
			panel.FirstPage();
			Assert.StartsWith("Page 1 of 3", Caption(panel));
			PrintControl control = panel.Controls.OfType<PrintControl>().Single();
			// Calling CloseReport twice does not throw, and the print control ends up disposed.
			panel.CloseReport();
			panel.CloseReport();
			Assert.True(control.IsDisposed);
		}
	}

	[Theory]
	[InlineData(TRColorScheme.Office2007Blue, "Office 2007 Blue")]
	[InlineData(TRColorScheme.Office2007Silver, "Office 2007 Silver")]
	[InlineData(TRColorScheme.Office2007Black, "Office 2007 Black")]
	public void ShowPreview_SetsTheSchemesSkin(TRColorScheme scheme, string skin)
	{
		Show(scheme).Dispose();
		// The scheme sets the default look-and-feel skin, which is still set after the panel is
		// disposed.
		Assert.Equal(skin, UserLookAndFeel.Default.SkinName);
	}

	[Fact]
	public void ShowPreview_SetsTheLocalizersOfTheStringTable()
	{
		using (TRPreviewPanel panel = ReportKit.InCulture("de-CH", () => Show(TRColorScheme.Office2007Silver)))
			Assert.StartsWith("Page 1 of 3", Caption(panel));
		PropertyInfo position = typeof(TProgressBar).GetProperty("Position");
		// The category text comes from the SR category attribute on the property.
		Assert.Equal("Report layout", position.GetCustomAttribute<SRCategoryAttribute>().Category);
		// Both the report and preview localizers report de-CH while that culture is current.
		Assert.Equal(new[] { "de-CH", "de-CH" }, ReportKit.InCulture("de-CH", () => new[] { ReportLocalizer.Active.Language, PreviewLocalizer.Active.Language }));
	}

	[Theory]
	[InlineData("de-CH", "de-CH")]
	[InlineData("ko-KR", "en-US")]
	public void PDF_WritesTheTextWithAuthorAndApplication_UnderEnUSForKorean(string culture, string exportedUnder)
	{
		string file = Path.Combine(ReportKit.TempDir(), "out.pdf"), after;
		using (TRPreviewPanel panel = Show(TRColorScheme.Office2007Blue))
			after = ReportKit.InCulture(culture, () => { panel.PDF(file); return Thread.CurrentThread.CurrentUICulture.Name; });
		// Reads the bytes as single-byte text so the PDF keywords can be matched as strings.
		string pdf = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(file));
		Assert.Equal(culture, after);
		Assert.StartsWith("%PDF-1.4", pdf);
		Assert.Contains("/Author (Obbera AG) /Creator (Obbera IRSoft)", pdf);
		// Korean exports with the en-US language tag, while de-CH exports under its own.
		Assert.Contains("/Lang (" + exportedUnder + ")", pdf);
		// Three pages, and the last data row's text appears in the content.
		Assert.Contains("/Count 3", pdf);
		Assert.Contains("(Eva) Tj", pdf);
	}

	[Fact]
	public void Print_OpensThePrintDialog()
	{
		using (TRPreviewPanel panel = Show(TRColorScheme.Office2007Blue))
			Assert.Equal("Print", Assert.Single(ReportKit.Modals(panel.Print, "Cancel")));
	}
}
