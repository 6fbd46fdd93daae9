/*
 * Checks the windows the main form opens, and what they show or store, answering each through
 * handlers passed to Dialog. A handler may open further dialogs inside, as Verify does with its
 * message boxes, and it reads named controls before closing its window. The update test serves a
 * build number with the UpdateServer stub on a free loopback port and points the dialog's proxy
 * fields at it. The Help test replaces the help viewer with a shell script that writes down the
 * path it is given.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using NCrypt;
using Xunit;

// Hash, Verify Hash, Check for updates, About and Help.
public class DialogTests : Harness
{
	/// <summary>
	/// SHA-256 of abc; the test compares it ignoring case.
	/// </summary>
	const string Sha256OfAbc = "BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD";

	[Fact]
	public void HashShowsTheDigestWithTheChosenAlgorithm()
	{
		MainForm form = Start();
		Click(form, "menuHashSHA256");
		form.txtEditor.Text = "abc";
		string shown = Dialog(() => Use(form, "menuTopAction", "menuActionHash"), d => Press(d, "OK"));
		Assert.Contains(Sha256OfAbc, shown, StringComparison.OrdinalIgnoreCase);
		Assert.Contains("SHA256", shown);
	}

	[Fact]
	public void VerifyHashSaysMatchForTheDigestAndNoMatchForAnother()
	{
		MainForm form = Start();
		Click(form, "menuHashSHA256");
		form.txtEditor.Text = "abc";
		string match = null, noMatch = null;
		Dialog(() => Use(form, "menuTopAction", "menuActionVerifyHash"), verify => {
			// Padded and lowercased, so Verify must trim its input and ignore case. The second
			// value turns each B into C, which keeps the length but not the digest.
			Get<TextBox>(verify, "txtHash").Text = " " + Sha256OfAbc.ToLower() + " ";
			match = Dialog(() => Press(verify, "Verify"), m => Press(m, "OK"));
			Get<TextBox>(verify, "txtHash").Text = Sha256OfAbc.Replace('B', 'C');
			noMatch = Dialog(() => Press(verify, "Verify"), m => Press(m, "OK"));
			Press(verify, "Close");
		});
		Assert.Contains("The hashes match.", match);
		Assert.Contains("The hashes do not match.", noMatch);
	}

	[Fact]
	public void TheToolbarsButtonsCryptDecryptHashAndVerify()
	{
		MainForm form = Start();
		form.txtChiave.Text = "Passphrase";
		form.txtEditor.Text = "abc";
		Action<string> press = button =>
			Call(form, "toolBar_ButtonClick", new ToolBarButtonClickEventArgs(Get<ToolBarButton>(form, button)));
		press("btnCrypt");
		Assert.NotEqual("abc", form.txtEditor.Text);
		press("btnDecrypt");
		Assert.Equal("abc", form.txtEditor.Text);
		// MD5 of abc, since no hash menu is clicked and the form starts with MD5.
		Assert.Contains("900150983CD24FB0D6963F7D28E17F72", Dialog(() => press("btnHash"), d => Press(d, "OK")));
		Assert.Contains("Verify", Dialog(() => press("btnVerifyHash"), d => Press(d, "Close")));
	}

	static int FreePort()
	{
		// Port 0 lets the system choose a free port, which is read and then released for the
		// server to take.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>
	/// The expected texts take this build to be 10021: a server answering 10022 means a newer
	/// build, and 10021 means the current one. With no server, the connection to the port fails.
	/// </summary>
	[Theory]
	[InlineData("10022", "A new version is available: build 10022")]
	[InlineData("10021", "This build (10021) is the latest.")]
	[InlineData(null, "Check failed")]
	public void CheckForUpdatesAsksTheServerThroughTheProxy(string latest, string expected)
	{
		int port = FreePort();
		if (latest != null)
		{
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(Path.Combine(folder, "ncrypt"));
			File.WriteAllText(Path.Combine(folder, "ncrypt", "build.txt"), latest + "\n");
			// UpdateServer loops forever, so it runs on a background thread that ends with the
			// test process, and the sleep gives it time to start listening. The dialog asks its
			// proxy, this server, for a URL whose path is /ncrypt/build.txt.
			new Thread(() => UpdateServer.Program.Main(new[] { port.ToString(), folder })) { IsBackground = true }.Start();
			Thread.Sleep(500);
		}
		MainForm form = Start();
		string result = null;
		Dialog(() => Click(form, "menuHelpUpdates"), updates => {
			Get<TextBox>(updates, "txtProxyUrl").Text = "127.0.0.1";
			Get<TextBox>(updates, "txtProxyPort").Text = port.ToString();
			Press(updates, "Check");
			result = Get<TextBox>(updates, "txtResult").Text;
			Press(updates, "Close");
		});
		Assert.Contains(expected, result);
		Assert.Equal(port.ToString(), RegistryOpn.GetUserKey(Config.REG_PROXY_PORT));
	}

	[Fact]
	public void AboutShowsNameVersionAndBuild()
	{
		MainForm form = Start();
		string about = Dialog(() => Click(form, "menuHelpAbout"), d => Press(d, "OK"));
		Assert.Contains(Config.APPNAME, about);
		Assert.Contains(Config.APPVERSION, about);
		Assert.Contains(Config.BUILD, about);
	}

	[Fact]
	public void HelpHandsTheViewerTheShippedHelpFile()
	{
		string record = Path.GetTempFileName();
		string viewer = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sh");
		// The script writes its first argument to record. The loop below waits up to ten seconds
		// (100 tries of 100 ms) for that line to appear, since the viewer runs on its own.
		File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > " + record + "\n");
		System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
		Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
		MainForm form = Start();
		Click(form, "menuHelpHelp");
		for (int i = 0; i < 100 && new FileInfo(record).Length == 0; i++) Thread.Sleep(100);
		string path = File.ReadAllText(record).Trim();
		Assert.Equal(Path.Combine(Application.StartupPath, "help", "NCryptHelp.chm"), path);
		Assert.True(File.Exists(path));
	}
}
