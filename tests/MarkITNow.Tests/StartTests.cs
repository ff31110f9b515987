using System.IO;
using System.Windows.Forms;
using MarkITNow;
using Microsoft.Win32;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartShowsTheTrialTitleAndWritesTheSettingsFiles()
	{
		Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\MarkITNow", false);
		Form1 form = TestApp.Start();
		try
		{
			Assert.Contains("Trial - 30 days left (default)", form.Text);
			Assert.True(File.Exists(Path.Combine(TestApp.HomeDir(form).Replace('\\', '/'), "mainconfig.xml")));
			Assert.True(File.Exists(Path.Combine(TestApp.HomeDir(form).Replace('\\', '/'), "wmsettings.xml")));
			// .min files are opened with the program, registered where this user may write, with
			// the paths quoted.
			using (RegistryKey command = Registry.CurrentUser.OpenSubKey("Software\\Classes\\MarkITNow\\shell\\open\\command"))
				Assert.Equal("\"" + Application.ExecutablePath + "\" \"%1\"", command.GetValue(""));
			using (RegistryKey min = Registry.CurrentUser.OpenSubKey("Software\\Classes\\.min"))
				Assert.Equal("MarkITNow", min.GetValue(""));
		}
		finally
		{
			form.Close();
		}
	}
}
