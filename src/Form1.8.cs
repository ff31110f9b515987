using System;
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
		/// toolBarButton1 is enabled only while a file is checked and a mark is applied.
		/// </summary>
		private void StartButtonEnable()
		{
		}

		/// <summary>
		/// Draws the applied marks on currentFile and shows the result in pictureBox1.
		/// </summary>
		private void ShowPreview()
		{
		}

		/// <summary>
		/// A copy of source with the applied marks drawn by the current settings; file is the image's
		/// path, whose metadata fills the text's placeholders.
		/// </summary>
		private Bitmap MarkImage(Image source, string file)
		{
			return new Bitmap(source);
		}

		private void button3_Click(object sender, EventArgs e)
		{
		}

		private void textBox19_TextChanged(object sender, EventArgs e)
		{
		}

		private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void button4_Click(object sender, EventArgs e)
		{
		}

		private void button5_Click(object sender, EventArgs e)
		{
		}

		private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void button11_Click(object sender, EventArgs e)
		{
		}

		private void textBox1_TextChanged(object sender, EventArgs e)
		{
		}

		private void button1_Click(object sender, EventArgs e)
		{
		}

		private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void textBox4_TextChanged(object sender, EventArgs e)
		{
		}

		private void pictureBox2_Click(object sender, EventArgs e)
		{
		}

		private void button10_Click(object sender, EventArgs e)
		{
		}

		private void checkBox3_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void textBox7_TextChanged(object sender, EventArgs e)
		{
		}

		private void textBox6_TextChanged(object sender, EventArgs e)
		{
		}

		private void trackBar2_Scroll(object sender, EventArgs e)
		{
		}

		private void textBox5_TextChanged(object sender, EventArgs e)
		{
		}

		private void trackBar1_Scroll(object sender, EventArgs e)
		{
		}

		private void pictureBox2_MouseHover(object sender, EventArgs e)
		{
		}
	}
}
