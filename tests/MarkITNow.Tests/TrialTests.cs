using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MarkITNow;
using Xunit;
using Version = MarkITNow.Version;

public class TrialTests
{
	// Shared by every test run on this machine: profile.dat beside the test host and regist.min.
	static readonly string[] TrialFiles = { Path.Combine(TestApp.ExeDir, "profile.dat"),
		Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MIN", "regist.min") };

	static byte[][] Backup()
	{
		return Array.ConvertAll(TrialFiles, f => File.Exists(f) ? File.ReadAllBytes(f) : null);
	}

	static void Restore(byte[][] saved)
	{
		for (int i = 0; i < TrialFiles.Length; i++)
			if (saved[i] == null)
				File.Delete(TrialFiles[i]);
			else
				File.WriteAllBytes(TrialFiles[i], saved[i]);
	}

	[Theory]
	[InlineData(0, 0, 30)]
	[InlineData(-10, -1, 20)]
	[InlineData(-40, -1, 0)]
	[InlineData(1, 0, 0)]
	[InlineData(-5, 1, 0)]
	public void TrialLastsThirtyDaysAndAClockSetBackEndsIt(int installDays, int lastAccessDays, int daysLeft)
	{
		DateTime now = DateTime.Now.AddMinutes(-1);
		Assert.Equal(daysLeft, new TrialForm().TrialDaysLeft(now.AddDays(installDays).ToFileTime(), now.AddDays(lastAccessDays).ToFileTime()));
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(86, false)]
	[InlineData(87, true)]
	[InlineData(87 * 321, true)]
	public void OnlyANonZeroMultipleOf87IsRegistered(int registerVar, bool registered)
	{
		// Forms started by other tests would answer RegChanged by saving the trial files.
		FieldInfo regChanged = typeof(Version).GetField("RegChanged", BindingFlags.Static | BindingFlags.NonPublic);
		object forms = regChanged.GetValue(null);
		regChanged.SetValue(null, null);
		int daysLeft = Version.daysLeft;
		try
		{
			Version.daysLeft = 0;
			Version.registerVar = registerVar;
			Version.CheckIfRegisted();
			Assert.Equal(registered, Version.bRegistered);
			Assert.Equal(registered, Version.CanRun());
		}
		finally
		{
			Version.registerVar = 0;
			Version.bRegistered = false;
			Version.daysLeft = daysLeft;
			regChanged.SetValue(null, forms);
		}
	}

	[Fact]
	public void ExpiredTrialShowsThePopUpAndStartRefusesToRun()
	{
		string home = TestApp.NewDir();
		Directory.CreateDirectory(Path.Combine(home, "Mark IT Now"));
		File.WriteAllText(Path.Combine(home, "Mark IT Now", "mainconfig.xml"), "<AppConfig/>");
		int popUps = 0;
		string opened = null;
		Action<string> open = TrialForm.Open;
		TrialForm.Open = page => opened = page;
		Func<Form, bool> buy = f =>
		{
			if (f.Text != "Trial ended")
				return false;
			popUps++;
			f.DialogResult = DialogResult.Yes;
			f.Close();
			return true;
		};
		byte[][] saved = Backup();
		Form1 form = null;
		try
		{
			// Other test runs on this machine rewrite the trial files at each start; a start that
			// read theirs instead is tried again. The expired files stay only for the start.
			long old = DateTime.Now.AddDays(-40).ToFileTime();
			for (int i = 0; i < 3 && popUps == 0; i++)
			{
				if (form != null)
					form.Close();
				foreach (string f in TrialFiles)
					File.WriteAllText(f, old + "\n" + old + "\n0\n");
				TestApp.Answer(buy);
				form = TestApp.Start(home);
				Restore(saved);
			}

			Assert.Equal(1, popUps);
			Assert.Equal(TrialForm.BuyPage, opened);
			Assert.Contains("Trial - 0 days left", form.Text);
			TestApp.Answer(buy);
			TestApp.Click(form, "toolBarButton1");
			Assert.Equal(2, popUps);
			Assert.False(form.sWatch.IsRunning);
		}
		finally
		{
			Restore(saved);
			TrialForm.Open = open;
			if (form != null)
				form.Close();
		}
	}

	[Fact]
	public void AboutShowsTheTitleAndRegisterOpensTheBuyPage()
	{
		Form1 form = TestApp.Start();
		string opened = null;
		Action<string> open = TrialForm.Open;
		TrialForm.Open = page => opened = page;
		string shown = null;
		try
		{
			TestApp.Answer(f =>
			{
				if (!(f is Form3))
					return false;
				shown = ((Form3)f).label3.Text;
				TestApp.Click(f, "button2");
				f.Close();
				return true;
			});
			TestApp.Click(form, "toolBarButton7");
			Assert.Equal(form.Text, shown);
			Assert.Contains("days left", shown);
			Assert.Equal(TrialForm.BuyPage, opened);
		}
		finally
		{
			TrialForm.Open = open;
			form.Close();
		}
	}

	/// <summary>
	/// "Check update now" in the preferences reads the update file on its own thread and says
	/// what it found.
	/// </summary>
	[Theory]
	[InlineData("21", "Update to version 2.1 is available")]
	[InlineData("20", "You already have the latest version: 2.0")]
	[InlineData(null, "Error connecting to update server")]
	public void CheckUpdateNowSaysWhatTheUpdateFileHolds(string version, string message)
	{
		string file = Path.Combine(TestApp.NewDir(), "update.xml");
		if (version != null)
			File.WriteAllText(file, "<update><app_version>" + version + "</app_version><app_path>http://127.0.0.1/x.zip</app_path></update>");
		string url = UpdateApp.urlpath;
		Assert.StartsWith("https://", url);
		Form1 form = TestApp.Start();
		try
		{
			UpdateApp.urlpath = file;
			Assert.Contains(message, SettingsTests.Message(() => TestApp.Click(TestApp.Get<Form2>(form, "formPreferences"), "button3")));
		}
		finally
		{
			UpdateApp.urlpath = url;
			form.Close();
		}
	}
}
