using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// EXIF fields of the previewed image.
	/// </summary>
	public class ShowExifForm : Form
	{
		public ListView listView1;

		public ShowExifForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.listView1 = new ListView();
		}

		public void SetLanguage(Language g)
		{
		}
	}
}
