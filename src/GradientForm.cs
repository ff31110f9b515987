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
		public Color color1 = Color.Black;
		public Color color2 = Color.DarkBlue;
		public Color color3 = Color.LightSkyBlue;
		public ColorDialog cDialog1 = new ColorDialog();
		public ColorDialog cDialog2 = new ColorDialog();
		public LinearGradientMode linMode;
		public RadioButton radioButton1;
		public RadioButton radioButton2;
		private ColorDialog cDialog = new ColorDialog();
		private Button button1;
		private Button button2;
		private Button button3;
		private Button button4;
		private Button button5;
		private ComboBox comboBox1;
		private Panel panel1;
		/// <summary>
		/// The choice when the form was shown, put back on Cancel.
		/// </summary>
		private object[] kept;

		public GradientForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.radioButton1 = new RadioButton();
			this.radioButton2 = new RadioButton();
			this.button1 = new Button();
			this.button2 = new Button();
			this.button3 = new Button();
			this.button4 = new Button();
			this.button5 = new Button();
			this.comboBox1 = new ComboBox();
			this.panel1 = new Panel();
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Text = "Solid colour";
			this.radioButton1.Location = new Point(12, 12);
			this.radioButton1.Size = new Size(110, 24);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Text = "Gradient";
			this.radioButton2.Location = new Point(12, 44);
			this.radioButton2.Size = new Size(110, 24);
			this.button1.Name = "button1";
			this.button1.Text = "Colour...";
			this.button1.Location = new Point(128, 12);
			this.button1.Size = new Size(90, 24);
			this.button2.Name = "button2";
			this.button2.Text = "From...";
			this.button2.Location = new Point(128, 44);
			this.button2.Size = new Size(90, 24);
			this.button3.Name = "button3";
			this.button3.Text = "To...";
			this.button3.Location = new Point(224, 44);
			this.button3.Size = new Size(90, 24);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox1.Items.AddRange(new object[] { "Horizontal", "Vertical", "Forward diagonal", "Backward diagonal" });
			this.comboBox1.Location = new Point(128, 76);
			this.comboBox1.Size = new Size(186, 24);
			this.panel1.Name = "panel1";
			this.panel1.BorderStyle = BorderStyle.FixedSingle;
			this.panel1.Location = new Point(12, 110);
			this.panel1.Size = new Size(302, 30);
			this.button4.Name = "button4";
			this.button4.Text = "OK";
			this.button4.DialogResult = DialogResult.OK;
			this.button4.Location = new Point(146, 152);
			this.button4.Size = new Size(80, 26);
			this.button5.Name = "button5";
			this.button5.Text = "Cancel";
			this.button5.DialogResult = DialogResult.Cancel;
			this.button5.Location = new Point(234, 152);
			this.button5.Size = new Size(80, 26);
			this.Name = "GradientForm";
			this.Text = "Colour";
			this.ClientSize = new Size(326, 190);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.AcceptButton = this.button4;
			this.CancelButton = this.button5;
			this.Controls.AddRange(new Control[] { this.radioButton1, this.radioButton2, this.button1, this.button2, this.button3, this.comboBox1, this.panel1, this.button4, this.button5 });
			this.radioButton1.CheckedChanged += new EventHandler(this.Changed);
			this.button1.Click += new EventHandler(this.button1_Click);
			this.button2.Click += new EventHandler(this.button2_Click);
			this.button3.Click += new EventHandler(this.button3_Click);
			this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
			this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
			{
				kept = new object[] { color1, color2, color3, linMode, radioButton1.Checked };
				comboBox1.SelectedIndex = (int)linMode;
			}
			else if (DialogResult == DialogResult.Cancel && kept != null)
			{
				color1 = (Color)kept[0];
				color2 = (Color)kept[1];
				color3 = (Color)kept[2];
				linMode = (LinearGradientMode)kept[3];
				radioButton1.Checked = (bool)kept[4];
				radioButton2.Checked = !(bool)kept[4];
			}
		}

		private void Changed(object sender, EventArgs e)
		{
			panel1.Invalidate();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			cDialog.Color = color1;
			if (cDialog.ShowDialog() != DialogResult.Cancel)
			{
				color1 = cDialog.Color;
				radioButton1.Checked = true;
				panel1.Invalidate();
			}
		}

		private void button2_Click(object sender, EventArgs e)
		{
			cDialog1.Color = color2;
			if (cDialog1.ShowDialog() != DialogResult.Cancel)
			{
				color2 = cDialog1.Color;
				radioButton2.Checked = true;
				panel1.Invalidate();
			}
		}

		private void button3_Click(object sender, EventArgs e)
		{
			cDialog2.Color = color3;
			if (cDialog2.ShowDialog() != DialogResult.Cancel)
			{
				color3 = cDialog2.Color;
				radioButton2.Checked = true;
				panel1.Invalidate();
			}
		}

		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			linMode = (LinearGradientMode)comboBox1.SelectedIndex;
			panel1.Invalidate();
		}

		/// <summary>
		/// The chosen colour, solid or gradient.
		/// </summary>
		private void panel1_Paint(object sender, PaintEventArgs e)
		{
			Rectangle r = panel1.ClientRectangle;
			Brush brush;
			if (radioButton1.Checked)
				brush = new SolidBrush(color1);
			else
				brush = new LinearGradientBrush(r, color2, color3, linMode);
			e.Graphics.FillRectangle(brush, r);
			brush.Dispose();
		}
	}
}
