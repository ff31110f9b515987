using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Solid or gradient colour of the text watermark.
	/// </summary>
	public class GradientForm : Form
	{
		public WaterMark wm;
		public Color color1;
		public Color color2;
		public Color color3;
		public ColorDialog cDialog1 = new ColorDialog();
		public ColorDialog cDialog2 = new ColorDialog();
		public LinearGradientMode linMode;
		public RadioButton radioButton1;
		public RadioButton radioButton2;

		public GradientForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.radioButton1 = new RadioButton();
			this.radioButton2 = new RadioButton();
		}
	}
}
