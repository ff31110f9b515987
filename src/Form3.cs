using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// About window: version, trial state and the register (buy page) button.
	/// </summary>
	public class Form3 : Form
	{
		public TrialForm trial;
		public int language;
		private Label label1;
		private Label label2;
		public Label label3;
		private Label label4;
		private Button button1;
		public Button button2;

		public Form3()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.button1 = new Button();
			this.button2 = new Button();
			this.label1.Name = "label1";
			this.label1.Location = new Point(12, 12);
			this.label1.Size = new Size(340, 20);
			this.label2.Name = "label2";
			this.label2.Location = new Point(12, 36);
			this.label2.Size = new Size(340, 20);
			this.label3.Name = "label3";
			this.label3.Location = new Point(12, 60);
			this.label3.Size = new Size(340, 34);
			this.label4.Name = "label4";
			this.label4.Location = new Point(12, 98);
			this.label4.Size = new Size(340, 20);
			this.button1.Name = "button1";
			this.button1.Text = "OK";
			this.button1.Location = new Point(266, 128);
			this.button1.Size = new Size(86, 25);
			this.button1.DialogResult = DialogResult.OK;
			this.button2.Name = "button2";
			this.button2.Text = "Register";
			this.button2.Location = new Point(174, 128);
			this.button2.Size = new Size(86, 25);
			this.button2.Click += new EventHandler(this.button2_Click);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.Text = "About Mark IT Now!";
			this.ClientSize = new Size(364, 165);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.AcceptButton = this.button1;
		}

		/// <summary>
		/// Opens the buy page, the same page as the main window's donate button.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			TrialForm.Open(TrialForm.BuyPage);
		}

		public void SetLanguage(Language lang)
		{
			this.Text = lang.get("about_title");
			this.label1.Text = lang.get("name") + " - " + lang.get("version_n") + " " + Version._version;
			this.label2.Text = lang.get("developed_by") + " vendor.example";
			this.label4.Text = lang.get("website") + ": www.vendor.example";
			this.button1.Text = lang.get("ok");
			this.button2.Text = lang.get("register");
		}
	}
}
