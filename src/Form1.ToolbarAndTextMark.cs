/*
 * Event handlers for the main watermarking window. Each handler swaps toolbar and buy-button
 * images, picking one of two resource sets by bScale. It starts, pauses and resumes the background
 * watermarking thread, timing the run with sWatch and showing the time through tTimer on the
 * progress form pForm. It saves and loads settings, and copies control values into the shared
 * watermark settings object wm, refreshing the preview through ShowPreview whenever checkBox1 is
 * checked. Drop-down panels act as position pickers, and two chained timers repeat a position
 * nudge while an arrow button is held down.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Threading;
using UIComponents;
using System.Drawing.Imaging;
using System.Net.Mail;
using System.Net.NetworkInformation;
using MarkItNOW.Properties;

namespace MarkITNow
{
	/// <summary>
	/// class Form1
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		#region toolbar

		private void toolBarButton4_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// bScale picks the image set whose resource names end in "r"; every image handler in
			// this form makes the same choice, so both sets must have matching over, click and
			// normal images.
			if(bScale)
			{
				toolBarButton4.Image = Resources.Links__Custom_r;
			}
			else
			{
				toolBarButton4.Image = Resources.Links__Custom_;
			}
		}

		private void toolBarButton7_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Pressing shows the "click" image; MouseUp and MouseLeave put back the normal image,
			// and MouseEnter shows the "over" image.
			if(bScale)
			{
				toolBarButton7.Image = Resources.Info__Custom__clickr;
			}
			else
			{
				toolBarButton7.Image = Resources.Info__Custom__click;
			}
			
		}

		private void toolBarButton7_MouseEnter(object sender, System.EventArgs e)
		{
			if(bScale)
			{
				toolBarButton7.Image = Resources.Info__Custom__overr;
			}
			else
			{
				toolBarButton7.Image = Resources.Info__Custom__over;
			}

			// The hand cursor is set on the whole form, so MouseLeave must set it back to the
			// arrow.
			this.Cursor = Cursors.Hand;
		}

		private void toolBarButton7_MouseLeave(object sender, System.EventArgs e)
		{
			if(bScale)
			{
				toolBarButton7.Image = Resources.Info__Custom_r;
			}
			else
			{
				toolBarButton7.Image = Resources.Info__Custom_;
			}

			this.Cursor = Cursors.Arrow;
		}

		private void toolBarButton7_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(bScale)
			{
				toolBarButton7.Image = Resources.Info__Custom_r;
			}
			else
			{
				toolBarButton7.Image = Resources.Info__Custom_;
			}
		}

		#endregion

		#region buy button

		private void button9_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The buy button follows the same four-state image pattern as toolBarButton7, using
			// the Euro resources.
			if(bScale)
			{
				button9.Image = Resources.Euro__Custom__clickr;
			}
			else
			{
				button9.Image = Resources.Euro__Custom__click;
			}
		}

		private void button9_MouseEnter(object sender, System.EventArgs e)
		{
			if(bScale)
			{
				button9.Image = Resources.Euro__Custom__overr;
			}
			else
			{
				button9.Image = Resources.Euro__Custom__over;
			}

			this.Cursor = Cursors.Hand;
		}

		private void button9_MouseLeave(object sender, System.EventArgs e)
		{
			if(bScale)
			{
				button9.Image = Resources.Euro__Custom_r;
			}
			else
			{
				button9.Image = Resources.Euro__Custom_;
			}

			this.Cursor = Cursors.Arrow;
		}

		private void button9_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(bScale)
			{
				button9.Image = Resources.Euro__Custom_r;
			}
			else
			{
				button9.Image = Resources.Euro__Custom_;
			}
		}

		#endregion

		private void pictureBox3_Paint(object sender, PaintEventArgs e)
		{
			// The rectangle takes the form's size, not the picture box's. Both gradient colours
			// are white, so the fill is plain white.
			Rectangle rect = new Rectangle(0,0,this.Width-1,this.Height-1);
			Brush drawBrush=new LinearGradientBrush(rect,Color.White,Color.White,LinearGradientMode.ForwardDiagonal);
			e.Graphics.FillRectangle(drawBrush,rect);
			drawBrush.Dispose();
		}

		#region preferences

		/// <summary>
		/// loadPath - lading watermark
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolBarButton1_Click(object sender, System.EventArgs e)
		{	
			// When the version check fails, the trial popup is shown and nothing else changes: the
			// counters and the log are left as they were.
			if (Version.CanRun()==false)
			{
				trial.PopUp();
				return;
			}

			// Counters and elapsed minutes and seconds start from zero for each new run; the
			// resume button does not reset them.
			fileMarked=0;
			fileSkipped=0;
			secs=0;
			mins=0;
			
			formLog.listView1.Items.Clear();

			// Reset followed by Start restarts the run time at zero, whereas resuming calls only
			// Start, so the time keeps adding up.
			sWatch.Reset();
			sWatch.Start();	

			pForm.button1.Visible=true; //show stop button when processing is starting
			
			// The total to process is the number of checked entries in checkedListBox1 when the
			// run starts.
			fileGeneral=checkedListBox1.CheckedItems.Count;
						
			// Resume stays disabled while a run is active.
			toolBarButton3.Enabled=false;
			
			// The stop flag on the progress form is cleared before the worker thread starts.
			pForm.bStop=false;
			tTimer.Start();

			// StartWM runs on its own thread, so this UI thread is free to show the progress
			// dialog and handle the stop button.
			Thread thread1=new Thread(new ThreadStart(StartWM));
			thread1.Start();	
				
			pForm.xpProgressBar1.Visible=true;
			// The old progress form is disposed and a new one is built, so the language, the stop
			// button and the opacity are set again below.
			pForm.Dispose();

			pForm=new ShowProgressForm();
			pForm.SetLanguage(lang);
			pForm.button1.Visible=true;
			// ReadOpacity gives a percentage, which Opacity takes as 0 to 1; for example, 80
			// becomes 0.8.
			pForm.Opacity = (double)ReadOpacity()/100;
			// ShowDialog blocks this handler until the progress form closes, while the worker
			// thread keeps running.
			pForm.ShowDialog();
		}

		private void tTimer_Tick(object sender, System.EventArgs e)
		{
			// Elapsed.ToString() gives "hh:mm:ss.fffffff"; the first 11 characters keep hundredths
			// of a second, so "00:01:23.4567890" is shown as "00:01:23.45".
			pForm.label17.Text = sWatch.Elapsed.ToString().Substring(0,11);
		}

		/// <summary>
		/// Stop watermark adding...
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolBarButton2_Click(object sender, System.EventArgs e)
		{
			// This sets the form's own bStop field, not pForm.bStop. Stopping both sWatch and
			// tTimer freezes the shown time until resume restarts them.
			bStop=true;
			sWatch.Stop();
			
			tTimer.Stop();			
		}

		/// <summary>
		/// Start adding again when paused...
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolBarButton3_Click(object sender, System.EventArgs e)
		{
			// DisableMod is called before the new worker thread is created.
			DisableMod(true);

			Thread thread1=new Thread(new ThreadStart(StartWM));
			// pForm.bStop is cleared before thread1.Start so the resumed run is not stopped at
			// once.
			pForm.bStop=false;
			toolBarButton3.Enabled=false;
			
			// Start without Reset keeps adding to the time already counted.
			sWatch.Start();
			
			thread1.Start();	

			tTimer.Start();

			pForm.button1.Visible=true;
			pForm.xpProgressBar1.Visible=true;
			// Unlike a fresh start, resume shows the existing progress form without blocking
			// (Show, not ShowDialog).
			pForm.Show();	
		}

		#endregion

		/// <summary>
		/// Other forms close button press. End loading watermark job...
		/// </summary>
		public void End()
		{
			// Passes null for both arguments, so the handler it calls gets neither a sender nor
			// event data.
			button7_Click_1(null,null);
		}

		private void pForm_VisibleChanged(object sender, System.EventArgs e)
		{
			// Any hiding of the progress form, whoever does it, ends the watermarking job through
			// End.
			if(pForm.Visible==false) //who hides that form - then louding is stoped...
				End();
		}

		private void pForm_FormClosed(object sender, FormClosedEventArgs e)
		{
		}

		#region config methods

		private void toolBarButton6_Click(object sender, System.EventArgs e)
		{
			// The message arrays are indexed by language: 0 is English and 1 is Polish.
			string[] wtr=new string[]{"WaterMark settings were succesfuly saved.","Ustawienia znakowania zostaly pomyślne zapisane."};
			string[] cap=new string[]{"Settings saved.","Ustawienia zapisane."};

			//When loaded from defaults file ...
			if(readConfig==false)
			{
				bool bSaved=SaveConfig();

				// The confirmation appears only if the save worked and the "show messages" option
				// (formPreferences.checkBox4) is on; a failed save shows nothing here.
				if(bSaved && formPreferences.checkBox4.Checked)
				{
					MessageBox.Show(wtr[language],cap[language],MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}
			}
			else //when loaded from XML file ...
			{
				bool bSaved=SaveConfig(configFile);

				if(bSaved && formPreferences.checkBox4.Checked)
				{
					MessageBox.Show(wtr[language],cap[language],MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					return;
				}
			}
		}

		private void toolBarButton4_Click(object sender, System.EventArgs e)
		{
			Preferences();
		}

		private void toolBarButton8_Click(object sender, System.EventArgs e)
		{
			string[] wtr=new string[]{"WaterMark settings were succesfuly loaded.","Ustawienia znakowania zostaly pomyślne załadowane"};
			string[] cap=new string[]{"Settings loaded.","Ustawienia załadowane."};

			// On a failed load nothing changes: neither the title nor readConfig.
			bool bLoaded=ReadConfig();

			if(bLoaded==true)
			{
				// Clearing readConfig sends later saves from toolBarButton6 to the parameterless
				// SaveConfig rather than to configFile.
				readConfig=false;

			// The title shows the version, whether it is the full version or a trial with the days
			// left, and "(default)" to mark that settings came from the defaults.
			if(Version.bRegistered==true)
			{
				this.Text="Mark IT Now "+Version._version+" - Full version (default)";
			}
			else
			{
				this.Text="Mark IT Now "+Version._version+" - Trial - "+Version.daysLeft+" days left (default)";
			}

				if(formPreferences.checkBox4.Checked==true)
					MessageBox.Show(wtr[language],cap[language],MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}

		}

		#endregion

		/// <summary>
		/// Show about dialog
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void toolBarButton7_Click(object sender, System.EventArgs e)
		{
			aboutDlg.ShowDialog();
		}

/// <summary>
/// Show log
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
private void button8_Click_2(object sender, System.EventArgs e)
{
	formLog.ShowDialog();
}


private void button6_Click_2(object sender, System.EventArgs e)
{  
	// radioButton3 chooses which text box's text is passed to TrialForm.Open.
	if(radioButton3.Checked)
		TrialForm.Open(textBox15.Text);
	else
		TrialForm.Open(textBox19.Text);
}

		
		private void Form1_FormClosed(object sender, FormClosedEventArgs e)
		{
			
		}

		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			string[] wtrMaintained=new string[]{"You cannot close the application while processing images.\nPlease \"STOP\" the processing or wait for the images being processed.",
				"Nie możesz zakmnąć aplikacji podczas przetwarzania obrazów.\nZatrzymaj proces znakowania, lub poczekaj do jego końca."};
			string[] capMaintained=new string[]{"Warning","Ostrzeżenie"};

			// Closing is cancelled while bProcessing is set, so the window cannot close during a
			// run.
			if(bProcessing)
			{
				MessageBox.Show(wtrMaintained[language],capMaintained[language],MessageBoxButtons.OK,MessageBoxIcon.Error);
				e.Cancel=true;
			}
		}

		private void toolBarButton4_Enter(object sender, System.EventArgs e)
		{
			
		}

		private void toolBarButton4_Leave(object sender, System.EventArgs e)
		{
			// Leaving the links button puts back its normal image, the same as its MouseUp.
			if(bScale)
			{
				toolBarButton4.Image = Resources.Links__Custom_r;
			}
			else
			{
				toolBarButton4.Image = Resources.Links__Custom_;
			}
		}

		private void button9_Click_1(object sender, EventArgs e)
		{
			TrialForm.Open("http://www.vendor.example/index.php?page=buy-now");
		}

		#region font methods

		private void comboBox6_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Any change of selection writes "0" into textBox13, whatever item was chosen.
			int val=0;
			textBox13.Text=val.ToString();
		}

		#endregion

		private void button12_Click(object sender, System.EventArgs e)
		{
			// Casting sender to Control means this handler only works when a control raises it;
			// the menu opens 10 pixels below the button's top-left corner.
			contextMenu2.Show((Control)sender,new Point(0,10));
		}

		private void button13_Click(object sender, System.EventArgs e)
		{
			contextMenu1.Show((Control)sender,new Point(0,10));
		}


		#region metadata

		private void label22_Click(object sender, System.EventArgs e)
		{
		
		}

		private void button14_Click(object sender, System.EventArgs e)
		{
			if(meta.ShowDialog()!=DialogResult.Cancel)
			{
				// The chosen metadata string is added to the end of textBox1 after a space and
				// does not replace the existing text.
				textBox1.Text=textBox1.Text + " " + meta.usestring;
			}
		}

		#endregion

		private void button15_Click(object sender, System.EventArgs e)
		{
			if(gradientForm.ShowDialog()!=DialogResult.Cancel)
			{
				// The dialog's colours map out of order: color1 goes to wmColorW, color2 to
				// wmColorW1 and color3 to wmColorW2.
				wm.wmColorW1=gradientForm.color2;
				wm.wmColorW2=gradientForm.color3;
				wm.wmColorW=gradientForm.color1;
				wm.linmode=gradientForm.linMode;
				
				// radioButton1 on the gradient dialog picks a single colour; when it is off, the
				// gradient colours and linmode are used.
				wm.bRegularColor=gradientForm.radioButton1.Checked;
				// Invalidating panel11 makes it repaint so it shows the new colour choice.
				panel11.Invalidate();

				if(checkBox1.Checked==true)
					ShowPreview();
			}
		}

		#region opacity/angle changes

		private void trackBar1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			// bMouseUp marks the end of a drag; the preview is rebuilt only on release rather than
			// at every step of the drag.
			bMouseUp=true;

			/// Show preview...
			if(checkBox1.Checked==true)
				ShowPreview();
		}

		private void trackBar1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			bMouseUp=false;
		}

		private void trackBar2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			bMouseUp2=false;
		}

		private void trackBar2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			bMouseUp2=true;

			/// Show preview...
			if(checkBox1.Checked==true)
				ShowPreview();
		}

		#endregion

		private void button16_Click(object sender, EventArgs e)
		{
			if(adjustDialog.ShowDialog()!=DialogResult.Cancel)
			{
				wm.scaletype=adjustDialog.scaletype;
				// Convert.ToInt32 on the decimal value rounds to the nearest whole number, with
				// halves going to the even number.
				wm.scalenum=Convert.ToInt32(adjustDialog.numericUpDown1.Value);

				// Changing the scaling resets the font to the chosen one.
				wm.wmFontW=wm.wmFontOrignal;

				// The label is refreshed from the dialog's radio buttons after the scaling values
				// are copied.
				UpdateScaleLabel();

				/// Show preview...
				if(checkBox1.Checked==true)
					ShowPreview();
			}
		}
		
		/// <summary>
		/// Updates the label of the chosen watermark scaling.
		/// </summary>
		private void UpdateScaleLabel()
		{
			string stext=String.Empty;

			// The checks run in order and a later match wins, so radioButton3 beats the others;
			// with none checked the label is left empty.
			if(adjustDialog.radioButton1.Checked==true)
				stext=adjustDialog.radioButton1.Text;
			if(adjustDialog.radioButton2.Checked==true)
				stext=adjustDialog.radioButton2.Text;
			if(adjustDialog.radioButton3.Checked==true)
				stext=adjustDialog.radioButton3.Text;
			
			label54.Text=stext;
		}

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// First panel events...
		/// </summary>
		#region panels events

		private void xpPanel2_Click(object sender, System.EventArgs e)
		{
		
		}

		private void xpPanel1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void xpPanel3_Click(object sender, System.EventArgs e)
		{
		
		}

		private void xpPanel3_Click(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void xpPanel1_Click(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
		}

		private void xpPanel2_Click(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void xpPanel1_PanelStateChange(object sender, EventArgs e)
		{
		}

		private void xpPanel4_Expanding(object sender, EventArgs e)
		{
		}

		private void xpPanel1_Expanding(object sender, EventArgs e)
		{
			// The three xpPanels work as an accordion: expanding one closes the other two.
			xpPanel2.PanelState=XPPanelState.Closed;
			xpPanel3.PanelState=XPPanelState.Closed;
		}
		private void xpPanel2_Expanding(object sender, EventArgs e)
		{
			xpPanel1.PanelState=XPPanelState.Closed;
			xpPanel3.PanelState=XPPanelState.Closed;
		}
		private void xpPanel3_Expanding(object sender, EventArgs e)
		{
			xpPanel1.PanelState=XPPanelState.Closed;
			xpPanel2.PanelState=XPPanelState.Closed;
		}

		private void xpPanel1_PanelStateChange_1(object sender, EventArgs e)
		{
		
		}

		private void xpPanel1_Collapsing(object sender, EventArgs e)
		{
			
		}


		#endregion

		private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		
		}

		private void comboBox2_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		
		}

		private void comboBox2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
		}

		private void comboBox2_DropDown(object sender, EventArgs e)
		{
			// comboBox2 does not use its own list: opening it toggles panel1 as the picker, and
			// bPanel1 tracks whether the panel is showing.
			if(bPanel1==false)
			{
				panel1.Visible=true;
				bPanel1=true;
				panel1.Focus();
			}
			else
			{
				panel1.Visible=false;
				bPanel1=false;
				this.Focus();
			}
		}

		private void button21_Click(object sender, System.EventArgs e)
		{
		
		}

		private void panel1_Leave(object sender, System.EventArgs e)
		{
			panel1.Visible=false;			
		}

		private void comboBox2_MouseClick_1(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		
		}

		void textLocationButton_MouseUp(object sender, MouseEventArgs e)
		{
			// Focusing panel1 and then the form moves focus away from the picker before the index
			// is set.
			panel1.Visible=false;
			panel1.Focus();
			this.Focus();

			// The buttons map to indices 0 to 9 in this order, not in their numeric order.
			if(button26==sender)
			{
				comboBox2.SelectedIndex=0;
			}
			if(button17==sender)
			{
				comboBox2.SelectedIndex=1;
			}
			if(button18==sender)
			{
				comboBox2.SelectedIndex=2;
			}
			if(button25==sender)
			{
				comboBox2.SelectedIndex=3;
			}
			if(button24==sender)
			{
				comboBox2.SelectedIndex=4;
			}
			if(button19==sender)
			{
				comboBox2.SelectedIndex=5;
			}
			if(button23==sender)
			{
				comboBox2.SelectedIndex=6;
			}
			if(button20==sender)
			{
				comboBox2.SelectedIndex=7;
			}
			if(button22==sender)
			{
				comboBox2.SelectedIndex=8;
			}
			if(button21==sender)
			{
				comboBox2.SelectedIndex=9;
			}
		}

		private void button17_Click(object sender, System.EventArgs e)
		{
		
		}

		private void button21_Click_1(object sender, System.EventArgs e)
		{
		
		}

		private void panel4_Paint(object sender, PaintEventArgs e)
		{			
			// The rectangle takes the form's size. Only the black outline is drawn on the panel.
			Rectangle rect1=new Rectangle(0,0,this.Width-1,this.Height-1); 
			Brush drawBrush=new LinearGradientBrush(rect1,Color.SkyBlue,Color.White,LinearGradientMode.Horizontal);
			e.Graphics.DrawRectangle(Pens.Black,rect1);
			drawBrush.Dispose();
		}

		private void comboBox1_DropDown(object sender, EventArgs e)
		{
			// The same toggle as comboBox2_DropDown, using panel5 and bPanel5 for the image
			// position picker.
			if(bPanel5==false)
			{
				panel5.Visible=true;
				bPanel5=true;
				panel5.Focus();
			}
			else
			{
				panel5.Visible=false;
				bPanel5=false;
				this.Focus();
			}
		}

		void imageLocationButton_MouseUp(object sender, MouseEventArgs e)
		{
			// Hides the picker and moves focus back to the form before the chosen index is set.
			panel5.Visible=false;
			panel5.Focus();
			this.Focus();

			// Same mapping as in textLocationButton_MouseUp, for comboBox1 and panel5.
			if(button29==sender)
			{
				comboBox1.SelectedIndex=0;
			}
			if(button37==sender)
			{
				comboBox1.SelectedIndex=1;
			}
			if(button36==sender)
			{
				comboBox1.SelectedIndex=2;
			}
			if(button31==sender)
			{
				comboBox1.SelectedIndex=3;
			}
			if(button30==sender)
			{
				comboBox1.SelectedIndex=4;
			}
			if(button35==sender)
			{
				comboBox1.SelectedIndex=5;
			}
			if(button28==sender)
			{
				comboBox1.SelectedIndex=6;
			}
			if(button32==sender)
			{
				comboBox1.SelectedIndex=7;
			}
			if(button34==sender)
			{
				comboBox1.SelectedIndex=8;
			}
			if(button33==sender)
			{
				comboBox1.SelectedIndex=9;
			}
		}

		private void panel5_Leave(object sender, System.EventArgs e)
		{
			panel5.Visible=false;			
		}

		private void radioButton1_CheckedChanged_1(object sender, EventArgs e)
		{
			// Border and shadow are mutually exclusive. The Enabled check stops a change of
			// selection from setting a flag while checkBox5 has these options turned off.
			if(radioButton1.Checked==true && radioButton1.Enabled==true)
			{
				wm.bBorder=true;wm.bShadow=false;
			}
			// The preview is rebuilt only when this button becomes checked, not when it is
			// unchecked, so one switch gives one preview.
			if(radioButton1.Checked==true && checkBox1.Checked==true)
				ShowPreview();
		}

		private void radioButton2_CheckedChanged_1(object sender, EventArgs e)
		{
			if(radioButton2.Checked==true && radioButton2.Enabled==true)
			{
				wm.bBorder=false;wm.bShadow=true;
			}
				
			if(radioButton2.Checked==true && checkBox1.Checked==true)
				ShowPreview();
		}

		private void button27_Click(object sender, System.EventArgs e)
		{
			// A cancelled colour dialog leaves the border colour unchanged.
			if(cdlg.ShowDialog()!=DialogResult.Cancel)
			{
				wm.wmColorBorder=cdlg.Color;
				panel7.Invalidate();

				if(checkBox1.Checked==true)
					ShowPreview();
			}
		}

		private void checkBox4_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox4.Checked==true)
				wm.bAntiAlias=true;
			else
				wm.bAntiAlias=false;

			if(checkBox1.Checked==true)
				ShowPreview();
		}

		private void checkBox5_CheckedChanged(object sender, System.EventArgs e)
		{
			// Turning checkBox5 off clears both border and shadow and locks their controls.
			// Turning it on brings back whichever effect the radio buttons select, and shadow is
			// used when radioButton1 is not checked.
			if(checkBox5.Checked==false)
			{
				radioButton1.Enabled=false;
				radioButton2.Enabled=false;
				button27.Enabled=false;
				wm.bBorder=false;
				wm.bShadow=false;
			}
			else
			{
				radioButton1.Enabled=true;
				radioButton2.Enabled=true;
				button27.Enabled=true;

				if(radioButton1.Checked==true)
				{
					wm.bBorder=true;
					wm.bShadow=false;
				}
				else
				{
					wm.bBorder=false;
					wm.bShadow=true;
				}
			}

			if(checkBox1.Checked==true)
				ShowPreview();
		}

		private void checkBox6_CheckedChanged(object sender, System.EventArgs e)
		{
			// wm.horzTile simply follows the check box.
			if(checkBox6.Checked==true)
				wm.horzTile=true;
			else
				wm.horzTile=false; 

			if(checkBox1.Checked==true)
				ShowPreview();
		}

		private void radioButton7_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		private void radioButton8_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		private void panel7_Paint(object sender, PaintEventArgs e)
		{			
			Rectangle rect1=new Rectangle(0,0,this.Width-1,this.Height-1); 
			
			// The swatch is painted only after wm exists, so a paint before the settings object is
			// created does nothing.
			if(wm!=null)
			{
				e.Graphics.FillRectangle(new SolidBrush(wm.wmColorBorder),rect1);
			}	
		}

		private void button27_Click(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The same action as the EventArgs overload of button27_Click, for a mouse event
			// signature.
			if(cdlg.ShowDialog()!=DialogResult.Cancel)
			{
				wm.wmColorBorder=cdlg.Color;
				panel7.Invalidate();

				if(checkBox1.Checked==true)
					ShowPreview();
			}
		}

		/// <summary>
		/// Show fullscreen preview...
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button38_Click(object sender, System.EventArgs e)
		{
			try
			{
				// With no current file there is nothing to show, so the full-screen form is not
				// opened.
				if(currentFile.Length<=0)
					return;
				
				// The full-screen form and its picture box are sized to the primary screen's
				// bounds.
				fsForm.Width=Screen.PrimaryScreen.Bounds.Width;
				fsForm.Height=Screen.PrimaryScreen.Bounds.Height;
				
				fsForm.TopMost=true;
				fsForm.pictureBox1.Size=new Size(Screen.PrimaryScreen.Bounds.Width,Screen.PrimaryScreen.Bounds.Height);
				
				// NeedDisposeImage is set to false before the old picture is disposed here by
				// hand; any error from that dispose is ignored.
				fsForm.pictureBox1.NeedDisposeImage=false;
				try
				{
					fsForm.pictureBox1.Picture.Dispose();
				}
				catch{}
				// The full-screen form gets its own copy of the preview bitmap, so the main
				// preview keeps its image.
				fsForm.pictureBox1.Picture=new Bitmap(this.pictureBox1.Picture);
									
				fsForm.ShowDialog();
				Thread.Sleep(10);
			}
			catch{}
		}

		private void textBox20_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// Both spacings are read together. If the vertical text is not a number, the
				// horizontal value is already stored and the vertical one keeps its old value; the
				// preview is still rebuilt.
				wm.tileSpaceHorz=Convert.ToInt32(textBox20.Text);
				wm.tileSpaceVert=Convert.ToInt32(textBox21.Text);
			}
			catch{}

			if(checkBox1.Checked==true)
				ShowPreview();		
		}

		private void textAlign1_OnAngleChangedEvent(object sender, int Angle)
		{
			// Setting the value raises numericUpDown1_ValueChanged, which writes the angle to
			// wm.rotateImage and back into textAlign1.
			numericUpDown1.Value=Angle;
		}

		private void numericUpDown1_ValueChanged(object sender, EventArgs e)
		{
			textAlign1.Angle=Convert.ToInt32(numericUpDown1.Value);
			wm.rotateImage=Convert.ToInt32(numericUpDown1.Value);

			if(checkBox1.Checked==true)
				ShowPreview();		
		}

		private void textAlign2_OnAngleChangedEvent(object sender, int Angle)
		{
			
		}

		private void numericUpDown2_ValueChanged(object sender, EventArgs e)
		{
			// For textAlign2 the angle is copied back on MouseUp rather than through its change
			// event, which is left empty.
			textAlign2.Angle=Convert.ToInt32(numericUpDown2.Value);
			wm.rotateText=Convert.ToInt32(numericUpDown2.Value);

			if(checkBox1.Checked==true)
				ShowPreview();		
		}

		private void panel8_Paint(object sender, PaintEventArgs e)
		{
			Rectangle rect=new Rectangle(0,0,this.Width-1,this.Height-1);
			// Both gradient colours are the same, so the panel gets a plain light-blue fill with
			// black lines down its left and right edges.
			Brush drawBrush=new LinearGradientBrush(rect,Color.FromArgb(214,223,247),Color.FromArgb(214,223,247),LinearGradientMode.Vertical);
			e.Graphics.FillRectangle(drawBrush,rect);
			drawBrush.Dispose();

			e.Graphics.DrawLine(Pens.Black,0,0,0,this.Height-1);
			e.Graphics.DrawLine(Pens.Black,this.Width-1,0,this.Width-1,this.Height-1);
		}


		private void panel10_Paint(object sender, PaintEventArgs e)
		{
			Rectangle rect=new Rectangle(0,0,this.Width-1,this.Height-1);
			// Same plain fill as panel8, with a single black line along the top edge.
			Brush drawBrush=new LinearGradientBrush(rect,Color.FromArgb(214,223,247),Color.FromArgb(214,223,247),LinearGradientMode.Horizontal);
			e.Graphics.FillRectangle(drawBrush,rect);
			drawBrush.Dispose();

			e.Graphics.DrawLine(Pens.Black,0,0,this.Width-1,0);
		}

		private void button40_Click(object sender, EventArgs e)
		{			
			// Moves the horizontal position down by 1. textBox3 must hold an integer, because
			// Convert.ToInt32 is not guarded here.
			textBox3.Text=(Convert.ToInt32(textBox3.Text)-1).ToString();
		}

		private void button42_Click(object sender, EventArgs e)
		{

			// Moves the horizontal position up by 1. It also runs on release after a held press,
			// adding 1 to the repeated steps.
			textBox3.Text=(Convert.ToInt32(textBox3.Text)+1).ToString();
		}

/// <summary>
/// Starts after first seconds of mouse down...
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
private void timerStart_Tick(object sender, EventArgs e)
{
	try
	{
		// Any earlier repeat timer is stopped and disposed before it is replaced. Without this,
		// each 500 ms tick of timerStart would leave another timer running. The catch covers
		// timerMove still being null.
		timerMove.Stop();
		timerMove.Dispose();
	}
	catch{}

	timerMove=new System.Windows.Forms.Timer();
	
	// Repeats every 100 ms after the first delay; for example, a held button42 turns textBox3 from
	// 100 into 110, 120, 130 and so on.
	timerMove.Interval=100;
	timerMove.Tick+=new EventHandler(timerMove_Tick);
	timerMove.Start();
}

/// <summary>
/// Change position of watermark in preview window
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
private void timerMove_Tick(object sender, EventArgs e)
{
	// The action values come from the MouseDown handlers: 0 for button42, 1 for button40, 2 for
	// button41 and 3 for button39. Each tick moves the value by moveStep.
	switch(action)
	{
		//left
		case 0:
			textBox3.Text=(Convert.ToInt32(textBox3.Text)+moveStep).ToString();
			break;
		//right
		case 1:
			textBox3.Text=(Convert.ToInt32(textBox3.Text)-moveStep).ToString();
			break;
		//down
		case 2:
			textBox2.Text=(Convert.ToInt32(textBox2.Text)+moveStep).ToString();
			break;
		//up
		case 3:
			textBox2.Text=(Convert.ToInt32(textBox2.Text)-moveStep).ToString();
			break;
	}
}


private void button41_Click(object sender, EventArgs e)
{
	// Moves the vertical position up by 1 and, like the other arrow buttons, expects an integer in
	// the text box.
	textBox2.Text=(Convert.ToInt32(textBox2.Text)+1).ToString();
}

private void button39_Click(object sender, EventArgs e)
{
	textBox2.Text=(Convert.ToInt32(textBox2.Text)-1).ToString();
}

private void xpPanel1_Paint(object sender, PaintEventArgs e)
{
	
}

/// <summary>
/// decreases watermark position textbox while held
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
private void button40_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
{
	try
	{
		// A timer left over from an earlier press is stopped first; the catch covers the very
		// first press, when timerStart is still null.
		timerStart.Stop();
		timerStart.Dispose();
	}
	catch{}

	// The direction is stored before the timers start, so timerMove_Tick reads the right action.
	action=1;
	timerStart=new System.Windows.Forms.Timer();
	
	// A 500 ms delay separates a single click from a held press; only a press held past that point
	// starts repeated steps of moveStep.
	timerStart.Interval=500;
	timerStart.Tick+=new EventHandler(timerStart_Tick);
	timerStart.Start();

	moveStep=10;
}

private void button40_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
{
	// Releasing stops both timers. Either one may not exist yet, and the empty catch blocks cover
	// that case.
	try
	{
		timerMove.Stop();
		timerMove.Dispose();
	}
	catch{}

	try
	{
		timerStart.Stop();
		timerStart.Dispose();
	}
	catch{}
}

private void button42_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
{
	try
	{
		timerStart.Stop();
		timerStart.Dispose();
	}
	catch{}

	// action 0 makes timerMove_Tick add to textBox3, matching button42_Click.
	action=0;
	timerStart=new System.Windows.Forms.Timer();
	
	timerStart.Interval=500;
	timerStart.Tick+=new EventHandler(timerStart_Tick);
	timerStart.Start();

	moveStep=10;
}

private void button42_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
{
	try
	{
		timerMove.Stop();
		timerMove.Dispose();
	}
	catch{}

	try
	{
		timerStart.Stop();
		timerStart.Dispose();
	}
	catch{}

}

private void button39_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
{
	try
	{
		timerMove.Stop();
		timerMove.Dispose();
	}
	catch{}

	try
	{
		timerStart.Stop();
		timerStart.Dispose();
	}
	catch{}
}

private void button41_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
{
	try
	{
		timerMove.Stop();
		timerMove.Dispose();
	}
	catch{}

	try
	{
		timerStart.Stop();
		timerStart.Dispose();
	}
	catch{}
}

private void button39_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
{
	try
	{
		timerStart.Stop();
		timerStart.Dispose();
	}
	catch{}

	// action 3 makes timerMove_Tick subtract from textBox2, matching button39_Click.
	action=3;
	timerStart=new System.Windows.Forms.Timer();
	
	timerStart.Interval=500;
	timerStart.Tick+=new EventHandler(timerStart_Tick);
	timerStart.Start();

	moveStep=10;
}

private void button41_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
{
	try
	{
		timerStart.Stop();
		timerStart.Dispose();
	}
	catch{}

	// action 2 makes timerMove_Tick add to textBox2, matching button41_Click.
	action=2;
	timerStart=new System.Windows.Forms.Timer();
	
	timerStart.Interval=500;
	timerStart.Tick+=new EventHandler(timerStart_Tick);
	timerStart.Start();

	moveStep=10;
}

		private void textAlign2_MouseUp(object sender, MouseEventArgs e)
		{
			// Copying the angle into numericUpDown2 raises its ValueChanged handler, which stores
			// the angle in wm.rotateText.
			numericUpDown2.Value=Convert.ToDecimal(textAlign2.Angle);
		}

		private void trackBar1_Scroll_2(object sender, EventArgs e)
		{
			
		}

		private void trackBar1_MouseUp_1(object sender, MouseEventArgs e)
		{
			
		}

		private void numericUpDown3_ValueChanged(object sender, EventArgs e)
		{

			// The control holds a percentage, which is stored as a fraction; for example, 50
			// becomes 0.5f.
			wm.aText.fAlignV=((float)numericUpDown3.Value)/100f;

			if(checkBox1.Checked==true)
				ShowPreview();		
		}

		private void numericUpDown4_ValueChanged(object sender, EventArgs e)
		{
			// Horizontal alignment of the text, stored as a fraction the same way; for example, 25
			// becomes 0.25f.
			wm.aText.fAlignH=((float)numericUpDown4.Value)/100f;

			if(checkBox1.Checked==true)
				ShowPreview();		
		}

		private void numericUpDown6_ValueChanged(object sender, EventArgs e)
		{
			// Vertical alignment for the image watermark, stored in wm.aImage rather than
			// wm.aText, again with percent divided by 100.
			wm.aImage.fAlignV=((float)numericUpDown6.Value)/100f;

			if(checkBox1.Checked==true)
				ShowPreview();		
		}

	}
}
