using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Progress of the batch.
	/// </summary>
	public class ShowProgressForm : Form
	{
		public bool bStop;
		public Button button1;
		public Button button2;
		public Button button3;
		public Label label14;
		public Label label15;
		public Label label17;
		public Framework.Controls.XpProgressBar xpProgressBar1;

		public ShowProgressForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.button1 = new Button();
			this.button2 = new Button();
			this.button3 = new Button();
			this.label14 = new Label();
			this.label15 = new Label();
			this.label17 = new Label();
			this.xpProgressBar1 = new Framework.Controls.XpProgressBar();
			this.label14.Location = new Point(12, 10);
			this.label14.Size = new Size(376, 20);
			this.label15.Location = new Point(12, 32);
			this.label15.Size = new Size(376, 20);
			this.xpProgressBar1.Location = new Point(12, 56);
			this.xpProgressBar1.Size = new Size(376, 22);
			this.label17.Location = new Point(12, 92);
			this.label17.Size = new Size(130, 20);
			// Stop: the batch ends after the current file.
			this.button1.Location = new Point(298, 88);
			this.button1.Size = new Size(90, 24);
			this.button1.Click += delegate { this.bStop = true; };
			// Show logs and open directory, shown at the end.
			this.button2.Location = new Point(148, 88);
			this.button2.Size = new Size(116, 24);
			this.button2.Visible = false;
			this.button3.Location = new Point(272, 88);
			this.button3.Size = new Size(116, 24);
			this.button3.Visible = false;
			this.ClientSize = new Size(400, 124);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Controls.AddRange(new Control[] { this.label14, this.label15, this.xpProgressBar1, this.label17, this.button1, this.button2, this.button3 });
		}

		public void SetLanguage(Language lang)
		{
			this.Text = lang.get("watermark_title");
			this.button1.Text = lang.get("stop");
			this.button2.Text = lang.get("show_logs");
			this.button3.Text = lang.get("open_dir");
		}
	}
}
