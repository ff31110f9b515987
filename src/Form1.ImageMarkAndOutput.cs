/*
 * Event handlers for part of the main form copy control values into the shared `wm` settings
 * object, and most of them redraw the preview through ShowPreview only while checkBox1 is checked.
 * Paired size fields for the resize, relative and watermark image settings stay linked by guard
 * flags, so writing one field from the other's handler does not bounce back. Four arrow buttons
 * move the values in textBox6 and textBox7, by one on click and repeatedly while held, using a
 * start timer that arms a repeat timer. Other handlers open one collapsible panel at a time, show
 * EXIF data in a dialog and paint a color swatch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;

using EXIF;

namespace MarkITNow {
	public partial class Form1 : System.Windows.Forms.Form
		{
		private enum type_result { marked, skipped, error}

		/// <summary>
		/// The spinner holds a percentage and fAlignH stores a fraction, so 25 becomes 0.25.
		/// </summary>
		private void numericUpDown5_ValueChanged(object sender, System.EventArgs e)
		{
			wm.aImage.fAlignH = Convert.ToSingle(numericUpDown5.Value)/100;
			// Update preview...
			if(checkBox1.Checked)
				ShowPreview();
		}

		private void textBox22_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void trackBar1_Enter(object sender, System.EventArgs e)
		{
		
		}
		private void numericUpDown1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			numericUpDown2.Value = textAlign2.Angle;
		}

		/// <summary>
		/// Copying the dial's angle into numericUpDown1 raises its ValueChanged, which writes the
		/// angle back to the dial and into wm.rotateImage. NumericUpDown raises no event when the
		/// value is unchanged, so the round trip stops there.
		/// </summary>
		private void textAlign1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			numericUpDown1.Value = textAlign1.Angle;
		}

		/// <summary>
		/// The dial and the rotation setting both come from the spinner, so typing a value and
		/// dragging the dial end in the same state.
		/// </summary>
		private void numericUpDown1_ValueChanged_1(object sender, System.EventArgs e)
		{
			textAlign1.Angle = Convert.ToInt32(numericUpDown1.Value);
			wm.rotateImage = Convert.ToInt32(numericUpDown1.Value);
			if(checkBox1.Checked)
				ShowPreview();
		}

		private void checkBox7_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox7.Checked)
				wm.horzTileImg = true;
			else
				wm.horzTileImg = false;

			if(checkBox1.Checked)
				ShowPreview();
		}

		private void checkBox8_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox8.Checked)
				wm.vertTileImg = true;
			else
				wm.vertTileImg = false;

			if(checkBox1.Checked)
				ShowPreview();
		}

		/// <summary>
		/// Text that does not parse, such as an empty box while typing, throws inside the try and
		/// is swallowed, so the previous spacing stays in wm. The preview is still refreshed.
		/// </summary>
		private void textBox9_TextChanged_1(object sender, System.EventArgs e)
		{
			try
			{
				wm.tileSpaceHorzImg = Convert.ToInt32(textBox9.Text);
			}
			catch
			{}
			if(checkBox1.Checked)
				ShowPreview();
		}
		/// <summary>
		/// The result of SendMessage is discarded.
		/// </summary>
		public void HideFocus(IntPtr handle) 
		{
			SendMessage (handle, 0x7F, (IntPtr)4, IntPtr.Zero);
		}

		

		/// <summary>
		/// Same parsing rule as textBox9: bad input keeps the old vertical spacing.
		/// </summary>
		private void textBox8_TextChanged_1(object sender, System.EventArgs e)
		{
			try
			{
				wm.tileSpaceVertImg = Convert.ToInt32(textBox8.Text);
			}
			catch
			{}
			if(checkBox1.Checked)
				ShowPreview();
		}

		private void checkBox9_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox9.Checked)
				wm.wmImageTileCrop = true;
			else
				wm.wmImageTileCrop = false;

			if(checkBox1.Checked)
				ShowPreview();
		}

		private void checkBox10_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox10.Checked)
				wm.wmTextTileCrop = true;
			else
				wm.wmTextTileCrop = false;

			if(checkBox1.Checked)
				ShowPreview();
		}

		private void checkBox11_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox11.Checked)
				wm.vertTile = true;
			else
				wm.vertTile = false;

			if(checkBox1.Checked)
				ShowPreview();
		}

		private void itemLayoutPanel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void xpPanel1_Click_1(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Opening any of the three panels closes the other two, so at most one is open at a time.
		/// Closing a panel changes nothing else.
		/// </summary>
		private void xpPanel1_PanelStateChange_2(object sender, System.EventArgs e)
		{
			if(xpPanel1.PanelState == UIComponents.XPPanelState.Opened)
			{
				xpPanel2.PanelState = UIComponents.XPPanelState.Closed;
				xpPanel3.PanelState = UIComponents.XPPanelState.Closed;
			}
		}

		private void xpPanel2_PanelStateChange(object sender, System.EventArgs e)
		{
			if(xpPanel2.PanelState == UIComponents.XPPanelState.Opened)
			{
				xpPanel1.PanelState = UIComponents.XPPanelState.Closed;
				xpPanel3.PanelState = UIComponents.XPPanelState.Closed;
			}
		}

		private void xpPanel3_PanelStateChange(object sender, System.EventArgs e)
		{
			if(xpPanel3.PanelState == UIComponents.XPPanelState.Opened)
			{
				xpPanel2.PanelState = UIComponents.XPPanelState.Closed;
				xpPanel1.PanelState = UIComponents.XPPanelState.Closed;
			}
		}

		/// <summary>
		/// ItemCheck is raised before the list applies the new state, so the pending state and the
		/// item index go into icheck and icheckindex before StartButtonEnable runs. toolBarButton3
		/// is disabled on any check change.
		/// </summary>
		private void checkedListBox1_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			try
			{
				if (toolBarButton3.Enabled)
					toolBarButton3.Enabled = false;
				icheck = (e.NewValue == CheckState.Checked);
				icheckindex = e.Index;

				StartButtonEnable();
			}
			catch
			{}
		}

		private void panel11_Click(object sender, System.EventArgs e)
		{
			// Cancel leaves wm.wmColorW unchanged and skips the redraw.
			if(cDialog.ShowDialog() != DialogResult.Cancel)
			{
				wm.wmColorW = cDialog.Color;
				if(checkBox1.Checked)
					ShowPreview();
			}
		}

		/// <summary>
		/// The click steps the value by one. The box must hold an integer, because Convert.ToInt32
		/// throws on other text and there is no catch here.
		/// </summary>
		private void button45_Click(object sender, System.EventArgs e)
		{
			textBox6.Text = (Convert.ToInt32(textBox6.Text) - 1).ToString();
		}

		private void button43_Click(object sender, System.EventArgs e)
		{
			textBox6.Text = (Convert.ToInt32(textBox6.Text) + 1).ToString();
		}

		private void button46_Click(object sender, System.EventArgs e)
		{
			textBox7.Text = (Convert.ToInt32(textBox7.Text) - 1).ToString();
		}

		private void button44_Click(object sender, System.EventArgs e)
		{
			textBox7.Text = (Convert.ToInt32(textBox7.Text) + 1).ToString();
		}

		/// <summary>
		/// Press-and-hold start: the old start timer is stopped and disposed first (the catch
		/// covers the first press, when none exists). The direction is recorded, and a 500 ms start
		/// timer is armed, whose tick starts the fast repeat.
		/// </summary>
		private void button45_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try 
			{ 
				timerStart2.Stop(); 
				timerStart2.Dispose(); 
			} 
			catch{}
			
			this.action = (int)MoveAction.MoveLeft;  
			
			this.timerStart2 = new Timer();
			this.timerStart2.Interval = 500; 
			this.timerStart2.Tick += new EventHandler(timerStart_Tick2);
			this.timerStart2.Start(); 
			
			this.moveStep2 = 10;
		}

		/// <summary>
		/// Each start tick replaces timerMove2 with a fresh 100 ms timer. timerStart2 is not
		/// stopped here, so it keeps ticking every 500 ms and rebuilding the repeat timer until
		/// MouseUp disposes both.
		/// </summary>
		private void timerStart_Tick2(object sender, EventArgs e)
		{
			try 
			{ 
				this.timerMove2.Stop(); 
				this.timerMove2.Dispose(); 
			} 
			catch{}
			this.timerMove2 = new System.Windows.Forms.Timer();
			this.timerMove2.Tick += new System.EventHandler(this.timerMove_Tick2);
			this.timerMove2.Interval = 100;
			this.timerMove2.Start();
		}
		/// <summary>
		/// Right and Left change textBox6 and Down and Up change textBox7, each by moveStep, so a
		/// held button moves about ten steps per second after the first half second. Any other
		/// action value does nothing.
		/// </summary>
		private void timerMove_Tick2(object sender, EventArgs e)
		{
			
			switch(action)
			{
				case (int)MoveAction.MoveRight: 
				{
					textBox6.Text = (Convert.ToInt32(textBox6.Text) + moveStep).ToString();
				} break ;
				case (int)MoveAction.MoveLeft: 
				{
					textBox6.Text = (Convert.ToInt32(textBox6.Text) - moveStep).ToString();
				} break ;				 
				case (int)MoveAction.MoveDown: 
				{
					textBox7.Text = (Convert.ToInt32(textBox7.Text) + moveStep).ToString();
				} break ;	 
				case (int)MoveAction.MoveUp: 
				{
					textBox7.Text = (Convert.ToInt32(textBox7.Text) - moveStep).ToString();
				} break ;	
			}
			
		}
		/// <summary>
		/// Release stops the repeat and the start timer. Each is in its own try so that a timer
		/// never created, as when the button is released within 500 ms, does not stop the other
		/// from being disposed. The Click handler then adds its own single step.
		/// </summary>
		private void button45_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try 
			{ 
				this.timerMove2.Stop(); 
				this.timerMove2.Dispose(); 
			} 
			catch{}
			
			
			try 
			{ 
				this.timerStart2.Stop(); 
				this.timerStart2.Dispose(); 
			} 
			catch{}
		}

		private void button43_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try 
			{ 
				timerStart2.Stop(); 
				timerStart2.Dispose(); 
			} 
			catch{}
			
			this.action = (int)MoveAction.MoveRight;  
			
			this.timerStart2 = new Timer();
			this.timerStart2.Interval = 500; 
			this.timerStart2.Tick += new EventHandler(timerStart_Tick2);
			this.timerStart2.Start(); 
			
			this.moveStep2 = 10;
		}

		private void button43_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try 
			{ 
				this.timerMove2.Stop(); 
				this.timerMove2.Dispose(); 
			} 
			catch{}
			
			
			try 
			{ 
				this.timerStart2.Stop(); 
				this.timerStart2.Dispose(); 
			} 
			catch{}
		}

		/// <summary>
		/// Same press-and-hold setup as button45, with direction Up acting on textBox7.
		/// </summary>
		private void button46_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try 
			{ 
				timerStart2.Stop(); 
				timerStart2.Dispose(); 
			} 
			catch{}
			
			this.action = (int)MoveAction.MoveUp;  
			
			this.timerStart2 = new Timer();
			this.timerStart2.Interval = 500; 
			this.timerStart2.Tick += new EventHandler(timerStart_Tick2);
			this.timerStart2.Start(); 
			
			this.moveStep = 10;
		}

		private void button46_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try 
			{ 
				this.timerMove2.Stop(); 
				this.timerMove2.Dispose(); 
			} 
			catch{}
			
			
			try 
			{ 
				this.timerStart2.Stop(); 
				this.timerStart2.Dispose(); 
			} 
			catch{}
		}

		/// <summary>
		/// Same setup with direction Down, which increases textBox7.
		/// </summary>
		private void button44_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
			try 
			{ 
				timerStart2.Stop(); 
				timerStart2.Dispose(); 
			} 
			catch{}
			
			this.action = (int)MoveAction.MoveDown;  
			
			this.timerStart2 = new Timer();
			this.timerStart2.Interval = 500; 
			this.timerStart2.Tick += new EventHandler(timerStart_Tick2);
			this.timerStart2.Start(); 
			
			this.moveStep = 10;
		}

		private void button44_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try 
			{ 
				this.timerMove2.Stop(); 
				this.timerMove2.Dispose(); 
			} 
			catch{}
			
			
			try 
			{ 
				this.timerStart2.Stop(); 
				this.timerStart2.Dispose(); 
			} 
			catch{}
		}

		private void label3_Click(object sender, System.EventArgs e)
		{
		
		}

		private void label27_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Enables or disables the resize mode radios and the keep-ratio box together with the
		/// resize switch.
		/// </summary>
		private void EDResizeBox(bool bEnable)
		{
			radioButton7.Enabled = bEnable;
			radioButton11.Enabled = bEnable;
			checkBox13.Enabled = bEnable;
		}
		
		/// <summary>
		/// The flag is set first so EDResizeBox receives the new state.
		/// </summary>
		private void checkBox12_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox12.Checked)
				wm.bResize = true;
			else
				wm.bResize = false;
			EDResizeBox(wm.bResize);
		}

		/// <summary>
		/// Only the radio being checked writes wm.bAbsolute, and radioButton7 writes the opposite
		/// value. Either way the absolute size fields are re-enabled or disabled for the current
		/// Checked state.
		/// </summary>
		private void radioButton11_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButton11.Checked) wm.bAbsolute = true;	
			
			this.radioButton11_EnabledChanged(sender, e);

		}

		private void radioButton7_CheckedChanged_1(object sender, System.EventArgs e)
		{
			if(radioButton7.Checked) wm.bAbsolute = false;

			this.radioButton7_EnabledChanged(sender, e);
		}

		/// <summary>
		/// With the ratio lock on, editing the width sets bAbs1 and writes the height. The height
		/// handler then sees bAbs1, skips writing back and clears it, which stops the loop.
		/// Example: fAspectRatio2 = 0.75 and width 800 give height 600. A computed value outside
		/// the spinner's Minimum and Maximum makes the Value setter throw.
		/// </summary>
		private void numericUpDown8_ValueChanged(object sender, System.EventArgs e)
		{
			wm.absWidth = Convert.ToInt32(numericUpDown8.Value);

			if(checkBox13.Checked && bAbs2 == false)
			{
				bAbs1 = true;
				numericUpDown7.Value = (int)Math.Round(fAspectRatio2 * wm.absWidth);
			}
			else
				bAbs2 = false;
		}

	
		/// <summary>
		/// Mirror of the width handler, using fAspectRatio and the bAbs2 guard.
		/// </summary>
		private void numericUpDown7_ValueChanged(object sender, System.EventArgs e)
		{
			wm.absHeight = Convert.ToInt32(numericUpDown7.Value);

			if(checkBox13.Checked && bAbs1 == false)
			{
				bAbs2 = true;
				numericUpDown8.Value = (int)Math.Round(fAspectRatio * wm.absHeight);
			}	
			else
				bAbs1 = false;
		}

		/// <summary>
		/// Relative sizes are copied unchanged rather than scaled, so with the lock on a width of
		/// 50 also sets a height of 50. bRel1 and bRel2 guard the loop the same way as the absolute
		/// pair.
		/// </summary>
		private void numericUpDown9_ValueChanged(object sender, System.EventArgs e)
		{
			wm.relWidth = Convert.ToInt32(numericUpDown9.Value);

			if(checkBox13.Checked && bRel2 == false)
			{
				bRel1 = true;
				numericUpDown10.Value = wm.relWidth;
			}
			else
				bRel2 = false;
		}

		private void numericUpDown10_ValueChanged(object sender, System.EventArgs e)
		{
			wm.relHeight = Convert.ToInt32(numericUpDown10.Value);

			if(checkBox13.Checked && bRel1 == false)
			{
				bRel2 = true;
				numericUpDown9.Value = wm.relHeight;
			}
			else
				bRel1 = false;
		}

		/// <summary>
		/// Thumbnail controls follow the switch. The suffix box needs radioButton9 as well, and the
		/// folder box and browse button need radioButton10, so only one naming option can be
		/// edited.
		/// </summary>
		private void checkBox14_CheckedChanged(object sender, System.EventArgs e)
		{
			wm.bThumbNail = checkBox14.Checked;
			numericUpDown11.Enabled = checkBox14.Checked;
			numericUpDown12.Enabled = checkBox14.Checked;
			radioButton10.Enabled = checkBox14.Checked;
			radioButton9.Enabled = checkBox14.Checked;
			textBox22.Enabled = checkBox14.Checked && radioButton9.Checked;
			textBox11.Enabled = checkBox14.Checked && radioButton10.Checked;
			button6.Enabled = checkBox14.Checked && radioButton10.Checked;
			label47.Enabled = checkBox14.Checked;
		}

		/// <summary>
		/// Reuses the thumbnail handler to recompute which of the suffix or folder controls are
		/// enabled.
		/// </summary>
		private void radioButton10_CheckedChanged(object sender, System.EventArgs e)
		{
			wm.bThumbDiffDirectory = radioButton10.Checked;
			this.checkBox14_CheckedChanged(sender, e);
		}

		private void textBox11_TextChanged_1(object sender, System.EventArgs e)
		{
			wm.sThumbDirr = textBox11.Text;
		}

		private void textBox22_TextChanged_1(object sender, System.EventArgs e)
		{
			wm.sThumbSuffix = textBox22.Text;
		}

		private void radioButton11_EnabledChanged(object sender, System.EventArgs e)
		{
			numericUpDown8.Enabled = radioButton11.Checked && radioButton11.Enabled;
			numericUpDown7.Enabled = radioButton11.Checked && radioButton11.Enabled;
			label17.Enabled = radioButton11.Checked && radioButton11.Enabled;
			label36.Enabled = radioButton11.Checked && radioButton11.Enabled;
		}

		private void radioButton7_EnabledChanged(object sender, System.EventArgs e)
		{
			numericUpDown9.Enabled = radioButton7.Checked && radioButton7.Enabled;
			numericUpDown10.Enabled = radioButton7.Checked && radioButton7.Enabled;
			label45.Enabled = radioButton7.Checked && radioButton7.Enabled;
			label44.Enabled = radioButton7.Checked && radioButton7.Enabled;
		}

		/// <summary>
		/// With no current file the handler returns without opening anything.
		/// </summary>
		private void button7_Click_2(object sender, System.EventArgs e)
		{
			if (currentFile.Length <= 0)
				return;
			
			try
			{
				EXIFextractor ef = new EXIFextractor(currentFile, "\n", "\n");

				ShowExifForm frmShowExif = new ShowExifForm();
				// The title takes the text after the last backslash. With no backslash,
				// LastIndexOf gives -1, so the whole path is used.
				frmShowExif.Text = "EXIF information for "+
					currentFile.Substring(currentFile.LastIndexOf('\\')+1);
				
				// Each pair becomes one row: the first value in the first column and the second as
				// a subitem.
				foreach(Pair p in ef)
				{
					string[] subitems = new string[1] {p.First.ToString()};
					ListViewItem item = new ListViewItem(subitems);
					item.SubItems.Add(new ListViewItem.ListViewSubItem(item, p.Second.ToString()));
					frmShowExif.listView1.Items.Add(item);
				}

				// ReadOpacity gives a percentage, so 90 becomes an opacity of 0.9.
				frmShowExif.Opacity = (double)ReadOpacity()/100;
				frmShowExif.SetLanguage(lang);
				frmShowExif.ShowDialog();
				frmShowExif.Dispose();
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("Could not load EXIF information: " + ex.Message,
					"Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		private void numericUpDown11_ValueChanged(object sender, System.EventArgs e)
		{
			wm.ThumbSizeWidth = Convert.ToInt32(numericUpDown11.Value);
		}

		private void numericUpDown12_ValueChanged(object sender, System.EventArgs e)
		{
			wm.ThumbSizeHeight = Convert.ToInt32(numericUpDown12.Value);
		}

		private void button6_Click_3(object sender, System.EventArgs e)
		{
			if(this.fldthumb.ShowDialog() != DialogResult.Cancel)
			{
				textBox11.Text = fldthumb.SelectedPath;
			}
		}

		private void checkBox15_CheckedChanged(object sender, System.EventArgs e)
		{
			wm.bPreserveExif = checkBox15.Checked;
		}

		private void textAlign1_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// The swatch covers a fixed 71×22 area from the origin. It is a solid fill of color1 when
		/// radioButton1 is checked, otherwise a linear gradient from color2 to color3 in linMode.
		/// Each brush is disposed right after the fill.
		/// </summary>
		private void panel11_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Rectangle gradRect = new Rectangle(0,0,71,22);
			if(this.gradientForm.radioButton1.Checked == true)
			{
				Brush brush = new SolidBrush(this.gradientForm.color1);
				e.Graphics.FillRectangle(brush, gradRect);
				brush.Dispose();
			} 
			else
			{
				Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(gradRect, this.gradientForm.color2,
					this.gradientForm.color3, this.gradientForm.linMode);
				e.Graphics.FillRectangle(brush, gradRect);
				brush.Dispose();
			}
		}

		private void pictureBox2_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		/// <summary>
		/// Both ratios are recomputed from the current watermark picture on every change. Example:
		/// a 400×200 picture gives AspectRatio 2 and AspectRatio2 0.5, so with checkBox16 on a
		/// width of 300 sets the height to 150. bAbs1a and bAbs2a guard the loop as in the resize
		/// pair. The preview is redrawn only when checkBox1 and checkBox3 are both checked.
		/// </summary>
		private void numericUpDown13_ValueChanged(object sender, System.EventArgs e)
		{
			AspectRatio = (float)pictureBox2.Picture.Width/(float)pictureBox2.Picture.Height;
			AspectRatio2 = (float)pictureBox2.Picture.Height/(float)pictureBox2.Picture.Width;

			int val = Convert.ToInt32(this.numericUpDown13.Value);

			if(checkBox16.Checked && bAbs2a == false)
			{
				bAbs1a = true;
				numericUpDown14.Value = (int)System.Math.Round(AspectRatio2 * val);
			}
			else
				bAbs2a = false;

			wm.wmImWidth = (int)numericUpDown13.Value;
			if(checkBox1.Checked && checkBox3.Checked)
				ShowPreview();
		}

		/// <summary>
		/// Mirror of the width handler. A height of 150 on that 400×200 picture sets the width back
		/// to 300.
		/// </summary>
		private void numericUpDown14_ValueChanged(object sender, System.EventArgs e)
		{
			AspectRatio = (float)pictureBox2.Picture.Width/(float)pictureBox2.Picture.Height;
			AspectRatio2 = (float)pictureBox2.Picture.Height/(float)pictureBox2.Picture.Width;

			int val = Convert.ToInt32(this.numericUpDown14.Value);

			if(checkBox16.Checked && bAbs1a == false)
			{
				bAbs2a = true;
				numericUpDown13.Value = (int)System.Math.Round(AspectRatio * val);
			}
			else
				bAbs1a = false;
			
			wm.wmImHeight = (int)numericUpDown14.Value;
			if(checkBox1.Checked && checkBox3.Checked)
				ShowPreview();
		}

		/// <summary>
		/// Resets the watermark size to the picture's own pixel size. With the lock on, setting the
		/// width already writes the matching height, so the second assignment usually raises no
		/// event.
		/// </summary>
		private void label49_Click(object sender, System.EventArgs e)
		{
			numericUpDown13.Value = pictureBox2.Picture.Width;
			numericUpDown14.Value = pictureBox2.Picture.Height;
		}

		/// <summary>
		/// The hand cursor is shown over label49 until MouseLeave restores the arrow.
		/// </summary>
		private void label49_MouseEnter(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Hand;
		}

		private void label49_MouseLeave(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Arrow;
		}

		private void Form1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		
		}

		private void Form1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		
		}

		private void Form1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		
		}

		private void s(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Shown is raised once, when the form is first displayed, so the splash closes only after
		/// the main window is visible.
		/// </summary>
		private void Form1_Shown(object sender, EventArgs e)
		{
			this.splash.CloseSplash();
		}
	}

	public class Anchor
	{
		/// <summary>
		/// The positions in the order of the location combo boxes, so a combo index casts to it.
		/// </summary>
		public enum Type { NONE, TOP_LEFT, TOP_RIGHT, BOTTOM_LEFT, BOTTOM_RIGHT, TOP_CENTER, BOTTOM_CENTER, CENTER, CENTER_LEFT, CENTER_RIGHT }

		/// <summary>
		/// Index into Type, taken from a location combo box.
		/// </summary>
		public Type aType;
		/// <summary>
		/// Fractions, not percentages: numericUpDown5 writes fAlignH as its value divided by 100.
		/// </summary>
		public float fAlignV;
		public float fAlignH;
	}
}
