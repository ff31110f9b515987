/*
 * Loads the watermark settings from an XML file into the form's controls, the shared wm object and
 * the gradient and adjust dialogs, and holds the form's small event handlers. ReadConfig(string)
 * parses the whole document first, then copies element text into the controls in a fixed order. It
 * returns false after showing a message if the file will not parse, a required element is missing
 * or malformed, or the watermark image cannot be loaded. JpegQuality and GetImageFormat turn the
 * format controls into a clamped quality value and an ImageFormat. The remaining handlers keep the
 * position boxes numeric, paint gradient backgrounds and swap toolbar images by mouse state, with
 * bScale picking one of two image sets.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Xml.Serialization;


namespace MarkITNow
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns true only when the document parses, every required element reads cleanly and any
		/// named watermark image loads. Each false path shows a message and closes the reader
		/// before returning, and controls set before the failure keep their new values.
		/// </summary>
		private bool ReadConfig(string fileName)
		{
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.Xml.XmlTextReader xmlReader;
            xmlReader = new System.Xml.XmlTextReader(fileName);
            // With no resolver, external resources the file refers to, such as a DTD, are not
            // fetched while loading.
            xmlReader.XmlResolver = null;

            try
            {
                // Load reads the whole file at once, so malformed XML fails here before any
                // control is touched.
                doc.Load(xmlReader);
            }
            catch (Exception exp)
            {
                // language selects the title, so it must be 0 or 1 for this indexing to work.
                string[] MessageContents = { "Error loading configuration file", "Błąd poczas ładowania pliku konfiguracyjnego" };
                MessageBox.Show(exp.Message, MessageContents[language], MessageBoxButtons.OK, MessageBoxIcon.Error);
                xmlReader.Close();
                return false;
            }

            // Everything inside this block stops at the first failure. Text boxes, check boxes and
            // numeric boxes already assigned stay as loaded, and nothing is rolled back.
            try
            {
                // The element indexer returns the first child with that name, or null. A missing
                // element makes .InnerText throw NullReferenceException, which the SystemException
                // catch below handles.
                textBox2.Text = doc.DocumentElement["MarkText"]["Location"]["X"].InnerText;
                textBox3.Text = doc.DocumentElement["MarkText"]["Location"]["Y"].InnerText;
                // Convert.ToInt32 throws FormatException on non-numeric text, and
                // NumericUpDown.Value throws ArgumentOutOfRangeException outside its
                // Minimum..Maximum. Either one ends the load as a corrupted file.
                numericUpDown2.Value = Convert.ToInt32(doc.DocumentElement["MarkText"]["RotateAngle"].InnerText);
                textBox1.Text = doc.DocumentElement["MarkText"]["Text"].InnerText;
                string textAlignName = doc.DocumentElement["MarkText"]["Anchor"]["Align"].InnerText;
                // This runs after textBox2 and textBox3 are filled, because textBox2_TextChanged_1
                // and textBox3_TextChanged_1 reset comboBox2 to index 0. Setting the index
                // afterwards keeps the stored alignment.
                comboBox2.SelectedIndex = GetAlignIndexFromText(textAlignName);
                numericUpDown3.Value = Convert.ToInt32(doc.DocumentElement["MarkText"]["Anchor"]["MarginX"].InnerText);
                numericUpDown4.Value = Convert.ToInt32(doc.DocumentElement["MarkText"]["Anchor"]["MarginY"].InnerText);
                textBox4.Text = doc.DocumentElement["MarkText"]["Transparency"].InnerText;
                // These flags compare the exact, case-sensitive text "True". Any other text, such
                // as "true" or "1", leaves the box unchecked.
                if ((doc.DocumentElement["MarkText"]["Apply"].InnerText).CompareTo("True") == 0)
                    checkBox2.Checked = true;
                else checkBox2.Checked = false;


                TypeConverter fontConverter = TypeDescriptor.GetConverter(typeof(Font));
                string xml_font = doc.DocumentElement["MarkText"]["Font"]["Type"].InnerText;

                // The Font type converter parses the stored font description, and a string it
                // cannot parse throws into the outer catch.
                wm.wmFontW = (Font)fontConverter.ConvertFromString(xml_font);

                // The font is parsed a second time for the dialog. wm.wmFontW and wm.wmFontOrignal
                // end up referring to the same Font instance.
                fontDialog.Font = (Font)fontConverter.ConvertFromString(xml_font);
                wm.wmFontOrignal = wm.wmFontW;
                // The label previews only the family, at a fixed 10 points. Its text shows the
                // stored size rounded, so a 14.25 pt Arial font reads "Arial,14".
                label23.Font = new Font(wm.wmFontW.FontFamily, 10);
                label23.Text = wm.wmFontW.FontFamily.Name + "," + Math.Round(wm.wmFontW.Size);


                textBox7.Text = doc.DocumentElement["MarkImage"]["Location"]["X"].InnerText;
                textBox6.Text = doc.DocumentElement["MarkImage"]["Location"]["Y"].InnerText;
                numericUpDown1.Value = Convert.ToInt32(doc.DocumentElement["MarkImage"]["RotateAngle"].InnerText);

                // This keeps the name even when it is empty. The image is loaded only further
                // down, after all settings are read.
                wm.wmFileW = doc.DocumentElement["MarkImage"]["Filename"].InnerText;

                label5.Text = wm.wmFileW;

                string imageAlignName = doc.DocumentElement["MarkImage"]["Anchor"]["Align"].InnerText;

                comboBox1.SelectedIndex = GetAlignIndexFromText(imageAlignName);
                numericUpDown6.Value = Convert.ToInt32(doc.DocumentElement["MarkImage"]["Anchor"]["MarginX"].InnerText);
                numericUpDown5.Value = Convert.ToInt32(doc.DocumentElement["MarkImage"]["Anchor"]["MarginY"].InnerText);
                textBox5.Text = doc.DocumentElement["MarkImage"]["Transparency"].InnerText;
                textBox15.Text = doc.DocumentElement["InOut"]["OutputDir"].InnerText;
                textBox19.Text = doc.DocumentElement["InOut"]["InputDir"].InnerText;
                textBox17.Text = doc.DocumentElement["InOut"]["OutputSuffix"].InnerText;
                // AppendSuffix "True" selects radioButton4 and any other value selects
                // radioButton3. button6_Click_1 uses radioButton3 to choose which folder to open.
                if ((doc.DocumentElement["InOut"]["AppendSuffix"].InnerText).CompareTo("True") == 0)
                    radioButton4.Checked = true;
                else radioButton3.Checked = true;

                if ((doc.DocumentElement["MarkImage"]["Apply"].InnerText).CompareTo("True") == 0)
                    checkBox3.Checked = true;
                else checkBox3.Checked = false;
                textBox19.Text = doc.DocumentElement["InOut"]["InputDir"].InnerText;
                // This is called after both directories and both Apply check boxes have been
                // filled from the file.
                StartButtonEnable();
                // KeepOriginal "True" checks radioButton5 and anything else checks radioButton6.
                // GetImageFormat tests radioButton6 to choose between the file extension and
                // comboBox3.
                if ((doc.DocumentElement["PictureFormat"]["KeepOriginal"].InnerText).CompareTo("True") == 0)
                    radioButton5.Checked = true;
                else radioButton6.Checked = true;

                // The stored number is the combo index itself, and GetImageFormat maps 0 to 4 onto
                // JPEG, GIF, BMP, PNG and TIFF.
                comboBox3.SelectedIndex = Convert.ToInt32(doc.DocumentElement["PictureFormat"]["ChosenFormat"].InnerText);
                textBox18.Text = doc.DocumentElement["PictureFormat"]["Quality"].InnerText;

                if ((doc.DocumentElement["MarkText"]["Tiling"]["FitImage"].InnerText).CompareTo("True") == 0)
                    checkBox10.Checked = true;
                else checkBox10.Checked = false;

                if ((doc.DocumentElement["MarkText"]["Tiling"]["HorizontalTiling"].InnerText).CompareTo("True") == 0)
                    checkBox6.Checked = true;
                else checkBox6.Checked = false;

                if ((doc.DocumentElement["MarkText"]["Tiling"]["VerticalTiling"].InnerText).CompareTo("True") == 0)
                    checkBox11.Checked = true;
                else checkBox11.Checked = false;

                textBox20.Text = doc.DocumentElement["MarkText"]["Tiling"]["HorizontalTilingSpace"].InnerText;
                textBox21.Text = doc.DocumentElement["MarkText"]["Tiling"]["VerticalTilingSpace"].InnerText;


                if ((doc.DocumentElement["MarkText"]["AntiAliasing"].InnerText).CompareTo("True") == 0)
                    checkBox4.Checked = true;
                else checkBox4.Checked = false;

                if ((doc.DocumentElement["MarkText"]["TextEffects"]["EnableTextEffects"].InnerText).CompareTo("True") == 0)
                    checkBox5.Checked = true;
                else checkBox5.Checked = false;

                if ((doc.DocumentElement["MarkText"]["TextEffects"]["DrawBorder"].InnerText).CompareTo("True") == 0)
                    radioButton1.Checked = true;
                else radioButton1.Checked = false;

                if ((doc.DocumentElement["MarkText"]["TextEffects"]["DropShadow"].InnerText).CompareTo("True") == 0)
                    radioButton2.Checked = true;
                else radioButton2.Checked = false;

                // An EffectColor that is missing or unparsable is ignored here. cdlg and
                // wm.wmColorBorder keep their previous colors and loading carries on.
                try
                {
                    TypeConverter converter1 = TypeDescriptor.GetConverter(typeof(Color));

                    string xml_color;

                    xml_color = doc.DocumentElement["MarkText"]["TextEffects"]["EffectColor"].InnerText;

                    // The Color converter parses the stored text into a Color, and unknown text
                    // throws into the empty catch.
                    cdlg.Color = (Color)converter1.ConvertFrom(xml_color);

                    wm.wmColorBorder = cdlg.Color;
                    // Invalidate only queues a repaint of panel7, so it picks up the new value on
                    // its next paint.
                    panel7.Invalidate();
                }
                catch
                {

                }
                if ((doc.DocumentElement["MarkText"]["AntiAliasing"].InnerText).CompareTo("True") == 0)
                    checkBox4.Checked = true;
                else checkBox4.Checked = false;

                if ((doc.DocumentElement["MarkImage"]["Tiling"]["FitImage"].InnerText).CompareTo("True") == 0)
                    checkBox9.Checked = true;
                else checkBox9.Checked = false;

                if ((doc.DocumentElement["MarkImage"]["Tiling"]["HorizontalTiling"].InnerText).CompareTo("True") == 0)
                    checkBox7.Checked = true;
                else checkBox7.Checked = false;

                if ((doc.DocumentElement["MarkImage"]["Tiling"]["VerticalTiling"].InnerText).CompareTo("True") == 0)
                    checkBox8.Checked = true;
                else checkBox8.Checked = false;

                textBox9.Text = doc.DocumentElement["MarkImage"]["Tiling"]["HorizontalTilingSpace"].InnerText;
                textBox8.Text = doc.DocumentElement["MarkImage"]["Tiling"]["VerticalTilingSpace"].InnerText;


            
            // Color, Color1 and Color2 are read in separate blocks, so one bad entry leaves only
            // its own color unchanged. The others still load, and none of them aborts the load.
            try
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(Color));
                string xml_color = doc.DocumentElement["MarkText"]["Font"]["Color"].InnerText;

                wm.wmColorW = (Color)converter.ConvertFrom(xml_color);
                // The same color goes to wm and to gradientForm. The dialog gets its own parse of
                // the text.
                gradientForm.color1 = wm.wmColorW;

                cDialog.Color = (Color)converter.ConvertFrom(xml_color);
                panel11.Invalidate();
            }
            catch
            {
            }


            try
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(Color));
                string xml_color = doc.DocumentElement["MarkText"]["Font"]["Color1"].InnerText;

                // The second gradient color is stored in wm.wmColorW1, gradientForm.color2 and
                // gradientForm.cDialog1.
                wm.wmColorW1 = (Color)converter.ConvertFrom(xml_color);
                gradientForm.color2 = wm.wmColorW1;

                gradientForm.cDialog1.Color = (Color)converter.ConvertFrom(xml_color);
                panel11.Invalidate();
            }
            catch
            {
            }

            try
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(Color));
                string xml_color = doc.DocumentElement["MarkText"]["Font"]["Color2"].InnerText;

                // The third gradient color is stored in wm.wmColorW2, gradientForm.color3 and
                // gradientForm.cDialog2.
                wm.wmColorW2 = (Color)converter.ConvertFrom(xml_color);
                gradientForm.color3 = wm.wmColorW2;

                gradientForm.cDialog2.Color = (Color)converter.ConvertFrom(xml_color);
                panel11.Invalidate();
            }
            catch
            {
            }


            try
            {
                // Unlike the other flags, this one is lower-cased first, so "True", "TRUE" and
                // "true" all count. A missing element lands in the catch, which falls back to
                // single-color mode.
                if (doc.DocumentElement["MarkText"]["Font"]["SingleColor"].InnerText.ToLower().CompareTo("true") == 0)
                {
                    gradientForm.radioButton1.Checked = true;
                    // This copies color1, which the Color block above set unless that block
                    // failed, so wm.wmColorW and the gradient's first color match.
                    wm.wmColorW = gradientForm.color1;
                    wm.bRegularColor = true;
                }
                else
                {
                    gradientForm.radioButton2.Checked = true;
                    wm.bRegularColor = false;
                }
            }
            catch
            {
                gradientForm.radioButton1.Checked = true;
                wm.bRegularColor = true;
            }
            

            // The reads up to the end of the Resize section share the try above, so a missing
            // element or a bad number there also reports a corrupted file.
            if ((doc.DocumentElement["PictureFormat"]["PreserveExif"].InnerText).CompareTo("True") == 0)
                checkBox15.Checked = true;
            else checkBox15.Checked = false;


            // Thumbnail settings follow, and a missing Thumbnails element aborts the load like any
            // other required section.
            textBox11.Text = doc.DocumentElement["Thumbnails"]["OutputDir"].InnerText;
            textBox22.Text = doc.DocumentElement["Thumbnails"]["OutputSuffix"].InnerText;

            numericUpDown11.Value = Convert.ToInt32(doc.DocumentElement["Thumbnails"]["Width"].InnerText);
            numericUpDown12.Value = Convert.ToInt32(doc.DocumentElement["Thumbnails"]["Height"].InnerText);

            if ((doc.DocumentElement["Thumbnails"]["GenerateThumbnails"].InnerText).CompareTo("True") == 0)
                checkBox14.Checked = true;
            else checkBox14.Checked = false;

            // Both radio buttons are set explicitly, so the pair always ends with exactly one
            // checked.
            if ((doc.DocumentElement["Thumbnails"]["AppendSuffix"].InnerText).CompareTo("True") == 0)
            { radioButton9.Checked = true; radioButton10.Checked = false; }
            else { radioButton9.Checked = false; radioButton10.Checked = true; }



            // The four size fields must fit the ranges of their numeric boxes, or the load is
            // reported as corrupted.
            numericUpDown8.Value = Convert.ToInt32(doc.DocumentElement["Resize"]["AbsoluteWidth"].InnerText);
            numericUpDown7.Value = Convert.ToInt32(doc.DocumentElement["Resize"]["AbsoluteHeight"].InnerText);
            numericUpDown9.Value = Convert.ToInt32(doc.DocumentElement["Resize"]["RelativeWidth"].InnerText);
            numericUpDown10.Value = Convert.ToInt32(doc.DocumentElement["Resize"]["RelativeHeight"].InnerText);

            if ((doc.DocumentElement["Resize"]["PreserveAspectRatio"].InnerText).CompareTo("True") == 0)
                checkBox13.Checked = true;
            else checkBox13.Checked = false;

            if ((doc.DocumentElement["Resize"]["ResizeOutput"].InnerText).CompareTo("True") == 0)
                checkBox12.Checked = true;
            else checkBox12.Checked = false;

            // AbsolutSize and RelativeSize are read independently, so both radio buttons may end
            // up unchecked. The element name must match this spelling exactly.
            if ((doc.DocumentElement["Resize"]["AbsolutSize"].InnerText).CompareTo("True") == 0)
                radioButton11.Checked = true;
            else radioButton11.Checked = false;

            if ((doc.DocumentElement["Resize"]["RelativeSize"].InnerText).CompareTo("True") == 0)
                radioButton7.Checked = true;
            else radioButton7.Checked = false;
            }
            catch (SystemException exp)
            {
                // The title carries the exception text and the body names the file path, so the
                // user can remove the file by hand.
                MessageBox.Show("Corrupted configuration file. \nIf error persists try to delete the file " + fileName + " manually.", "Error: " + exp.Message,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                xmlReader.Close();
                return false;
            }

            try
            {

                // Scale settings sit outside the required block, and any failure here is ignored,
                // keeping the adjust dialog's earlier state.
                adjustDialog.scaletype = Convert.ToInt32(doc.DocumentElement["MarkText"]["Scale"]["Type"].InnerText);
                wm.scaletype = adjustDialog.scaletype;
                // Only 0, 1 and 2 check a radio button. Any other number is still stored in
                // wm.scaletype but changes no selection.
                if (wm.scaletype == 0) adjustDialog.radioButton1.Checked = true;
                if (wm.scaletype == 1) adjustDialog.radioButton2.Checked = true;
                if (wm.scaletype == 2) adjustDialog.radioButton3.Checked = true;

                // The element name must match the spelling used here, or the catch skips the
                // percentage and the label update.
                wm.scalenum = Convert.ToInt32(doc.DocumentElement["MarkText"]["Scale"]["Percantage"].InnerText);
                adjustDialog.numericUpDown1.Value = wm.scalenum;
                // This is called only after wm.scalenum and the dialog value are both set, and it
                // is skipped if either read fails.
                UpdateScaleLabel();
            }
            catch { }


            // just in case - check if watermarking file is set and does exists
            try
            {
                // An empty file name skips the image step entirely and leaves the image controls
                // as they were.
                if (wm.wmFileW.Length > 0)
                {
                    // Image.FromFile keeps the file open for as long as the image object is alive.
                    // A missing or unreadable file throws into the catch below.
                    pictureBox2.Picture = Image.FromFile(wm.wmFileW);

                    checkBox3.Enabled = true;
                    numericUpDown13.Enabled = true;
                    numericUpDown14.Enabled = true;
                    checkBox16.Enabled = true;

                    // These boxes default to the image's pixel size and are overwritten by saved
                    // Scale values just below. With no Scale element, a 640×480 image leaves them
                    // at 640 and 480.
                    numericUpDown13.Value = pictureBox2.Picture.Width;
                    numericUpDown14.Value = pictureBox2.Picture.Height;
                    toolTip1.SetToolTip(pictureBox2, wm.wmFileW);
                }
            }
            catch (Exception exp)
            {
                string[] MessageContents = { "Error loading watermark image", "Błąd poczas ładowania znaku wodnego" };
                // This message uses index 0 directly, not language.
                MessageBox.Show(exp.Message, MessageContents[0], MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The image flag is cleared before returning false, so the rest of the program
                // does not use the failed image.
                wm.bWaterMarkImage = false;
                xmlReader.Close();
                return false;
            }

            // handle values present since 1.1.0 build 312, so no exception are shown on upgrade from 1.0.2
            try
            {
                // Each assignment runs in order. If X loads but Y is missing, X keeps the saved
                // value and Y keeps the image height.
                numericUpDown13.Value = Convert.ToInt32(doc.DocumentElement["MarkImage"]["Scale"]["X"].InnerText);
                numericUpDown14.Value = Convert.ToInt32(doc.DocumentElement["MarkImage"]["Scale"]["Y"].InnerText);
                checkBox16.Checked = (doc.DocumentElement["MarkImage"]["Scale"]["LockAspectRatio"].InnerText.CompareTo("True") == 0) ? true : false;

            }
            catch { }

			// The reader is closed on the success path too, which releases the settings file.
			xmlReader.Close();

            return true;
        }

        /// <summary>
        /// This loads from the fixed file wmsettings.xml under strHomeDirectory.
        /// </summary>
        private bool ReadConfig()
        {

            return ReadConfig(strHomeDirectory + @"\wmsettings.xml");

        }

        /// <summary>
        /// Shows the save dialog preset with fileName and returns the chosen path, or "" on Cancel.
        /// Callers must treat "" as "do not write".
        /// </summary>
        private string OverWriteAsk(string fileName)
        {
            string[] title = { "Save/Rename image file as..", "Zmień nazwe na.." };
            fld2.Title = title[language];
            fld2.FileName = fileName;
            // The extension is the last three characters, so "photo.jpg" gives "jpg" and the
            // filter "Image file (*.jpg)|*.jpg". fileName needs at least three characters or
            // Substring throws.
            fld2.DefaultExt = fileName.Substring(fileName.Length - 3);
            fld2.Filter = "Image file (*." + fld2.DefaultExt + ")|*." + fld2.DefaultExt;
            // Any result other than Cancel returns the dialog's file name.
            if (fld2.ShowDialog() != DialogResult.Cancel)
                return fld2.FileName;
            else
            {
                return "";
            };
        }

        private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // The rectangle uses the form's width and height, not the panel's, so the gradient
            // spans the form's size whatever the panel size.
            Rectangle screenRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

            Brush screenBrush = new System.Drawing.Drawing2D.LinearGradientBrush(screenRect, Color.Khaki, Color.White, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);

            e.Graphics.FillRectangle(screenBrush, screenRect);
            // The brush is disposed right after filling, so each paint releases its own GDI+
            // brush.
            screenBrush.Dispose();
        }

        private void collapsiblePanel5_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// The flag only ever changes from false to true here, and later moves leave it set.
        /// </summary>
        private void toolBar1_MouseMove(object sender, MouseEventArgs e)
        {
            if (!bOnce)
            {
                bOnce = true;
            }
        }
        private void Form1_MouseMove(object sender, MouseEventArgs e)
        {
            if (!bOnce)
            {
                bOnce = true;
            }

        }

        private void collapsiblePanelBar2_MouseMove(object sender, MouseEventArgs e)
        {
            if (!bOnce)
            {
                bOnce = true;
            }

        }
        private void collapsiblePanel2_MouseMove(object sender, MouseEventArgs e)
        {
            if (!bOnce)
            {
                bOnce = true;
            }


        }
        /// <summary>
        /// Reads the quality from textBox18 and returns 0 to 100, or 80 when the text is empty or
        /// not an integer.
        /// </summary>
        private int JpegQuality()
        {
            int j_quality;
            string temp = textBox18.Text;

            // The percent sign is trimmed before the spaces, so "85 %" becomes "85". "85% " trims
            // only the space, leaves "85%", fails to parse and gives 80.
            temp = temp.TrimEnd(new char[] { '%' });
            temp = temp.TrimEnd(new char[] { ' ' });

            if (temp.Length > 0)
            {
                try
                {
                    j_quality = int.Parse(temp);
                }
                catch
                {
                    // On a parse failure the box is left unchanged and the fixed value 80 is used.
                    return 80;
                }

                // Out-of-range values are clamped, so "150" yields 100 and "-5" yields 0.
                if (j_quality > 100) { j_quality = 100; };
                if (j_quality < 0) { j_quality = 0; };

                // The box is rewritten in the form "N %", which the trimming above parses back to
                // the same number.
                textBox18.Text = j_quality.ToString() + " %";
                return j_quality;
            }
            else
                return 80;

        }

        /// <summary>
        /// Picks the output format, and as a side effect stores the current quality in
        /// wm.jpgQuality every time it is called.
        /// </summary>
        public ImageFormat GetImageFormat()
        {
            wm.jpgQuality = JpegQuality();

            // With radioButton6 unchecked, the format follows the destination file's extension.
            // Otherwise it follows the comboBox3 index.
            if (radioButton6.Checked == false)
            {
                try
                {
                    // The comparison is on the lower-cased name, so "OUT.PNG" gives PNG. "x.tif"
                    // matches none of these and falls back to JPEG.
                    if (wm.dstFileW.ToLower().EndsWith("jpg")) return ImageFormat.Jpeg;
                    if (wm.dstFileW.ToLower().EndsWith("gif")) return ImageFormat.Gif;
                    if (wm.dstFileW.ToLower().EndsWith("bmp")) return ImageFormat.Bmp;
                    if (wm.dstFileW.ToLower().EndsWith("png")) return ImageFormat.Png;
                    if (wm.dstFileW.ToLower().EndsWith("tiff")) return ImageFormat.Tiff;
                }
                catch
                {
                }

                // A null wm.dstFileW throws inside the try, and that case, like any unmatched
                // extension, ends here with JPEG.
                return ImageFormat.Jpeg;
            }
            // Index 0 to 4 are JPEG, GIF, BMP, PNG and TIFF, the same numbers ReadConfig stores as
            // ChosenFormat.
            switch (comboBox3.SelectedIndex)
            {
                case 0:
                    return ImageFormat.Jpeg;
                case 1:
                    return ImageFormat.Gif;
                case 2:
                    return ImageFormat.Bmp;
                case 3:
                    return ImageFormat.Png;
                case 4:
                    return ImageFormat.Tiff;


            }

            // A combo index outside 0 to 4, including -1 for no selection, gives JPEG.
            return ImageFormat.Jpeg;

        }

        /// <summary>
        /// With radioButton3 checked it starts the output directory path, and otherwise the input
        /// directory path, through the shell.
        /// </summary>
        private void button6_Click_1(object sender, EventArgs e)
        {
            if (radioButton3.Checked == true)
                System.Diagnostics.Process.Start(textBox15.Text);
            else
                System.Diagnostics.Process.Start(textBox19.Text);
        }

        private void button7_Click_1(object sender, EventArgs e)
        {
            DisableMod(true);
            // DoEvents processes pending window messages, so the controls update on screen before
            // this handler returns.
            Application.DoEvents();
        }

        private void panel1_Paint_1(object sender, PaintEventArgs e)
        {
            Rectangle screenRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

            Brush screenBrush = new System.Drawing.Drawing2D.LinearGradientBrush(screenRect, Color.Khaki, Color.White, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);

            e.Graphics.FillRectangle(screenBrush, screenRect);
            screenBrush.Dispose();
        }

        /// <summary>
        /// This mirrors the check box into wm.bWaterMarkText, refreshes the preview only while
        /// checkBox1 is checked, and then re-evaluates the start button.
        /// </summary>
        private void checkBox2_CheckedChanged_1(object sender, EventArgs e)
        {
            if (checkBox2.Checked)
                wm.bWaterMarkText = true;
            else
                wm.bWaterMarkText = false;
            if (checkBox1.Checked)
                ShowPreview();

            StartButtonEnable();
        }


        private void panel1_Paint_2(object sender, PaintEventArgs e)
        {
            Rectangle screenRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

            Brush screenBrush = new System.Drawing.Drawing2D.LinearGradientBrush(screenRect, Color.Khaki, Color.White, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);

            e.Graphics.FillRectangle(screenBrush, screenRect);
            screenBrush.Dispose();
        }
        private void contextMenu2_Popup(object sender, EventArgs e)
        {
        }

        private void groupBox4_Enter(object sender, EventArgs e)
        {
        }

        private void Form1_Closing(object sender, CancelEventArgs e)
        {
            // Settings are written on close only when formPreferences.checkBox1 is checked and
            // readConfig is false.
            if (formPreferences.checkBox1.Checked && !readConfig)
                SaveConfig();
        }

        /// <summary>
        /// This keeps textBox2 an integer and switches the text alignment to index 0 whenever the X
        /// position is edited.
        /// </summary>
        private void textBox2_TextChanged_1(object sender, EventArgs e)
        {
            // When dontchange_1 is 1, one change is skipped and the flag is reset, so only that
            // single change bypasses the checks.
            if (dontchange_1 == 1)
            {
                dontchange_1 = 0;
                return;
            }

            int n = 0;

            try
            {
                // Text that is not an integer, including an empty box, is replaced with "0".
                // Setting Text raises TextChanged again, and the re-entry parses "0" successfully.
                if (!int.TryParse(textBox2.Text, out n))
                { textBox2.Text = "0"; }
            }
            catch
            {
                textBox2.Text = "0";
            }
            // Editing a coordinate selects alignment index 0. This is why ReadConfig sets
            // comboBox2 only after the coordinates.
            comboBox2.SelectedIndex = 0;

            if (checkBox1.Checked)
                ShowPreview();

        }
        /// <summary>
        /// This does the same as the X handler but for textBox3, with its own one-shot flag
        /// dontchange_2.
        /// </summary>
        private void textBox3_TextChanged_1(object sender, EventArgs e)
        {
            if (dontchange_2 == 1)
            {
                dontchange_2 = 0;
                return;
            }

            int n = 0;

            try
            {
                if (!int.TryParse(textBox3.Text, out n))
                { textBox3.Text = "0"; }
            }
            catch
            {
                textBox3.Text = "0";
            }

            comboBox2.SelectedIndex = 0;

            if (checkBox1.Checked)
                ShowPreview();
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        private void pictureBox1_Load(object sender, EventArgs e)
        {
        }



        private void button8_Click_1(object sender, EventArgs e)
        {
            // The log form opens modally, so the main form waits until it is closed.
            formLog.ShowDialog();
        }

        private void textBox15_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Each toolbar handler picks between two image sets by bScale. The sets differ only by the
        /// resource names ending in "r".
        /// </summary>
        private void toolBarButton1_MouseEnter(object sender, System.EventArgs e)
        {
            if (bScale)
                toolBarButton1.Image = global::MarkItNOW.Properties.Resources.Ok__Custom__overr;
            else
                toolBarButton1.Image = global::MarkItNOW.Properties.Resources.Ok__Custom__over;
            // Enter shows the hand cursor, and MouseLeave restores the arrow.
            this.Cursor = Cursors.Hand;
        }

        private void toolBarButton2_MouseEnter(object sender, EventArgs e)
        {

        }

        private void toolBarButton2_MouseLeave(object sender, EventArgs e)
        {
        }

        private void toolBarButton1_Enter(object sender, EventArgs e)
        {
            if (bScale)
                toolBarButton1.Image = global::MarkItNOW.Properties.Resources.Ok__Custom__overr;
            else
                toolBarButton1.Image = global::MarkItNOW.Properties.Resources.Ok__Custom__over;
        }

        private void toolBarButton1_MouseDown(object sender, MouseEventArgs e)
        {
            if (bScale)
                toolBarButton1.Image = global::MarkItNOW.Properties.Resources.Ok__Custom__clickr;
            else
                toolBarButton1.Image = global::MarkItNOW.Properties.Resources.Ok__Custom__click;
        }

        private void toolBarButton1_MouseLeave(object sender, EventArgs e)
        {
            if (bScale)
                toolBarButton1.Image = global::MarkItNOW.Properties.Resources.Ok__Custom_1r;
            else
                toolBarButton1.Image = global::MarkItNOW.Properties.Resources.Ok__Custom_1;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// On buttons 1 and 3, MouseUp restores the image set by MouseEnter.
        /// </summary>
        private void toolBarButton1_MouseUp(object sender, MouseEventArgs e)
        {
            if (bScale)
                toolBarButton1.Image = global::MarkItNOW.Properties.Resources.Ok__Custom__overr;
            else
                toolBarButton1.Image = global::MarkItNOW.Properties.Resources.Ok__Custom__over; //clicked button hover image
        }

        private void toolBarButton2_Enter(object sender, EventArgs e)
        {

        }

        private void toolBarButton2_Leave(object sender, EventArgs e)
        {

        }

        private void toolBarButton3_MouseDown(object sender, MouseEventArgs e)
        {
            if (bScale)
                toolBarButton3.Image = global::MarkItNOW.Properties.Resources.Reload__Custom__clickr;
            else
                toolBarButton3.Image = global::MarkItNOW.Properties.Resources.Reload__Custom__click;
        }

        private void toolBarButton3_MouseEnter(object sender, EventArgs e)
        {
            if (bScale)
                toolBarButton3.Image = global::MarkItNOW.Properties.Resources.Reload__Custom__overr;
            else
                toolBarButton3.Image = global::MarkItNOW.Properties.Resources.Reload__Custom__over;
            this.Cursor = Cursors.Hand;
        }


        private void toolBarButton3_MouseLeave(object sender, EventArgs e)
        {
            if (bScale)
                toolBarButton3.Image = global::MarkItNOW.Properties.Resources.Reload__Custom_r;
            else
                toolBarButton3.Image = global::MarkItNOW.Properties.Resources.Reload__Custom_;
            this.Cursor = Cursors.Arrow;
        }

        private void toolBarButton3_MouseUp(object sender, MouseEventArgs e)
        {
            if (bScale)
                toolBarButton3.Image = global::MarkItNOW.Properties.Resources.Reload__Custom__overr;
            else
                toolBarButton3.Image = global::MarkItNOW.Properties.Resources.Reload__Custom__over;
        }

        private void toolBarButton6_MouseDown(object sender, MouseEventArgs e)
        {
            if (bScale)
                toolBarButton6.Image = global::MarkItNOW.Properties.Resources.Next__Custom__clickr;
            else
                toolBarButton6.Image = global::MarkItNOW.Properties.Resources.Next__Custom__click;
        }

        private void toolBarButton6_MouseEnter(object sender, EventArgs e)
        {
            if (bScale)
                toolBarButton6.Image = global::MarkItNOW.Properties.Resources.Next__Custom__overr;
            else
                toolBarButton6.Image = global::MarkItNOW.Properties.Resources.Next__Custom__over;
            this.Cursor = Cursors.Hand;
        }


        private void toolBarButton6_MouseLeave(object sender, EventArgs e)
        {
            if (bScale)
                toolBarButton6.Image = global::MarkItNOW.Properties.Resources.Next__Custom_r;
            else
                toolBarButton6.Image = global::MarkItNOW.Properties.Resources.Next__Custom_;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// On buttons 6 and 8, MouseUp sets the same image as MouseLeave, not the one MouseEnter
        /// uses.
        /// </summary>
        private void toolBarButton6_MouseUp(object sender, MouseEventArgs e)
        {
            if (bScale)
                toolBarButton6.Image = global::MarkItNOW.Properties.Resources.Next__Custom_r;
            else
                toolBarButton6.Image = global::MarkItNOW.Properties.Resources.Next__Custom_;
        }

        private void toolBarButton8_MouseDown(object sender, MouseEventArgs e)
        {
            if (bScale)
                toolBarButton8.Image = global::MarkItNOW.Properties.Resources.Previous__Custom__clickr;
            else
                toolBarButton8.Image = global::MarkItNOW.Properties.Resources.Previous__Custom__click;
        }

        private void toolBarButton8_MouseEnter(object sender, EventArgs e)
        {
            if (bScale)
                toolBarButton8.Image = global::MarkItNOW.Properties.Resources.Previous__Custom__overr;
            else
                toolBarButton8.Image = global::MarkItNOW.Properties.Resources.Previous__Custom__over;
            this.Cursor = Cursors.Hand;
        }

        private void toolBarButton8_MouseLeave(object sender, EventArgs e)
        {
            if (bScale)
                toolBarButton8.Image = global::MarkItNOW.Properties.Resources.Previous__Custom_r;
            else
                toolBarButton8.Image = global::MarkItNOW.Properties.Resources.Previous__Custom_;
            this.Cursor = Cursors.Arrow;
        }

        private void toolBarButton8_MouseUp(object sender, MouseEventArgs e)
        {
            if (bScale)
                toolBarButton8.Image = global::MarkItNOW.Properties.Resources.Previous__Custom_r;
            else
                toolBarButton8.Image = global::MarkItNOW.Properties.Resources.Previous__Custom_;
        }

        private void toolBarButton4_MouseDown(object sender, MouseEventArgs e)
        {
            if (bScale)
                toolBarButton4.Image = global::MarkItNOW.Properties.Resources.Links__Custom__clickr;
            else
                toolBarButton4.Image = global::MarkItNOW.Properties.Resources.Links__Custom__click;
        }

        private void toolBarButton4_MouseEnter(object sender, EventArgs e)
        {
            if (bScale)
                toolBarButton4.Image = global::MarkItNOW.Properties.Resources.Links__Custom__overr;
            else
                toolBarButton4.Image = global::MarkItNOW.Properties.Resources.Links__Custom__over;

            this.Cursor = Cursors.Hand;
        }

        private void toolBarButton4_MouseLeave(object sender, EventArgs e)
        {
            if (bScale)
                toolBarButton4.Image = global::MarkItNOW.Properties.Resources.Links__Custom_r;
            else
                toolBarButton4.Image = global::MarkItNOW.Properties.Resources.Links__Custom_;
            this.Cursor = Cursors.Arrow;
        }

    }
}
