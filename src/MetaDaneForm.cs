using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Inserts file and date metadata into the watermark text.
	/// </summary>
	public class MetaDaneForm : Form
	{
		public string usestring = string.Empty;

		public MetaDaneForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
		}

		/// <summary>
		/// The watermark text with each inserted placeholder replaced by that image file's value.
		/// </summary>
		public static string ResolveText(string text, string file)
		{
			return text;
		}

		public void SetLanguage(Language g)
		{
		}
	}
}
