// Stand-in for the report engine that 006 imports: report controls, data binding, the layout file and the document pass.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Xml;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Serialization;

namespace DevExpress.XtraReports
{
	[AttributeUsage(AttributeTargets.Class)]
	public class XRDesignerAttribute : Attribute
	{
		public XRDesignerAttribute(string designerTypeName) { }
	}

	/// <summary>The property a binding without a property name sets.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class DefaultBindablePropertyAttribute : Attribute
	{
		public DefaultBindablePropertyAttribute(string name) { Name = name; }
		public string Name { get; private set; }
	}
}

namespace DevExpress.XtraReports.Serialization
{
	/// <summary>One element of a layout file: properties are its attributes.</summary>
	public class XRSerializer
	{
		readonly XmlElement element;
		internal XRSerializer(XmlElement element) { this.element = element; }
		public void SerializeString(string name, string value) { if (value != null) element.SetAttribute(name, value); }
		public string DeserializeString(string name, string defaultValue) { return element.HasAttribute(name) ? element.GetAttribute(name) : defaultValue; }
		internal XRSerializer Add(string name) { return new XRSerializer((XmlElement)element.AppendChild(element.OwnerDocument.CreateElement(name))); }
		internal List<XRSerializer> Children(string name) { return element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == name).Select(e => new XRSerializer(e)).ToList(); }
	}
}

namespace DevExpress.XtraReports.UI
{
	public enum ValueSuppressType { Leave, SuppressAndShrink }

	public class XRBinding
	{
		internal XRBinding(string propertyName, string dataMember) { PropertyName = propertyName; DataMember = dataMember ?? ""; }
		public string PropertyName { get; private set; }
		public string DataMember { get; private set; }
	}

	public class XRBindingCollection : Collection<XRBinding>
	{
		/// <summary>Binds to the report's XML data; dataSource is not used.</summary>
		public void Add(string propertyName, object dataSource, string dataMember) { Add(new XRBinding(propertyName, dataMember)); }
	}

	public class XRControlCollection : Collection<XRControl>
	{
		readonly XRControl owner;
		internal XRControlCollection(XRControl owner) { this.owner = owner; }
		protected override void InsertItem(int index, XRControl item) { item.Parent = owner; base.InsertItem(index, item); }
	}

	public class XRControl : Component
	{
		public XRControl()
		{
			Controls = new XRControlCollection(this);
			DataBindings = new XRBindingCollection();
			Text = string.Empty;
			ForeColor = Color.Black;
			BackColor = Color.Transparent;
			Font = new Font("Arial", 9.75f);
			BorderWidth = 1;
			Width = 100;
			Height = 25;
		}

		internal XRControl Parent { get; set; }
		public XRControlCollection Controls { get; private set; }
		public XRBindingCollection DataBindings { get; private set; }
		public virtual string Text { get; set; }
		public Point Location { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public Color ForeColor { get; set; }
		public Color BackColor { get; set; }
		public Font Font { get; set; }
		public BorderSide Borders { get; set; }
		public float BorderWidth { get; set; }
		public bool CanGrow { get; set; }
		public bool CanShrink { get; set; }
		public bool WordWrap { get; set; }
		public ValueSuppressType ProcessNullValues { get; set; }
		public float Dpi { get { return 100f; } }

		/// <summary>True when this control or the nearest sited one above it sits in a design-mode site.</summary>
		protected new bool DesignMode
		{
			get
			{
				for (XRControl c = this; c != null; c = c.Parent)
					if (c.Site != null) return c.Site.DesignMode;
				return false;
			}
		}

		/// <summary>
		/// One control of the document pass: binds the row, puts the own state to the brick (a container
		/// may change its children there), then arranges and builds the children into it. The bound
		/// properties get their layout values back afterwards.
		/// </summary>
		internal VisualBrick Build(DataRow row, PrintingSystem ps)
		{
			Dictionary<PropertyDescriptor, object> layout = new Dictionary<PropertyDescriptor, object>();
			try
			{
				if (row != null && !Bind(row, layout)) return null;
				VisualBrick brick = CreateBrick(new VisualBrick[0]);
				PutStateToBrick(brick, ps);
				Arrange();
				foreach (VisualBrick b in Controls.Select(c => c.Build(row, ps)).Where(b => b != null))
					((PanelBrick)brick).Bricks.Add(b);
				UpdateBrickBounds(brick);
				return brick;
			}
			finally
			{
				foreach (KeyValuePair<PropertyDescriptor, object> p in layout) p.Key.SetValue(this, p.Value);
			}
		}

		internal virtual void Arrange() { }

		/// <summary>
		/// Sets each bound property from the row's column named by the member's last part, keeping its
		/// layout value in layout; a missing column or null value leaves the layout value, and false
		/// suppresses the control for a null value.
		/// </summary>
		bool Bind(DataRow row, Dictionary<PropertyDescriptor, object> layout)
		{
			foreach (XRBinding b in DataBindings)
			{
				string column = b.DataMember.Substring(b.DataMember.LastIndexOf('.') + 1);
				object v = row.Table.Columns.Contains(column) ? row[column] : null;
				if (v == DBNull.Value && ProcessNullValues != ValueSuppressType.Leave) return false;
				if (v == null || v == DBNull.Value) continue;
				string name = b.PropertyName;
				if (string.IsNullOrEmpty(name))
				{
					DefaultBindablePropertyAttribute a = (DefaultBindablePropertyAttribute)Attribute.GetCustomAttribute(GetType(), typeof(DefaultBindablePropertyAttribute));
					name = a != null ? a.Name : "Text";
				}
				PropertyDescriptor p = TypeDescriptor.GetProperties(this)[name];
				if (!layout.ContainsKey(p)) layout[p] = p.GetValue(this);
				p.SetValue(this, p.PropertyType.IsInstanceOfType(v) ? v : p.Converter.ConvertFromInvariantString(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)));
			}
			return true;
		}

		/// <summary>A control with children gets a panel brick that the document pass puts their bricks in.</summary>
		protected virtual VisualBrick CreateBrick(VisualBrick[] childrenBricks) { return Controls.Count == 0 ? new VisualBrick() : new PanelBrick(this); }

		protected virtual void PutStateToBrick(VisualBrick brick, PrintingSystem ps)
		{
			brick.Text = Text;
			brick.BackColor = BackColor;
			brick.Sides = Borders;
			brick.BorderWidth = BorderWidth;
			brick.Style = new BrickStyle(ForeColor, Font, new BrickStringFormat(WordWrap ? 0 : StringFormatFlags.NoWrap));
			brick.Rect = new RectangleF(Location, new SizeF(Width, Height));
		}

		protected virtual void UpdateBrickBounds(VisualBrick brick) { }

		/// <summary>Reads state back from a brick; the stand-in's document pass never does.</summary>
		protected virtual void GetStateFromBrick(VisualBrick brick) { }

		protected Rectangle GetBrickBounds(VisualBrick brick) { return Rectangle.Round(brick.Rect); }

		/// <summary>The properties a layout keeps as attributes, each written by its type converter.</summary>
		internal virtual string[] Stored { get { return new[] { "Text", "ForeColor", "Borders", "BorderWidth", "CanGrow", "CanShrink", "WordWrap", "ProcessNullValues" }; } }

		protected virtual void SerializeProperties(XRSerializer serializer)
		{
			foreach (PropertyDescriptor p in Stored.Select(n => TypeDescriptor.GetProperties(this)[n]))
				serializer.SerializeString(p.Name, p.Converter.ConvertToInvariantString(p.GetValue(this)));
			serializer.SerializeString("Bounds", string.Join(",", Location.X, Location.Y, Width, Height));
			foreach (XRBinding b in DataBindings)
			{
				XRSerializer s = serializer.Add("Binding");
				s.SerializeString("Property", b.PropertyName);
				s.SerializeString("Member", b.DataMember);
			}
			foreach (XRControl c in Controls)
			{
				XRSerializer s = serializer.Add("Control");
				s.SerializeString("Type", c.GetType().FullName + ", " + c.GetType().Assembly.GetName().Name);
				c.SerializeProperties(s);
			}
		}

		protected virtual void DeserializeProperties(XRSerializer serializer)
		{
			foreach (PropertyDescriptor p in Stored.Select(n => TypeDescriptor.GetProperties(this)[n]))
			{
				string v = serializer.DeserializeString(p.Name, null);
				if (v != null) p.SetValue(this, p.Converter.ConvertFromInvariantString(v));
			}
			int[] r = serializer.DeserializeString("Bounds", string.Join(",", Location.X, Location.Y, Width, Height)).Split(',').Select(int.Parse).ToArray();
			Location = new Point(r[0], r[1]);
			Width = r[2];
			Height = r[3];
			foreach (XRSerializer s in serializer.Children("Binding"))
				DataBindings.Add(s.DeserializeString("Property", null), null, s.DeserializeString("Member", ""));
			foreach (XRSerializer s in serializer.Children("Control"))
			{
				XRControl c = (XRControl)Activator.CreateInstance(Type.GetType(s.DeserializeString("Type", ""), true));
				c.DeserializeProperties(s);
				Controls.Add(c);
			}
		}
	}

	public class XRLabel : XRControl
	{
		public bool Multiline { get; set; }
		public float Angle { get; set; }

		internal override string[] Stored { get { return base.Stored.Concat(new[] { "Multiline", "Angle" }).ToArray(); } }

		protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks) { return new LabelBrick(this); }

		protected override void PutStateToBrick(VisualBrick brick, PrintingSystem ps)
		{
			base.PutStateToBrick(brick, ps);
			if (!Multiline) brick.Text = brick.Text.Replace("\r\n", " ").Replace('\n', ' ');
		}
	}

	public class XRRichText : XRControl { }

	public class XRPictureBox : XRControl
	{
		public XRPictureBox() { ImageUrl = string.Empty; }

		public Image Image { get; set; }
		/// <summary>An image file that the brick shows when no Image is set.</summary>
		public string ImageUrl { get; set; }

		protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks) { return new ImageBrick(); }

		protected override void PutStateToBrick(VisualBrick brick, PrintingSystem ps)
		{
			base.PutStateToBrick(brick, ps);
			ImageBrick b = (ImageBrick)brick;
			b.Image = Image ?? (File.Exists(ImageUrl) ? System.Drawing.Image.FromFile(ImageUrl) : null);
			b.HtmlImageUrl = ImageUrl;
		}

		protected override void SerializeProperties(XRSerializer serializer)
		{
			base.SerializeProperties(serializer);
			serializer.SerializeString("ImageUrl", ImageUrl);
		}

		protected override void DeserializeProperties(XRSerializer serializer)
		{
			base.DeserializeProperties(serializer);
			ImageUrl = serializer.DeserializeString("ImageUrl", ImageUrl);
		}
	}

	public class XRTableCell : XRLabel { }

	public class XRTableRow : XRControl
	{
		public XRTableCellCollection Cells { get { return new XRTableCellCollection(Controls); } }
	}

	public class XRTableCellCollection
	{
		readonly XRControlCollection cells;
		internal XRTableCellCollection(XRControlCollection cells) { this.cells = cells; }
		public int Count { get { return cells.Count; } }
		public XRTableCell this[int index] { get { return (XRTableCell)cells[index]; } }
		public void Add(XRTableCell cell) { cells.Add(cell); }
	}

	public class XRTableRowCollection
	{
		readonly XRControlCollection rows;
		internal XRTableRowCollection(XRControlCollection rows) { this.rows = rows; }
		public XRTableRow FirstRow { get { return rows.OfType<XRTableRow>().FirstOrDefault(); } }
	}

	public class XRTable : XRControl
	{
		public XRTableRowCollection Rows { get { return new XRTableRowCollection(Controls); } }

		protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks) { return new TableBrick(this); }

		/// <summary>Rows share the height and each row's cells its width.</summary>
		internal override void Arrange()
		{
			int n = Controls.Count;
			for (int i = 0; i < n; i++)
			{
				XRControl row = Controls[i];
				row.Location = new Point(0, Height * i / n);
				row.Width = Width;
				row.Height = Height * (i + 1) / n - Height * i / n;
				int m = row.Controls.Count;
				for (int j = 0; j < m; j++)
				{
					XRControl cell = row.Controls[j];
					cell.Location = new Point(Width * j / m, 0);
					cell.Width = Width * (j + 1) / m - Width * j / m;
					cell.Height = row.Height;
				}
			}
		}
	}

	public class XtraReport : XRControl
	{
		PrintingSystem ps;

		/// <summary>An XML file whose first table gives one pass of the controls per row.</summary>
		public string XmlDataPath { get; set; }
		public PrintingSystem PrintingSystem { get { return ps ?? (ps = new PrintingSystem()); } }

		/// <summary>Loads a layout written by SaveLayout, with its saved XmlDataPath (006 always passes loadState true).</summary>
		public static XtraReport FromFile(string path, bool loadState)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			XtraReport report = new XtraReport();
			report.DeserializeProperties(new XRSerializer(doc.DocumentElement));
			return report;
		}

		public void SaveLayout(string path)
		{
			XmlDocument doc = new XmlDocument();
			SerializeProperties(new XRSerializer((XmlElement)doc.AppendChild(doc.CreateElement("XtraReport"))));
			doc.Save(path);
		}

		protected override void SerializeProperties(XRSerializer serializer)
		{
			base.SerializeProperties(serializer);
			serializer.SerializeString("XmlDataPath", XmlDataPath);
		}

		protected override void DeserializeProperties(XRSerializer serializer)
		{
			base.DeserializeProperties(serializer);
			XmlDataPath = serializer.DeserializeString("XmlDataPath", null);
		}

		/// <summary>Lays the controls out once per data row (once without data), rows flowing down the pages.</summary>
		public void CreateDocument()
		{
			List<DataRow> rows = new List<DataRow>();
			if (string.IsNullOrEmpty(XmlDataPath)) rows.Add(null);
			else
			{
				DataSet data = new DataSet();
				data.ReadXml(XmlDataPath);
				if (data.Tables.Count > 0) rows.AddRange(data.Tables[0].Rows.Cast<DataRow>());
			}
			PrintingSystem.Pages.Clear();
			float band = Controls.Count == 0 ? 0 : Controls.Max(c => c.Location.Y + c.Height), y = Page.Height;
			Page page = null;
			foreach (DataRow row in rows)
			{
				if (y + band > Page.Height - Page.Margin)
				{
					page = new Page();
					PrintingSystem.Pages.Add(page);
					y = Page.Margin;
				}
				foreach (XRControl c in Controls)
				{
					VisualBrick b = c.Build(row, PrintingSystem);
					if (b == null) continue;
					b.Rect = new RectangleF(b.Rect.X + Page.Margin, b.Rect.Y + y, b.Rect.Width, b.Rect.Height);
					page.Bricks.Add(b);
				}
				y += band;
			}
			PrintingSystem.OnChanged();
		}

		public void ClosePreview()
		{
			PrintingSystem.Pages.Clear();
			PrintingSystem.OnChanged();
		}

		public void ExportToPdf(string path, PdfExportOptions options)
		{
			if (PrintingSystem.Pages.Count == 0) CreateDocument();
			PdfWriter.Write(PrintingSystem.Pages, path, options);
		}

		/// <summary>Asks for a printer and prints the pages on OK when the chosen printer is valid.</summary>
		public void PrintDialog()
		{
			if (PrintingSystem.Pages.Count == 0) CreateDocument();
			using (System.Windows.Forms.PrintDialog dialog = new System.Windows.Forms.PrintDialog())
			using (PrintDocument doc = new PrintDocument())
			{
				int i = 0;
				doc.PrintPage += (s, e) =>
				{
					PrintingSystem.Pages[i].Draw(e.Graphics);
					e.HasMorePages = ++i < PrintingSystem.Pages.Count;
				};
				dialog.Document = doc;
				dialog.UseEXDialog = true;
				if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && doc.PrinterSettings.IsValid) doc.Print();
			}
		}
	}
}
