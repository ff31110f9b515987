using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MarkITNow;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts Form1 as Program does, in a fresh home folder, and reaches its private members.
/// Message boxes and other dialogs the code opens are closed by a timer and their texts kept.
/// </summary>
public static class TestApp
{
	public static readonly List<string> Dialogs = new List<string>();
	private static Timer watcher;
	private static readonly List<Func<Form, bool>> answers = new List<Func<Form, bool>>();

	public static string ExeDir
	{
		get { return Path.GetDirectoryName(Application.ExecutablePath); }
	}

	/// <summary>
	/// A new empty folder under the temporary folder.
	/// </summary>
	public static string NewDir()
	{
		string d = Path.Combine(Path.GetTempPath(), "markitnow-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(d);
		return d;
	}

	/// <summary>
	/// Form1 reads lang\English.xml beside the running executable, which is the test host here.
	/// </summary>
	private static void PrepareHost()
	{
		string lang = Path.Combine(ExeDir, "lang");
		Directory.CreateDirectory(lang);
		File.Copy(Path.Combine(Path.GetDirectoryName(typeof(TestApp).Assembly.Location), "lang", "English.xml"),
			Path.Combine(lang, "English.xml"), true);
		if (watcher == null)
		{
			// Windows opening under the pointer start mono's hover timer, which races with the
			// dialogs shown on other threads; the pointer waits in the corner.
			Cursor.Position = System.Drawing.Point.Empty;
			watcher = new Timer();
			watcher.Interval = 50;
			watcher.Tick += delegate { CloseDialogs(); };
			watcher.Start();
		}
	}

	private static readonly Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();

	/// <summary>
	/// Whether f has been open a second. Mono's file dialogs make thumbnails of the folder's
	/// images on their own thread, and closing one before that is done deadlocks mono.
	/// </summary>
	public static bool ShownASecond(Form f)
	{
		if (!seen.ContainsKey(f))
			seen[f] = DateTime.Now;
		return DateTime.Now >= seen[f].AddSeconds(1);
	}

	/// <summary>
	/// The next dialog for which the answer returns true is left to it; the answer closes it.
	/// </summary>
	public static void Answer(Func<Form, bool> answer)
	{
		answers.Add(answer);
	}

	private static void CloseDialogs()
	{
		foreach (Form f in new List<Form>(EnumerateForms()))
		{
			if (!f.Modal || !f.Visible)
				continue;
			Func<Form, bool> a = answers.Find(x => x(f));
			if (a != null)
			{
				answers.Remove(a);
				continue;
			}
			if (f.GetType().FullName.Contains("MessageBox"))
			{
				string text = f.Text;
				foreach (Control c in AllControls(f))
					if (!(c is Button))
						text += " | " + c.Text;
				Dialogs.Add(text);
				f.DialogResult = DialogResult.Cancel;
				f.Close();
			}
		}
	}

	private static IEnumerable<Form> EnumerateForms()
	{
		foreach (Form f in Application.OpenForms)
			yield return f;
	}

	public static IEnumerable<Control> AllControls(Control parent)
	{
		foreach (Control c in parent.Controls)
		{
			yield return c;
			foreach (Control d in AllControls(c))
				yield return d;
		}
	}

	/// <summary>
	/// Starts the program in a new home folder (or the given one), with an optional settings file
	/// argument, as Program.Main does.
	/// </summary>
	public static Form1 Start(string home = null, string settingsFile = null)
	{
		PrepareHost();
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", home ?? NewDir());
		Form1 form = settingsFile == null ? new Form1() : new Form1(true, settingsFile);
		form.Show();
		Pump();
		return form;
	}

	public static string HomeDir(Form1 form)
	{
		return (string)Get(form, "strHomeDirectory");
	}

	public static void Pump(int ms = 100)
	{
		DateTime end = DateTime.Now.AddMilliseconds(ms);
		do
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(10);
		} while (DateTime.Now < end);
	}

	public static object Get(object o, string name)
	{
		FieldInfo f = o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		if (f != null)
			return f.GetValue(o);
		return o.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o, null);
	}

	public static T Get<T>(object o, string name)
	{
		return (T)Get(o, name);
	}

	public static void Set(object o, string name, object value)
	{
		o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
	}

	public static object Call(object o, string name, params object[] args)
	{
		foreach (MethodInfo m in o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			if (m.Name == name && m.GetParameters().Length == args.Length)
				return m.Invoke(o, args);
		throw new MissingMethodException(o.GetType().Name, name);
	}

	/// <summary>
	/// Raises a control's click the way a user's click does.
	/// </summary>
	public static void Click(object o, string control)
	{
		Control c = Get<Control>(o, control);
		MethodInfo onClick = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
		onClick.Invoke(c, new object[] { EventArgs.Empty });
	}
}
