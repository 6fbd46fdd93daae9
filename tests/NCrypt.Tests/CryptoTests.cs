/*
 * Drives MainForm as a user would, through the Harness helpers. Each test starts a form, fills the
 * shift, passphrase and editor boxes, and fires menu items by name, then checks the editor text,
 * the status bar, the registry or the files on disk. Dialog takes the action that opens a window
 * plus handlers that answer it, and the tests check the text it returns. A round trip only comes
 * back when Crypt and Decrypt see the same algorithm, hex mode, shift and passphrase, so each test
 * sets these before its first action.
 */
using System.IO;
using System.Windows.Forms;
using NCrypt;
using Xunit;

// Crypt and Decrypt in hex or text mode, Compare Hash, and the files: Open, Save, Save As, New.
public class CryptoTests : Harness
{
	/// <summary>
	/// Holds punctuation, a line break, a non-ASCII capital and digits, so the round trip covers
	/// more than plain letters, including multi-byte UTF-8.
	/// </summary>
	const string Plain = "Hello, World!\nÀ second line, 123";

	/// <summary>
	/// Playfair gets plain capitals because the Crypt stub's Playfair keeps only letters, reads J
	/// as I, and pads doubles and an odd end with X, so Plain would not come back. ATTACKATDAWN
	/// splits into AT TA CK AT DA WN, with no J, no double and no odd end.
	/// </summary>
	[Theory]
	[InlineData("menuAlgoCaesar", Plain, true)]
	[InlineData("menuAlgoCaesar", Plain, false)]
	[InlineData("menuAlgoVigenere", Plain, true)]
	[InlineData("menuAlgoVigenere", Plain, false)]
	[InlineData("menuAlgoPolyalphabetic", Plain, true)]
	[InlineData("menuAlgoPolyalphabetic", Plain, false)]
	[InlineData("menuAlgoPlayfair", "ATTACKATDAWN", true)]
	[InlineData("menuAlgoPlayfair", "ATTACKATDAWN", false)]
	[InlineData("menuAlgoDES", Plain, true)]
	[InlineData("menuAlgoDES", Plain, false)]
	[InlineData("menuAlgoTripleDES", Plain, true)]
	[InlineData("menuAlgoTripleDES", Plain, false)]
	[InlineData("menuAlgoRijndael", Plain, true)]
	[InlineData("menuAlgoRijndael", Plain, false)]
	public void CryptThenDecryptGivesTheTextBack(string algorithm, string plain, bool hex)
	{
		// Stored before the form starts, so the hex check below expects # between the byte pairs.
		RegistryOpn.SaveUserKey(Config.REG_DIVIDE_HEX, "#");
		MainForm form = Start();
		Click(form, algorithm);
		if (!hex) Click(form, "menuActionHex");
		form.txtShift.Value = 3;
		form.txtChiave.Text = "Passphrase";
		form.txtEditor.Text = plain;
		Use(form, "menuTopAction", "menuActionCrypt");
		string coded = form.txtEditor.Text;
		Assert.NotEqual(plain, coded);
		if (hex) Assert.Matches("^[0-9A-F]{2}(#[0-9A-F]{2})+$", coded);
		Use(form, "menuTopAction", "menuActionDecrypt");
		Assert.Equal(plain, form.txtEditor.Text);
	}

	[Fact]
	public void WrongDesPassphraseGivesTheErrorText()
	{
		// No algorithm is clicked, so the test counts on the form starting with DES. Decoding with
		// a key derived from another passphrase mostly breaks the PKCS7 padding or yields bytes
		// that are not UTF-8. The Crypt stub returns either failure as text starting with Error,
		// and that text lands in the editor.
		MainForm form = Start();
		form.txtChiave.Text = "Passphrase";
		form.txtEditor.Text = Plain;
		Use(form, "menuTopAction", "menuActionCrypt");
		form.txtChiave.Text = "Another_Passphrase";
		Use(form, "menuTopAction", "menuActionDecrypt");
		Assert.StartsWith("Error", form.txtEditor.Text);
	}

	// The passphrase box starts empty.
	[Theory]
	[InlineData("menuAlgoVigenere")]
	[InlineData("menuAlgoTripleDES")]
	[InlineData("menuAlgoRijndael")]
	public void WithoutPassphraseACipherWithAKeyWarnsAndKeepsTheText(string algorithm)
	{
		MainForm form = Start();
		Click(form, algorithm);
		form.txtEditor.Text = Plain;
		string warning = Dialog(() => Use(form, "menuTopAction", "menuActionCrypt"), d => Press(d, "OK"));
		Assert.Contains("You must supply a passphrase.", warning);
		Assert.Equal(Plain, form.txtEditor.Text);
	}

	[Fact]
	public void CryptUsesEveryShiftTypedAndTheHeldOneWhenTheBoxIsEmptied()
	{
		// Worked case, with hex off so the editor shows letters. abc coded with the typed 1 gives
		// bcd, then with 2 gives def. With the box emptied, the shift falls back to 3, the Value
		// set before any typing, which gives ghi rather than the fgh that the last typed 2 would
		// give.
		MainForm form = Start();
		Click(form, "menuAlgoCaesar");
		Click(form, "menuActionHex");
		form.txtShift.Value = 3;
		TextBox typed = Get<TextBox>(form.txtShift, "txtView"); // the box the user types in
		form.txtEditor.Text = "abc";
		typed.Text = "1";
		Use(form, "menuTopAction", "menuActionCrypt");
		typed.Text = "2";
		Use(form, "menuTopAction", "menuActionCrypt");
		Assert.Equal("def", form.txtEditor.Text);
		typed.Text = "";
		Use(form, "menuTopAction", "menuActionCrypt");
		Assert.Equal("ghi", form.txtEditor.Text);
	}

	[Fact]
	public void CompareHashSaysEqualForTheSavedFileAndDifferentAfterAnEdit()
	{
		// Compare Hash compares the editor's text with the chosen file. Right after Save As both
		// hold Plain, and one added ! makes them differ.
		MainForm form = Start();
		string path = TempFile(null);
		form.txtEditor.Text = Plain;
		Dialog(() => Use(form, "menuTopFile", "menuFileSaveAs"), d => Choose(form.saveFileDialog, path));
		string same = Dialog(() => Use(form, "menuTopAction", "menuActionCompareHash"),
			d => Choose(form.openFileDialog, path), m => Press(m, "OK"));
		form.txtEditor.Text += "!";
		string other = Dialog(() => Use(form, "menuTopAction", "menuActionCompareHash"),
			d => Choose(form.openFileDialog, path), m => Press(m, "OK"));
		Assert.Contains("File contents are equal", same);
		Assert.Contains("File contents are different", other);
	}

	[Fact]
	public void OpenThenSaveWritesTheEditorsTextBack()
	{
		string path = TempFile("first text");
		MainForm form = Start();
		Dialog(() => Use(form, "menuTopFile", "menuFileOpen"), d => Choose(form.openFileDialog, path));
		Assert.Equal("first text", form.txtEditor.Text);
		Assert.EndsWith(Path.GetFileName(path), form.statusBar.Panels[2].Text);
		Assert.Equal(Path.GetDirectoryName(path), RegistryOpn.GetUserKey(Config.REG_DOCUMENTS_DIR));
		form.txtEditor.Text = "second text";
		// Not wrapped in Dialog: with a file open, Save writes to it without asking for a name.
		Use(form, "menuTopFile", "menuFileSave");
		Assert.Equal("second text", File.ReadAllText(path));
	}

	[Fact]
	public void AFileThatCantBeReadShowsItsError()
	{
		// On Linux /proc/self/mem exists, but reading it from its start fails, so Open must show a
		// message naming the path and leave the editor empty.
		MainForm form = Start();
		string error = Dialog(() => Use(form, "menuTopFile", "menuFileOpen"),
			d => Choose(form.openFileDialog, "/proc/self/mem"), m => Press(m, "OK"));
		Assert.Contains("/proc/self/mem", error);
		Assert.Equal("", form.txtEditor.Text);
	}

	[Fact]
	public void NewForgetsTheFile()
	{
		string path = TempFile("kept");
		MainForm form = Start();
		Dialog(() => Use(form, "menuTopFile", "menuFileOpen"), d => Choose(form.openFileDialog, path));
		Dialog(() => Use(form, "menuTopFile", "menuFileNew"), d => Press(d, "Yes"));
		// Typed after New, so Save must stay disabled even with unsaved text, since no file is
		// current.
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
