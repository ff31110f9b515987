using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;

namespace MarkITNow
{
	/// <summary>
	/// Inserts file and date metadata into the watermark text.
	/// </summary>
	public class MetaDaneForm : Form
	{
		public string usestring = string.Empty;

		/// <summary>
		/// The placeholders, which a user can also type: {date:SOURCE:FORMAT} with SOURCE exif (photograph
		/// creation), created, modified, accessed (of the file), now or dircreated (of its directory) and
		/// FORMAT a .NET date/time format, e.g. {date:exif:yyyy-MM-dd HH:mm}; {name:file}, {name:dir}
		/// (the directory's name) and {name:path}. Others are left as they are.
		/// </summary>
		private static readonly Regex placeholder = new Regex(@"\{(date|name):(\w+)(?::([^}]*))?\}");
		private static readonly string[] sources = { "exif", "created", "modified", "accessed", "now", "dircreated" };
		private static readonly string[] names = { "file", "dir", "path" };

		private RadioButton radioButton1;
		private RadioButton radioButton2;
		private ComboBox comboBox1;
		private ComboBox comboBox2;
		private ComboBox comboBox3;
		private ComboBox comboBox4;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private TextBox textBox1;
		private GroupBox groupBox1;
		private Button button1;
		private Button button2;

		public MetaDaneForm()
		{
			InitializeComponent();
			UpdateExample(null, EventArgs.Empty);
		}

		private void InitializeComponent()
		{
			this.radioButton1 = new RadioButton();
			this.radioButton2 = new RadioButton();
			this.comboBox1 = new ComboBox();
			this.comboBox2 = new ComboBox();
			this.comboBox3 = new ComboBox();
			this.comboBox4 = new ComboBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.label5 = new Label();
			this.textBox1 = new TextBox();
			this.groupBox1 = new GroupBox();
			this.button1 = new Button();
			this.button2 = new Button();
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new Point(12, 12);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new Size(110, 21);
			this.radioButton1.Text = "Date";
			this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox1.Items.AddRange(new object[] { "Photograph creation (EXIF)", "File creation date", "File modification date", "Last file access", "Current date", "Directory creation date" });
			this.comboBox1.Location = new Point(128, 12);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new Size(220, 21);
			this.label1.Location = new Point(28, 42);
			this.label1.Name = "label1";
			this.label1.Size = new Size(94, 21);
			this.label1.Text = "Date format:";
			this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox2.Items.AddRange(new object[] { "None", "yyyy-MM-dd", "dd.MM.yyyy", "MM/dd/yyyy", "d MMMM yyyy" });
			this.comboBox2.Location = new Point(128, 42);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new Size(220, 21);
			this.label2.Location = new Point(28, 72);
			this.label2.Name = "label2";
			this.label2.Size = new Size(94, 21);
			this.label2.Text = "Time format:";
			this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox3.Items.AddRange(new object[] { "None", "HH:mm", "HH:mm:ss", "hh:mm tt" });
			this.comboBox3.Location = new Point(128, 72);
			this.comboBox3.Name = "comboBox3";
			this.comboBox3.Size = new Size(220, 21);
			this.radioButton2.Location = new Point(12, 108);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new Size(110, 21);
			this.radioButton2.Text = "File name";
			this.comboBox4.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox4.Items.AddRange(new object[] { "File name", "Directory name", "Full path to a file" });
			this.comboBox4.Location = new Point(128, 108);
			this.comboBox4.Name = "comboBox4";
			this.comboBox4.Size = new Size(220, 21);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.textBox1);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Location = new Point(12, 144);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(336, 84);
			this.groupBox1.Text = "Output format";
			this.label3.Location = new Point(8, 22);
			this.label3.Name = "label3";
			this.label3.Size = new Size(80, 21);
			this.label3.Text = "Format";
			this.textBox1.Location = new Point(92, 20);
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new Size(236, 20);
			this.label4.Location = new Point(8, 52);
			this.label4.Name = "label4";
			this.label4.Size = new Size(80, 21);
			this.label4.Text = "Example:";
			this.label5.Location = new Point(92, 52);
			this.label5.Name = "label5";
			this.label5.Size = new Size(236, 21);
			this.button1.DialogResult = DialogResult.OK;
			this.button1.Location = new Point(192, 240);
			this.button1.Name = "button1";
			this.button1.Size = new Size(75, 23);
			this.button1.Text = "Insert";
			this.button2.DialogResult = DialogResult.Cancel;
			this.button2.Location = new Point(273, 240);
			this.button2.Name = "button2";
			this.button2.Size = new Size(75, 23);
			this.button2.Text = "Cancel";
			this.AcceptButton = this.button1;
			this.CancelButton = this.button2;
			this.ClientSize = new Size(360, 275);
			this.Controls.AddRange(new Control[] { this.radioButton1, this.comboBox1, this.label1, this.comboBox2, this.label2, this.comboBox3, this.radioButton2, this.comboBox4, this.groupBox1, this.button1, this.button2 });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MetaDaneForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Insert metadata";
			this.comboBox1.SelectedIndex = 0;
			this.comboBox2.SelectedIndex = 1;
			this.comboBox3.SelectedIndex = 1;
			this.comboBox4.SelectedIndex = 0;
			this.radioButton1.CheckedChanged += new EventHandler(this.UpdateExample);
			this.comboBox1.SelectedIndexChanged += new EventHandler(this.UpdateExample);
			this.comboBox2.SelectedIndexChanged += new EventHandler(this.UpdateExample);
			this.comboBox3.SelectedIndexChanged += new EventHandler(this.UpdateExample);
			this.comboBox4.SelectedIndexChanged += new EventHandler(this.UpdateExample);
			this.button1.Click += new EventHandler(this.button1_Click);
		}

		/// <summary>
		/// Shows the placeholder of the current choice and its value now for a sample photo.
		/// </summary>
		private void UpdateExample(object sender, EventArgs e)
		{
			string format = (comboBox2.SelectedIndex > 0 ? comboBox2.Text : "")
				+ (comboBox2.SelectedIndex > 0 && comboBox3.SelectedIndex > 0 ? " " : "")
				+ (comboBox3.SelectedIndex > 0 ? comboBox3.Text : "");
			textBox1.Text = radioButton1.Checked ? "{date:" + sources[comboBox1.SelectedIndex] + ":" + format + "}"
				: "{name:" + names[comboBox4.SelectedIndex] + "}";
			label5.Text = ResolveText(radioButton1.Checked ? "{date:now:" + format + "}" : textBox1.Text,
				Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "photo.jpg"));
		}

		private void button1_Click(object sender, EventArgs e)
		{
			usestring = textBox1.Text;
		}

		/// <summary>
		/// The watermark text with each inserted placeholder replaced by that image file's value.
		/// </summary>
		public static string ResolveText(string text, string file)
		{
			return placeholder.Replace(text, delegate(Match m)
			{
				string what = m.Groups[2].Value;
				if (m.Groups[1].Value == "name")
					return what == "file" ? Path.GetFileName(file) : what == "dir" ? Path.GetFileName(Path.GetDirectoryName(file))
						: what == "path" ? Path.GetFullPath(file) : m.Value;
				DateTime? date;
				switch (what)
				{
					case "exif": date = ExifDate(file); break;
					case "created": date = File.GetCreationTime(file); break;
					case "modified": date = File.GetLastWriteTime(file); break;
					case "accessed": date = File.GetLastAccessTime(file); break;
					case "now": date = DateTime.Now; break;
					case "dircreated": date = System.IO.Directory.GetCreationTime(Path.GetDirectoryName(Path.GetFullPath(file))); break;
					default: return m.Value;
				}
				return date == null ? "" : date.Value.ToString(m.Groups[3].Value);
			});
		}

		/// <summary>
		/// When the photograph was taken, by its EXIF DateTimeOriginal; null without it.
		/// </summary>
		private static DateTime? ExifDate(string file)
		{
			DateTime date;
			ExifSubIfdDirectory exif = ImageMetadataReader.ReadMetadata(file).OfType<ExifSubIfdDirectory>().FirstOrDefault();
			if (exif != null && exif.TryGetDateTime(ExifDirectoryBase.TagDateTimeOriginal, out date))
				return date;
			return null;
		}

		public void SetLanguage(Language lang)
		{
			this.Text = lang.get("insert_title");
			this.radioButton1.Text = lang.get("date");
			this.radioButton2.Text = lang.get("filename");
			this.label1.Text = lang.get("date_format");
			this.label2.Text = lang.get("time_format");
			this.groupBox1.Text = lang.get("output_format");
			this.label3.Text = lang.get("format");
			this.label4.Text = lang.get("example");
			this.button1.Text = lang.get("insert");
			this.button2.Text = lang.get("cancel");
			string[][] items = {
				new string[] { "photograph_creation", "file_creation_date", "file_mod_date", "last_file_access", "current_date", "directory_creation_date" },
				new string[] { "none" }, new string[] { "none" },
				new string[] { "file", "directory", "full_path_to_a_file" } };
			ComboBox[] boxes = { comboBox1, comboBox2, comboBox3, comboBox4 };
			for (int i = 0; i < boxes.Length; i++)
				for (int j = 0; j < items[i].Length; j++)
					boxes[i].Items[j] = lang.get(items[i][j]);
		}
	}
}
