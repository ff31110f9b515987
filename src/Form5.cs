using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Watermarking results log.
	/// </summary>
	public class Form5 : Form
	{
		public int language;
		public ListView listView1;

		public Form5()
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
