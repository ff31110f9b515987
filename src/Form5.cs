using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Watermarking results log: a row per file and the counts of the batch in label1.
	/// </summary>
	public class Form5 : Form
	{
		public int language;
		public ListView listView1;
		public Label label1;
		private Button button1;
		private Button button2;

		public Form5()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.listView1 = new ListView();
			this.label1 = new Label();
			this.button1 = new Button();
			this.button2 = new Button();
			this.listView1.Location = new Point(12, 12);
			this.listView1.Size = new Size(476, 260);
			this.listView1.View = View.Details;
			this.listView1.FullRowSelect = true;
			this.listView1.Columns.Add("", 330);
			this.listView1.Columns.Add("", 120);
			this.label1.Location = new Point(12, 280);
			this.label1.Size = new Size(476, 40);
			this.button1.Location = new Point(292, 326);
			this.button1.Size = new Size(96, 24);
			this.button1.Click += new EventHandler(button1_Click);
			this.button2.Location = new Point(392, 326);
			this.button2.Size = new Size(96, 24);
			this.button2.DialogResult = DialogResult.Cancel;
			this.ClientSize = new Size(500, 362);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Controls.AddRange(new Control[] { this.listView1, this.label1, this.button1, this.button2 });
		}

		/// <summary>
		/// Saves the rows, a file and its result a line, and the counts to a text file.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			string[] s = { "Text files (*.txt)|*.txt", "Pliki tekstowe (*.txt)|*.txt" };
			SaveFileDialog d = new SaveFileDialog();
			d.Filter = s[language];
			if (d.ShowDialog() != DialogResult.OK)
				return;
			using (StreamWriter w = new StreamWriter(d.FileName))
			{
				foreach (ListViewItem i in listView1.Items)
					w.WriteLine(i.Text + "\t" + i.SubItems[1].Text);
				w.WriteLine(label1.Text);
			}
		}

		public void SetLanguage(Language lang)
		{
			this.Text = lang.get("wmarking_results");
			this.listView1.Columns[0].Text = lang.get("input_files2");
			this.listView1.Columns[1].Text = lang.get("result");
			this.button1.Text = lang.get("save_logs");
			this.button2.Text = lang.get("close");
		}
	}
}
