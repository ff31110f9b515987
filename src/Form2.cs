using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Preferences window.
	/// </summary>
	public class Form2 : Form
	{
		public Form1 mainForm;
		public int language;
		public TextBox textBox1;
		public ComboBox comboBox1;
		public ComboBox comboBox2;
		public ComboBox comboBox3;
		public CheckBox checkBox1;
		public CheckBox checkBox2;
		public CheckBox checkBox3;
		public CheckBox checkBox4;

		public Form2()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.textBox1 = new TextBox();
			this.comboBox1 = new ComboBox();
			this.comboBox2 = new ComboBox();
			this.comboBox3 = new ComboBox();
			this.checkBox1 = new CheckBox();
			this.checkBox2 = new CheckBox();
			this.checkBox3 = new CheckBox();
			this.checkBox4 = new CheckBox();
			this.comboBox1.Items.AddRange(new object[] { "Ask me every time", "Overwrite", "Skip", "Rename" });
			this.comboBox2.Items.AddRange(new object[] { "English", "Polski" });
			this.comboBox3.Items.AddRange(new object[] { "Single click", "Double click" });
		}

		public void SetLanguage(Language g)
		{
		}
	}
}
