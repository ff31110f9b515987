/*
 * Builds and starts the main watermarking window. The fields hold the designer controls, the
 * helper dialogs and the shared WaterMark settings object, and both constructors run InitForm.
 * InitForm runs on the UI thread behind a splash screen: it creates the controls, fills wm with
 * default font, colour, anchor and folder values, creates the per-user home folder, writes a main
 * config on a first start, reads the main and watermark settings, checks the trial and applies the
 * chosen language to every dialog. Order matters: controls must exist before defaults are written
 * to them, settings are read before the language is pushed out, and the title is set before the
 * about box copies it. The remaining methods register the .min file type and merge trial values,
 * kept in two separate files, into the static Version fields.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Web;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Security.Cryptography;
using System.Diagnostics;

using UIComponents;
using Microsoft.Win32;
using TextAlignCtrl;
using System.Runtime.CompilerServices;


namespace MarkITNow
{
	public partial class Form1 : System.Windows.Forms.Form
	{
        public Size s1;
        public Size s2;
        public Size s3;
        public Size s4;
        public Size s5;
        public Size s6;
        public Size s7;
        public Point p1;
        public Point p2;
        public Point p3;
        public Point p4;
        public Point p5;
        public Point p6;
        public Point p7;

        private bool bProcessing = false; //processing activ flag

		/// <summary>
		/// English position labels. An index here and in AlignNames2 names the same position, for
		/// the eight indices both arrays share.
		/// </summary>
		private string[] AlignNames=new string[10]{"None","Top Left","Top Right","Bottom Left","Bottom Right","Top middle","Bottom middle","Center","Middle Left","Middle Right"};
		private string[] AlignNames2=new string[8]{"Brak","Górne lewo","Górne prawo","Dolne lewo","Dolne prawo","Środkowa góra","Środkowy dół","Środek"};	
		#region Vars
		private System.Windows.Forms.TextBox textBox1;
		
		private ColorDialog cDialog=new ColorDialog();
		
		public SizeF size_ratio=new SizeF(0.85f,0.75f);
		public System.Diagnostics.Stopwatch sWatch=new System.Diagnostics.Stopwatch();
		/// <summary>
		/// Set only by the path constructor. InitForm passes it to ReadConfig and shows the part
		/// after the last backslash in the window title.
		/// </summary>
		public string configFile=string.Empty;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// One Language instance is passed to SetControlLangText and to the SetLanguage method of
		/// every dialog, so all windows read their texts from the same object.
		/// </summary>
		private Language lang=new Language();
		public string currentFile;
		private System.Drawing.Image Imagek;
        /// <summary>
        /// Holds every watermark setting. InitForm creates it before writing any defaults, and
        /// gradientForm is given this same reference.
        /// </summary>
        public WaterMark wm;

		private float AspectRatio=1f;
		private float AspectRatio2=1f;
		public float fAspectRatio=1f;
		public float fAspectRatio2=1f;
		private System.Windows.Forms.FontDialog fontDialog;
		public bool bMouseUp2=true;
		public bool bMouseUp=true;
		
        private ColorDialog cdlg = new ColorDialog();
        private System.Windows.Forms.TextBox textBox4;
        
		public int moveStep=10;
		public int moveStep2=10;
		public int icheckindex=-1;
		public int trans;
		
		public bool bAnyImageLoaded;
		/// <summary>
		/// Built in InitForm as LocalApplicationData plus "\Mark IT Now". mainconfig.xml and
		/// wmsettings.xml are looked up inside this folder.
		/// </summary>
		public string strHomeDirectory;
		/// <summary>
		/// Index into the two-element English/Polish string arrays in InitForm; 1 also triggers
		/// SetLangPL. Its default is 0, so the first-start block, which runs before ReadMainConfig,
		/// hands 0 to the dialogs.
		/// </summary>
		private int language;

		private System.Windows.Forms.TextBox textBox5;
		private System.Windows.Forms.TextBox textBox6;
		private System.Windows.Forms.TextBox textBox7;
		private System.Windows.Forms.Button button10;
		
		private System.Windows.Forms.CheckBox checkBox3;
        

		private ComponentResourceManager resources;

		private Image Imagek2;
		private bool bAutoRefresh;
		private bool Scrolled;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.ComboBox comboBox2;
		public System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.TextBox textBox13;
		private System.Windows.Forms.TextBox textBox14;
		private System.Windows.Forms.TextBox textBox16;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.RadioButton radioButton5;
		private System.Windows.Forms.RadioButton radioButton6;
		private System.Windows.Forms.ComboBox comboBox3;
		private System.Windows.Forms.TextBox textBox18;
		private System.Windows.Forms.Label label1;
		private UIComponents.ImageSet MediaItemImageSet;
		private bool Scrolled2;
		private System.Windows.Forms.FolderBrowserDialog fld;
		private System.Windows.Forms.FolderBrowserDialog fldthumb;
		private System.Windows.Forms.ImageList imageList2;

        /// <summary>
        /// True when a settings file path was given. InitForm then skips the parameterless
        /// ReadConfig, calls ReadConfig(configFile) instead and puts that file's name in the title.
        /// </summary>
        public bool readConfig = false;

		private System.Windows.Forms.FolderBrowserDialog outfld;

		/// <summary>
		/// Its checkBox2 decides whether wmsettings.xml is written and read at start, and its
		/// checkBox3 decides whether the silent update check runs.
		/// </summary>
		private Form2 formPreferences;
		private Framework.Controls.XpProgressBar xpProg;
		private Form3 aboutDlg;
		public bool bStop=false;
		/// <summary>
		/// fileMarked, fileSkipped and fileGeneral, together with mins and secs, are all reset to
		/// zero by InitForm.
		/// </summary>
		private int fileMarked=0;
		private int fileSkipped=0;
		private int fileGeneral=0;
		private int mins=0;
		private int secs=0;
		private bool bOnce=false;
		private System.Windows.Forms.ContextMenu contextMenu2;
		private System.Windows.Forms.SaveFileDialog fld2;
		private System.Windows.Forms.OpenFileDialog fld3;
		public Form6 fsForm=new Form6();
		private Form4 formOverwrite;
		private bool bScale=false;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox12;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox textBox12;
		private System.Windows.Forms.ImageList imageList3;
		
		private System.Windows.Forms.Button toolBarButton1;
		private System.Windows.Forms.Button toolBarButton3;
		private System.Windows.Forms.Button toolBarButton6;
		private System.Windows.Forms.Button toolBarButton8;
		public System.Windows.Forms.Button toolBarButton4;
		private System.Windows.Forms.Button toolBarButton7;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Button button11;

		private QAlbum.ScalablePictureBox pictureBox1;
		private System.Windows.Forms.CheckBox checkBox1;
		
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button4;
		
		
		private System.Windows.Forms.ComboBox comboBox4;
		
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.TextBox textBox19;
		private System.Windows.Forms.CheckedListBox checkedListBox1;
		private System.Windows.Forms.Label label11;
		private Form5 formLog=new Form5();
		private ShowAdjustForm adjustDialog=new ShowAdjustForm();
		private GradientForm gradientForm=new GradientForm();
		private System.Windows.Forms.Button button9;
		private System.Windows.Forms.Button button12;
		private System.Windows.Forms.Button button13;
		private System.Windows.Forms.ImageList imageList4;
		private System.Windows.Forms.ImageList imageList5;
		private System.Windows.Forms.Button button14;
		private System.Windows.Forms.Button button15;
		private System.Windows.Forms.ToolTip toolTip2;
		private System.Windows.Forms.Button button16;
        private QAlbum.ScalablePictureBox pictureBox2;
        private UIComponents.ItemLayoutPanel itemLayoutPanel1;
        private UIComponents.XPPanel xpPanel2;
        private UIComponents.XPPanel xpPanel1;
        private UIComponents.XPPanel xpPanel3;
        private UIComponents.ItemLayoutPanel itemLayoutPanel2;
        private UIComponents.XPPanel xpPanel5;
        private UIComponents.XPPanel xpPanel6;
        private UIComponents.ImageSet imageSet1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button23;
        private System.Windows.Forms.Button button24;
        private System.Windows.Forms.Button button25;
        private System.Windows.Forms.Button button20;
        private System.Windows.Forms.Button button21;
        private System.Windows.Forms.Button button22;
        private System.Windows.Forms.Button button19;
        private System.Windows.Forms.Button button18;
        private System.Windows.Forms.Button button17;
        private System.Windows.Forms.Button button26;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button button28;
        private System.Windows.Forms.Button button29;
        private System.Windows.Forms.Button button30;
        private System.Windows.Forms.Button button31;
        private System.Windows.Forms.Button button32;
        private System.Windows.Forms.Button button33;
        private System.Windows.Forms.Button button34;
        private System.Windows.Forms.Button button35;
        private System.Windows.Forms.Button button36;
        private System.Windows.Forms.Button button37;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox textBox21;
        private System.Windows.Forms.TextBox textBox20;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Button button27;
        private System.Windows.Forms.Button button38;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private TextAlign textAlign1;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private TextAlign textAlign2;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.Label label27;

		public bool toRefresh;

        private System.Windows.Forms.NumericUpDown numericUpDown4;
        private System.Windows.Forms.NumericUpDown numericUpDown3;
        private System.Windows.Forms.Button button42;
        private System.Windows.Forms.Button button41;
        private System.Windows.Forms.Button button40;
        private System.Windows.Forms.Button button39;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Label label23;
        private Dotnetrix.Controls.TrackBar trackBar1;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.NumericUpDown numericUpDown5;
        private Dotnetrix.Controls.TrackBar trackBar2;
        private System.Windows.Forms.Button button43;
        private System.Windows.Forms.Button button44;
        private System.Windows.Forms.Button button45;
        private System.Windows.Forms.Button button46;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.NumericUpDown numericUpDown6;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel17;
        private System.Windows.Forms.CheckBox checkBox8;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.TextBox textBox9;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.Panel panel18;
        private System.Windows.Forms.CheckBox checkBox9;
        private System.Windows.Forms.CheckBox checkBox10;
        private System.Windows.Forms.CheckBox checkBox11;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.TextBox textBox17;
        private System.Windows.Forms.TextBox textBox15;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel19;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel panel20;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel panel21;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.RadioButton radioButton9;
        private System.Windows.Forms.RadioButton radioButton10;
        private System.Windows.Forms.TextBox textBox11;
        private System.Windows.Forms.TextBox textBox22;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.NumericUpDown numericUpDown8;
        private System.Windows.Forms.NumericUpDown numericUpDown7;
        private System.Windows.Forms.RadioButton radioButton7;
        private System.Windows.Forms.CheckBox checkBox12;
        private System.Windows.Forms.RadioButton radioButton11;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.NumericUpDown numericUpDown9;
        private System.Windows.Forms.NumericUpDown numericUpDown10;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.CheckBox checkBox14;
        private System.Windows.Forms.CheckBox checkBox13;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.NumericUpDown numericUpDown11;
        private System.Windows.Forms.NumericUpDown numericUpDown12;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.CheckBox checkBox15;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.NumericUpDown numericUpDown13;
        private System.Windows.Forms.NumericUpDown numericUpDown14;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Panel panel22;
        private System.Windows.Forms.CheckBox checkBox16;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label54;
        private Splash2 splash;

        private System.Windows.Forms.Timer tim;
        public int dontchange_1 = 0;
        public int dontchange_2 = 0;
        public int dontchange_11 = 0;
        public int dontchange_22 = 0;

        /// <summary>
        /// Created in InitForm with a 100 ms interval and tTimer_Tick as its handler. InitForm
        /// itself does not start it.
        /// </summary>
        private System.Windows.Forms.Timer tTimer;
        private Brush brushPanel;
        private bool bPanel1;
        private bool bPanel5;
        private System.Windows.Forms.Timer timerMove;
        private System.Windows.Forms.Timer timerStart;
        private int action;
        public bool icheck;
        private System.Windows.Forms.Timer timerStart2;
        private System.Windows.Forms.Timer timerMove2;
        private bool bAbs1;
        private bool bAbs2;
        private bool bRel1;
        private bool bRel2;
        private bool bAbs1a;
        private bool bAbs2a;
		#endregion

        /// <summary>
        /// Win32 SendMessage import. It sends a message to a window handle and returns that
        /// window's result.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Handed to aboutDlg. Its PopUp is shown at the end of InitForm when Version.CanRun
		/// returns false.
		/// </summary>
		TrialForm trial=new TrialForm();
        MetaDaneForm meta = new MetaDaneForm();

        

		/// <summary>
		/// Used when a settings file path is supplied. readConfig and configFile are set before
		/// InitForm so that InitForm loads this path and names it in the title instead of
		/// "(default)".
		/// </summary>
		public Form1(bool readConf, string path)
		{

            readConfig = true;
            configFile = path;           

            InitForm();


           
		}
		/// <summary>
		/// Field initializers run before either constructor body, so pForm already exists when
		/// InitForm subscribes to its events.
		/// </summary>
		public ShowProgressForm pForm=new ShowProgressForm();

		/// <summary>
		/// readConfig keeps its false default here, so InitForm reads the default wmsettings.xml
		/// when preferences allow it.
		/// </summary>
		public Form1()
		{

            InitForm();
		
		}

		/// <summary>
		/// Shared start-up sequence for both constructors. The splash must be shown first because
		/// the following lines write to splash.progressBar1 and splash.label3.
		/// </summary>
		public void InitForm() {
			ShowSplash();
			
			// Styles are set before InitializeComponent so they are in place before any control is
			// created.
			SetStyle(ControlStyles.SupportsTransparentBackColor,true);

			SetStyle(ControlStyles.OptimizedDoubleBuffer,true);
			
			
			// The splash bar steps through 1 to 5 as each stage below finishes.
			splash.progressBar1.Value=1;
			splash.label3.Text="Initilizing components..";
            // Pumps pending window messages so the splash repaints. Every stage runs on the UI
            // thread, and without these calls the splash would stay blank until InitForm returns.
            Application.DoEvents();
			
			InitializeComponent(); //init components

            Application.DoEvents();

			splash.progressBar1.Value=2;
			splash.label3.Text="Initilizing data..";
            Application.DoEvents();

			// Designer controls exist only after InitializeComponent, so every control default
			// below must come after that call.
			comboBox4.SelectedIndex=0;
			
			
			// Only the first side panel starts open; the other two start collapsed.
			xpPanel1.PanelState=XPPanelState.Expanded;
			
			xpPanel2.PanelState=XPPanelState.Collapsed;
			xpPanel3.PanelState=XPPanelState.Collapsed;
			
			
			SetStyle(ControlStyles.DoubleBuffer,true);
            trackBar1.ChangeUICues += new UICuesEventHandler(trackBar1_ChangeUICues);

			comboBox2.DroppedDown=false;

			

			bAnyImageLoaded=false;
			

			fld3=new OpenFileDialog();
			
			fld2=new SaveFileDialog();


			fldthumb=new FolderBrowserDialog();

			
		    
			// Resets the run counters and the elapsed-time fields before any processing can start.
			bOnce=false;
			fileMarked=0;
			fileGeneral=0;
			fileSkipped=0;
			secs=0;
			mins=0;
			
			textAlign2.str="Text";
			textAlign1.str="Image";
			
			fld=new FolderBrowserDialog();
			aboutDlg=new Form3();

			// pForm is already built by its field initializer, so these handlers can be attached
			// here.
			pForm.FormClosed+=new FormClosedEventHandler(pForm_FormClosed);
			pForm.VisibleChanged+=new EventHandler(pForm_VisibleChanged);
			formOverwrite=new Form4();
			

			tTimer=new System.Windows.Forms.Timer();
			tTimer.Interval=100;
			tTimer.Tick+=new EventHandler(tTimer_Tick);

            
            wm=new WaterMark();
			
			fontDialog=new FontDialog();

			// Default watermark font is Arial Black at 32 points.
			wm.wmFontW=new Font("Arial Black",32);
            // The dialog, wmFontW and wmFontOrignal all start with the same Font instance.
            fontDialog.Font = wm.wmFontW;
			wm.wmFontOrignal=wm.wmFontW;
							
			// Alpha 135 of 255, about 53 % opaque, for the text colour and 170 for the border.
			// wmColorW is overwritten again further down with gradientForm.color1.
			wm.wmColorW=Color.FromArgb(135,0,0,0);
			wm.wmColorBorder=Color.FromArgb(170,0,0,0);
			wm.bBorder=false;
			wm.bShadow=false;
						
			currentFile="";
			
			// Starts at 135, the same value as the alpha of the default text colour set above.
			trans=135;
			
			textBox4.Text=("50 %");
			
			trackBar1.Scroll+=new EventHandler(trackBar1_Scroll);
		
			bAutoRefresh=true;
			Scrolled=false;
			Scrolled2=false;
			
			pictureBox2.MouseHover+=new EventHandler(pictureBox2_MouseHover);
			
			// Text watermarking is on by default.
			wm.bWaterMarkText=true;
			
			// The text watermark is anchored at the centre with a zero horizontal offset.
			wm.aText=new Anchor();
			wm.aText.aType=MarkITNow.Anchor.Type.CENTER;
			wm.aText.fAlignH=0.0f;
			wm.aText.fAlignH=0.0f;
			wm.scaletype=0;
			wm.scalenum=100;
			

			// The image watermark is anchored at the centre with both offsets at zero. No
			// watermark image is loaded yet.
			wm.aImage=new Anchor();
			wm.aImage.aType=MarkITNow.Anchor.Type.CENTER;
			wm.aImage.fAlignV=0.0f;
			wm.aImage.fAlignH=0.0f;
			wm.bWaterMarkLoaded=false;

            // Rotation starts at zero for both text and image, and both image scale factors start
            // at 1.0.
            wm.rotateText = 0;
			wm.rotateImage=0.0f;

            wm.imageScaleX = 1.0f;
            wm.imageScaleY = 1.0f;

			// Thumbnails default to the user's My Pictures folder, named with the "_thumb" suffix.
			wm.sThumbDirr=Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
			wm.sThumbSuffix="_thumb";

			// Default folders. textBox19 is also the folder that the preview caption below
			// combines with the first file name in checkedListBox1.
			textBox11.Text=Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
			textBox15.Text=Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			textBox19.Text=Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);			


			adjustDialog.scaletype=0;
			// gradientForm edits the same wm object. radioButton2 is checked before the colours,
			// the mode and the radioButton1 state are copied, so wm receives whatever gradientForm
			// holds in that state.
			gradientForm.wm=wm;

			gradientForm.radioButton2.Checked=true;
			wm.wmColorW1=gradientForm.color2;
			wm.wmColorW2=gradientForm.color3;
			wm.wmColorW=gradientForm.color1;
			wm.linmode=gradientForm.linMode;
			wm.bRegularColor=gradientForm.radioButton1.Checked;
			
			comboBox3.SelectedIndex=0;
			textBox18.Enabled=false;
			
			
			comboBox1.SelectedIndex=0;
			comboBox2.SelectedIndex=0;
			
			formPreferences=new Form2();
			// Back reference so the preferences dialog can reach the main form.
			formPreferences.mainForm=this;

			
			
			pForm.label14.Text="";
			pForm.label15.Text="";
			

			// X comes from textBox7 and Y from textBox6. int.Parse throws if either box is empty
			// or not an integer, which would stop InitForm here.
			wm.imagePointW=new Point(int.Parse(textBox7.Text),int.Parse(textBox6.Text));


			strHomeDirectory=Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)+"\\Mark IT Now";

			

			xpProg=new Framework.Controls.XpProgressBar();
			xpProg.GradientStyle =Framework.Controls.GradientMode.Vertical;
			xpProg.SteepDistance =0;
			xpProg.SteepWidth =2;
			xpProg.TabIndex=60;
			xpProg.TextShadowAlpha=100;
			
			// Turns off the cross-thread access exception for every control in the process, so
			// other threads can touch controls without raising it.
			Control.CheckForIllegalCrossThreadCalls=false;
			
			outfld=new FolderBrowserDialog();
			

			contextMenu1=new ContextMenu();
			
			contextMenu2=new ContextMenu();
			
			splash.label3.Text="Initilizing data.. done";
            Application.DoEvents();
		
		
			splash.progressBar1.Value=3;
			splash.label3.Text="Loading application settings..";
            Application.DoEvents();

			// GetFiles throws when the folder is missing. The catch accepts any exception, creates
			// the folder and registers the .min association, so this happens whenever the folder
			// cannot be listed, as on a first start.
			try 
			{
				System.IO.DirectoryInfo dd=new DirectoryInfo(strHomeDirectory);
			
				dd.GetFiles();
			}
			catch 
			{			
				System.IO.Directory.CreateDirectory(strHomeDirectory);
                AssociateFiles();
			}

            // Shrinks a window that is larger than the primary screen. For example, on a 1024x768
            // screen the form becomes 999x728 with scroll bars enabled.
            if (Screen.PrimaryScreen.Bounds.Width < Width || Screen.PrimaryScreen.Bounds.Height < Height)
            {
                Width = Screen.PrimaryScreen.Bounds.Width - 25;
                Height = Screen.PrimaryScreen.Bounds.Height - 40;
                AutoScroll = true;
            }

			// First-start branch, taken when no mainconfig.xml exists. The dialogs get the field's
			// default language, because ReadMainConfig has not run yet.
			if (!FileExists(strHomeDirectory+"\\mainconfig.xml"))
			{


				formLog.language=language;
				formOverwrite.language=language;
				formOverwrite.init2();
				aboutDlg.language=language;
				formPreferences.language=language;
				wm.language=language;
				


				// CreateDirectory does nothing when the folder already exists, so this is harmless
				// after the catch above.
				System.IO.Directory.CreateDirectory(strHomeDirectory);

				checkBox5.Checked=false;
				
				wm.bBorder=false;
				wm.bShadow=false;

				SaveMainConfig();
				
				try 
				{
					// Opens Manual\manual.html from the executable's folder with the system's
					// default handler. Any failure is ignored so a missing manual does not stop
					// start-up.
					System.Diagnostics.Process.Start(System.Windows.Forms.Application.ExecutablePath.Substring(0,System.Windows.Forms.Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar))+"\\Manual\\manual.html");
				}
				catch 
				{}

				
				
				// Records the install and last-access dates only on this first start.
				SaveInstallDate();
				SaveLastAccessDate();				
			}


			splash.progressBar1.Value=4;
			splash.label3.Text="Loading watermark settings..";
            Application.DoEvents();
		
			// Runs after the first-start block, so on a first start it reads the main config file
			// that was just saved.
			ReadMainConfig();
			

			//if it can save file then we save
			if (formPreferences.checkBox2.Checked)
			{
				// A missing wmsettings.xml is first written from the current defaults, so the
				// following ReadConfig always has a file to load.
				if (!FileExists(strHomeDirectory+"\\wmsettings.xml"))
				{
					SaveConfig();
				}
                // Skipped for the path constructor, which loads its own file with
                // ReadConfig(configFile) below.
                if (!readConfig)
                {
                    ReadConfig();
                }
			}

			// The trial is checked before the titles below show its days left.
			Version.RegChanged+=new Version.RegistrationChanged(Version_RegChanged);

			TrialDataCheck();

            // For example, configFile "C:\Marks\logo.min" puts "(logo.min)" at the end of the
            // title.
            if (readConfig)
            {
                ReadConfig(configFile);
                if (Version.bRegistered)
                {
                    this.Text = "Mark IT Now " + Version._version + " - Full version (" + configFile.Substring(configFile.LastIndexOf('\\')+1) + ")";
                }
                else
                {
                    this.Text = "Mark IT Now " + Version._version + " - Trial - " + Version.daysLeft + " days left (" + configFile.Substring(configFile.LastIndexOf('\\') + 1) + ")";
                }
                readConfig = true;
            }

			// Repeated after ReadMainConfig so that every dialog and wm receive the language
			// loaded from the main config, not the default.
			formLog.language=language;
			formOverwrite.language=language;
			formOverwrite.init2();
			aboutDlg.language=language;
			formPreferences.language=language;
			wm.language=language;
			
			// Index 0 is English and 1 is Polish. A language value outside 0 or 1 would throw
			// IndexOutOfRangeException in the lookups below.
			MenuItem[] saveItems = new MenuItem[2];
			MenuItem[] loadItems = new MenuItem[2];
			
			saveItems[0]=new MenuItem();
			String[] str1=new String []{"Save as default","Zapisz jako domyślny"};
			saveItems[0].Text=str1[language];
			saveItems[0].Index=0;

			saveItems[0].Click+=new EventHandler(saveDefaultItem_Click);

			saveItems[1]=new MenuItem();
			String[] str2=new String []{"Save as ...","Zapisz jako ..."};
			saveItems[1].Text=str2[language];
			saveItems[1].Index=1;

			saveItems[1].Click+=new EventHandler(saveAsItem_Click);

			loadItems[0]=new MenuItem();
			String[] str3=new String []{"Load default file","Załaduj domyslny plik"};
			loadItems[0].Text=str3[language];
			loadItems[0].Index=0;

			loadItems[0].Click+=new EventHandler(loadDefaultItem_Click);

			loadItems[1]=new MenuItem();
			String[] str4=new String []{"Load file ...","Załaduj plik ..."};
			loadItems[1].Text=str4[language];
			loadItems[1].Index=1;

			loadItems[1].Click+=new EventHandler(loadFileItem_Click);

			aboutDlg.trial=trial;

			
			// contextMenu2 carries the two save items and contextMenu1 the two load items.
			this.contextMenu2.MenuItems.AddRange(saveItems);
			this.contextMenu1.MenuItems.AddRange(loadItems);

			// Shows the font family at 10 points with the rounded size. The defaults above give
			// "Arial Black,32".
			label23.Font=new Font(wm.wmFontW.FontFamily,10);
			label23.Text=wm.wmFontW.FontFamily.Name+","+Math.Round(wm.wmFontW.Size);

			// SetLangPL runs after the shared texts are applied, so the Polish texts take
			// precedence when language is 1.
			SetLanguage();			
			SetControlLangText(lang);
			if (language==1) SetLangPL();

			meta.SetLanguage(lang);
			adjustDialog.SetLanguage(lang);

			formPreferences.SetLanguage(lang);
			pForm.SetLanguage(lang);
			formLog.SetLanguage(lang);
			formOverwrite.SetLanguage(lang);
			aboutDlg.SetLanguage(lang);
		
			splash.progressBar1.Value=5;
			splash.label3.Text="Loading finished..";
            Application.DoEvents();

			// The preview caption shows the first listed file and its size. Any error, such as a
			// missing file, leaves the caption unchanged.
			if (checkedListBox1.Items.Count>0)
			{
				try 
				{
					long flen=new System.IO.FileInfo(textBox19.Text+"\\"+checkedListBox1.Items[0].ToString()).Length;
					xpPanel5.Caption=lang.get("preview")+" - "+checkedListBox1.Items[0].ToString()+" "+FormatToSize(flen);
				}
				catch 
				{
				}
			}

			// Title for the default settings. It is built only here or in the readConfig branch
			// above, never in both.
			if (!readConfig)
            {
                if (Version.bRegistered)
                {
                    this.Text = "Mark IT Now " + Version._version + " - Full version (default)";
                }
                else
                {
                    this.Text = "Mark IT Now " + Version._version + " - Trial - " + Version.daysLeft + " days left (default)";
                }
            }			


			
			// Copied after the title is final, so the about box shows the same registration state.
			aboutDlg.label3.Text=this.Text;

			UpdateScaleLabel();
			// When the trial has run out, the trial popup is shown and the update check is
			// skipped. Otherwise UpdateApp runs silently if preferences enable it.
			if (!Version.CanRun())
			{
				trial.PopUp();
				
			}
			else
			{
                
				if (formPreferences.checkBox3.Checked)
					//run update checking
				{					
					UpdateApp.silent=true;
					UpdateApp.UpdateNow();
                    
				}
			}
		}

		/// <summary>
		/// Creates a new splash window on each call. InitForm relies on splash being set before it
		/// writes progress to it.
		/// </summary>
		private void ShowSplash() {
			splash = new Splash2();
			splash.Show();

		}

        /// <summary>
        /// Registers the "MarkITNow" class in the user's classes (HKEY_CURRENT_USER\Software\Classes,
        /// which HKEY_CLASSES_ROOT shows and a standard user may write) with an open command of
        /// "&quot;&lt;exe&gt;&quot; &quot;%1&quot;", quoted for paths with spaces, and maps the ".min"
        /// extension to it. Opening a .min file therefore starts the program with that path as its
        /// argument. This only runs from the catch below, when the home directory could not be listed.
        /// </summary>
        private void AssociateFiles()
        {
            string keyName = "MarkITNow";
            string appName = "Mark IT Now!";
            // CreateSubKey opens the key when it already exists, so running this again overwrites
            // the same values rather than failing.
            RegistryKey rk = Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + keyName);
            rk.SetValue("", appName);

            // Each CreateSubKey returns the child key, so rk walks down to shell\open\command,
            // where the launch command is stored.
            rk = rk.CreateSubKey("shell");
            rk = rk.CreateSubKey("open");
            rk = rk.CreateSubKey("command");

            rk.SetValue("", "\"" + Application.ExecutablePath + "\" \"%1\"");

            keyName = ".min";
            appName = "MarkITNow";

            // The default value of .min names the class registered above, linking the extension to
            // its open command.
            rk = Registry.CurrentUser.CreateSubKey("Software\\Classes\\" + keyName);
            rk.SetValue("", appName);


        }

		
		/// <summary>
		/// Reads three lines from profile.dat beside the executable and from regist.min under
		/// CommonApplicationData\MIN: an install value, a last-access value and a registration
		/// value. Each pair is merged into Version. When the two values differ, the smaller one
		/// wins unless it is 0, in which case the other wins; equal values are copied as they are.
		/// </summary>
		private void ReadTrialDataFile() {
			long install=0;
			long install2=0;
			long lastAccess=0;
			long lastAccess2=0;
			int regVar=0;
			int regVar2=0;

			string tempPath=Application.ExecutablePath.Substring(0,Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar));
			string dataPath=tempPath+"\\profile.dat";
			TextReader tr;
				
			try 
			{
				// Any exception leaves the remaining values of this copy at 0. Because install is
				// assigned before lastAccess is converted, a bad second line keeps the install
				// value and zeroes the rest.
				tr=new StreamReader(dataPath);
				string s=tr.ReadLine();
				string s2=tr.ReadLine();
				string s3=tr.ReadLine();
				tr.Close();
				install=Convert.ToInt64(s);
				lastAccess=Convert.ToInt64(s2);
				// Convert.ToInt32 of a null line returns 0, so a file with fewer than three lines
				// yields 0 for the missing values instead of throwing.
				regVar=Convert.ToInt32(s3);
			}
			catch 
			{

			}

			string dataPath2=Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			dataPath2+="\\MIN";
			try 
			{
				TextReader tr2=new StreamReader(dataPath2+"\\regist.min");
				string s=tr2.ReadLine();
				string s2=tr2.ReadLine();
				string s3=tr2.ReadLine();
				tr2.Close();
				install2=Convert.ToInt64(s);
				lastAccess2=Convert.ToInt64(s2);
				regVar2=Convert.ToInt32(s3);

			}
			catch 
			{
			}

			// Worked example: if profile.dat is unreadable, install is 0 and install2 is 5000;
			// then install is less than install2 and is 0, so Version.install becomes 5000.
			if (install<install2)
			{
			
				if (install!=0)
				{
					Version.install=install;
				}
				else
				{
					Version.install=install2;
				}
			}

			// Mirror of the branch above. The nonzero value wins over a zero, and otherwise the
			// smaller of the two wins.
			if (install2<install)
			{
			
				if (install2!=0)
				{
					Version.install=install2;
				}
				else
				{
					Version.install=install;
				}
			}	
			if (lastAccess<lastAccess2)
			{
			
				if (lastAccess!=0)
				{
					Version.lastAccess=lastAccess;
				}
				else
				{
					Version.lastAccess=lastAccess2;
				}
			}

			if (lastAccess2<lastAccess)
			{
			
				if (lastAccess2!=0)
				{
					Version.lastAccess=lastAccess2;
				}
				else
				{
					Version.lastAccess=lastAccess;
				}
			}

			if (regVar<regVar2)
			{
			
				if (regVar!=0)
				{
					Version.registerVar=regVar;
				}
				else
				{
					Version.registerVar=regVar2;
				}
			}

			if (regVar2<regVar)
			{
			
				if (regVar2!=0)
				{
					Version.registerVar=regVar2;
				}
				else
				{
					Version.registerVar=regVar;
				}
			}



			// Equal pairs fall through both comparisons, so they are copied here. When both copies
			// are 0, Version receives 0.
			if (lastAccess==lastAccess2)
			{
				Version.lastAccess=lastAccess;
			}

			if (install==install2)
			{
				Version.install=install;
			}

			if (regVar==regVar2)
			{
				Version.registerVar=regVar;
			}

		}

		/// <summary>
		/// Each of these three accessors rereads both files and then returns one merged Version
		/// field.
		/// </summary>
		private int ReadTrialReg() {

			ReadTrialDataFile();
			
			return Version.registerVar;
		}

		
		private long ReadTrialInstallDate() {

			ReadTrialDataFile();
			return Version.install;
		}

		private long ReadTrialLastAccessDate() {

			ReadTrialDataFile();
			return Version.lastAccess;
		}

	}
}
