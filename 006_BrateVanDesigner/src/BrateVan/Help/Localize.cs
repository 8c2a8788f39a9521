/*
 * Resolves display strings from a ResourceManager by trying culture-prefixed keys before the plain
 * key, and supplies that lookup to the DevExpress report and print-preview localizers. Each
 * localizer builds its own ResourceManager over the "BrateVan.BrateVan" resources in its assembly.
 * It turns a string id into a key such as "ReportStringId.X" or "PreviewStringId.X" and passes it
 * to GetText, so both share one key scheme. Language returns the current thread's UI culture name,
 * which is also what GetText reads, so the chosen strings follow that thread's culture at call
 * time.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using DevExpress.XtraPrinting.Native;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraPrinting.Localization;
using DevExpress.XtraReports.Localization;

namespace BrateVan.Help
{
	internal class Localize
	{
		public static string GetText(ResourceManager rm, string strID)
		{
			// For a UI culture "de-DE" this gives "DE_DE", so the first key tried is
			// "DE_DE.<strID>".
			string LocID = Thread.CurrentThread.CurrentUICulture.Name.ToUpper().Replace('-', '_');
				
			string strMessage = rm.GetString(LocID + "." + strID);
			if (strMessage != null)
			{
				return strMessage;	// locale specific resource found
			}
			// Next tries the two-letter prefix, for example "DE", before the key without a prefix;
			// an invariant culture name of length zero stays empty.
			LocID = LocID.Substring(0,Math.Min(2,LocID.Length));
			string strMessageGeneric = rm.GetString(LocID + "." + strID);
			if (strMessageGeneric != null)
			{
				return strMessageGeneric;
			}
			// no locale specific string found
			// retrieve from invariant resource, as fallback
			string restxt = rm.GetString(strID);
				
			// A key found in none of the three forms is reported in a warning box and replaced by
			// a placeholder instead of null, so every caller gets a non-null string.
			if (restxt == null)
			{
				MessageBox.Show("String " + strID + " is not defined in resource "
					+ rm.BaseName, "Severe programming error",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);

				restxt = "*** undefined ***";
			}
			return restxt;
		}
	}

	internal class MyReportResLocalizer : ReportLocalizer {
		ResourceManager manager;
		public MyReportResLocalizer() : base() {
			CreateResourceManager();
		}

		protected virtual void CreateResourceManager() {
			// On the call from the constructor manager is still null, so nothing is released; a
			// later call frees the cached resource sets of the manager being replaced.
			if(manager != null) manager.ReleaseAllResources();
			manager = new ResourceManager("BrateVan.BrateVan", typeof(MyReportResLocalizer).Assembly);
		}

		protected virtual ResourceManager Manager { get { return manager; } }

		public override string Language {
			get { return Thread.CurrentThread.CurrentUICulture.Name; }
		}

		/// <summary>
		/// An id X becomes the key "ReportStringId.X", which GetText then tries with the culture
		/// prefixes first.
		/// </summary>
		public override string GetLocalizedString(ReportStringId id) 
		{
			string strID = "ReportStringId." + id.ToString();
			string strMessage = Help.Localize.GetText(this.manager, strID);
			return strMessage;
		}
	}

	internal class MyPreviewPrintResLocalizer : PreviewLocalizer
	{
		ResourceManager manager;
		public MyPreviewPrintResLocalizer() : base()
		{
			CreateResourceManager();
		}

		protected virtual void CreateResourceManager() 
		{
			if(manager != null) manager.ReleaseAllResources();
			manager = new ResourceManager("BrateVan.BrateVan", typeof(MyPreviewPrintResLocalizer).Assembly);
		}

		protected virtual ResourceManager Manager { get { return manager; } }

		public override string Language 
		{
			get { return Thread.CurrentThread.CurrentUICulture.Name; }
		}

		public override string GetLocalizedString(PreviewStringId id) 
		{
			// Same key scheme as the report localizer, with the "PreviewStringId." prefix.
			string strID = "PreviewStringId." + id.ToString();
			string strMessage = Help.Localize.GetText(this.manager, strID);
			return strMessage;
		}
	}

}
