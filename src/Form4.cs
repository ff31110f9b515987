using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Asks what to do when an output file already exists: overwrite (Yes), skip (No) or rename
	/// (Retry).
	/// </summary>
	public class Form4 : Form
	{
		public int language;
		public Label label1;
		public Label label2;
		public CheckBox checkBox1;
		public Button button1;
		public Button button2;
		public Button button3;

		public Form4()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.label2 = new Label();
			this.checkBox1 = new CheckBox();
			this.button1 = new Button();
			this.button2 = new Button();
			this.button3 = new Button();
			this.label1.Location = new Point(12, 10);
			this.label1.Size = new Size(376, 20);
			this.label2.Location = new Point(12, 32);
			this.label2.Size = new Size(376, 34);
			this.checkBox1.Location = new Point(12, 70);
			this.checkBox1.Size = new Size(376, 22);
			this.button1.Location = new Point(92, 100);
			this.button1.Size = new Size(96, 24);
			this.button1.DialogResult = DialogResult.Yes;
			this.button2.Location = new Point(192, 100);
			this.button2.Size = new Size(96, 24);
			this.button2.DialogResult = DialogResult.No;
			this.button3.Location = new Point(292, 100);
			this.button3.Size = new Size(96, 24);
			this.button3.DialogResult = DialogResult.Retry;
			this.ClientSize = new Size(400, 136);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Controls.AddRange(new Control[] { this.label1, this.label2, this.checkBox1, this.button1, this.button2, this.button3 });
		}

		public void init2()
		{
			string[] s = { "The output file already exists:", "Plik wyjściowy już istnieje:" };
			label1.Text = s[language];
		}

		public void SetLanguage(Language lang)
		{
			this.Text = lang.get("formoverwrite_title");
			this.checkBox1.Text = lang.get("remember_choice");
			this.button1.Text = lang.get("overwrite");
			this.button2.Text = lang.get("skip");
			this.button3.Text = lang.get("rename");
		}
	}
}
