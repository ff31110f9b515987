using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Full-screen preview.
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
		}
	}
}
