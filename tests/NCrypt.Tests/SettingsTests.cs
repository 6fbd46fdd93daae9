/*
 * Each test drives MainForm through its menus and modal dialogs, then starts a second MainForm to
 * see which settings come back from the registry, which Harness empties before and after every
 * test. Options dialogs are answered inside Dialog callbacks. Crypting a two-letter text with
 * Caesar shows which hex separator is in force.
 */
using System.Drawing;
using System.Windows.Forms;
using NCrypt;
using Xunit;

// Options, the algorithm choice and its name, remembered across starts, and Undo.
public class SettingsTests : Harness
{
	/// <summary>
	/// Set puts this font straight into the Options form, so no font dialog opens; its name and
	/// size 12 are checked after the restart.
	/// </summary>
	static readonly Font Chosen = new Font(FontFamily.GenericMonospace, 12f);

	[Fact]
	public void OptionsApplyIsInForceAtTheNextStart()
	{
		MainForm form = Start();
		Dialog(() => Use(form, "menuTopAction", "menuActionOptions"), options => {
			// what the font and colour dialogs hand back
			Set(options, "newFont", Chosen);
			Set(options, "newBgColor", Color.Navy);
			// Index 2 is checked only through its effect: the restarted form's Caesar output is
			// 61#62, so it stands for '#'.
			Get<ComboBox>(options, "cboDividingHex").SelectedIndex = 2;
			// This choice is read back after the restart as TripleDesBytes 24.
			Get<ComboBox>(options, "cbo3DESBits").SelectedIndex = 1;
			Press(options, "Apply");
		});
		Assert.Equal(Color.Navy.ToArgb(), form.txtEditor.BackColor.ToArgb());

		// The first form stays open, and this new MainForm can only see what Apply stored.
		MainForm next = Start();
		Assert.Equal(Chosen.Name, next.txtEditor.Font.Name);
		Assert.Equal(12f, next.txtEditor.Font.Size);
		Assert.Equal(Color.Navy.ToArgb(), next.txtEditor.BackColor.ToArgb());
		Assert.Equal(24, next.AlgorithmsOptions.TripleDesBytes);
		Click(next, "menuAlgoCaesar");
		next.txtEditor.Text = "ab";
		Use(next, "menuTopAction", "menuActionCrypt");
		Assert.Equal("61#62", next.txtEditor.Text);
	}

	[Fact]
	public void OptionsCancelSavesNothingAndRestoreGivesTheDefaults()
	{
		MainForm form = Start();
		Dialog(() => Use(form, "menuTopAction", "menuActionOptions"), options => {
			Get<ComboBox>(options, "cboDividingHex").SelectedIndex = 3;
			Get<ComboBox>(options, "cboRijndaelBlock").SelectedIndex = 2;
			Press(options, "Cancel");
		});
		// Cancel stored no separator key, and the registry started empty.
		Assert.Null(RegistryOpn.GetUserKey(Config.REG_DIVIDE_HEX));
		Click(form, "menuAlgoRijndael");
		form.txtChiave.Text = "Passphrase";
		form.txtEditor.Text = "abc";
		Use(form, "menuTopAction", "menuActionCrypt");
		// The cancelled block size never took effect, so one 16-byte block is written as two hex
		// digits per byte with one-character separators between them: 16*2+15 = 47 characters.
		Assert.Equal(16 * 3 - 1, form.txtEditor.Text.Length);
		// Because Navy is stored directly, the check below passes only if Restore and Apply write
		// the default back.
		RegistryOpn.SerializeColor(Config.REG_BGCOLOR, Color.Navy);
		Dialog(() => Use(form, "menuTopAction", "menuActionOptions"), options => {
			Press(options, "Restore Original Values");
			Press(options, "Apply");
		});
		Assert.Equal(Config.EDITOR_BG_COLOR.ToArgb(), RegistryOpn.DeserializeColor(Config.REG_BGCOLOR).ToArgb());
		Assert.Equal(Config.DEFAULT_EDITOR_FONT, form.txtEditor.Font);
		// the restored separator, a space, is read back at the next start and in Options
		MainForm next = Start();
		Dialog(() => Use(next, "menuTopAction", "menuActionOptions"), options => {
			Assert.Equal(0, Get<ComboBox>(options, "cboDividingHex").SelectedIndex);
			Press(options, "Cancel");
		});
		Click(next, "menuAlgoCaesar");
		next.txtEditor.Text = "ab";
		Use(next, "menuTopAction", "menuActionCrypt");
		Assert.Equal("61 62", next.txtEditor.Text);
	}

	[Fact]
	public void TheChosenAlgorithmsComeBackAtTheNextStart()
	{
		MainForm form = Start();
		Click(form, "menuAlgoRijndael");
		Click(form, "menuHashSHA512");
		MainForm next = Start();
		Assert.True(next.menuAlgoRijndael.Checked);
		Assert.False(next.menuAlgoDES.Checked);
		Assert.Equal("Rijndael", next.statusBarMethod.Text);
		Assert.True(next.menuHashSHA512.Checked);
		Assert.False(next.menuHashMD5.Checked);
	}

	[Fact]
	public void UndoBringsBackTheTextFromBeforeACrypt()
	{
		MainForm form = Start();
		form.txtChiave.Text = "Passphrase";
		form.txtEditor.Text = "plain text";
		Use(form, "menuTopAction", "menuActionCrypt");
		Assert.NotEqual("plain text", form.txtEditor.Text);
		Use(form, "menuTopEdit", "menuEditUndo");
		Assert.Equal("plain text", form.txtEditor.Text);
		Assert.False(form.menuEditUndo.Enabled);
	}

	[Fact]
	public void PolyalphabeticIsNamedInTheStatusBar()
	{
		MainForm form = Start();
		Click(form, "menuAlgoPolyalphabetic");
		Assert.Equal("Polyalphabetic", form.statusBarMethod.Text);
	}
}
