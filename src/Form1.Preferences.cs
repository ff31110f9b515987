using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace MarkITNow
{
	/// <summary>
	/// Directions of the image mark's arrow buttons.
	/// </summary>
	public enum MoveAction { MoveLeft, MoveRight, MoveUp, MoveDown }

	public partial class Form1 : System.Windows.Forms.Form
	{
		public bool SaveConfig()
		{
			return SaveConfig(strHomeDirectory + "\\wmsettings.xml");
		}

		private bool FileExists(string fileName)
		{
			return File.Exists(fileName);
		}

		/// <summary>
		/// Short size text, e.g. 512 gives "512 B", 2048 gives "2 KB" and 3145728 gives "3.0 MB".
		/// </summary>
		private string FormatToSize(long bytes)
		{
			if (bytes < 1024)
				return bytes + " B";
			if (bytes < 1024 * 1024)
				return (bytes / 1024) + " KB";
			return ((double)bytes / (1024 * 1024)).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " MB";
		}

		/// <summary>
		/// Index of a saved AlignNames text; an unknown text gives 0 (none).
		/// </summary>
		private int GetAlignIndexFromText(string text)
		{
			int idx = Array.IndexOf(AlignNames, text);
			return idx < 0 ? 0 : idx;
		}

		/// <summary>
		/// Reads mainconfig.xml, written by SaveMainConfig, into formPreferences and language. A
		/// missing or unreadable file, or a missing element, keeps the current values.
		/// </summary>
		private void ReadMainConfig()
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(strHomeDirectory + "\\mainconfig.xml");
			}
			catch
			{
				return;
			}
			XmlElement root = doc.DocumentElement;
			if (root["Transparency"] != null)
				formPreferences.textBox1.Text = root["Transparency"].InnerText;
			if (root["FileExists"] != null)
				formPreferences.comboBox1.SelectedIndex = Math.Max(0, Array.IndexOf(new string[] { "AskMeEverytime", "Overwrite", "Skip", "Rename" }, root["FileExists"].InnerText));
			if (root["SaveAtExit"] != null)
				formPreferences.checkBox1.Checked = root["SaveAtExit"].InnerText == "True";
			if (root["LoadAtStart"] != null)
				formPreferences.checkBox2.Checked = root["LoadAtStart"].InnerText == "True";
			if (root["ShowMessage"] != null)
				formPreferences.checkBox4.Checked = root["ShowMessage"].InnerText == "True";
			if (root["CheckForUpdate"] != null)
				formPreferences.checkBox3.Checked = root["CheckForUpdate"].InnerText == "True";
			if (root["CheckingFile"] != null)
			{
				formPreferences.comboBox3.SelectedIndex = root["CheckingFile"].InnerText == "Click-Once" ? 0 : 1;
				checkedListBox1.CheckOnClick = formPreferences.comboBox3.SelectedIndex == 0;
			}
			if (root["Language"] != null)
			{
				language = root["Language"].InnerText == "English" ? 0 : 1;
				formPreferences.comboBox2.SelectedIndex = language;
			}
		}

		/// <summary>
		/// Window opacity from the preferences, in percent; text that is not a number in 10..100
		/// gives 100.
		/// </summary>
		private int ReadOpacity()
		{
			int opacity;
			if (!int.TryParse(formPreferences.textBox1.Text.TrimEnd('%', ' '), out opacity) || opacity < 10 || opacity > 100)
				return 100;
			return opacity;
		}

		/// <summary>
		/// Shows the preferences; on OK saves them to mainconfig.xml and applies them. The opacity
		/// needs nothing here: ReadOpacity is read each time a window that uses it opens.
		/// </summary>
		private void Preferences()
		{
			if (formPreferences.ShowDialog() != DialogResult.OK)
				return;
			SaveMainConfig();
			checkedListBox1.CheckOnClick = formPreferences.comboBox3.SelectedIndex == 0;
			if (language == formPreferences.comboBox2.SelectedIndex)
				return;
			language = formPreferences.comboBox2.SelectedIndex;
			formLog.language = language;
			formOverwrite.language = language;
			formOverwrite.init2();
			aboutDlg.language = language;
			formPreferences.language = language;
			wm.language = language;
			// The location lists and the settings menus are the texts that follow language.
			SetControlLangText(lang);
			if (language == 1)
				SetLangPL();
			string[] s = { "Save as default", "Zapisz jako domyślny", "Save as ...", "Zapisz jako ...",
				"Load default file", "Załaduj domyslny plik", "Load file ...", "Załaduj plik ..." };
			contextMenu2.MenuItems[0].Text = s[language];
			contextMenu2.MenuItems[1].Text = s[2 + language];
			contextMenu1.MenuItems[0].Text = s[4 + language];
			contextMenu1.MenuItems[1].Text = s[6 + language];
		}
	}
}
