using System;
using System.Drawing;
using System.Drawing.Drawing2D;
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
		/// The progress window whose events are hooked, and the Form4 answer remembered for the rest
		/// of the batch (0 none, else as formPreferences.comboBox1: 1 overwrite, 2 skip, 3 rename).
		/// </summary>
		private ShowProgressForm pFormHooked;
		private int existsChoice;

		/// <summary>
		/// Runs on its own thread from toolBarButton1_Click and toolBarButton3_Click. The log holds a
		/// row per processed file, so its count is the checked file a resumed batch carries on from.
		/// Each file is marked on the UI thread, as libgdiplus draws text from one thread at a time
		/// only.
		/// </summary>
		private void StartWM()
		{
			bProcessing = true;
			this.Invoke(new MethodInvoker(BeginWM));
			for (int i = formLog.listView1.Items.Count; i < fileGeneral && !pForm.bStop; i++)
			{
				this.Invoke(new MethodInvoker(delegate
				{
					string file = checkedListBox1.CheckedItems[i].ToString();
					pForm.label14.Text = file;
					pForm.label15.Text = (i + 1) + " " + lang.get("out_of") + " " + fileGeneral;
					// The progress window paints and takes a stop before the file is marked.
					Application.DoEvents();
					type_result r = MarkFile(Path.Combine(Norm(textBox19.Text), file));
					formLog.listView1.Items.Add(new ListViewItem(new string[] { file, r.ToString() }));
					pForm.xpProgressBar1.Position = i + 1;
				}));
			}
			this.Invoke(new MethodInvoker(EndWM));
		}

		/// <summary>
		/// On the UI thread once the caller shows the progress window: hooks it, sets its progress and
		/// locks the main window.
		/// </summary>
		private void BeginWM()
		{
			if (pFormHooked != pForm)
			{
				pFormHooked = pForm;
				pForm.VisibleChanged += new EventHandler(pForm_VisibleChanged);
				pForm.button2.Click += new EventHandler(button8_Click_2);
				pForm.button3.Click += new EventHandler(button6_Click_2);
			}
			if (formLog.listView1.Items.Count == 0)
				existsChoice = 0;
			pForm.xpProgressBar1.PositionMax = fileGeneral;
			pForm.xpProgressBar1.Position = formLog.listView1.Items.Count;
			DisableMod(false);
		}

		/// <summary>
		/// On the UI thread when StartWM ends: after a stop resume is enabled, at the end the progress
		/// window and the log show the counts and the time.
		/// </summary>
		private void EndWM()
		{
			sWatch.Stop();
			tTimer.Stop();
			bProcessing = false;
			pForm.button1.Visible = false;
			int rows = formLog.listView1.Items.Count;
			if (rows < fileGeneral)
			{
				toolBarButton3.Enabled = true;
				return;
			}
			pForm.label14.Text = lang.get("done");
			pForm.label15.Text = lang.get("watermarked") + " " + fileMarked + "   " + lang.get("skipped") + " " + fileSkipped + "   " + lang.get("errors") + " " + (rows - fileMarked - fileSkipped);
			pForm.label17.Text = sWatch.Elapsed.ToString(@"hh\:mm\:ss\.ff");
			formLog.label1.Text = pForm.label15.Text + "\n" + lang.get("time_elapsed") + " " + pForm.label17.Text;
			pForm.button2.Visible = true;
			pForm.button3.Visible = true;
		}

		/// <summary>
		/// Marks one input file and writes it, and its thumbnail, by the output properties.
		/// </summary>
		private type_result MarkFile(string file)
		{
			string name = Path.GetFileName(file);
			wm.dstFileW = radioButton3.Checked ? Path.Combine(Norm(textBox15.Text), name)
				: Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(name) + textBox17.Text + Path.GetExtension(name));
			ImageFormat format = GetImageFormat();
			if (radioButton6.Checked)
				wm.dstFileW = Path.ChangeExtension(wm.dstFileW, format.Equals(ImageFormat.Jpeg) ? "jpg" : format.ToString().ToLower());
			if (File.Exists(wm.dstFileW))
			{
				int choice = formPreferences.comboBox1.SelectedIndex;
				if (choice <= 0)
					choice = existsChoice > 0 ? existsChoice : (int)this.Invoke(new Func<int>(AskExists));
				if (choice == 3)
					wm.dstFileW = (string)this.Invoke(new Func<string, string>(OverWriteAsk), wm.dstFileW);
				if (choice == 2 || wm.dstFileW == "")
				{
					fileSkipped++;
					return type_result.skipped;
				}
			}
			try
			{
				// Read before writing, as the output may replace the source.
				byte[] exif = wm.bPreserveExif && format.Equals(ImageFormat.Jpeg) ? File.ReadAllBytes(file) : null;
				Bitmap marked;
				using (Image source = Image.FromFile(file))
					marked = MarkImage(source, file);
				if (wm.bResize)
				{
					if (checkBox13.Checked)
						SetAspectRatio(marked);
					Bitmap resized = wm.bAbsolute
						? ResizeImage(marked, wm.absWidth, checkBox13.Checked ? (int)Math.Round(fAspectRatio2 * wm.absWidth) : wm.absHeight)
						: ResizeImage(marked, marked.Width * wm.relWidth / 100, marked.Height * wm.relHeight / 100);
					marked.Dispose();
					marked = resized;
				}
				using (marked)
				{
					SaveImage(marked, wm.dstFileW, format);
					if (exif != null)
						CopyExif(exif, wm.dstFileW);
					if (wm.bThumbNail)
					{
						string thumb = wm.bThumbDiffDirectory ? Path.Combine(Norm(wm.sThumbDirr), Path.GetFileName(wm.dstFileW))
							: Path.Combine(Path.GetDirectoryName(wm.dstFileW), Path.GetFileNameWithoutExtension(wm.dstFileW) + wm.sThumbSuffix + Path.GetExtension(wm.dstFileW));
						float f = Math.Min((float)wm.ThumbSizeWidth / marked.Width, (float)wm.ThumbSizeHeight / marked.Height);
						using (Bitmap t = ResizeImage(marked, (int)Math.Round(marked.Width * f), (int)Math.Round(marked.Height * f)))
							SaveImage(t, thumb, format);
					}
				}
			}
			catch
			{
				return type_result.error;
			}
			fileMarked++;
			return type_result.marked;
		}

		/// <summary>
		/// On the UI thread: asks with Form4 what to do with the existing wm.dstFileW; a checked
		/// "remember choice" keeps the answer for the rest of the batch.
		/// </summary>
		private int AskExists()
		{
			formOverwrite.label2.Text = wm.dstFileW;
			DialogResult r = formOverwrite.ShowDialog();
			int choice = r == DialogResult.Yes ? 1 : r == DialogResult.Retry ? 3 : 2;
			if (formOverwrite.checkBox1.Checked)
				existsChoice = choice;
			return choice;
		}

		/// <summary>
		/// Image loading and saving get no MONO_IOMAP, so "\" separators become the system's.
		/// </summary>
		private static string Norm(string path)
		{
			return path.Replace('\\', Path.DirectorySeparatorChar);
		}

		private static Bitmap ResizeImage(Image image, int width, int height)
		{
			Bitmap b = new Bitmap(width, height);
			using (Graphics gr = Graphics.FromImage(b))
			{
				gr.InterpolationMode = InterpolationMode.HighQualityBicubic;
				gr.DrawImage(image, 0, 0, width, height);
			}
			return b;
		}

		/// <summary>
		/// Writes image as format; a JPEG at wm.jpgQuality.
		/// </summary>
		private void SaveImage(Image image, string file, ImageFormat format)
		{
			if (!format.Equals(ImageFormat.Jpeg))
			{
				image.Save(file, format);
				return;
			}
			EncoderParameters p = new EncoderParameters(1);
			p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)wm.jpgQuality);
			image.Save(file, Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == format.Guid), p);
		}

		/// <summary>
		/// Start of the Exif APP1 segment in JPEG bytes, or -1; length gets its size with the marker.
		/// </summary>
		private static int FindExif(byte[] b, out int length)
		{
			length = 0;
			for (int i = 2; b.Length > i + 9 && b[0] == 0xFF && b[1] == 0xD8 && b[i] == 0xFF && b[i + 1] != 0xDA; i += length)
			{
				length = 2 + (b[i + 2] << 8 | b[i + 3]);
				if (b[i + 1] == 0xE1 && b[i + 4] == 'E' && b[i + 5] == 'x' && b[i + 6] == 'i' && b[i + 7] == 'f')
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Puts the Exif segment of the source JPEG bytes after the SOI of the written JPEG file, in
		/// place of one the encoder wrote. GDI+ under mono reads property items but never writes them.
		/// </summary>
		private static void CopyExif(byte[] source, string file)
		{
			int n, s = FindExif(source, out n);
			if (s < 0)
				return;
			byte[] b = File.ReadAllBytes(file);
			int m, t = FindExif(b, out m);
			if (t < 0)
			{
				t = 2;
				m = 0;
			}
			using (FileStream f = File.Create(file))
			{
				f.Write(b, 0, 2);
				f.Write(source, s, n);
				f.Write(b, 2, t - 2);
				f.Write(b, t + m, b.Length - t - m);
			}
		}

		private void SetAspectRatio(Image image)
		{
			fAspectRatio = (float)image.Width / image.Height;
			fAspectRatio2 = (float)image.Height / image.Width;
		}

		/// <summary>
		/// DisableMod(false) locks the window while the batch runs; DisableMod(true) gives it back
		/// for editing and stops a running batch after its current file, so closing the progress
		/// window ends the job.
		/// </summary>
		private void DisableMod(bool bEnable)
		{
			foreach (Control c in new Control[] { xpPanel1, xpPanel2, xpPanel3, xpPanel6, toolBarButton1, toolBarButton4, toolBarButton6, toolBarButton8 })
				c.Enabled = bEnable;
			if (bEnable)
			{
				pForm.bStop = true;
				StartButtonEnable();
			}
		}

		private void button2_Click(object sender, EventArgs e)
		{
			if (outfld.ShowDialog() != DialogResult.Cancel)
				textBox15.Text = outfld.SelectedPath;
		}

		private void radioButton3_CheckedChanged(object sender, EventArgs e)
		{
			textBox15.Enabled = radioButton3.Checked;
			button2.Enabled = radioButton3.Checked;
		}

		private void radioButton4_CheckedChanged(object sender, EventArgs e)
		{
			textBox17.Enabled = radioButton4.Checked;
		}

		private void radioButton5_CheckedChanged(object sender, EventArgs e)
		{
			comboBox3.Enabled = radioButton6.Checked;
			comboBox3_SelectedIndexChanged(sender, e);
		}

		private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
		{
			textBox18.Enabled = radioButton6.Checked && comboBox3.SelectedIndex == 0;
		}

		/// <summary>
		/// Linking the absolute size boxes takes the previewed image's ratios and brings the height in
		/// line with the width.
		/// </summary>
		private void checkBox13_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBox13.Checked && pictureBox1.Picture != null)
			{
				SetAspectRatio(pictureBox1.Picture);
				numericUpDown8_ValueChanged(sender, e);
			}
		}
	}
}
