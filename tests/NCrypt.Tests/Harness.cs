using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
	// Where the check ends the program, the form closes once its messages run.
	protected MainForm Start(out string notice)
	{
		MainForm form = new MainForm();
		notice = Dialog(form.Show, d => Press(d, "Close"));
		Application.DoEvents();
		return form;
	}

	protected MainForm Start() { string notice; return Start(out notice); }

	// Runs act; the modal dialogs it opens are handed, one after the other, to the answers.
	// Returns the texts of those dialogs.
	protected static string Dialog(Action act, params Action<Form>[] answers)
	{
		List<Form> seen = Application.OpenForms.Cast<Form>().ToList();
		List<Form> dialogs = new List<Form>();
		string texts = null;
		Exception failure = null;
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
		timer.Tick += (s, e) => {
			Form d = Application.OpenForms.Cast<Form>().LastOrDefault(f => !seen.Contains(f) && f.Visible && f.Modal);
			if (d == null) return;
			seen.Add(d);
			dialogs.Add(d);
			texts += TextOf(d);
			if (dialogs.Count == answers.Length) timer.Stop();
			try { answers[dialogs.Count - 1](d); }
			catch (Exception ex) { failure = ex; d.Close(); }
		};
		timer.Start();
		try { act(); }
		finally
		{
			// a file dialog's form serves again; the others are disposed before their owner is
			timer.Dispose();
			dialogs.Where(d => d.GetType().DeclaringType != typeof(CommonDialog)).ToList().ForEach(d => d.Dispose());
		}
		if (failure != null) throw failure;
		return texts;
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

	static FieldInfo Field(object o, string name)
	{
		for (Type t = o.GetType(); ; t = t.BaseType)
			if (t.GetField(name, Any) != null) return t.GetField(name, Any);
	}

	protected static T Get<T>(object o, string field) { return (T)Field(o, field).GetValue(o); }

	protected static void Set(object o, string field, object value) { Field(o, field).SetValue(o, value); }

	protected static void Click(object o, string menuItem) { Get<MenuItem>(o, menuItem).PerformClick(); }

	// Opens a menu as a user does, so that its Popup handler runs, then clicks the enabled item.
	protected static void Use(MainForm form, string menu, string item)
	{
		typeof(MenuItem).GetMethod("OnPopup", Any).Invoke(Get<MenuItem>(form, menu), new object[] { EventArgs.Empty });
		Assert.True(Get<MenuItem>(form, item).Enabled, item + " is disabled");
		Click(form, item);
	}

	// Answers an open or save file dialog with a path.
	protected static void Choose(FileDialog dialog, string path)
	{
		Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
		Get<Button>(dialog, "openSaveButton").PerformClick();
	}

	protected static Commands Command(MainForm form) { return Get<Commands>(form, "command"); }

	// A new file's path; the file holds text unless that is null.
	protected static string TempFile(string text)
	{
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
		if (text != null) File.WriteAllText(path, text);
		return path;
	}

	// Runs a form's private event handler, as its event would.
	protected static void Call(object o, string handler, EventArgs args = null)
	{
		o.GetType().GetMethod(handler, Any).Invoke(o, new object[] { null, args ?? EventArgs.Empty });
	}
}
