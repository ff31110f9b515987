using System;
using System.Configuration;
using System.Windows.Forms;

namespace MarkITNow
{
	static class Program
	{
		/// <summary>
		/// A settings file passed as the first argument (as the .min association does) is loaded
		/// at start instead of the default one.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["UpdateUrl"]))
				UpdateApp.urlpath = ConfigurationManager.AppSettings["UpdateUrl"];

			Application.EnableVisualStyles();
			if (args.Length > 0)
				Application.Run(new Form1(true, args[0]));
			else
				Application.Run(new Form1());
		}
	}
}
