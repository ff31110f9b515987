using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Splash window shown while the program starts.
	/// </summary>
	public class Splash2 : Form
	{
		public Label label3;
		public ProgressBar progressBar1;

		public Splash2()
		{
			InitializeComponent();
		}

		public void CloseSplash()
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.label3 = new Label();
			this.progressBar1 = new ProgressBar();
		}
	}
}
