using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Preferences window. Form1.Preferences shows it and, on OK, saves and applies the choices;
	/// Cancel puts back the values it opened with.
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
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private GroupBox groupBox3;
		private GroupBox groupBox4;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Button button1;
		private Button button2;
		private Button button3;
		// The values the window opened with, in the order textBox1, comboBox1..3, checkBox1..4.
		private object[] opened;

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
			this.groupBox1 = new GroupBox();
			this.groupBox2 = new GroupBox();
			this.groupBox3 = new GroupBox();
			this.groupBox4 = new GroupBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.label4 = new Label();
			this.button1 = new Button();
			this.button2 = new Button();
			this.button3 = new Button();
			// groupBox1: appearance
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Text = "Appearance";
			this.groupBox1.Location = new Point(8, 8);
			this.groupBox1.Size = new Size(344, 52);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.textBox1);
			this.label1.Name = "label1";
			this.label1.Text = "Window opacity (%):";
			this.label1.Location = new Point(10, 22);
			this.label1.Size = new Size(170, 20);
			this.textBox1.Name = "textBox1";
			this.textBox1.Text = "100";
			this.textBox1.Location = new Point(190, 20);
			this.textBox1.Size = new Size(60, 20);
			// groupBox2: application behaviour
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Text = "Application behaviour";
			this.groupBox2.Location = new Point(8, 66);
			this.groupBox2.Size = new Size(344, 150);
			this.groupBox2.Controls.Add(this.checkBox1);
			this.groupBox2.Controls.Add(this.checkBox2);
			this.groupBox2.Controls.Add(this.checkBox4);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.comboBox1);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.comboBox3);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Text = "Save state at exit";
			this.checkBox1.Location = new Point(10, 18);
			this.checkBox1.Size = new Size(320, 20);
			this.checkBox1.Checked = true;
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Text = "Load settings at startup";
			this.checkBox2.Location = new Point(10, 40);
			this.checkBox2.Size = new Size(320, 20);
			this.checkBox2.Checked = true;
			this.checkBox4.Name = "checkBox4";
			this.checkBox4.Text = "Show confirmation messages";
			this.checkBox4.Location = new Point(10, 62);
			this.checkBox4.Size = new Size(320, 20);
			this.checkBox4.Checked = true;
			this.label2.Name = "label2";
			this.label2.Text = "If file exists:";
			this.label2.Location = new Point(10, 90);
			this.label2.Size = new Size(150, 20);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox1.Location = new Point(170, 88);
			this.comboBox1.Size = new Size(160, 21);
			this.comboBox1.Items.AddRange(new object[] { "Ask me every time", "Overwrite", "Skip", "Rename" });
			this.comboBox1.SelectedIndex = 0;
			this.label3.Name = "label3";
			this.label3.Text = "Checking a file:";
			this.label3.Location = new Point(10, 118);
			this.label3.Size = new Size(150, 20);
			this.comboBox3.Name = "comboBox3";
			this.comboBox3.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox3.Location = new Point(170, 116);
			this.comboBox3.Size = new Size(160, 21);
			this.comboBox3.Items.AddRange(new object[] { "Single click", "Double click" });
			this.comboBox3.SelectedIndex = 0;
			// groupBox3: language
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Text = "Language";
			this.groupBox3.Location = new Point(8, 222);
			this.groupBox3.Size = new Size(344, 52);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.comboBox2);
			this.label4.Name = "label4";
			this.label4.Text = "Application language:";
			this.label4.Location = new Point(10, 22);
			this.label4.Size = new Size(150, 20);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox2.Location = new Point(170, 20);
			this.comboBox2.Size = new Size(160, 21);
			this.comboBox2.Items.AddRange(new object[] { "English", "Polski" });
			this.comboBox2.SelectedIndex = 0;
			// groupBox4: update
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Text = "Update";
			this.groupBox4.Location = new Point(8, 280);
			this.groupBox4.Size = new Size(344, 52);
			this.groupBox4.Controls.Add(this.checkBox3);
			this.groupBox4.Controls.Add(this.button3);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Text = "Check for updates at start";
			this.checkBox3.Location = new Point(10, 20);
			this.checkBox3.Size = new Size(190, 20);
			this.button3.Name = "button3";
			this.button3.Text = "Check update now";
			this.button3.Location = new Point(210, 17);
			this.button3.Size = new Size(120, 25);
			this.button3.Click += new EventHandler(this.button3_Click);
			// OK, Cancel
			this.button1.Name = "button1";
			this.button1.Text = "OK";
			this.button1.Location = new Point(174, 342);
			this.button1.Size = new Size(86, 25);
			this.button1.DialogResult = DialogResult.OK;
			this.button2.Name = "button2";
			this.button2.Text = "Cancel";
			this.button2.Location = new Point(266, 342);
			this.button2.Size = new Size(86, 25);
			this.button2.DialogResult = DialogResult.Cancel;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.Text = "Preferences";
			this.ClientSize = new Size(360, 377);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.AcceptButton = this.button1;
			this.CancelButton = this.button2;
		}

		/// <summary>
		/// Keeps the values the window opens with, for Cancel.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
				opened = new object[] { textBox1.Text, comboBox1.SelectedIndex, comboBox2.SelectedIndex, comboBox3.SelectedIndex,
					checkBox1.Checked, checkBox2.Checked, checkBox3.Checked, checkBox4.Checked };
		}

		/// <summary>
		/// Closing other than by OK (Cancel, Escape, the close box) puts back the opened values.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (DialogResult == DialogResult.OK || opened == null)
				return;
			textBox1.Text = (string)opened[0];
			comboBox1.SelectedIndex = (int)opened[1];
			comboBox2.SelectedIndex = (int)opened[2];
			comboBox3.SelectedIndex = (int)opened[3];
			checkBox1.Checked = (bool)opened[4];
			checkBox2.Checked = (bool)opened[5];
			checkBox3.Checked = (bool)opened[6];
			checkBox4.Checked = (bool)opened[7];
		}

		/// <summary>
		/// The manual update check: its messages are shown whatever it finds.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			UpdateApp.silent = false;
			UpdateApp.UpdateNow();
		}

		/// <summary>
		/// Texts from the language file; the lists keep their selection.
		/// </summary>
		public void SetLanguage(Language lang)
		{
			this.Text = lang.get("preference_title");
			this.groupBox1.Text = lang.get("appearance");
			this.label1.Text = lang.get("window_opacity");
			this.groupBox2.Text = lang.get("app_behave");
			this.checkBox1.Text = lang.get("save_state_at_exit");
			this.checkBox2.Text = lang.get("load_at_startup");
			this.checkBox4.Text = lang.get("display_message_custom");
			this.label2.Text = lang.get("if_file_exists");
			this.label3.Text = lang.get("checking_a_file");
			this.groupBox3.Text = lang.get("language_type");
			this.label4.Text = lang.get("application_lang");
			this.groupBox4.Text = lang.get("update");
			this.checkBox3.Text = lang.get("autoupdate");
			this.button3.Text = lang.get("check_update_now");
			this.button1.Text = lang.get("ok");
			this.button2.Text = lang.get("cancel");
			int sel = comboBox1.SelectedIndex;
			this.comboBox1.Items.Clear();
			this.comboBox1.Items.AddRange(new object[] { lang.get("ask_for_action"), lang.get("overwrite"), lang.get("skip"), lang.get("rename") });
			this.comboBox1.SelectedIndex = sel;
			sel = comboBox3.SelectedIndex;
			this.comboBox3.Items.Clear();
			this.comboBox3.Items.AddRange(new object[] { lang.get("single_click"), lang.get("double_click") });
			this.comboBox3.SelectedIndex = sel;
		}
	}
}
