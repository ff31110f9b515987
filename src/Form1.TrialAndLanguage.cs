/*
 * Stores and checks usage dates and a registration value through static Version fields, and
 * applies localized text to the form's controls. TrialDataCheck loads the stored install and
 * last-access times and computes the days left from them. It then stamps the current time as last
 * access and saves. SaveTrialData writes the same three values to a file beside the executable and
 * to a second file under the common application data folder. Version_RegChanged updates captions
 * and saves a new registerVar when registration becomes true. SetLanguage registers the expected
 * keys with lang and reads a language file, and SetControlLangText copies strings from a Language
 * object into captions, combo lists and tooltips.
 */
namespace MarkITNow {
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;

    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Writes Version.install, Version.lastAccess and Version.registerVar, one per line and in
        /// that order, to profile.dat beside the executable and to regist.min in a MIN folder under
        /// the common application data folder. Both files get identical contents. Each file is
        /// overwritten, not appended to, because StreamWriter is opened without the append flag.
        /// Any exception ends the method silently, so a failure partway through can leave the
        /// second file unwritten or out of step with the first.
        /// </summary>
        private void SaveTrialData()
        {
            // The empty catch below swallows every exception, including I/O and permission errors,
            // so callers get no sign that saving failed.
            try
            {
                // Cuts the executable path at its last directory separator to get its folder, e.g.
                // "...\Tools\app.exe" gives "...\Tools\profile.dat".
                string filePath = Application.ExecutablePath.Substring(0, 
                    Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar)) + "\\profile.dat";
                // Opening this writer already creates or truncates profile.dat before any line is
                // written.
                TextWriter writer = new StreamWriter(filePath);

                // CommonApplicationData is a machine-wide folder, so regist.min is shared by all
                // users, while profile.dat sits next to the executable.
                string dirPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                                 + "\\MIN" ;
                // StreamWriter throws if the folder is missing, so the MIN folder must exist
                // before regist.min is opened.
                if(!System.IO.Directory.Exists(dirPath))
                    System.IO.Directory.CreateDirectory(dirPath);

                TextWriter globalWriter = new StreamWriter(dirPath + "\\regist.min");

                // Values are written with long.ToString(), so each line holds a plain decimal
                // integer; install and lastAccess hold DateTime.ToFileTime values, which count
                // 100-nanosecond ticks since 1601 in UTC.
                writer.WriteLine(Version.install.ToString());
                writer.WriteLine(Version.lastAccess.ToString());
                writer.WriteLine(Version.registerVar.ToString());

                globalWriter.WriteLine(Version.install.ToString());
                globalWriter.WriteLine(Version.lastAccess.ToString());
                globalWriter.WriteLine(Version.registerVar.ToString());

                // Buffered lines reach disk only when Close is called; the global writer is closed
                // first, and the local one second.
                globalWriter.Close();
                writer.Close();
            }
            catch(Exception){}
        }

        /// <summary>
        /// Sets lastAccess to the current time and rewrites both files with all three values, so
        /// install and registerVar are saved again as well.
        /// </summary>
        private void SaveLastAccessDate()
        {
            // ToFileTime converts local time to a UTC tick count, so the stored value does not
            // depend on the time zone.
            Version.lastAccess = DateTime.Now.ToFileTime();
            this.SaveTrialData();
        }

        /// <summary>
        /// Sets install to the current time and saves. Because SaveTrialData writes every field,
        /// lastAccess and registerVar must already hold the intended values when this is called.
        /// </summary>
        private void SaveInstallDate()
        {
            Version.install = DateTime.Now.ToFileTime();
            this.SaveTrialData();
        }

        /// <summary>
        /// Runs the trial check: it reads the stored dates, computes Version.daysLeft, records this
        /// run as the latest access and then asks Version to check registration.
        /// </summary>
        private void TrialDataCheck()
        {
            long install = ReadTrialInstallDate();
            long lastAccess = ReadTrialLastAccessDate();
            // The result of ReadTrialReg is not assigned to anything here, so any effect it has
            // must come from inside that method.
            ReadTrialReg();

            Version.install = install;
            Version.lastAccess = lastAccess;

            // daysLeft must be computed from the stored lastAccess before SaveLastAccessDate
            // replaces it with the current time. If the two steps were swapped, the calculation
            // would see the current time as the previous access.
            Version.daysLeft = this.trial.TrialDaysLeft(install, lastAccess);

            // This saves both files, so every run of the check rewrites profile.dat and regist.min
            // with the stored install value, the new access time and the current registerVar.
            this.SaveLastAccessDate();
            // This runs last, after daysLeft and the saved dates are updated. Any RegChanged
            // handling it triggers therefore sees the current values.
            Version.CheckIfRegisted();
        }

        /// <summary>
        /// Handles a registration change. A false value does nothing, so nothing here reverts the
        /// captions or controls once they are switched to the registered state.
        /// </summary>
        private void Version_RegChanged(bool bReg)
        {
            if(bReg)
            {
                // Sets the form title and the about dialog label to include Version._version. The
                // about label has no space between "Version" and the version string.
                Text = "Mark IT Now " + Version._version;
                aboutDlg.label3.Text = "Version" + Version._version;
                // Hides button2 in the about dialog and disables button9, which SetControlLangText
                // labels with the "donate" key.
                this.aboutDlg.button2.Visible = false;
                this.button9.Enabled = false;

                System.Random random = new Random();
                // random.Next() is non-negative, so the remainder is 0 to 499 and registerVar is a
                // multiple of 87 from 0 to 43413 (87 × 499). For example, Next() = 1234 gives 1234
                // % 500 = 234, and 87 × 234 = 20358.
                Version.registerVar = 87 * (random.Next() % 500);

                // Saves the new registerVar together with the current install and lastAccess
                // values to both files.
                this.SaveTrialData();
            }
        }

        /// <summary>
        /// Copies localized strings from lang into control captions, panel captions, combo box
        /// items and tooltips. Every key used here must be one that lang can resolve, so this
        /// should run after the keys are loaded, as SetLanguage does for the form's own lang.
        /// </summary>
        private void SetControlLangText(Language lang)
        {
            this.toolBarButton1.Text = lang.get("start");
            this.toolBarButton3.Text = lang.get("resume");
            this.toolBarButton6.Text = lang.get("save_settings");
            this.toolBarButton8.Text = lang.get("load_settings");
            this.toolBarButton4.Text = lang.get("preferences");
            this.toolBarButton7.Text = lang.get("about");
            this.button9.Text = lang.get("donate");

            // xpPanel controls take their title from Caption rather than Text.
            this.xpPanel5.Caption = lang.get("preview");
            this.xpPanel6.Caption = lang.get("input_files");
            this.xpPanel1.Caption = lang.get("text_watermark");
            this.xpPanel2.Caption = lang.get("image_watermark");
            this.xpPanel3.Caption = lang.get("output_properties");

            this.checkBox1.Text = lang.get("autorefresh");
            this.button38.Text = lang.get("fullscreen");
            this.button11.Text = lang.get("refresh");
            this.button7.Text = lang.get("exif_info");

            this.label11.Text = lang.get("filter");
            this.button3.Text = lang.get("browse");
            this.button4.Text = lang.get("check_all");
            this.button5.Text = lang.get("uncheck_all");

            this.label33.Text = lang.get("location");
            this.label28.Text = lang.get("transparency");
            this.label12.Text = lang.get("rotation");
            this.label37.Text = lang.get("degrees");
            this.checkBox5.Text = lang.get("enable_effects");
            this.radioButton1.Text = lang.get("text_border");
            this.radioButton2.Text = lang.get("drop_shadow");
            this.button27.Text = lang.get("effect_color");
            this.checkBox6.Text = lang.get("horizontal_tiling");
            this.checkBox11.Text = lang.get("vertical_tiling");
            this.checkBox10.Text = lang.get("fit_inside_image");
            this.label26.Text = lang.get("horizontal_tile_space");
            this.label35.Text = lang.get("vertical_tile_space");
            this.button1.Text = lang.get("font");
            this.button15.Text = lang.get("color");
            this.button16.Text = lang.get("scale");
            this.checkBox4.Text = lang.get("antyaliasing");
            this.checkBox2.Text = lang.get("apply_text_to_image");
            this.button14.Text = lang.get("advanced");
            this.label27.Text = lang.get("horz");
            this.label38.Text = lang.get("vert");

            this.label42.Text = lang.get("location");
            this.label43.Text = lang.get("transparency");
            this.label13.Text = lang.get("rotation");
            this.label41.Text = lang.get("degrees");
            this.label2.Text = lang.get("path");
            this.checkBox7.Text = lang.get("horizontal_tiling");
            this.checkBox8.Text = lang.get("vertical_tiling");
            this.checkBox9.Text = lang.get("fit_inside_image");
            this.label25.Text = lang.get("horizontal_tile_space");
            this.label24.Text = lang.get("vertical_tile_space");
            // label27 and label38 already got these same strings above, so these two lines leave
            // their text unchanged.
            this.label27.Text = lang.get("horz");
            this.label38.Text = lang.get("vert");
            this.label5.Text = lang.get("click_to_load_watermark");
            this.checkBox3.Text = lang.get("apply_watermark_to_image");
            this.button10.Text = lang.get("browse");

            this.button2.Text = lang.get("browse");

            this.button6.Text = lang.get("browse");
            this.radioButton5.Text = lang.get("keep_original_format");
            this.radioButton6.Text = lang.get("change_format_to");
            this.radioButton4.Text = lang.get("write_output_to_same_dir");
            this.radioButton3.Text = lang.get("write_output_to_diff_dir");
            this.radioButton11.Text = lang.get("absolute_size");
            this.radioButton7.Text = lang.get("relative_size");
            this.radioButton9.Text = lang.get("write_output_to_same_dir");
            this.radioButton10.Text = lang.get("write_output_to_diff_dir");
            this.checkBox15.Text = lang.get("preserve_exif");
            this.checkBox12.Text = lang.get("resize_output");
            this.checkBox13.Text = lang.get("preserve_aspect");
            this.checkBox14.Text = lang.get("generate_thumbs");
            this.label1.Text = lang.get("quality");
            this.label36.Text = lang.get("pixels");
            this.label46.Text = lang.get("width");
            this.label48.Text = lang.get("height");

            {
                // Items.Clear resets the selection, so the index is saved first and set again on
                // the rebuilt list. This works because the list has the same number of entries in
                // the same positions. A saved index of -1 simply leaves nothing selected.
                int selIdx = comboBox4.SelectedIndex;
                this.comboBox4.Items.Clear();
                // Only the position of each entry matters to code that reads SelectedIndex: 0 is
                // all formats, then bitmap, jpeg, gif, png and tiff. This order differs from the
                // order of the keys in SetLanguage.
                this.comboBox4.Items.AddRange(new object[]
                {
                    lang.get("all_formats"),
                    lang.get("bitmap_files"),
                    lang.get("jpeg_files"),
                    lang.get("gif_files"),
                    lang.get("png_files"),
                    lang.get("tiff_files")
                });
                this.comboBox4.SelectedIndex = selIdx;
            }
            {
                int selIdx = comboBox2.SelectedIndex;
                this.comboBox2.Items.Clear();
                // The ten position entries must stay in this order, starting with "none" at index
                // 0. SetLangPL writes to the same indexes 0 to 9.
                this.comboBox2.Items.AddRange(new object[]
                {
                    lang.get("none"),
                    lang.get("tl"),
                    lang.get("tr"),
                    lang.get("bl"),
                    lang.get("br"),
                    lang.get("tc"),
                    lang.get("bc"),
                    lang.get("c"),
                    lang.get("cl"),
                    lang.get("cr")
                });
                this.comboBox2.SelectedIndex = selIdx;
            }
            {
                int selIdx = comboBox1.SelectedIndex;
                this.comboBox1.Items.Clear();
                // Same ten entries in the same order as comboBox2, so both location lists map an
                // index to the same position.
                this.comboBox1.Items.AddRange(new object[]
                {
                    lang.get("none"),
                    lang.get("tl"),
                    lang.get("tr"),
                    lang.get("bl"),
                    lang.get("br"),
                    lang.get("tc"),
                    lang.get("bc"),
                    lang.get("c"),
                    lang.get("cl"),
                    lang.get("cr")
                });
                this.comboBox1.SelectedIndex = selIdx;
            }

            this.button26.Text = lang.get("none");

            //Tool tips
            {
                // SetToolTip replaces any tooltip already set for a control, so calling this
                // method again with a new language overwrites the old text instead of adding to
                // it.
                this.toolTip1.SetToolTip(this.toolBarButton1, lang.get("tbar1"));
                this.toolTip1.SetToolTip(this.toolBarButton3, lang.get("tbar3"));
                this.toolTip1.SetToolTip(this.toolBarButton6, lang.get("tbar6"));
                this.toolTip1.SetToolTip(this.toolBarButton8, lang.get("tbar8"));
                this.toolTip1.SetToolTip(this.toolBarButton4, lang.get("tbar4"));
                this.toolTip1.SetToolTip(this.toolBarButton7, lang.get("tbar7"));

                this.toolTip1.SetToolTip(this.button9, lang.get("button9"));
                this.toolTip1.SetToolTip(this.button13, lang.get("button13"));
                this.toolTip1.SetToolTip(this.button12, lang.get("button12"));
                this.toolTip1.SetToolTip(this.button11, lang.get("button11"));

                this.toolTip1.SetToolTip(this.button1, lang.get("button1"));
                this.toolTip1.SetToolTip(this.button15, lang.get("button15"));
                this.toolTip1.SetToolTip(this.button16, lang.get("button16"));
                this.toolTip1.SetToolTip(this.button14, lang.get("button14"));

                this.toolTip1.SetToolTip(this.button10, lang.get("button10"));
                this.toolTip1.SetToolTip(this.button2, lang.get("button2"));
                this.toolTip1.SetToolTip(this.button3, lang.get("button3"));
                this.toolTip1.SetToolTip(this.button4, lang.get("button4"));
                this.toolTip1.SetToolTip(this.button5, lang.get("button5"));
                // button38 gets a tooltip again further down with the "button38" key, and that
                // later call decides the text it shows.
                this.toolTip1.SetToolTip(this.button38, lang.get("fullscreen"));
                // numericUpDown3 reuses the "tbox12" text that textBox12 also gets, and there is
                // no separate key for it.
                this.toolTip1.SetToolTip(this.numericUpDown3, lang.get("tbox12"));
                this.toolTip1.SetToolTip(this.numericUpDown4, lang.get("nmup3"));

                this.toolTip1.SetToolTip(this.textBox12, lang.get("tbox12"));
                this.toolTip1.SetToolTip(this.comboBox2, lang.get("chbox2"));   
                this.toolTip1.SetToolTip(this.textBox4, lang.get("tbox4"));    
                this.toolTip1.SetToolTip(this.trackBar1, lang.get("trbar1"));  
                this.toolTip1.SetToolTip(this.textBox2, lang.get("tbox2"));    
                this.toolTip1.SetToolTip(this.textBox3, lang.get("tbox3"));    
                this.toolTip1.SetToolTip(this.textBox1, lang.get("tbox1"));    
                this.toolTip1.SetToolTip(this.checkBox2, lang.get("cbox2"));
                this.toolTip1.SetToolTip(this.numericUpDown6, lang.get("nmup6"));
                this.toolTip1.SetToolTip(this.numericUpDown5, lang.get("nmup5"));
                this.toolTip1.SetToolTip(this.comboBox1, lang.get("cbox1"));
                this.toolTip1.SetToolTip(this.textBox5, lang.get("tbox5"));
                this.toolTip1.SetToolTip(this.trackBar2, lang.get("trbar2"));
                this.toolTip1.SetToolTip(this.textBox7, lang.get("tbox7"));
                this.toolTip1.SetToolTip(this.textBox6, lang.get("tbox6"));
                
                this.toolTip1.SetToolTip(this.pictureBox2, lang.get("pbox2"));
                this.toolTip1.SetToolTip(this.checkBox3, lang.get("cbox3"));

                this.toolTip1.SetToolTip(this.textBox17, lang.get("tbox17"));
                this.toolTip1.SetToolTip(this.textBox15, lang.get("tbox15")); 
                this.toolTip1.SetToolTip(this.comboBox3, lang.get("cobox3"));
                this.toolTip1.SetToolTip(this.textBox18, lang.get("tbox18"));

                this.toolTip1.SetToolTip(this.textBox19, lang.get("tbox19"));
                this.toolTip1.SetToolTip(this.checkedListBox1, lang.get("clbox1"));
                this.toolTip1.SetToolTip(this.comboBox4, lang.get("cbox4"));

                //checkBox1
                this.toolTip1.SetToolTip(this.checkBox1, lang.get("chbox1")); 

                // button5 was already given this same tooltip above, so this call sets the same
                // text again.
                this.toolTip1.SetToolTip(this.button5, lang.get("button5"));    
                this.toolTip1.SetToolTip(this.button38, lang.get("button38"));   
                this.toolTip1.SetToolTip(this.button7, lang.get("button7")); 

                // checkBox5
                this.toolTip1.SetToolTip(this.checkBox5, lang.get("cbox5")); 
                this.toolTip1.SetToolTip(this.radioButton1, lang.get("rbutton1")); 
                this.toolTip1.SetToolTip(this.radioButton2, lang.get("rbutton2")); 
                this.toolTip1.SetToolTip(this.button27, lang.get("button27")); 
                this.toolTip1.SetToolTip(this.checkBox6, lang.get("cbox6"));
                this.toolTip1.SetToolTip(this.checkBox11, lang.get("cbox11"));
                this.toolTip1.SetToolTip(this.checkBox10, lang.get("cbox10"));
                // checkBox4 uses the key "cbox42", not "cbox4". "cbox4" belongs to comboBox4.
                this.toolTip1.SetToolTip(this.checkBox4, lang.get("cbox42"));
                this.toolTip1.SetToolTip(this.button16, lang.get("button16"));
                this.toolTip1.SetToolTip(this.numericUpDown2, lang.get("nmup2"));
                // textAlign2 shares the "nmup2" tooltip with numericUpDown2, and textAlign1 with
                // numericUpDown1 does the same below.
                this.toolTip1.SetToolTip(this.textAlign2, lang.get("nmup2"));
                
                //checkBox7
                this.toolTip1.SetToolTip(this.checkBox7, lang.get("cbox6")); 
                this.toolTip1.SetToolTip(this.checkBox8, lang.get("cbox11"));
                this.toolTip1.SetToolTip(this.checkBox9, lang.get("cbox10"));

                //numericUpDown1
                this.toolTip1.SetToolTip(this.numericUpDown1, lang.get("nmup2")); 
                this.toolTip1.SetToolTip(this.textAlign1, lang.get("nmup2")); 
            }
            // End Tool tips
        }

        /// <summary>
        /// Points lang at English.xml in a "lang" folder beside the executable, registers each
        /// expected key, and then reads the file. Only the keys in this array are registered before
        /// ReadLangFile runs.
        /// </summary>
        private void SetLanguage()
        {
            // The executable's folder is taken by cutting ExecutablePath at its last directory
            // separator, as SaveTrialData does.
            string sStartupPath = Application.ExecutablePath;
            int nIdx = Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar);
            sStartupPath = sStartupPath.Substring(0, nIdx);
            lang.filename = sStartupPath + "\\lang\\English.xml";
            // Keys are matched as exact strings against the lang.get calls in SetControlLangText. A
            // key must be renamed in both places, spelled exactly as here.
            string[] sa = new string[]{
 "name",
 "start",
 "stop",
 "resume",
 "save_settings",
 "load_settings",
 "save_as",
 "save_as_default",
 "preferences",
 "about",
 "donate",
 "preview",
 "text_watermark",
 "image_watermark",
 "input_files",
 "output_properties",
 "autorefresh",
 "fullscreen",
 "refresh",
 "exif_info",

 "browse",
 "filter",
 "check_all",
 "uncheck_all",
 "all_supported_types",
 "files",
 "location",
 "transparency",
 "rotation",
 "degrees",
 "enable_effects",
 "text_border",
 "drop_shadow",
 "effect_color",
 "horizontal_tiling",
 "vertical_tiling",
 "fit_inside_image",
 "horizontal_tile_space",
 "vertical_tile_space",
 "font",
 "color",
 "scale",
 "antyaliasing",
 "advanced",
 "apply_text_to_image",
 "apply_watermark_to_image",
 "horz",
 "vert",
 "path",
 "image_format",
 "keep_original_format",
 "change_format_to",
 "quality",
 "preserve_exif",
 "click_to_load_watermark",
 "output_name",
 "write_output_to_same_dir",
 "write_output_to_diff_dir",
 "resize_output",
 "absolute_size",
 "relative_size",
 "pixels",
 "preserve_aspect",
 "generate_thumbs",
 "width",
 "height",
 "turn_off_scale",
 "scale_if_exceeds",
 "always_scale",
 "scale_to_size_image",
 "ok",
 "cancel",

 "exif_information_for",

 "appearance",
 "window_opacity",
 "save_state_at_exit",
 "load_at_startup",
 "display_message_custom",
 "if_file_exists",
 "checking_a_file",
 "language_type",
 "application_lang",
 
 "reset_all_settings",
 "date",
 "filename",
 "photograph_creation",
 "date_format",
 "time_format",
 "output_format",
 "insert",
 "example",
 "file_creation_date",
 "file_mod_date",
 "last_file_access",
 "current_date",
 "directory_creation_date",
 "file",
 "directory",
 "full_path_to_a_file",
 "none",
 "time",
 "insert_title",
 "format",
 "adjustdialog_title",
 "close",
 "exif_title",
 "field",
 "value",
 "all_formats" ,
 "bitmap_files",
 "gif_files",
 "jpeg_files" ,
 "tiff_files" ,
 "png_files" ,
  "tl",
  "tr",
  "bl",
  "br",
  "c",
  "tc",
  "bc",
  "cl",
  "cr",
  "language",
  "app_behave",
  "save",
  "preference_title",
  "ask_for_action",
  "overwrite",
  "skip",
  "rename",
  "single_click",
  "double_click",
  "wmarking_results" ,
  "stat" ,
  "input_files2" ,
  "output_files2" ,
  "result" ,
  "errors" ,
  "save_logs" ,
  "watermarked" ,
  "mse" ,
  "skipped" ,
  "done" ,
  "open_dir" ,
  "show_logs" ,
  "time_elapsed" ,
  "watermarking" ,
  "watermark_title" ,
  "error" ,
  "out_of" ,
  "errorsemicolon" ,
  "filesemicolon" ,
  "formoverwrite_title",
  "remember_choice",
  "developed_by",
  "version_n",
  "about_title" ,
  "register" ,
  "website" ,
  "tbar1" ,
  "tbar3" ,
  "tbar6" ,
  "tbar8" ,
  "tbar4" ,
  "tbar7" ,
  "button2" ,
  "button3" ,
  "button4" ,
  "button1" ,
  "button9" ,
  "button10",
  "button11" ,
  "button12" ,
  "button13" ,
  "button14" ,
  "button15" ,
  "button16" ,
  "nmup3" ,
  "tbox12",
  "combo2" ,
  "tbox4" ,
  "trbar1" ,
  "tbox2" ,
  "tbox3" ,
  "tbox1" ,
  "cbox2" ,
  "nmup6" ,
  "nmup5" ,
  "cbox1" ,
  "tbox5" ,
  "trbar2" ,
  "tbox7" ,
  "tbox6" ,
  "pbox2" ,
  "cbox3",
  "tbox17" ,
  "tbox15" ,
  "cobox3" ,
  "tbox18" ,
  "tbox19" ,
  "clbox1" ,
  "cbox4" ,
  "chbox1" ,
  "button5" ,
  "button38" ,
  "button7" ,
  "cbox5" ,
  "rbutton1" ,
  "rbutton2" ,
  "button27" ,
  "cbox6" ,
  "cbox11" ,
  "cbox10" ,
  "cbox42" ,
  "nmup2",
  "chbox2",
  "update",
  "autoupdate",
  "check_update_now"
            };

            // Every key is added before ReadLangFile runs, so the file is read with the full key
            // set already registered.
            foreach (string s in sa)
            {
                lang.AddKey(s);
            }
            lang.ReadLangFile();
        }
        
		private void trackBar1_ChangeUICues(object sender, UICuesEventArgs e)
		{
		
		}

        public void SetPreviousSize()
        {
        }

        public void setScale()
        {
        }

        /// <summary>
        /// Overwrites the displayed text of the ten location entries in comboBox2 and comboBox1 by
        /// index, without changing the selection. Both lists must already hold at least ten items,
        /// as SetControlLangText fills them, or the indexer throws.
        /// </summary>
        private void SetLangPL()
        {
            comboBox2.Items[0] = "Brak";
            comboBox2.Items[1] = "Góra lewo";
            comboBox2.Items[2] = "Góra prawo";
            comboBox2.Items[3] = "Dół lewo";
            comboBox2.Items[4] = "Dół prawo";
            comboBox2.Items[5] = "Góra środek";
            comboBox2.Items[6] = "Dół środek";
            comboBox2.Items[7] = "Środek";
            comboBox2.Items[8] = "Środek lewo";
            comboBox2.Items[9] = "Środek prawo";

            // comboBox1 gets the same strings at the same indexes as comboBox2, matching the
            // shared entry order.
            comboBox1.Items[0] = "Brak";
            comboBox1.Items[1] = "Góra lewo";
            comboBox1.Items[2] = "Góra prawo";
            comboBox1.Items[3] = "Dół lewo";
            comboBox1.Items[4] = "Dół prawo";
            comboBox1.Items[5] = "Góra środek";
            comboBox1.Items[6] = "Dół środek";
            comboBox1.Items[7] = "Środek";
            comboBox1.Items[8] = "Środek lewo";
            comboBox1.Items[9] = "Środek prawo";
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The standard designer dispose pattern: managed components are disposed only when
        /// disposing is true, and base.Dispose is always called afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer created no components needing disposal, so it
            // is checked before use.
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        #endregion
    }
}
