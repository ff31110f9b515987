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
		private PictureBox pictureBox1;
		public Label label3;
		public ProgressBar progressBar1;

		public Splash2()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Disposed rather than closed: Mono ignores Close while a message box of another thread
		/// (the update check at start) has the window disabled.
		/// </summary>
		public void CloseSplash()
		{
			Dispose();
		}

		private void InitializeComponent()
		{
			this.pictureBox1 = new PictureBox();
			this.label3 = new Label();
			this.progressBar1 = new ProgressBar();
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Location = new Point(0, 0);
			this.pictureBox1.Size = new Size(360, 160);
			this.pictureBox1.BackColor = Color.White;
			this.label3.Name = "label3";
			this.label3.Location = new Point(10, 166);
			this.label3.Size = new Size(340, 18);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Location = new Point(10, 188);
			this.progressBar1.Size = new Size(340, 14);
			this.progressBar1.Maximum = 5;
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.progressBar1);
			this.ClientSize = new Size(360, 210);
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ShowInTaskbar = false;
		}
	}
}
