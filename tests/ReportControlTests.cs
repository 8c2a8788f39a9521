/*
 * Builds one-control reports, renders them to bricks, and checks what each custom report control
 * draws in design mode and at run time. Report adds the control and, when asked, attaches a
 * design-mode site. Document sets the XML data file, creates the document and returns its only
 * brick. Temp directories from the shared kit hold data, images and layouts and are deleted when
 * the test class is disposed. Some tests reach protected members or designer attributes by
 * reflection.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrateVan.Designer;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.UI;
using Xunit;

public class ReportControlTests : IDisposable
{
	/// <summary>
	/// xUnit disposes the test class instance after each test, so temp directories are removed per
	/// test.
	/// </summary>
	public void Dispose() { ReportKit.DeleteTempDirs(); }

	static XtraReport Report(XRControl control, bool design)
	{
		XtraReport report = new XtraReport();
		report.Controls.Add(control);
		// The site's DesignMode is true, which makes the controls render their design-time form.
		if (design) report.Site = new ReportKit.DesignSite(report);
		return report;
	}

	static VisualBrick Document(XtraReport report, string data = null)
	{
		report.XmlDataPath = data;
		report.CreateDocument();
		// Single throws unless the whole document has exactly one brick across all pages.
		return ReportKit.Bricks(report).Single();
	}

	static string ImageFile()
	{
		string file = Path.Combine(ReportKit.TempDir(), "preview.png");
		// A 40 by 20 PNG, so a test can recognise the loaded image by its size.
		using (Bitmap bm = new Bitmap(40, 20)) bm.Save(file, ImageFormat.Png);
		return file;
	}

	[Theory]
	[InlineData(typeof(TLabel), "[Kunde]")]
	[InlineData(typeof(TEmptyLabel), "Kunde")]
	[InlineData(typeof(TRichText), "[Kunde]")]
	public void TextControls_ShowNameInDesignMode_BoundValueAtRunTime(Type type, string shown)
	{
		// Registers a localized name for the text. In design mode the labels show that name,
		// bracketed except for the empty label.
		LocalizerDictionary.Instance.Add("Customer", "Kunde");
		XRControl control = (XRControl)Activator.CreateInstance(type);
		control.Text = "Customer";
		control.WordWrap = true;
		control.DataBindings.Add("Text", null, "Row.Customer");
		XtraReport report = Report(control, false);
		// Without a site, the value from the data row is printed instead of the text.
		Assert.Equal("Anna Meier", Document(report, ReportKit.Data("<Customer>Anna Meier</Customer>")).Text);

		// The same report then gets a design site and is rendered again without data.
		report.Site = new ReportKit.DesignSite(report);
		VisualBrick design = Document(report);
		Assert.Equal(shown, design.Text);
		Assert.Equal(Color.PaleGoldenrod, design.BackColor);
		Assert.Equal(Color.Blue, design.Style.ForeColor);
		// Design rendering uses a fixed highlight look and turns wrapping off, even though
		// WordWrap was set to true.
		Assert.True((design.Style.StringFormat.FormatFlags & StringFormatFlags.NoWrap) != 0);
	}

	[Theory]
	[InlineData(typeof(TLabel), typeof(XRLabelDesignerActionList3))]
	[InlineData(typeof(TEmptyLabel), typeof(XRLabelDesignerActionList3))]
	[InlineData(typeof(TRichText), typeof(XRRichTextDesignerActionList3))]
	[InlineData(typeof(TDetailPictureBox), typeof(XRPictureBoxDesignerActionList3))]
	public void Designers_NamedByTheControls_OfferTheirOneActionList(Type control, Type list)
	{
		// Reads the designer's type name from the XRDesignerAttribute on the control, or else on
		// its base type, then creates that designer by name.
		CustomAttributeData named = new[] { control, control.BaseType }.SelectMany(t => t.GetCustomAttributesData()).First(a => a.AttributeType == typeof(XRDesignerAttribute));
		ComponentDesigner designer = (ComponentDesigner)Activator.CreateInstance(Type.GetType((string)named.ConstructorArguments[0].Value, true));
		IComponent component = (IComponent)Activator.CreateInstance(control);
		designer.Initialize(component);
		// Expects exactly one action list, of the expected type and tied to the component the
		// designer was initialized with.
		DesignerActionList offered = Assert.Single(designer.ActionLists.Cast<DesignerActionList>());
		Assert.IsType(list, offered);
		Assert.Same(component, offered.Component);
	}

	[Theory]
	[InlineData("Histogram", PictureBoxSizeMode.StretchImage)]
	[InlineData("Photo", PictureBoxSizeMode.Zoom)]
	public void PictureBox_InDesignMode_ShowsTheImageRegisteredForPreviewID(string id, PictureBoxSizeMode mode)
	{
		// The localized value registered for the preview id is the path of the test image file.
		LocalizerDictionary.Instance.Add(id, ImageFile());
		ImageBrick brick = (ImageBrick)Document(Report(new TPictureBox { PreviewID = id }, true));
		Assert.Equal(new Size(40, 20), brick.Image.Size);
		Assert.Equal(mode, brick.SizeMode);
		// The brick is 96 by 96 whatever the 40 by 20 image size; the size mode depends on the
		// preview id.
		Assert.Equal(new SizeF(96, 96), brick.Size);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PictureBox_WithoutImage_GivesZeroSizeBrick(bool design)
	{
		// With an unregistered id there is no image, in design mode or not.
		ImageBrick brick = (ImageBrick)Document(Report(new TPictureBox { PreviewID = "Unregistered", Location = new Point(10, 5) }, design));
		Assert.Null(brick.Image);
		// A control at 10,5 yields an empty rectangle at 60,55.
		Assert.Equal(new RectangleF(60, 55, 0, 0), brick.Rect);
	}

	[Fact]
	public void PictureBox_PreviewID_SurvivesSaveAndLoad()
	{
		string file = Path.Combine(ReportKit.TempDir(), "layout.repx");
		// The round trip through a saved layout file shows that PreviewID is serialized.
		Report(new TPictureBox { PreviewID = "Histogram" }, false).SaveLayout(file);
		Assert.Equal("Histogram", ((TPictureBox)XtraReport.FromFile(file, true).Controls.Single()).PreviewID);
	}

	[Theory]
	[InlineData(typeof(TDetailPictureBox))]
	[InlineData(typeof(TTablePoints))]
	public void GivenALabelBrick_ShowsTheWrongDataBandText(Type type)
	{
		XRControl control = (XRControl)Activator.CreateInstance(type);
		LabelBrick brick = new LabelBrick(control);
		// PutStateToBrick is not public, so it is invoked by reflection with a label brick and a
		// null second argument. The brick then carries a fixed message sized 700 by 50.
		type.GetMethod("PutStateToBrick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { brick, null });
		Assert.Equal("This control cannot be placed in this data band.", brick.Text);
		Assert.Equal(new SizeF(700, 50), brick.Size);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ProgressBar_FillsPositionOverMaxValueInForeColor(bool bound)
	{
		TProgressBar bar = new TProgressBar { Width = 200, ForeColor = Color.Red };
		if (bound) bar.DataBindings.Add(null, null, "Row.Done");
		else bar.Position = 25;
		// Whether bound or set directly, position 25 of the default maximum 100 on a bar 200 wide
		// gives a fill 50 wide: 25 / 100 × 200.
		PanelBrick brick = (PanelBrick)Document(Report(bar, false), bound ? ReportKit.Data("<Done>25</Done>") : null);
		VisualBrick fill = Assert.Single(brick.Bricks);
		Assert.Equal(new RectangleF(0, 0, 50, 25), fill.Rect);
		Assert.Equal(Color.Red, fill.BackColor);
	}

	[Fact]
	public void ProgressBar_IgnoresNonPositiveMaxValueAndNegativePosition()
	{
		// Invalid values are ignored rather than clamped: MaxValue keeps its default of 100 and
		// Position keeps 30.
		TProgressBar bar = new TProgressBar { Position = 30 };
		bar.MaxValue = 0;
		bar.Position = -1;
		Assert.Equal(100, bar.MaxValue);
		Assert.Equal(30, bar.Position);
	}


	[Theory]
	[InlineData("Row.a;Row.b;Row.c;Row.d;Row.e", "Row.a Row.b Row.c Row.d Row.e")]
	[InlineData(null, "    ")]
	public void TablePoints_InDesignMode_BindsFiveCells(string bindings, string members)
	{
		// dataBindings holds data members separated by semicolons. With null, each of the five
		// cells gets an empty member, and joining five empty strings with spaces gives four
		// spaces.
		TTablePoints table = new TTablePoints { Text = "Points", dataBindings = bindings };
		XRTableRow row = new XRTableRow();
		// Only three cells are added, yet after rendering the row has five cells, each 120 wide
		// and bound through Text.
		for (int i = 0; i < 3; i++) row.Cells.Add(new XRTableCell());
		table.Controls.Add(row);
		TableBrick brick = (TableBrick)Document(Report(table, true));
		Assert.Equal("[Points]", brick.Text);
		PanelBrick cells = (PanelBrick)Assert.Single(brick.Bricks);
		Assert.Equal(Enumerable.Range(0, 5).Select(i => new RectangleF(120 * i, 0, 120, 20)), cells.Bricks.Select(b => b.Rect));
		Assert.Equal(members, string.Join(" ", Enumerable.Range(0, 5).Select(i => row.Cells[i].DataBindings.Single().DataMember)));
		Assert.All(Enumerable.Range(0, 5), i => Assert.Equal("Text", row.Cells[i].DataBindings[0].PropertyName));
	}
}
