using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Scaling of the text watermark.
	/// </summary>
	public class ShowAdjustForm : Form
	{
		public int scaletype;
		public NumericUpDown numericUpDown1;
		public RadioButton radioButton1;
		public RadioButton radioButton2;
		public RadioButton radioButton3;

		public ShowAdjustForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.numericUpDown1 = new NumericUpDown();
			this.radioButton1 = new RadioButton();
			this.radioButton2 = new RadioButton();
			this.radioButton3 = new RadioButton();
		}

		public void SetLanguage(Language g)
		{
		}
	}
}
