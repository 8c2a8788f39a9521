// Stand-in for the report engine that 006 imports: the preview control, localizers, skins and designers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraPrinting.Localization;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;


namespace DevExpress.XtraPrinting.Localization
{
	public enum PreviewStringId { PageOfPages, ZoomFactor }

	/// <summary>The preview's texts; Active is the one in use.</summary>
	public class PreviewLocalizer
	{
		static PreviewLocalizer active = new PreviewLocalizer();
		public static PreviewLocalizer Active { get { return active; } set { active = value ?? new PreviewLocalizer(); } }
		public virtual string Language { get { return "en"; } }
		public virtual string GetLocalizedString(PreviewStringId id) { return id == PreviewStringId.PageOfPages ? "{0} / {1}" : "{0}%"; }
	}
}

namespace DevExpress.XtraReports.Localization
{
	public enum ReportStringId { CatLayout }

	/// <summary>The report's texts; Active is the one in use.</summary>
	public class ReportLocalizer
	{
		static ReportLocalizer active = new ReportLocalizer();
		public static ReportLocalizer Active { get { return active; } set { active = value ?? new ReportLocalizer(); } }
		public virtual string Language { get { return "en"; } }
		public virtual string GetLocalizedString(ReportStringId id) { return "Layout"; }
	}

	/// <summary>A property category whose text the active ReportLocalizer gives.</summary>
	public class SRCategoryAttribute : CategoryAttribute
	{
		readonly ReportStringId id;
		public SRCategoryAttribute(ReportStringId id) : base(id.ToString()) { this.id = id; }
		protected override string GetLocalizedString(string value) { return ReportLocalizer.Active.GetLocalizedString(id); }
	}
}

namespace DevExpress.LookAndFeel
{
	public class UserLookAndFeel
	{
		/// <summary>Registered skins by name: page background and caption colour.</summary>
		internal static readonly Dictionary<string, Color[]> Skins = new Dictionary<string, Color[]>();
		static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel();

		public static UserLookAndFeel Default { get { return defaultLookAndFeel; } }
		public string SkinName { get; set; }

		internal Color[] Colors
		{
			get
			{
				Color[] c;
				return SkinName != null && Skins.TryGetValue(SkinName, out c) ? c : new[] { SystemColors.AppWorkspace, SystemColors.ControlText };
			}
		}
	}
}

namespace DevExpress.UserSkins
{
	public static class OfficeSkins
	{
		public static void Register()
		{
			UserLookAndFeel.Skins["Office 2007 Blue"] = new[] { Color.FromArgb(191, 219, 255), Color.FromArgb(21, 66, 139) };
			UserLookAndFeel.Skins["Office 2007 Black"] = new[] { Color.FromArgb(83, 83, 83), Color.White };
			UserLookAndFeel.Skins["Office 2007 Silver"] = new[] { Color.FromArgb(208, 212, 221), Color.FromArgb(76, 83, 92) };
		}
	}
}

namespace DevExpress.XtraPrinting.Control
{
	/// <summary>
	/// Shows one page of a printing system under a caption strip "page of pages, zoom" that stays in
	/// place while the page scrolls; colours from the default look and feel's skin.
	/// </summary>
	public class PrintControl : System.Windows.Forms.Control
	{
		class PageView : ScrollableControl
		{
			internal PageView() { DoubleBuffered = ResizeRedraw = AutoScroll = true; Dock = DockStyle.Fill; }
		}

		readonly Label caption = new Label { Dock = DockStyle.Top, Height = 24, Padding = new Padding(6, 0, 0, 0), TextAlign = ContentAlignment.MiddleLeft };
		readonly PageView view = new PageView();
		PrintingSystem ps;
		int page;
		float zoom = 1f;

		public PrintControl()
		{
			ShowPageMargins = true;
			view.Paint += OnPaintPage;
			Controls.Add(view);
			Controls.Add(caption);
		}

		public bool ShowPageMargins { get; set; }

		public PrintingSystem PrintingSystem
		{
			get { return ps; }
			set
			{
				if (ps != null) ps.Changed -= OnDocumentChanged;
				ps = value;
				if (ps != null) ps.Changed += OnDocumentChanged;
				OnDocumentChanged(this, EventArgs.Empty);
			}
		}

		public void ZoomIn() { zoom = Math.Min(zoom * 1.25f, 5f); UpdateView(); }

		public void ZoomOut() { zoom = Math.Max(zoom / 1.25f, 0.1f); UpdateView(); }

		public void ExecCommand(PrintingSystemCommand command)
		{
			int last = ps == null ? 0 : Math.Max(ps.Pages.Count - 1, 0);
			switch (command)
			{
				case PrintingSystemCommand.FirstPage: page = 0; break;
				case PrintingSystemCommand.PreviousPage: page = Math.Max(page - 1, 0); break;
				case PrintingSystemCommand.NextPage: page = Math.Min(page + 1, last); break;
				default: page = last; break;
			}
			UpdateView();
		}

		void OnDocumentChanged(object sender, EventArgs e) { page = 0; UpdateView(); }

		/// <summary>Caption texts from the active PreviewLocalizer; colours from the skin.</summary>
		void UpdateView()
		{
			int count = ps == null ? 0 : ps.Pages.Count;
			caption.Text = string.Format(PreviewLocalizer.Active.GetLocalizedString(PreviewStringId.PageOfPages), Math.Min(page + 1, count), count)
				+ "    " + string.Format(PreviewLocalizer.Active.GetLocalizedString(PreviewStringId.ZoomFactor), Math.Round(zoom * 100));
			Color[] skin = UserLookAndFeel.Default.Colors;
			BackColor = skin[0];
			ForeColor = skin[1];
			view.AutoScrollMinSize = new Size((int)(Page.Width * zoom * 0.96f) + 20, (int)(Page.Height * zoom * 0.96f) + 20);
			view.Invalidate();
		}

		void OnPaintPage(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Point scroll = view.AutoScrollPosition;
			RectangleF sheet = new RectangleF(scroll.X + 10, scroll.Y + 10, Page.Width * zoom * g.DpiX / 100, Page.Height * zoom * g.DpiY / 100);
			g.FillRectangle(Brushes.White, sheet);
			if (ps == null || page >= ps.Pages.Count) return;
			g.TranslateTransform(sheet.X, sheet.Y);
			g.ScaleTransform(zoom * g.DpiX / 100, zoom * g.DpiY / 100);
			if (ShowPageMargins)
				g.DrawRectangle(Pens.LightGray, Page.Margin, Page.Margin, Page.Width - 2 * Page.Margin, Page.Height - 2 * Page.Margin);
			ps.Pages[page].Draw(g);
		}
	}
}

namespace DevExpress.XtraReports.Design
{
	/// <summary>A report control's designer: ActionLists are the ones CreateActionLists makes.</summary>
	public class XRControlDesigner : ComponentDesigner
	{
		DesignerActionListCollection lists;
		public override DesignerActionListCollection ActionLists { get { return lists ?? (lists = CreateActionLists()); } }
		protected virtual DesignerActionListCollection CreateActionLists() { return new DesignerActionListCollection(); }
	}

	public class XRLabelDesigner : XRControlDesigner { }
	public class XRPictureBoxDesigner : XRControlDesigner { }
	public class XRRichTextDesigner : XRControlDesigner { }

	/// <summary>A label's smart-tag items.</summary>
	public class XRLabelDesignerActionList3 : DesignerActionList
	{
		public XRLabelDesignerActionList3(XRControlDesigner designer) : base(designer.Component) { }
	}

	/// <summary>A picture box's smart-tag items.</summary>
	public class XRPictureBoxDesignerActionList3 : DesignerActionList
	{
		public XRPictureBoxDesignerActionList3(XRControlDesigner designer) : base(designer.Component) { }
	}

	/// <summary>A rich text's smart-tag items.</summary>
	public class XRRichTextDesignerActionList3 : DesignerActionList
	{
		public XRRichTextDesignerActionList3(XRControlDesigner designer) : base(designer.Component) { }
	}
}
