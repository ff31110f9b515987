using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Asks what to do when an output file already exists.
	/// </summary>
	public class Form4 : Form
	{
		public int language;

		public Form4()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
		}

		public void init2()
		{
		}

		public void SetLanguage(Language g)
		{
		}
	}
}
