using System;
using System.IO;
using System.Windows.Forms;
using BrateVan.Designer;

static class Program
{
	[STAThread]
	static void Main()
	{
		string dir = AppDomain.CurrentDomain.BaseDirectory, layout = Path.Combine(dir, "sample.repx");
		Form form = new Form { Text = "Report example", Width = 960, Height = 720 };
		TRPreviewPanel preview = new TRPreviewPanel { Dock = DockStyle.Fill };
		ToolStrip bar = new ToolStrip();
		bar.Items.Add("Zoom in", null, (s, e) => preview.ZoomIn());
		bar.Items.Add("Zoom out", null, (s, e) => preview.ZoomOut());
		bar.Items.Add("First", null, (s, e) => preview.FirstPage());
		bar.Items.Add("Previous", null, (s, e) => preview.PreviousPage());
		bar.Items.Add("Next", null, (s, e) => preview.NextPage());
		bar.Items.Add("Last", null, (s, e) => preview.LastPage());
		bar.Items.Add("PDF", null, (s, e) => { preview.PDF(Path.Combine(dir, "sample.pdf")); MessageBox.Show("Written: sample.pdf"); });
		bar.Items.Add("Print...", null, (s, e) => preview.Print());
		bar.Items.Add("Save as...", null, (s, e) =>
		{
			using (SaveReportDialog dialog = new SaveReportDialog(Path.Combine(dir, "Templates")))
				if (dialog.ShowDialog(form) == DialogResult.OK) File.Copy(layout, dialog.UserReportTemplate, true);
		});
		form.Controls.Add(preview);
		form.Controls.Add(bar);
		form.Load += (s, e) => preview.ShowPreview(TRColorScheme.Office2007Blue, Path.Combine(dir, "data.xml"), layout);
		form.FormClosed += (s, e) => preview.CloseReport();
		Application.Run(form);
	}
}
