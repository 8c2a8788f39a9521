/*
 * Supplies shared helpers for the report tests and checks the localization lookups. The kit offers
 * a design-mode site, temp directories tracked for deletion, an XML data file writer, and brick
 * collection. It can also run code under a given UI culture, and Modals polls for new forms while
 * an action runs and answers or closes them. The tests drive GetText through a fake resource
 * manager that returns a key only if it was listed, and check how the localizer dictionary treats
 * repeated and unknown names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using BrateVan.Designer;
using BrateVan.Help;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Xunit;

static class ReportKit
{
	public class DesignSite : ISite
	{
		public DesignSite(IComponent component) { Component = component; }
		public IComponent Component { get; private set; }
		/// <summary>
		/// GetService always returns null, so the site offers no designer services.
		/// </summary>
		public IContainer Container { get { return null; } }
		public bool DesignMode { get { return true; } }
		public string Name { get; set; }
		public object GetService(Type serviceType) { return null; }
	}

	public static readonly Assembly BrateVan = typeof(TLabel).Assembly;

	/// <summary>
	/// Shared across tests; DeleteTempDirs removes each folder recursively, then empties the list.
	/// </summary>
	static readonly List<string> tempDirs = new List<string>();

	public static string TempDir()
	{
		// A GUID in the name keeps each directory distinct.
		string dir = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		tempDirs.Add(dir);
		return dir;
	}

	public static void DeleteTempDirs()
	{
		foreach (string dir in tempDirs) Directory.Delete(dir, true);
		tempDirs.Clear();
	}

	/// <summary>An XML data file of "Row" elements, each given as its inner XML.</summary>
	public static string Data(params string[] rows)
	{
		string file = Path.Combine(TempDir(), "data.xml");
		File.WriteAllText(file, "<Data>" + string.Concat(rows.Select(r => "<Row>" + r + "</Row>")) + "</Data>");
		return file;
	}

	/// <summary>
	/// Flattens the bricks of every page, in page order.
	/// </summary>
	public static List<VisualBrick> Bricks(XtraReport report) { return report.PrintingSystem.Pages.SelectMany(p => p.Bricks).ToList(); }

	public static T InCulture<T>(string name, Func<T> f)
	{
		CultureInfo ui = Thread.CurrentThread.CurrentUICulture;
		// The previous UI culture is restored in finally, even when f throws.
		Thread.CurrentThread.CurrentUICulture = new CultureInfo(name);
		try { return f(); }
		finally { Thread.CurrentThread.CurrentUICulture = ui; }
	}

	/// <summary>Runs action; each form it opens is answered with the named button (else closed). Returns their messages.</summary>
	public static List<string> Modals(Action action, string button = null)
	{
		List<string> texts = new List<string>();
		// Forms already open before the action are marked known, so only forms the action opens
		// are handled.
		HashSet<Form> known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
		using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
		{
			// A Windows Forms timer ticks only while a message loop runs, which a modal dialog
			// inside action provides.
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !known.Contains(f) && f.Visible).ToList())
				{
					known.Add(f);
					// A message box's text is read from a private field by name when the form has
					// one; otherwise the form's caption is recorded.
					FieldInfo message = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					texts.Add(message != null ? (string)message.GetValue(f) : f.Text);
					// Buttons are matched with the ampersand removed. With no match, or with
					// button null, the form is closed.
					Button b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == button);
					if (b != null) b.PerformClick(); else f.Close();
				}
			};
			timer.Start();
			action();
		}
		return texts;
	}
}

public class ReportLocalizeTests
{
	class TableManager : ResourceManager
	{
		readonly string[] keys;
		public TableManager(params string[] keys) { this.keys = keys; }
		public override string BaseName { get { return "Table"; } }
		/// <summary>
		/// Answers with the key itself when it is listed and null otherwise, so the returned string
		/// shows which key GetText found.
		/// </summary>
		public override string GetString(string name) { return keys.Contains(name) ? name : null; }
	}

	[Fact]
	public void GetText_UnderTheInvariantCulture_FindsThePlainKey()
	{
		ResourceManager rm = new ResourceManager("BrateVan.BrateVan", ReportKit.BrateVan);
		// Under the invariant culture, GetText looks up the key unchanged.
		Assert.Equal("Cancel", ReportKit.InCulture("", () => Localize.GetText(rm, "Button.Cancel.Text")));
	}

	[Theory]
	[InlineData("DE_CH.Key DE.Key Key", "DE_CH.Key")]
	[InlineData("DE.Key Key", "DE.Key")]
	[InlineData("Key", "Key")]
	public void GetText_UnderDeCH_TriesCultureThenLanguageThenPlainKey(string keys, string found)
	{
		// For de-CH the lookup tries DE_CH.Key, then DE.Key, then the plain key. Each case lists
		// only the keys from its expected one down.
		Assert.Equal(found, ReportKit.InCulture("de-CH", () => Localize.GetText(new TableManager(keys.Split(' ')), "Key")));
	}

	[Fact]
	public void GetText_MissingKey_WarnsAndReturnsPlaceholder()
	{
		string text = null;
		// A missing key shows one message box, which Modals closes, and yields the placeholder.
		List<string> boxes = ReportKit.Modals(() => text = Localize.GetText(new TableManager(), "Nope"));
		Assert.Equal("*** undefined ***", text);
		Assert.Equal("String Nope is not defined in resource Table", Assert.Single(boxes));
	}

	[Fact]
	public void LocalizerDictionary_FirstTextWins_UnknownNameComesBack()
	{
		// A repeated name keeps the first text and a null name is ignored; an unknown name comes
		// back unchanged.
		LocalizerDictionary.Instance.Add("Dict.Name", "First");
		LocalizerDictionary.Instance.Add("Dict.Name", "Second");
		LocalizerDictionary.Instance.Add(null, "Ignored");
		Assert.Equal("First", LocalizerDictionary.Instance.GetLocalizedName("Dict.Name"));
		Assert.Equal("Dict.Unknown", LocalizerDictionary.Instance.GetLocalizedName("Dict.Unknown"));
	}
}
