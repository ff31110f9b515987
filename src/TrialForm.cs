using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// The 30-day trial: days left and the pop-up shown once it is over.
	/// </summary>
	public class TrialForm : Form
	{
		public TrialForm()
		{
		}

		public const int TrialDays = 30;

		/// <summary>
		/// The buy page button9 opens.
		/// </summary>
		public const string BuyPage = "http://www.vendor.example/index.php?page=buy-now";

		/// <summary>
		/// Hands a page or a folder to the system's opener. Mono cannot always open it through
		/// the shell; xdg-open, the desktop's opener, then does.
		/// </summary>
		public static Action<string> Open = delegate(string page)
		{
			try
			{
				Process.Start(page);
			}
			catch (System.ComponentModel.Win32Exception)
			{
				Process.Start("xdg-open", "\"" + page + "\"");
			}
		};

		/// <summary>
		/// Days left of the trial counted from install (Windows file times). An install or last
		/// access later than now means the clock was set back, and leaves no days.
		/// </summary>
		public int TrialDaysLeft(long install, long lastAccess)
		{
			long now = DateTime.Now.ToFileTime();
			if (install <= 0 || install > now || lastAccess > now)
				return 0;
			int used = (int)(DateTime.FromFileTime(now) - DateTime.FromFileTime(install)).TotalDays;
			return Math.Max(0, Math.Min(TrialDays, TrialDays - used));
		}

		/// <summary>
		/// Says the trial has ended; Yes opens the buy page.
		/// </summary>
		public void PopUp()
		{
			if (MessageBox.Show("The " + TrialDays + "-day trial of Mark IT Now! has ended. Watermarking needs the full version.\nOpen the buy page now?",
				"Trial ended", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
				Open(BuyPage);
		}
	}
}
