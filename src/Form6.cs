using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Full-screen preview; a click or Esc closes it.
	/// </summary>
	public class Form6 : Form
	{
		public QAlbum.ScalablePictureBox pictureBox1;

		public Form6()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.pictureBox1 = new QAlbum.ScalablePictureBox();
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Dock = DockStyle.Fill;
			this.pictureBox1.BackColor = Color.Black;
			this.Name = "Form6";
			this.Text = "Preview";
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.Manual;
			this.Location = Point.Empty;
			this.ShowInTaskbar = false;
			this.KeyPreview = true;
			this.BackColor = Color.Black;
			this.Controls.Add(this.pictureBox1);
			this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
			this.KeyDown += new KeyEventHandler(this.Form6_KeyDown);
		}

		private void pictureBox1_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void Form6_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				Close();
		}
	}
}
