using System.IO;
using MarkITNow;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartShowsTheTrialTitleAndWritesTheSettingsFiles()
	{
		Form1 form = TestApp.Start();
		try
		{
			Assert.Contains("Trial - 30 days left (default)", form.Text);
			Assert.True(File.Exists(Path.Combine(TestApp.HomeDir(form).Replace('\\', '/'), "mainconfig.xml")));
			Assert.True(File.Exists(Path.Combine(TestApp.HomeDir(form).Replace('\\', '/'), "wmsettings.xml")));
		}
		finally
		{
			form.Close();
		}
	}
}
