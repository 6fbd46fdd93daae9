/*
 * Each test seeds or leaves out the FirstRun registry value, starts MainForm, and then checks the
 * trial notice text and whether the form was disposed. The last test answers Help > Register and
 * the message box that its Register button opens.
 */
using System;
using System.Globalization;
using Microsoft.Win32;
using NCrypt;
using Xunit;

// The start behind the trial check, and Help > Register.
public class StartTests : Harness
{
	static void FirstRun(string date)
	{
		Registry.CurrentUser.CreateSubKey(RegistryOpn.NCryptRegistryKey).SetValue("FirstRun", date);
	}

	static string DaysAgo(int days)
	{
		// Invariant culture keeps the stored yyyy-MM-dd text the same whatever the machine's
		// locale.
		return DateTime.Today.AddDays(-days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
	}

	[Fact]
	public void FirstRunRecordsTheDateAndTheWindowStays()
	{
		string notice;
		MainForm form = Start(out notice);
		Assert.Contains("first day of a 30 days evaluation", notice);
		Assert.False(form.IsDisposed);
		Assert.Equal(LiteLock.RegistrationState.TrialStillRunning, new LiteLock.Lock(RegistryOpn.NCryptRegistryKey).RegState);
	}

	[Fact]
	public void DayTwelveStays()
	{
		FirstRun(DaysAgo(12));
		string notice;
		MainForm form = Start(out notice);
		Assert.Contains("day 12 of evaluation period", notice);
		// 30 - 12 = 18 days left.
		Assert.Contains("remaining 18 days", notice);
		Assert.False(form.IsDisposed);
	}

	[Theory]
	[InlineData(30, "Evaluation period is expired")]
	[InlineData(-1, "Registration key is needed")]
	public void ExpiredOrFutureDateEndsTheProgram(int days, string message)
	{
		FirstRun(DaysAgo(days));
		string notice;
		MainForm form = Start(out notice);
		Assert.Contains(message, notice);
		Assert.True(form.IsDisposed);
	}

	[Fact]
	public void UnreadableDateEndsTheProgram()
	{
		FirstRun("not a date");
		string notice;
		MainForm form = Start(out notice);
		Assert.True(form.IsDisposed);
		Assert.Contains("Registration key is needed", notice);
	}

	[Fact]
	public void RegisterRefusesAKey()
	{
		MainForm form = Start();
		string answer = null;
		Dialog(() => Click(form, "menuHelpRegister"), register => {
			foreach (System.Windows.Forms.TextBox box in All<System.Windows.Forms.TextBox>(register)) box.Text = "ABCD-1234";
			// A nested Dialog answers the message box that Register opens while the register
			// dialog is still modal, and its text becomes answer.
			answer = Dialog(() => Press(register, "Register"), message => Press(message, "OK"));
			Press(register, "Close");
		});
		Assert.Contains("The registration key is not valid.", answer);
		Assert.False(new LiteLock.Lock(RegistryOpn.NCryptRegistryKey).IsUserRegistered);
	}
}
