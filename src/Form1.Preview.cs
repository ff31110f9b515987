using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Input files, the preview and the watermark settings of the text and image marks.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Extensions listed by comboBox4's filters: all supported types, bitmap, jpeg, gif, png, tiff.
		/// </summary>
		private static readonly string[][] FilterExtensions = {
			new string[] { ".bmp", ".jpg", ".jpeg", ".gif", ".png", ".tif", ".tiff" },
			new string[] { ".bmp" }, new string[] { ".jpg", ".jpeg" }, new string[] { ".gif" },
			new string[] { ".png" }, new string[] { ".tif", ".tiff" } };

		/// <summary>
		/// The filter the list was last filled with, so refilling the filter's items keeps the checks.
		/// </summary>
		private int listedFilter = -1;
		private OpenFileDialog fldMark = new OpenFileDialog();

		/// <summary>
		/// toolBarButton1 is enabled only while a file is checked and a mark is applied.
		/// </summary>
		private void StartButtonEnable()
		{
			// From ItemCheck the item icheckindex is about to become icheck.
			int n = checkedListBox1.CheckedItems.Count;
			if (icheckindex >= 0 && icheckindex < checkedListBox1.Items.Count && checkedListBox1.GetItemChecked(icheckindex) != icheck)
				n += icheck ? 1 : -1;
			toolBarButton1.Enabled = n > 0 && (checkBox2.Checked || checkBox3.Checked);
		}

		/// <summary>
		/// Draws the applied marks on currentFile and shows the result in pictureBox1.
		/// </summary>
		private void ShowPreview()
		{
			if (string.IsNullOrEmpty(currentFile))
				return;
			// A file that cannot be read leaves the preview as it was.
			try
			{
				using (Bitmap source = LoadImage(currentFile))
				{
					SetAspectRatio(source);
					pictureBox1.Picture = MarkImage(source, currentFile);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// A copy of source with the applied marks drawn by the current settings; file is the image's
		/// path, whose metadata fills the text's placeholders.
		/// </summary>
		private Bitmap MarkImage(Image source, string file)
		{
			Bitmap result = new Bitmap(source.Width, source.Height);
			using (Graphics gr = Graphics.FromImage(result))
			{
				gr.DrawImage(source, 0, 0, source.Width, source.Height);
				wm.textPointW = new Point(int.Parse(textBox2.Text), int.Parse(textBox3.Text));
				wm.Draw(gr, result.Size, MetaDaneForm.ResolveText(textBox1.Text, file), pictureBox2.Picture);
			}
			return result;
		}

		/// <summary>
		/// The image in a file, read into memory so the file is not kept open.
		/// </summary>
		private static Bitmap LoadImage(string file)
		{
			using (FileStream fs = File.OpenRead(Norm(file)))
			using (Image image = Image.FromStream(fs))
				return new Bitmap(image);
		}

		/// <summary>
		/// Lists the names of textBox19's folder's files that match comboBox4, sorted.
		/// </summary>
		private void FillFileList()
		{
			listedFilter = comboBox4.SelectedIndex;
			icheckindex = -1;
			checkedListBox1.Items.Clear();
			if (listedFilter >= 0 && Directory.Exists(textBox19.Text))
			{
				List<string> names = new List<string>();
				foreach (string f in Directory.GetFiles(textBox19.Text))
					if (Array.IndexOf(FilterExtensions[listedFilter], Path.GetExtension(f).ToLower()) >= 0)
						names.Add(Path.GetFileName(f));
				names.Sort(StringComparer.OrdinalIgnoreCase);
				checkedListBox1.Items.AddRange(names.ToArray());
			}
			StartButtonEnable();
		}

		private void button3_Click(object sender, EventArgs e)
		{
			fld.SelectedPath = textBox19.Text;
			if (fld.ShowDialog() != DialogResult.Cancel)
				textBox19.Text = fld.SelectedPath;
		}

		private void textBox19_TextChanged(object sender, EventArgs e)
		{
			if (Directory.Exists(textBox19.Text))
				FillFileList();
		}

		private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBox4.SelectedIndex >= 0 && comboBox4.SelectedIndex != listedFilter)
				FillFileList();
		}

		private void button4_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < checkedListBox1.Items.Count; i++)
				checkedListBox1.SetItemChecked(i, true);
		}

		private void button5_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < checkedListBox1.Items.Count; i++)
				checkedListBox1.SetItemChecked(i, false);
		}

		/// <summary>
		/// The chosen file becomes currentFile, named with its size in the preview's caption.
		/// </summary>
		private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (checkedListBox1.SelectedIndex < 0)
				return;
			string name = checkedListBox1.SelectedItem.ToString();
			currentFile = textBox19.Text + "\\" + name;
			try
			{
				long flen = new FileInfo(Norm(currentFile)).Length;
				xpPanel5.Caption = lang.get("preview") + " - " + name + " " + FormatToSize(flen);
			}
			catch
			{
			}
			ShowPreview();
		}

		private void button11_Click(object sender, EventArgs e)
		{
			ShowPreview();
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
			if (checkBox1.Checked)
				ShowPreview();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			if (fontDialog.ShowDialog() != DialogResult.Cancel)
			{
				wm.wmFontW = fontDialog.Font;
				wm.wmFontOrignal = fontDialog.Font;
				label23.Font = new Font(wm.wmFontW.FontFamily, 10);
				label23.Text = wm.wmFontW.FontFamily.Name + "," + Math.Round(wm.wmFontW.Size);
				if (checkBox1.Checked)
					ShowPreview();
			}
		}

		private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Refilling the items passes through no selection (-1).
			if (comboBox2.SelectedIndex < 0)
				return;
			wm.aText.aType = (Anchor.Type)comboBox2.SelectedIndex;
			if (checkBox1.Checked)
				ShowPreview();
		}

		/// <summary>
		/// The percentage in "N %", e.g. "50 %", "50%" or "50", held to 0..100; -1 when it is not a
		/// number.
		/// </summary>
		private static int ParsePercent(string text)
		{
			int n;
			if (!int.TryParse(text.TrimEnd('%', ' '), out n))
				return -1;
			return Math.Max(0, Math.Min(100, n));
		}

		/// <summary>
		/// The text's transparency in percent; trackBar1 shows the same value. While the track bar
		/// is dragged the preview waits for its MouseUp.
		/// </summary>
		private void textBox4_TextChanged(object sender, EventArgs e)
		{
			int n = ParsePercent(textBox4.Text);
			if (n < 0)
				return;
			trans = (100 - n) * 255 / 100;
			wm.transText = trans;
			trackBar1.Value = Math.Min(n, trackBar1.Maximum);
			if (checkBox1.Checked && bMouseUp)
				ShowPreview();
		}

		private void trackBar1_Scroll(object sender, EventArgs e)
		{
			textBox4.Text = trackBar1.Value + " %";
		}

		private void pictureBox2_Click(object sender, EventArgs e)
		{
			BrowseWatermark();
		}

		private void button10_Click(object sender, EventArgs e)
		{
			BrowseWatermark();
		}

		private void BrowseWatermark()
		{
			string[] s = { "Images|*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tif;*.tiff|All files|*.*", "Obrazy|*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tif;*.tiff|Wszystkie pliki|*.*" };
			fldMark.Filter = s[language];
			if (fldMark.ShowDialog() != DialogResult.Cancel)
				LoadWatermark(fldMark.FileName);
		}

		/// <summary>
		/// Makes the image in file the image mark, at its own size; a file that is not an image gives
		/// a message and changes nothing.
		/// </summary>
		private void LoadWatermark(string file)
		{
			Bitmap logo;
			try
			{
				logo = LoadImage(file);
			}
			catch
			{
				string[] s = { "The file is not an image: ", "Plik nie jest obrazem: " };
				MessageBox.Show(s[language] + file, lang.get("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			wm.wmFileW = file;
			label5.Text = file;
			pictureBox2.Picture = logo;
			toolTip1.SetToolTip(pictureBox2, file);
			checkBox3.Enabled = true;
			numericUpDown13.Enabled = true;
			numericUpDown14.Enabled = true;
			checkBox16.Enabled = true;
			numericUpDown13.Value = logo.Width;
			numericUpDown14.Value = logo.Height;
			wm.bWaterMarkLoaded = true;
			if (checkBox1.Checked && checkBox3.Checked)
				ShowPreview();
		}

		private void pictureBox2_MouseHover(object sender, EventArgs e)
		{
			if (wm.wmFileW.Length > 0)
				toolTip1.SetToolTip(pictureBox2, wm.wmFileW);
		}

		private void checkBox3_CheckedChanged(object sender, EventArgs e)
		{
			wm.bWaterMarkImage = checkBox3.Checked;
			if (checkBox1.Checked)
				ShowPreview();
			StartButtonEnable();
		}

		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBox1.SelectedIndex < 0)
				return;
			wm.aImage.aType = (Anchor.Type)comboBox1.SelectedIndex;
			if (checkBox1.Checked)
				ShowPreview();
		}

		/// <summary>
		/// X of the image mark; text that is not a whole number becomes "0".
		/// </summary>
		private void textBox7_TextChanged(object sender, EventArgs e)
		{
			int n;
			if (!int.TryParse(textBox7.Text, out n))
			{
				textBox7.Text = "0";
				return;
			}
			wm.imagePointW.X = n;
			comboBox1.SelectedIndex = 0;
			if (checkBox1.Checked)
				ShowPreview();
		}

		/// <summary>
		/// Y of the image mark, as textBox7 for X.
		/// </summary>
		private void textBox6_TextChanged(object sender, EventArgs e)
		{
			int n;
			if (!int.TryParse(textBox6.Text, out n))
			{
				textBox6.Text = "0";
				return;
			}
			wm.imagePointW.Y = n;
			comboBox1.SelectedIndex = 0;
			if (checkBox1.Checked)
				ShowPreview();
		}

		private void trackBar2_Scroll(object sender, EventArgs e)
		{
			textBox5.Text = trackBar2.Value + " %";
		}

		/// <summary>
		/// The image's transparency in percent, as textBox4 for the text.
		/// </summary>
		private void textBox5_TextChanged(object sender, EventArgs e)
		{
			int n = ParsePercent(textBox5.Text);
			if (n < 0)
				return;
			wm.transImage = (100 - n) * 255 / 100;
			trackBar2.Value = Math.Min(n, trackBar2.Maximum);
			if (checkBox1.Checked && bMouseUp2)
				ShowPreview();
		}
	}
}
