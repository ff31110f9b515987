using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using MarkITNow;
using Xunit;

public class SettingsTests
{
	// Text, image and output controls with a value to save and another to change them to.
	static readonly object[][] Values =
	{
		new object[] { "textBox1", "Saved mark", "Changed" },
		new object[] { "numericUpDown2", 45m, 10m },
		new object[] { "textBox4", "30 %", "70 %" },
		new object[] { "checkBox6", true, false },
		new object[] { "checkBox5", true, false },
		new object[] { "textBox20", "12", "3" },
		new object[] { "comboBox2", 4, 1 },
		new object[] { "textBox5", "40 %", "90 %" },
		new object[] { "numericUpDown1", 30m, 5m },
		new object[] { "checkBox8", true, false },
		new object[] { "comboBox1", 7, 2 },
		new object[] { "textBox17", "_marked", "_x" },
		new object[] { "comboBox3", 3, 1 },
		new object[] { "checkBox15", true, false },
		new object[] { "textBox22", "_small", "_t" },
		new object[] { "numericUpDown11", 80m, 20m },
		new object[] { "numericUpDown9", 50m, 90m },
		new object[] { "checkBox12", true, false },
	};

	static string Property(Control c)
	{
		return c is TextBox ? "Text" : c is ComboBox ? "SelectedIndex" : c is NumericUpDown ? "Value" : "Checked";
	}

	static void SetAll(Form1 form, int column)
	{
		foreach (object[] v in Values)
		{
			Control c = TestApp.Get<Control>(form, (string)v[0]);
			c.GetType().GetProperty(Property(c)).SetValue(c, v[column], null);
		}
	}

	/// <summary>
	/// Runs act and cancels the message box it brings up, on any thread; gives the box's caption
	/// and text, or null when none came within five seconds.
	/// </summary>
	internal static string Message(Action act)
	{
		string got = null;
		bool waiting = true;
		TestApp.Answer(f =>
		{
			if (!waiting || !f.GetType().FullName.Contains("MessageBox"))
				return false;
			got = f.Text + " | " + f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
			f.DialogResult = DialogResult.Cancel;
			f.Close();
			return true;
		});
		try
		{
			act();
			for (int i = 0; i < 50 && got == null; i++)
				TestApp.Pump(100);
		}
		finally
		{
			waiting = false;
		}
		return got;
	}

	[Fact]
	public void SavedSettingsFileLoadsBackIntoTheWindow()
	{
		Form1 form = TestApp.Start();
		Form1 other = null;
		try
		{
			string file = Path.Combine(TestApp.NewDir(), "marks.min");
			GradientForm gradient = TestApp.Get<GradientForm>(form, "gradientForm");
			SetAll(form, 1);
			// As button1_Click leaves it after the font dialog.
			form.wm.wmFontW = form.wm.wmFontOrignal = new Font("DejaVu Sans", 20, FontStyle.Bold);
			gradient.radioButton1.Checked = false;
			gradient.radioButton2.Checked = true;
			Assert.True(form.SaveConfig(file));

			SetAll(form, 2);
			gradient.radioButton1.Checked = true;
			form.wm.bRegularColor = true;
			Assert.True((bool)TestApp.Call(form, "ReadConfig", file));

			foreach (object[] v in Values)
			{
				Control c = TestApp.Get<Control>(form, (string)v[0]);
				Assert.Equal(v[1], c.GetType().GetProperty(Property(c)).GetValue(c, null));
			}
			Assert.Equal(20f, form.wm.wmFontW.Size);
			Assert.True(form.wm.wmFontW.Bold);
			Assert.False(form.wm.bRegularColor);

			// Passed at start, the file is loaded and named in the title; loading the default
			// file names that, with confirmation messages on or off.
			// As in a new process, where the trial's days are not yet read.
			MarkITNow.Version.daysLeft = 0;
			other = TestApp.Start(null, file);
			Assert.Contains("30 days left (", other.Text);
			Assert.Contains("marks.min", other.Text);
			Assert.Equal("Saved mark", TestApp.Get<TextBox>(other, "textBox1").Text);
			TestApp.Get<Form2>(other, "formPreferences").checkBox4.Checked = false;
			TestApp.Click(other, "toolBarButton8");
			Assert.EndsWith("(default)", other.Text);
			// Then "Save as default" writes the defaults file alone.
			TestApp.Get<TextBox>(other, "textBox1").Text = "as default";
			TestApp.Get<ContextMenu>(other, "contextMenu2").MenuItems[0].PerformClick();
			Assert.Contains("as default", File.ReadAllText(Path.Combine(TestApp.HomeDir(other).Replace('\\', '/'), "wmsettings.xml")));
			Assert.DoesNotContain("as default", File.ReadAllText(file));
		}
		finally
		{
			form.Close();
			if (other != null)
				other.Close();
		}
	}

	/// <summary>
	/// A file that is not XML, or one without an element (AbsoluteWidth sits in the part that
	/// used to throw out of ReadConfig), shows its message and leaves the window usable.
	/// </summary>
	[Theory]
	[InlineData("not xml", null, "Error loading configuration file")]
	[InlineData(null, "Text", "Corrupted configuration file")]
	[InlineData(null, "AbsoluteWidth", "Corrupted configuration file")]
	public void BrokenSettingsFileShowsItsMessage(string content, string missing, string message)
	{
		Form1 form = TestApp.Start();
		try
		{
			string file = Path.Combine(TestApp.NewDir(), "broken.min");
			if (content != null)
				File.WriteAllText(file, content);
			else
			{
				form.SaveConfig(file);
				XmlDocument doc = new XmlDocument();
				doc.Load(file);
				XmlNode n = doc.GetElementsByTagName(missing)[0];
				n.ParentNode.RemoveChild(n);
				doc.Save(file);
			}
			bool read = true;

			Assert.Contains(message, Message(() => read = (bool)TestApp.Call(form, "ReadConfig", file)));
			Assert.False(read);
			Assert.True(form.SaveConfig(file));
		}
		finally
		{
			form.Close();
		}
	}

	[Fact]
	public void PreferencesSurviveARestartAndTakeEffect()
	{
		string home = TestApp.NewDir();
		string update = Path.Combine(TestApp.NewDir(), "update.xml");
		File.WriteAllText(update, "<update><app_version>20</app_version><app_path>x</app_path></update>");
		string url = UpdateApp.urlpath;
		Form1 form = TestApp.Start(home);
		Form1 again = null;
		try
		{
			string settings = Path.Combine(TestApp.HomeDir(form).Replace('\\', '/'), "wmsettings.xml");
			Assert.True(File.Exists(settings));
			TestApp.Get<TextBox>(form, "textBox1").Text = "from the file";
			form.SaveConfig();
			Form2 prefs = TestApp.Get<Form2>(form, "formPreferences");
			TestApp.Answer(f =>
			{
				if (f != prefs)
					return false;
				prefs.checkBox4.Checked = false;
				TestApp.Click(prefs, "button2");
				return true;
			});
			TestApp.Click(form, "toolBarButton4");
			Assert.True(prefs.checkBox4.Checked);
			TestApp.Answer(f =>
			{
				Form2 p = f as Form2;
				if (p == null)
					return false;
				p.textBox1.Text = "80";
				p.comboBox1.SelectedIndex = 2;
				p.checkBox1.Checked = false;
				p.checkBox2.Checked = false;
				p.checkBox4.Checked = false;
				p.checkBox3.Checked = true;
				p.comboBox3.SelectedIndex = 1;
				p.comboBox2.SelectedIndex = 1;
				TestApp.Click(p, "button1");
				return true;
			});
			TestApp.Click(form, "toolBarButton4");
			Assert.False(TestApp.Get<CheckedListBox>(form, "checkedListBox1").CheckOnClick);
			Assert.Equal("Góra lewo", TestApp.Get<ComboBox>(form, "comboBox2").Items[1]);
			Assert.Equal("Zapisz jako domyślny", TestApp.Get<ContextMenu>(form, "contextMenu2").MenuItems[0].Text);
			TestApp.Get<TextBox>(form, "textBox1").Text = "not saved at exit";
			form.Close();
			Assert.DoesNotContain("not saved at exit", File.ReadAllText(settings));

			UpdateApp.urlpath = update;
			UpdateApp.iVersion = 0;
			int before = TestApp.Dialogs.Count;
			again = TestApp.Start(home);
			prefs = TestApp.Get<Form2>(again, "formPreferences");
			Assert.Equal(new object[] { "80", 2, 1, 1, false, false, true, false }, new object[] { prefs.textBox1.Text,
				prefs.comboBox1.SelectedIndex, prefs.comboBox3.SelectedIndex, prefs.comboBox2.SelectedIndex,
				prefs.checkBox1.Checked, prefs.checkBox2.Checked, prefs.checkBox3.Checked, prefs.checkBox4.Checked });
			Assert.Equal(80, TestApp.Call(again, "ReadOpacity"));
			Assert.False(TestApp.Get<CheckedListBox>(again, "checkedListBox1").CheckOnClick);
			Assert.Equal("Góra lewo", TestApp.Get<ComboBox>(again, "comboBox2").Items[1]);
			Assert.NotEqual("from the file", TestApp.Get<TextBox>(again, "textBox1").Text);
			TestApp.Click(again, "toolBarButton6");
			for (int i = 0; i < 50 && UpdateApp.bWaiting; i++)
				TestApp.Pump(100);
			TestApp.Pump(200);
			Assert.Equal(20, UpdateApp.iVersion);
			Assert.Equal(before, TestApp.Dialogs.Count);
		}
		finally
		{
			UpdateApp.urlpath = url;
			form.Close();
			if (again != null)
				again.Close();
		}
	}
}
