/*
 * Works the editor of MainForm by firing menu items, popup items and private handlers by name,
 * then checks its text, selection, clipboard, status bar and sizes. Handlers such as
 * menuTopEdit_Popup and the drag events are called directly with built event arguments instead of
 * real input, so these tests depend on the handler names. The Find tests rely on the search text
 * and options staying with the form between the Find dialog and Find Again.
 */
using System.Drawing;
using System.Windows.Forms;
using NCrypt;
using Xunit;

// The editor: New, Exit, the clipboard, Find, Select All, Word Wrap, the random passphrase,
// drag and drop, the status bar.
public class EditorTests : Harness
{
	[Fact]
	public void NewAsksAndOnlyYesEmptiesTheEditor()
	{
		MainForm form = Start();
		form.txtEditor.Text = "some text";
		string question = Dialog(() => Use(form, "menuTopFile", "menuFileNew"), d => Press(d, "No"));
		Assert.Contains("Discard changes?", question);
		Assert.Equal("some text", form.txtEditor.Text);
		Dialog(() => Use(form, "menuTopFile", "menuFileNew"), d => Press(d, "Yes"));
		Assert.Equal("", form.txtEditor.Text);
	}

	[Fact]
	public void ExitClosesTheMainWindow()
	{
		MainForm form = Start();
		Use(form, "menuTopFile", "menuExit");
		Assert.True(form.IsDisposed);
	}

	[Fact]
	public void CutCopyPasteAndDeleteGoThroughTheClipboard()
	{
		MainForm form = Start();
		Clipboard.Clear();
		// The test calls the Edit menu's popup handler by hand before reading Paste's state; with
		// the clipboard cleared, Paste must be off.
		Call(form, "menuTopEdit_Popup");
		Assert.False(Get<MenuItem>(form, "menuEditPaste").Enabled);
		form.txtEditor.Text = "abcdef";
		form.txtEditor.Select(0, 3);
		Use(form, "menuTopEdit", "menuEditCut");
		Assert.Equal("def", form.txtEditor.Text);
		form.txtEditor.Select(3, 0);
		Use(form, "menuTopEdit", "menuEditPaste");
		Assert.Equal("defabc", form.txtEditor.Text);
		// Cutting abc left def, and pasting at the end gave defabc. Copying def and deleting it
		// leaves abc, and pasting at the caret, now at 0, restores defabc.
		form.txtEditor.Select(0, 3);
		Click(form, "menuPopupCopy");
		Click(form, "menuPopupDelete");
		Assert.Equal("abc", form.txtEditor.Text);
		Click(form, "menuPopupPaste");
		Assert.Equal("defabc", form.txtEditor.Text);
		form.txtEditor.Select(0, 3);
		// Cutting def leaves abc, deleting the selected a leaves bc, and copying bc puts it on the
		// clipboard.
		Click(form, "menuPopupCut");
		form.txtEditor.Select(0, 1);
		Use(form, "menuTopEdit", "menuEditDelete");
		Assert.Equal("bc", form.txtEditor.Text);
		form.txtEditor.Select(0, 2);
		Use(form, "menuTopEdit", "menuEditCopy");
		Assert.Equal("bc", Clipboard.GetText());
		Assert.True(Get<MenuItem>(form, "menuEditPaste").Enabled);
	}

	[Fact]
	public void FindWithMatchCaseAndWholeWordThenFindAgainUntilNoMore()
	{
		MainForm form = Start();
		// Positions: Word 0, sword 5, word 11, words 16, word 22. Match Case drops Word, and Whole
		// Word drops sword and words, so only 11 and 22 are found.
		form.txtEditor.Text = "Word sword word words word";
		Dialog(() => Use(form, "menuTopEdit", "menuEditFind"), find => {
			Get<TextBox>(find, "txtFindWhat").Text = "word";
			Get<CheckBox>(find, "chkMatch").Checked = true;
			Get<CheckBox>(find, "ChkWord").Checked = true;
			Press(find, "Find");
		});
		Assert.Equal(11, form.txtEditor.SelectionStart);
		Use(form, "menuTopEdit", "menuEditFindAgain");
		Assert.Equal(22, form.txtEditor.SelectionStart);
		string end = Dialog(() => Use(form, "menuTopEdit", "menuEditFindAgain"), d => Press(d, "OK"));
		Assert.Contains("No more occurences of word", end);
		Assert.Equal(22, form.txtEditor.SelectionStart);
		// The handler sets nothing, so the reopened dialog must still hold word and both options;
		// Find then leaves the selection at 22.
		Dialog(() => Use(form, "menuTopEdit", "menuEditFind"), find => Press(find, "Find"));
		Assert.Equal(22, form.txtEditor.SelectionStart);
	}

	[Fact]
	public void SelectAllAndSelectAllAndCopy()
	{
		MainForm form = Start();
		form.txtEditor.Text = "all of it";
		Use(form, "menuTopEdit", "menuEditSelectAll");
		Assert.Equal(9, form.txtEditor.SelectionLength);
		form.txtEditor.Select(0, 0);
		Use(form, "menuTopEdit", "menuEditSelectCopy");
		Assert.Equal(9, form.txtEditor.SelectionLength);
		Assert.Equal("all of it", Clipboard.GetText());
	}

	[Fact]
	public void WordWrapTurnsOffAndOn()
	{
		MainForm form = Start();
		Use(form, "menuTopEdit", "menuEditWordWrap");
		Assert.False(form.txtEditor.WordWrap);
		Use(form, "menuTopEdit", "menuEditWordWrap");
		Assert.True(form.txtEditor.WordWrap);
	}

	[Fact]
	public void TheRandomPassphraseKeepsTheLengthAndAtLeastEight()
	{
		MainForm form = Start();
		form.txtChiave.Text = "abc";
		// abc is shorter than 8, so the new passphrase gets 8 characters; twelve chars keeps its
		// 12 and must change.
		Get<Button>(form, "btnGenerate").PerformClick();
		Assert.Equal(8, form.txtChiave.Text.Length);
		string first = form.txtChiave.Text = "twelve chars";
		Get<Button>(form, "btnGenerate").PerformClick();
		Assert.Equal(12, form.txtChiave.Text.Length);
		Assert.NotEqual(first, form.txtChiave.Text);
	}

	[Fact]
	public void DroppedTextGoesInAtTheCaret()
	{
		MainForm form = Start();
		form.txtEditor.Text = "abcd";
		form.txtEditor.Select(2, 0);
		// Allowed effect Copy, current effect None and a drop point of 0,0. DragEnter must choose
		// Copy, and DragDrop inserts at the caret, index 2, not at the drop point.
		DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.Text, "XY"), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
		Call(form, "txtEditor_DragEnter", drop);
		Assert.Equal(DragDropEffects.Copy, drop.Effect);
		Call(form, "txtEditor_DragDrop", drop);
		Assert.Equal("abXYcd", form.txtEditor.Text);
	}

	[Theory]
	[InlineData("4F 2A 11", "HEX", "3")]
	[InlineData("SGVsbG8=", "Base64", "7")]
	[InlineData("Hello", "Text", "5")]
	public void TheStatusBarShowsTheKindOfTextAndItsCount(string text, string kind, string count)
	{
		MainForm form = Start();
		form.txtEditor.Text = text;
		// The count depends on the kind: 3 pairs in the hex text, 5 characters in Hello, and 7 for
		// the Base64 text.
		Command(form).Refresh();
		Assert.Equal(kind, form.statusBar.Panels[1].Text);
		Assert.Equal(count, form.statusBar.Panels[4].Text);
	}

	[Fact]
	public void TheFilePanelFollowsTheWindowsWidth()
	{
		MainForm form = Start();
		// At 1000 pixels wide the status bar is 992, and the file panel takes what the other
		// panels leave. The sum below adds every panel, then takes the file panel back out.
		form.Size = new Size(1000, 500);
		int others = 0;
		foreach (StatusBarPanel panel in form.statusBar.Panels) others += panel.Width;
		others -= form.statusBarFile.Width;
		Assert.Equal(form.statusBar.Width - others, form.statusBarFile.Width);
		Assert.Equal(992, form.statusBar.Width);
	}

	[Fact]
	public void TheFindDialogsFindAgainGoesOnFromTheSelection()
	{
		MainForm form = Start();
		form.txtEditor.Text = "one two one two";
		Dialog(() => Use(form, "menuTopEdit", "menuEditFind"), find => {
			Get<TextBox>(find, "txtFindWhat").Text = "two";
			Press(find, "Find");
		});
		Assert.Equal(4, form.txtEditor.SelectionStart);
		// Find Again from the dialog goes on past the two selected at 4 to the one at 12. With the
		// caret moved to 1, Find Again for one skips the one at 0 and selects the one at 8, all
		// three letters.
		Dialog(() => Use(form, "menuTopEdit", "menuEditFind"), find => Press(find, "Find Again"));
		Assert.Equal(12, form.txtEditor.SelectionStart);
		form.txtEditor.Select(1, 0);
		Dialog(() => Use(form, "menuTopEdit", "menuEditFind"), find => {
			Get<TextBox>(find, "txtFindWhat").Text = "one";
			Press(find, "Find Again");
		});
		Assert.Equal(8, form.txtEditor.SelectionStart);
		Assert.Equal(3, form.txtEditor.SelectionLength);
	}
}
