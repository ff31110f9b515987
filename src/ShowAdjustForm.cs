using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Scaling of the text watermark: none (type 0), shrink text wider than numericUpDown1 % of the
	/// image width (type 1), always that width (type 2).
	/// </summary>
	public class ShowAdjustForm : Form
	{
		public int scaletype;
		public NumericUpDown numericUpDown1;
		public RadioButton radioButton1;
		public RadioButton radioButton2;
		public RadioButton radioButton3;
		private Label label1;
		private Button button1;
		private Button button2;
		/// <summary>
		/// The percentage when the form was shown, put back on Cancel.
		/// </summary>
		private decimal kept;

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
			this.label1 = new Label();
			this.button1 = new Button();
			this.button2 = new Button();
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Text = "Turn off scaling";
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new Point(12, 12);
			this.radioButton1.Size = new Size(280, 24);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Text = "Scale down if the text exceeds";
			this.radioButton2.Location = new Point(12, 40);
			this.radioButton2.Size = new Size(280, 24);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Text = "Always scale to";
			this.radioButton3.Location = new Point(12, 68);
			this.radioButton3.Size = new Size(280, 24);
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Minimum = 1;
			this.numericUpDown1.Maximum = 100;
			this.numericUpDown1.Value = 100;
			this.numericUpDown1.Location = new Point(30, 100);
			this.numericUpDown1.Size = new Size(60, 24);
			this.label1.Name = "label1";
			this.label1.Text = "% of the image width";
			this.label1.Location = new Point(96, 102);
			this.label1.Size = new Size(196, 20);
			this.button1.Name = "button1";
			this.button1.Text = "OK";
			this.button1.DialogResult = DialogResult.OK;
			this.button1.Location = new Point(124, 136);
			this.button1.Size = new Size(80, 26);
			this.button2.Name = "button2";
			this.button2.Text = "Cancel";
			this.button2.DialogResult = DialogResult.Cancel;
			this.button2.Location = new Point(212, 136);
			this.button2.Size = new Size(80, 26);
			this.Name = "ShowAdjustForm";
			this.Text = "Scale watermark";
			this.ClientSize = new Size(304, 174);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.AcceptButton = this.button1;
			this.CancelButton = this.button2;
			this.Controls.AddRange(new Control[] { this.radioButton1, this.radioButton2, this.radioButton3, this.numericUpDown1, this.label1, this.button1, this.button2 });
			this.button1.Click += new EventHandler(this.button1_Click);
		}

		public void SetLanguage(Language lang)
		{
			this.Text = lang.get("adjustdialog_title");
			this.radioButton1.Text = lang.get("turn_off_scale");
			this.radioButton2.Text = lang.get("scale_if_exceeds");
			this.radioButton3.Text = lang.get("always_scale");
			this.label1.Text = lang.get("scale_to_size_image");
			this.button1.Text = lang.get("ok");
			this.button2.Text = lang.get("cancel");
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
				kept = numericUpDown1.Value;
			else if (DialogResult == DialogResult.Cancel)
			{
				numericUpDown1.Value = kept;
				radioButton1.Checked = scaletype == 0;
				radioButton2.Checked = scaletype == 1;
				radioButton3.Checked = scaletype == 2;
			}
		}

		/// <summary>
		/// scaletype follows the radio chosen.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			scaletype = radioButton3.Checked ? 2 : radioButton2.Checked ? 1 : 0;
		}
	}
}
