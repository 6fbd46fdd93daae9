using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using NCrypt;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty registry and closes the forms it leaves open.
public abstract class Harness : IDisposable
{
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

	protected Harness() { ClearRegistry(); }

	public void Dispose()
	{
		foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
		ClearRegistry();
	}

	static void ClearRegistry() { Registry.CurrentUser.DeleteSubKeyTree(RegistryOpn.NCryptRegistryKey, false); }

	// Starts the program as Main does, closing the trial notice; returns the notice's text.
	// Where the check ends the program, the form is disposed in its Load, and Mono's Show
	// then fails, as Application.Run does.
	protected MainForm Start(out string notice)
	{
		MainForm form = new MainForm();
		notice = Dialog(() => {
			try { form.Show(); }
			catch (NullReferenceException) when (form.IsDisposed) { }
		}, d => Press(d, "Close"));
		return form;
	}

	protected MainForm Start() { string notice; return Start(out notice); }

	// Application.Exit leaves its quit on the thread's queue, ending the dialogs shown after
	// it: a start that ends the program runs on a thread of its own.
	protected static void OwnThread(Action act)
	{
		Exception failure = null;
		Thread thread = new Thread(() => { try { act(); } catch (Exception e) { failure = e; } });
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
		thread.Join();
		Application.DoEvents();
		if (failure != null) throw failure;
	}

	// Runs act; the first modal dialog it opens is handed to answer. Returns that dialog's texts.
	protected static string Dialog(Action act, Action<Form> answer)
	{
		List<Form> before = Application.OpenForms.Cast<Form>().ToList();
		string seen = null;
		Form dialog = null;
		Exception failure = null;
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
		timer.Tick += (s, e) => {
			Form d = Application.OpenForms.Cast<Form>().LastOrDefault(f => !before.Contains(f) && f.Visible && f.Modal);
			if (d == null) return;
			timer.Stop();
			dialog = d;
			seen = TextOf(d);
			try { answer(d); }
			catch (Exception ex) { failure = ex; d.Close(); }
		};
		timer.Start();
		try { act(); }
		finally { timer.Dispose(); if (dialog != null) dialog.Dispose(); }
		if (failure != null) throw failure;
		return seen;
	}

	// The text of a control and all it holds, a message box's message included.
	protected static string TextOf(Control c)
	{
		FieldInfo message = c.GetType().GetField("msgbox_text", Any);
		string text = c.Text + "\n" + (message == null ? "" : message.GetValue(c));
		foreach (Control child in c.Controls) text += "\n" + TextOf(child);
		return text;
	}

	protected static void Press(Control form, string button)
	{
		All<Button>(form).First(b => b.Text.Replace("&", "") == button).PerformClick();
	}

	protected static IEnumerable<T> All<T>(Control c) where T : Control
	{
		foreach (Control child in c.Controls)
		{
			if (child is T) yield return (T)child;
			foreach (T inner in All<T>(child)) yield return inner;
		}
	}

	protected static T Get<T>(object o, string field) { return (T)o.GetType().GetField(field, Any).GetValue(o); }

	protected static void Click(object o, string menuItem) { Get<MenuItem>(o, menuItem).PerformClick(); }

	protected static void Call(object o, string handler)
	{
		o.GetType().GetMethod(handler, Any).Invoke(o, new object[] { null, EventArgs.Empty });
	}
}
