using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// EXIF fields of the previewed image.
	/// </summary>
	public class ShowExifForm : Form
	{
		public ListView listView1;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private Button button1;

		public ShowExifForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.listView1 = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.button1 = new Button();
			this.listView1.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
			this.listView1.FullRowSelect = true;
			this.listView1.Location = new Point(8, 8);
			this.listView1.Name = "listView1";
			this.listView1.Size = new Size(416, 320);
			this.listView1.View = View.Details;
			this.columnHeader1.Text = "Field";
			this.columnHeader1.Width = 160;
			this.columnHeader2.Text = "Value";
			this.columnHeader2.Width = 232;
			this.button1.DialogResult = DialogResult.Cancel;
			this.button1.Location = new Point(349, 336);
			this.button1.Name = "button1";
			this.button1.Size = new Size(75, 23);
			this.button1.Text = "Close";
			this.CancelButton = this.button1;
			this.ClientSize = new Size(432, 367);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ShowExifForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "EXIF information";
		}

		public void SetLanguage(Language lang)
		{
			// Form1 sets the title "EXIF information for <file>" first; its leading words follow
			// the language.
			this.Text = this.Text.Replace("EXIF information", lang.get("exif_title"));
			this.columnHeader1.Text = lang.get("field");
			this.columnHeader2.Text = lang.get("value");
			this.button1.Text = lang.get("close");
		}
	}
}
