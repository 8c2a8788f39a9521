/*
 * Drives the save-report dialog modally. Run finds the list, name box and two buttons in its
 * panel, runs the test's steps once the dialog has been shown, and rethrows any failure after
 * ShowDialog returns. The tests cover creating the folder, listing the templates in it, the shaped
 * window region, and choosing a name. They also cover rejecting bad names with a message and
 * deleting a template with the Delete key after confirmation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using BrateVan.Designer;
using Xunit;

public class ReportSaveDialogTests : IDisposable
{
	public void Dispose() { ReportKit.DeleteTempDirs(); }

	class Parts
	{
		public SaveReportDialog Dialog;
		public ListView List;
		public TextBox Name;
		public Button OK, Cancel;
	}

	/// <summary>Shows the dialog modally, then disposes it; act runs once it is shown and must end it.</summary>
	static DialogResult Run(SaveReportDialog dialog, Action<Parts> act)
	{
		Panel panel = dialog.Controls.OfType<Panel>().Single();
		Button[] buttons = panel.Controls.OfType<Button>().ToArray();
		// OK and Cancel are taken by position among the panel's buttons, OK first.
		Parts parts = new Parts { Dialog = dialog, List = panel.Controls.OfType<ListView>().Single(), Name = panel.Controls.OfType<TextBox>().Single(), OK = buttons[0], Cancel = buttons[1] };
		Exception error = null;
		// BeginInvoke defers the steps until Shown has returned and the modal loop is running. A
		// failure closes the dialog so that ShowDialog returns.
		dialog.Shown += (s, e) => dialog.BeginInvoke(new Action(() =>
		{
			try { act(parts); }
			catch (Exception x) { error = x; dialog.Close(); }
		}));
		DialogResult result;
		using (dialog) result = dialog.ShowDialog();
		// Rethrown with its original stack trace, so the failing assertion is what gets reported.
		if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
		return result;
	}

	static string Folder(params string[] templates)
	{
		string folder = ReportKit.TempDir();
		foreach (string t in templates) File.WriteAllText(Path.Combine(folder, t), "<XtraReport />");
		return folder;
	}

	[Fact]
	public void SaveDialog_ListsTemplates_OKGivesThePathOfThePickedName()
	{
		string folder = Path.Combine(ReportKit.TempDir(), "user");
		// Creating the dialog creates the missing folder.
		new SaveReportDialog(folder).Dispose();
		Assert.True(Directory.Exists(folder));
		File.WriteAllText(Path.Combine(folder, "Monthly.repx"), "<XtraReport />");
		// Only the .repx file is listed, shown by name without its extension.
		File.WriteAllText(Path.Combine(folder, "notes.txt"), "");
		SaveReportDialog dialog = new SaveReportDialog(folder);
		Assert.NotNull(dialog.Icon);
		// The region leaves out the top corners, follows the width change, and still covers the
		// middle of the right and bottom edges.
		Assert.False(dialog.Region.IsVisible(1, 1));
		dialog.Width += 100;
		Assert.False(dialog.Region.IsVisible(dialog.Width - 2, 1));
		Assert.True(dialog.Region.IsVisible(dialog.Width - 1, dialog.Height / 2) && dialog.Region.IsVisible(dialog.Width / 2, dialog.Height - 1));
		DialogResult result = Run(dialog, p =>
		{
			ListViewItem item = p.List.Items.Cast<ListViewItem>().Single();
			Assert.Equal("Monthly", item.Text);
			Assert.Equal(File.GetLastWriteTime(Path.Combine(folder, "Monthly.repx")).ToString("G"), item.SubItems[1].Text);
			Assert.Equal(0, item.ImageIndex);
			Assert.Equal(32, p.List.LargeImageList.ImageSize.Width);
			// OK stays disabled until a template is picked; selecting one copies its name into the
			// box.
			Assert.False(p.OK.Enabled);
			item.Selected = true;
			Assert.Equal("Monthly", p.Name.Text);
			Assert.True(p.OK.Enabled);
			p.OK.PerformClick();
		});
		Assert.Equal(DialogResult.OK, result);
		// The result is the folder joined with the picked name plus .repx.
		Assert.Equal(folder + "\\Monthly.repx", dialog.UserReportTemplate);
	}

	[Theory]
	[InlineData("a/b", "The name must not contain the character '/'.")]
	[InlineData(null, "The name must have 1 to 240 characters.")]
	public void SaveDialog_OKWithABadName_ExplainsAndStaysOpen(string name, string message)
	{
		List<string> boxes = null;
		DialogResult result = Run(new SaveReportDialog(Folder()), p =>
		{
			// Without a name, 241 x characters are typed, one more than the 240 the message
			// allows.
			p.Name.Text = name ?? new string('x', 241);
			// Modals closes the message box, and the dialog stays visible afterwards.
			boxes = ReportKit.Modals(p.OK.PerformClick);
			Assert.True(p.Dialog.Visible);
			p.Cancel.PerformClick();
		});
		Assert.Equal(message, Assert.Single(boxes));
		Assert.Equal(DialogResult.Cancel, result);
	}

	[Theory]
	[InlineData("Yes", false)]
	[InlineData("No", true)]
	public void SaveDialog_DeleteKey_AsksThenDeletesAndReloads(string answer, bool kept)
	{
		string folder = Folder("Old.repx");
		List<string> boxes = null;
		Run(new SaveReportDialog(folder), p =>
		{
			p.List.Items[0].Selected = true;
			KeyEventArgs delete = new KeyEventArgs(Keys.Delete);
			// OnKeyUp is protected, so the Delete key is sent by reflection, and Modals answers
			// the confirmation with the given button.
			boxes = ReportKit.Modals(() => typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(p.List, new object[] { delete }), answer);
			Assert.True(delete.Handled);
			// Yes deletes the file and reloads the list to empty; No keeps both.
			Assert.Equal(kept ? 1 : 0, p.List.Items.Count);
			p.Cancel.PerformClick();
		});
		Assert.Equal("Delete the report template 'Old'?", Assert.Single(boxes));
		Assert.Equal(kept, File.Exists(Path.Combine(folder, "Old.repx")));
	}
}
