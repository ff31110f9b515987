using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// The batch: marks every checked file and writes it by the output properties.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Runs on its own thread from toolBarButton1_Click and toolBarButton3_Click.
		/// </summary>
		private void StartWM()
		{
		}

		/// <summary>
		/// DisableMod(false) locks the window while the batch runs; DisableMod(true) gives it back
		/// for editing.
		/// </summary>
		private void DisableMod(bool bEnable)
		{
		}

		private void button2_Click(object sender, EventArgs e)
		{
		}

		private void radioButton3_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void radioButton4_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void radioButton5_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void checkBox13_CheckedChanged(object sender, EventArgs e)
		{
		}
	}
}
