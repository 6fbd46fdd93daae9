using System.IO;
using System.Windows.Forms;
using NCrypt;
using Xunit;

// The slips mended in place: the Polyalphabetic label, the Find dialog's Find Again,
// File > New and File > Save As.
public class SlipTests : Harness
{
	[Fact]
	public void PolyalphabeticIsNamedInTheStatusBar()
	{
		MainForm form = Start();
		Click(form, "menuAlgoPolyalphabetic");
		Assert.Equal("Polyalphabetic", form.statusBarMethod.Text);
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

	[Fact]
	public void NewForgetsTheFile()
	{
		string path = TempFile("kept");
		MainForm form = Start();
		Dialog(() => Use(form, "menuTopFile", "menuFileOpen"), d => Choose(form.openFileDialog, path));
		Dialog(() => Use(form, "menuTopFile", "menuFileNew"), d => Press(d, "Yes"));
		form.txtEditor.Text = "new text";
		Assert.Equal("", Command(form).CurrentFile);
		Assert.False(form.menuFileSave.Enabled);
	}

	[Fact]
	public void SaveAsMakesTheNewNameTheCurrentFile()
	{
		string first = TempFile("first"), second = TempFile(null);
		MainForm form = Start();
		Dialog(() => Use(form, "menuTopFile", "menuFileOpen"), d => Choose(form.openFileDialog, first));
		Dialog(() => Use(form, "menuTopFile", "menuFileSaveAs"), d => Choose(form.saveFileDialog, second));
		form.txtEditor.Text = "edited";
		Use(form, "menuTopFile", "menuFileSave");
		Assert.Equal("first", File.ReadAllText(first));
		Assert.Equal("edited", File.ReadAllText(second));
	}
}
