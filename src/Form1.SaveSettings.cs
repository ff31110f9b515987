/*
 * Writes the form's current settings to XML files and wires the menu items that load and save
 * them. SaveConfig reads the controls, the watermark object `wm`, `gradientForm`, `adjustDialog`
 * and `cdlg`, and builds a Config tree of six sections. Each new node is attached by walking
 * `ChildNodes` by position, so the order of the appends fixes every later index. SaveMainConfig
 * writes the preferences form into a flat AppConfig file. The menu handlers share `readConfig` and
 * `configFile`: once a file has been opened, the default save writes back to it instead of calling
 * the parameterless SaveConfig.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml;
using Framework.Controls;

namespace MarkITNow
{
	public partial class Form1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Builds the whole tree in memory and then writes it in one `Save` call, so no file is
        /// touched until every node exists. It returns true after a successful write. It returns
        /// false after showing the error only when `Save` throws. Exceptions raised while building
        /// the tree are caught only in the colour, SingleColor and EffectColor blocks; any other
        /// one leaves the method before anything is saved.
        /// </summary>
        public bool SaveConfig(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            //(1) the xml declaration is recommended, but not mandatory
            XmlNode xmldecl;
            // The declaration becomes document child 0, so the root is document child 1. That is
            // why every later path starts with `doc.ChildNodes.Item(1)`, and why adding any node
            // before the root would shift all of those paths.
            xmldecl = doc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            doc.AppendChild(xmldecl);

            //(2) string.Empty makes cleaner code
            XmlElement root = doc.CreateElement(string.Empty, "Config", string.Empty);
            doc.AppendChild(root);
            // MarkText is root child 0. Its children are reached by position in the order they are
            // appended: Location 0, RotateAngle 1, Font 2, Text 3, Anchor 4, Transparency 5, Apply
            // 6, Scale 7, Tiling 8 and TextEffects 9. Inserting or reordering an append here
            // changes every later index.
            XmlElement e = doc.CreateElement(string.Empty, "MarkText", string.Empty);
            doc.ChildNodes.Item(1).AppendChild(e);
            e = doc.CreateElement(string.Empty, "Location", string.Empty);
            doc.ChildNodes.Item(1).ChildNodes.Item(0).AppendChild(e);
            e = doc.CreateElement(string.Empty, "X", string.Empty);
            // The text box contents are stored exactly as typed, with no parsing. An empty or
            // non-numeric entry is written as is.
            e.AppendChild(doc.CreateTextNode(this.textBox2.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(0).AppendChild(e);

            e = doc.CreateElement(string.Empty, "Y", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.textBox3.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(0).AppendChild(e);

            e = doc.CreateElement(string.Empty, "RotateAngle", string.Empty);
            // `decimal.ToString()` formats with the current culture. For example, 12.5 is written
            // as "12,5" under a culture that uses a decimal comma, so reading it back must use the
            // same culture.
            e.AppendChild(doc.CreateTextNode(this.numericUpDown2.Value.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).AppendChild(e);

            e = doc.CreateElement(string.Empty, "Font", string.Empty);
            doc.ChildNodes.Item(1).ChildNodes.Item(0).AppendChild(e);
            e = doc.CreateElement(string.Empty, "Type", string.Empty);
            string strFont = string.Empty;
            // The Font type converter turns `wm.wmFontW` into a single string that the same
            // converter can parse back into a Font.
            TypeConverter fontConverter = TypeDescriptor.GetConverter(typeof(Font));
            strFont = (fontConverter.ConvertToString(this.wm.wmFontW));
            e.AppendChild(doc.CreateTextNode(strFont));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(2).AppendChild(e);

            // `e` is created before the try. If the conversion throws, this Color element is
            // dropped without being attached. Omitting it does not disturb any index, because
            // nothing addresses Font's children by position.
            e = doc.CreateElement(string.Empty, "Color", string.Empty);
            try
            {
                Color aColor = this.gradientForm.color1;
                TypeConverter colorConverter = TypeDescriptor.GetConverter(aColor);
                string strColor = colorConverter.ConvertTo(aColor, typeof(string)) as string;
                e.AppendChild(doc.CreateTextNode(strColor));
                doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(2).AppendChild(e);
            }
            catch { }

            try
            {
                Color aColor = this.gradientForm.color2;
                TypeConverter colorConverter = TypeDescriptor.GetConverter(aColor);
                string strColor = colorConverter.ConvertTo(aColor, typeof(string)) as string;
                // The element names are offset from the field names: `color2` is stored as Color1,
                // and `color3` just below is stored as Color2.
                e = doc.CreateElement(string.Empty, "Color1", string.Empty);
                e.AppendChild(doc.CreateTextNode(strColor));
                doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(2).AppendChild(e);
            }
            catch { }
            try
            {
                Color aColor = this.gradientForm.color3;
                TypeConverter colorConverter = TypeDescriptor.GetConverter(aColor);
                string strColor = colorConverter.ConvertTo(aColor, typeof(string)) as string;
                e = doc.CreateElement(string.Empty, "Color2", string.Empty);
                e.AppendChild(doc.CreateTextNode(strColor));
                doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(2).AppendChild(e);
            }
            catch { }
            try
            {
                e = doc.CreateElement(string.Empty, "SingleColor", string.Empty);
                // `bool.ToString()` yields "True" or "False", the same text the explicit ternaries
                // elsewhere write, so every flag in the file has one format.
                e.AppendChild(doc.CreateTextNode(this.gradientForm.radioButton1.Checked.ToString()));
                doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(2).AppendChild(e);
            }
            catch { }

            e = doc.CreateElement(string.Empty, "Text", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.textBox1.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).AppendChild(e);

            e = doc.CreateElement(string.Empty, "Anchor", string.Empty);
            doc.ChildNodes.Item(1).ChildNodes.Item(0).AppendChild(e);
            e = doc.CreateElement(string.Empty, "Align", string.Empty);
            // The alignment is stored as a name taken from `AlignNames` at `comboBox2`'s index.
            // The lookup sits outside any try, so `comboBox2` needs a valid selection for the
            // method to reach `Save`.
            e.AppendChild(doc.CreateTextNode(this.AlignNames[this.comboBox2.SelectedIndex]));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(4).AppendChild(e);
            e = doc.CreateElement(string.Empty, "MarginX", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.numericUpDown3.Value.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(4).AppendChild(e);
            e = doc.CreateElement(string.Empty, "MarginY", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.numericUpDown4.Value.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(4).AppendChild(e);
            e = doc.CreateElement(string.Empty, "Transparency", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.textBox4.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).AppendChild(e);
            e = doc.CreateElement(string.Empty, "Apply", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.checkBox2.Checked ? "True" : "False"));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).AppendChild(e);


            e = doc.CreateElement(string.Empty, "Scale", string.Empty);
            doc.ChildNodes.Item(1).ChildNodes.Item(0).AppendChild(e);
            e = doc.CreateElement(string.Empty, "Type", string.Empty);
            // The scale type is stored as whatever text its `ToString` produces. The percentage
            // below comes from `adjustDialog`'s own numeric control.
            e.AppendChild(doc.CreateTextNode(this.adjustDialog.scaletype.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(7).AppendChild(e);
            e = doc.CreateElement(string.Empty, "Percantage", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.adjustDialog.numericUpDown1.Value.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(7).AppendChild(e);

            // MarkImage is root child 1. Its children are Location 0, RotateAngle 1, Scale 2,
            // Filename 3, Anchor 4, Transparency 5 and Apply 6, plus Tiling 7, which is appended
            // further down after other sections already exist.
            e = doc.CreateElement(string.Empty, "MarkImage", string.Empty);
            doc.ChildNodes.Item(1).AppendChild(e);
            e = doc.CreateElement(string.Empty, "Location", string.Empty);
            doc.ChildNodes.Item(1).ChildNodes.Item(1).AppendChild(e);
            e = doc.CreateElement(string.Empty, "X", string.Empty);
            // The image X offset comes from `textBox7` and the Y offset from `textBox6`. The later
            // margins take X from `numericUpDown6` and Y from `numericUpDown5`.
            e.AppendChild(doc.CreateTextNode(this.textBox7.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).ChildNodes.Item(0).AppendChild(e);

            e = doc.CreateElement(string.Empty, "Y", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.textBox6.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).ChildNodes.Item(0).AppendChild(e);
            e = doc.CreateElement(string.Empty, "RotateAngle", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.numericUpDown1.Value.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).AppendChild(e);
            e = doc.CreateElement(string.Empty, "Scale", string.Empty);
            doc.ChildNodes.Item(1).ChildNodes.Item(1).AppendChild(e);
            e = doc.CreateElement(string.Empty, "X", string.Empty);
            // The Scale element keeps X, Y and the aspect lock side by side. All three are written
            // whatever the lock state is.
            e.AppendChild(doc.CreateTextNode(this.numericUpDown13.Value.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).ChildNodes.Item(2).AppendChild(e);

            e = doc.CreateElement(string.Empty, "Y", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.numericUpDown14.Value.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).ChildNodes.Item(2).AppendChild(e);
            e = doc.CreateElement(string.Empty, "LockAspectRatio", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.checkBox16.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).ChildNodes.Item(2).AppendChild(e);

            e = doc.CreateElement(string.Empty, "Filename", string.Empty);
            // The image file name is taken from `wm.wmFileW`, not from a control, so it reflects
            // the last value the watermark object holds.
            e.AppendChild(doc.CreateTextNode(this.wm.wmFileW));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).AppendChild(e);

            e = doc.CreateElement(string.Empty, "Anchor", string.Empty);
            doc.ChildNodes.Item(1).ChildNodes.Item(1).AppendChild(e);
            e = doc.CreateElement(string.Empty, "Align", string.Empty);
            // Same rule as the text anchor: `comboBox1` must have a selection for the `AlignNames`
            // lookup to succeed.
            e.AppendChild(doc.CreateTextNode(this.AlignNames[this.comboBox1.SelectedIndex]));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).ChildNodes.Item(4).AppendChild(e);
            e = doc.CreateElement(string.Empty, "MarginX", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.numericUpDown6.Value.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).ChildNodes.Item(4).AppendChild(e);
            e = doc.CreateElement(string.Empty, "MarginY", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.numericUpDown5.Value.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).ChildNodes.Item(4).AppendChild(e);
            e = doc.CreateElement(string.Empty, "Transparency", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.textBox5.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).AppendChild(e);
            e = doc.CreateElement(string.Empty, "Apply", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.checkBox3.Checked ? "True" : "False"));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).AppendChild(e);


            // InOut is root child 2. Its three elements are reached through `ChildNodes.Item(2)`.
            e = doc.CreateElement(string.Empty, "InOut", string.Empty);
            doc.ChildNodes.Item(1).AppendChild(e);
            e = doc.CreateElement(string.Empty, "OutputDir", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.textBox15.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(2).AppendChild(e);

            e = doc.CreateElement(string.Empty, "InputDir", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.textBox19.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(2).AppendChild(e);
            e = doc.CreateElement(string.Empty, "OutputSuffix", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.textBox17.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(2).AppendChild(e);

            e = doc.CreateElement(string.Empty, "AppendSuffix", string.Empty);
            // Only the state of `radioButton4` is stored. Its partner radio button is implied by
            // "False".
            if (this.radioButton4.Checked)
            {
                e.AppendChild(doc.CreateTextNode("True"));
            }
            else
            {
                e.AppendChild(doc.CreateTextNode("False"));
            }
            doc.ChildNodes.Item(1).ChildNodes.Item(2).AppendChild(e);

            // PictureFormat is root child 3.
            e = doc.CreateElement(string.Empty, "PictureFormat", string.Empty);
            doc.ChildNodes.Item(1).AppendChild(e);
            string keepOriginalsStr = string.Empty;
            e = doc.CreateElement(string.Empty, "KeepOriginal", string.Empty);
            if (this.radioButton5.Checked)
            {
                keepOriginalsStr = "True";
            }
            else
            {
                keepOriginalsStr = "False";
            }
            e.AppendChild(doc.CreateTextNode(keepOriginalsStr));
            doc.ChildNodes.Item(1).ChildNodes.Item(3).AppendChild(e);

            e = doc.CreateElement(string.Empty, "ChosenFormat", string.Empty);
            // ChosenFormat stores the combo box index as a number, not a name, and -1 when nothing
            // is selected. Whatever reads it must map the number back through the same `comboBox3`
            // item order.
            e.AppendChild(doc.CreateTextNode(this.comboBox3.SelectedIndex.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(3).AppendChild(e);
            e = doc.CreateElement(string.Empty, "Quality", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.textBox18.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(3).AppendChild(e);
            e = doc.CreateElement(string.Empty, "PreserveExif", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.checkBox15.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(3).AppendChild(e);

            // The image Tiling element is appended only now, after PictureFormat. It still lands
            // at index 7, because positions count MarkImage's own children: Location, RotateAngle,
            // Scale, Filename, Anchor, Transparency and Apply come first.
            e = doc.CreateElement(string.Empty, "Tiling", string.Empty);
            doc.ChildNodes.Item(1).ChildNodes.Item(1).AppendChild(e);
            e = doc.CreateElement(string.Empty, "FitImage", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.checkBox9.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).ChildNodes.Item(7).AppendChild(e);

            e = doc.CreateElement(string.Empty, "HorizontalTiling", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.checkBox7.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).ChildNodes.Item(7).AppendChild(e);

            e = doc.CreateElement(string.Empty, "VerticalTiling", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.checkBox8.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).ChildNodes.Item(7).AppendChild(e);
            e = doc.CreateElement(string.Empty, "HorizontalTilingSpace", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.textBox9.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).ChildNodes.Item(7).AppendChild(e);
            e = doc.CreateElement(string.Empty, "VerticalTilingSpace", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.textBox8.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(1).ChildNodes.Item(7).AppendChild(e);

            // The text Tiling element becomes MarkText child 8. Its values come from a separate
            // set of controls from the image tiling above.
            e = doc.CreateElement(string.Empty, "Tiling", string.Empty);
            doc.ChildNodes.Item(1).ChildNodes.Item(0).AppendChild(e);
            e = doc.CreateElement(string.Empty, "FitImage", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.checkBox10.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(8).AppendChild(e);

            e = doc.CreateElement(string.Empty, "HorizontalTiling", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.checkBox6.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(8).AppendChild(e);

            e = doc.CreateElement(string.Empty, "VerticalTiling", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.checkBox11.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(8).AppendChild(e);
            e = doc.CreateElement(string.Empty, "HorizontalTilingSpace", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.textBox20.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(8).AppendChild(e);
            e = doc.CreateElement(string.Empty, "VerticalTilingSpace", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.textBox21.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(8).AppendChild(e);
            // TextEffects becomes MarkText child 9. DrawBorder and DropShadow are stored as two
            // independent flags, one from each radio button.
            e = doc.CreateElement(string.Empty, "TextEffects", string.Empty);
            doc.ChildNodes.Item(1).ChildNodes.Item(0).AppendChild(e);
            e = doc.CreateElement(string.Empty, "DrawBorder", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.radioButton1.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(9).AppendChild(e);
            e = doc.CreateElement(string.Empty, "DropShadow", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.radioButton2.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(9).AppendChild(e);
            e = doc.CreateElement(string.Empty, "EnableTextEffects", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.checkBox5.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(9).AppendChild(e);
            try
            {
                // The effect colour is whatever the colour dialog `cdlg` last held, converted with
                // the Color type converter. If that throws, the EffectColor element is left out.
                Color aColor = this.cdlg.Color;
                TypeConverter colorConverter = TypeDescriptor.GetConverter(aColor);
                string strColor = colorConverter.ConvertTo(aColor, typeof(string)) as string;
                e = doc.CreateElement(string.Empty, "EffectColor", string.Empty);
                e.AppendChild(doc.CreateTextNode(strColor));
                doc.ChildNodes.Item(1).ChildNodes.Item(0).ChildNodes.Item(9).AppendChild(e);
            }
            catch { }

            // AntiAliasing is MarkText's last child, at index 10. Nothing below addresses
            // MarkText's children by position.
            e = doc.CreateElement(string.Empty, "AntiAliasing", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.checkBox4.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(0).AppendChild(e);

            // Thumbnails is root child 4. Its output directory and suffix are kept separate from
            // the InOut ones.
            e = doc.CreateElement(string.Empty, "Thumbnails", string.Empty);
            doc.ChildNodes.Item(1).AppendChild(e);
            e = doc.CreateElement(string.Empty, "OutputDir", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.textBox11.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(4).AppendChild(e);

            e = doc.CreateElement(string.Empty, "OutputSuffix", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.textBox22.Text));
            doc.ChildNodes.Item(1).ChildNodes.Item(4).AppendChild(e);

            e = doc.CreateElement(string.Empty, "AppendSuffix", string.Empty);
            if (this.radioButton9.Checked)
            {
                e.AppendChild(doc.CreateTextNode("True"));
            }
            else
            {
                e.AppendChild(doc.CreateTextNode("False"));
            }
            doc.ChildNodes.Item(1).ChildNodes.Item(4).AppendChild(e);

            e = doc.CreateElement(string.Empty, "GenerateThumbnails", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.checkBox14.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(4).AppendChild(e);
            e = doc.CreateElement(string.Empty, "Width", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.numericUpDown11.Value.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(4).AppendChild(e);
            e = doc.CreateElement(string.Empty, "Height", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.numericUpDown12.Value.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(4).AppendChild(e);

            // Resize is root child 5, the last section. Its elements are reached through
            // `ChildNodes.Item(5)`.
            e = doc.CreateElement(string.Empty, "Resize", string.Empty);
            doc.ChildNodes.Item(1).AppendChild(e);

            e = doc.CreateElement(string.Empty, "ResizeOutput", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.checkBox12.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(5).AppendChild(e);
            e = doc.CreateElement(string.Empty, "AbsolutSize", string.Empty);
            // Both mode flags are written, and all four relative and absolute dimensions are
            // written below whichever mode is active. A reader can therefore restore every
            // control, not just the active mode.
            e.AppendChild(doc.CreateTextNode(this.radioButton11.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(5).AppendChild(e);
            e = doc.CreateElement(string.Empty, "RelativeSize", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.radioButton7.Checked.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(5).AppendChild(e);

            e = doc.CreateElement(string.Empty, "PreserveAspectRatio", string.Empty);

            if (this.checkBox13.Checked)
            {
                e.AppendChild(doc.CreateTextNode("True"));
            }
            else
            {
                e.AppendChild(doc.CreateTextNode("False"));
            }
            doc.ChildNodes.Item(1).ChildNodes.Item(5).AppendChild(e);
            e = doc.CreateElement(string.Empty, "RelativeWidth", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.numericUpDown9.Value.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(5).AppendChild(e);

            e = doc.CreateElement(string.Empty, "RelativeHeight", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.numericUpDown10.Value.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(5).AppendChild(e);

            e = doc.CreateElement(string.Empty, "AbsoluteWidth", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.numericUpDown8.Value.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(5).AppendChild(e);
            e = doc.CreateElement(string.Empty, "AbsoluteHeight", string.Empty);
            e.AppendChild(doc.CreateTextNode(this.numericUpDown7.Value.ToString()));
            doc.ChildNodes.Item(1).ChildNodes.Item(5).AppendChild(e);

            // `Save` replaces any existing file at `fileName`. A bad path, a denied access or any
            // other exception is shown to the user and turns into a false return.
            try
            {
                doc.Save(fileName);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        public bool SaveMainConfig()
        {
            // Writes mainconfig.xml under `strHomeDirectory` by plain string concatenation.
            return SaveMainConfig(strHomeDirectory + "\\mainconfig.xml");
        }

        /// <summary>
        /// Writes the preferences from `formPreferences` as flat elements directly under the
        /// AppConfig root. Because nothing is nested, every node is appended to
        /// `ChildNodes.Item(1)`. The declaration, the save and the error handling behave as in
        /// SaveConfig.
        /// </summary>
        public bool SaveMainConfig(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            //(1) the xml declaration is recommended, but not mandatory
            XmlNode xmldecl;
            xmldecl = doc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            doc.AppendChild(xmldecl);

            //(2) string.Empty makes cleaner code
            XmlElement root = doc.CreateElement(string.Empty, "AppConfig", string.Empty);
            doc.AppendChild(root);
            XmlElement e = doc.CreateElement(string.Empty, "Transparency", string.Empty);
            e.AppendChild(doc.CreateTextNode(formPreferences.textBox1.Text));
            doc.ChildNodes.Item(1).AppendChild(e);
            e = doc.CreateElement(string.Empty, "FileExists", string.Empty);
            
            // The index maps 0 to AskMeEverytime, 1 to Overwrite, 2 to Skip and 3 to Rename. Any
            // other index, including -1 when nothing is selected, keeps the AskMeEverytime
            // default.
            string sFileExists = "AskMeEverytime";
            if (formPreferences.comboBox1.SelectedIndex == 0) sFileExists = "AskMeEverytime";
            if (formPreferences.comboBox1.SelectedIndex == 1) sFileExists = "Overwrite";
            if (formPreferences.comboBox1.SelectedIndex == 2) sFileExists = "Skip";
            if (formPreferences.comboBox1.SelectedIndex == 3) sFileExists = "Rename";
            e.AppendChild(doc.CreateTextNode(sFileExists));
            doc.ChildNodes.Item(1).AppendChild(e);

            e = doc.CreateElement(string.Empty, "SaveAtExit", string.Empty);
            e.AppendChild(doc.CreateTextNode(formPreferences.checkBox1.Checked ? "True" : "False"));
            doc.ChildNodes.Item(1).AppendChild(e);

            e = doc.CreateElement(string.Empty, "LoadAtStart", string.Empty);
            e.AppendChild(doc.CreateTextNode(formPreferences.checkBox2.Checked ? "True" : "False"));
            doc.ChildNodes.Item(1).AppendChild(e);

            e = doc.CreateElement(string.Empty, "ShowMessage", string.Empty);
            // `checkBox4` is saved as ShowMessage. The same checkbox gates the "File saved" boxes
            // in the save handlers below.
            e.AppendChild(doc.CreateTextNode(formPreferences.checkBox4.Checked ? "True" : "False"));
            doc.ChildNodes.Item(1).AppendChild(e);

            e = doc.CreateElement(string.Empty, "CheckForUpdate", string.Empty);
            e.AppendChild(doc.CreateTextNode(formPreferences.checkBox3.Checked ? "True" : "False"));
            doc.ChildNodes.Item(1).AppendChild(e);

            e = doc.CreateElement(string.Empty, "CheckingFile", string.Empty);
            // Only index 0 gives Click-Once. Every other index, including -1, is written as
            // Double-Click.
            e.AppendChild(doc.CreateTextNode(formPreferences.comboBox3.SelectedIndex == 0 ? "Click-Once" : "Double-Click"));
            doc.ChildNodes.Item(1).AppendChild(e);

            e = doc.CreateElement(string.Empty, "Language", string.Empty);
            // Index 0 is written as English and any other index as Polski. The `language` index
            // used by the handlers below picks between the same two languages.
            e.AppendChild(doc.CreateTextNode(formPreferences.comboBox2.SelectedIndex == 0 ? "English" : "Polski"));

            doc.ChildNodes.Item(1).AppendChild(e);

            try
            {
                doc.Save(fileName);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }
        private void textBox10_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void loadDefaultItem_Click(object sender, System.EventArgs e)
        {
            // This calls the parameterless ReadConfig. loadFileItem_Click passes the chosen file
            // name instead.
            ReadConfig();
        }

		private void loadFileItem_Click(object sender, System.EventArgs e)
		{
            // Each string pair is indexed by `language`: 0 selects the English text and 1 the
            // Polish text, so `language` must be 0 or 1.
            string[] s= { "Open Mark IT Now! configuration file", "Otwórz plik konfiguracyjny Mark IT Now!" };
            this.fld3.Title = s[language];
			this.fld3.DefaultExt = ".min";
            string[] s1= { "Mark IT Now! configuraton file|*.xml;*.min", "Mark IT Now! plik konfiguracyjny|*.xml;*.min" };
			this.fld3.Filter = s1[language];

			// Any dialog result other than Cancel proceeds to load the file.
			if(this.fld3.ShowDialog() != DialogResult.Cancel)
			{
				ReadConfig(this.fld3.FileName);
                if (Version.bRegistered)
                {
                    // The title shows only the part of the path after the last backslash. For
                    // example, "C:\\cfg\\a.min" gives "a.min". With no backslash, `LastIndexOf`
                    // returns -1, the start becomes 0, and the whole name is shown.
                    this.Text = "Mark IT Now " + Version._version + " - Full version (" + this.fld3.FileName.Substring((this.fld3.FileName.LastIndexOf('\\') + 1)) + ")";
                }
                else
                {
                    this.Text = "Mark IT Now " + Version._version + " - Trial - " + Version.daysLeft + " days left (" + this.fld3.FileName.Substring((this.fld3.FileName.LastIndexOf('\\') + 1)) + ")";
                }
                // Once this is set, saveDefaultItem_Click skips the parameterless SaveConfig() and
                // saves to configFile, the file just opened.
                configFile = this.fld3.FileName;
                readConfig = true;
                

			}
		}


		/// <summary>
		/// Saves to one of two targets depending on `readConfig`. The success box is shown only
		/// when the save returned true and the ShowMessage preference (`checkBox4`) is on.
		/// </summary>
		private void saveDefaultItem_Click(object sender, System.EventArgs e)
		{
            string[] str = { "The watermark settings file was succesfully saved.", "Plik z ustawieniami znakowania obrazow zostal zapisany." };
            string[] s1= { "File saved.", "Plik zapisany."};
            // `&&` short-circuits, so exactly one save runs per click. When `readConfig` is true,
            // `SaveConfig()` is never called and only the second condition saves. When it is
            // false, the second condition stops at `readConfig` and does not save again, even if
            // this branch failed or showed no message.
            if (!readConfig && SaveConfig() == true && formPreferences.checkBox4.Checked == true)
            {
                MessageBox.Show(str[language], s1[language], MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (readConfig && this.SaveConfig(configFile) == true && formPreferences.checkBox4.Checked == true)
                MessageBox.Show(str[language], s1[language], MessageBoxButtons.OK, MessageBoxIcon.Asterisk);


		}

        

		/// <summary>
		/// Save As writes to the chosen file but leaves `configFile` and `readConfig` unchanged. A
		/// later default save therefore still goes to the previous target.
		/// </summary>
		private void saveAsItem_Click(object sender, System.EventArgs e)
		{
            string[] s= { "Save Mark IT Now! configuration file..", "Zapisz plik konfiguracyjny Mark IT Now! " };
            this.fld2.Title = s[language];
			// With `DefaultExt` set, a name typed without an extension is saved with ".min".
			this.fld2.DefaultExt = ".min";
            string[] s1= { "Mark IT Now! configuraton file|*.min;*.xml", "Mark IT Now! plik konfiguracyjny|*.min;*.xml" };
			this.fld2.Filter = s1[language];
            string[] str2 = { "The watermark settings file was succesfully saved.", "Plik z ustawieniami znakowania obrazow zostal zapisany." };
            string[] s2= { "File saved.", "Plik zapisany."};

            if (fld2.ShowDialog() != DialogResult.Cancel)
            {
                if (this.SaveConfig(this.fld2.FileName) == true && formPreferences.checkBox4.Checked == true) 
                    MessageBox.Show(str2[language], s2[language], MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
		}

        /// <summary>
        /// Updates the text rotation live as the user types. Text that does not parse leaves
        /// `wm.rotateText` unchanged.
        /// </summary>
        private void textBox12_TextChanged(object sender, EventArgs e)
        {
            int tmpi=0;
            try
            {
                // `Int32.Parse` accepts surrounding spaces and a sign, so " -30 " gives -30. An
                // empty string, "4.5" or a number beyond the Int32 range throws, and the catch
                // returns before anything changes.
                tmpi = Int32.Parse(textBox12.Text);
            }
            catch { return; }
            wm.rotateText = tmpi;
            
            // The preview is redrawn only while `checkBox1` is checked. Otherwise the new angle
            // waits for the next preview.
            if (this.checkBox1.Checked)
                this.ShowPreview();
        }

	}//form's class end

}//end namespace
