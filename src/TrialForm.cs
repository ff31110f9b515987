using System;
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

		public void PopUp()
		{
		}
	}
}
