using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MarkITNow;
using Xunit;

public class BatchTests
{
	/// <summary>
	/// Starts the program on a new input folder holding the given files (a name ending in "!" is
	/// written as broken bytes, ".jpg" files carry an EXIF Make of "TestCam") and checks them all;
	/// the output is written to the output folder, in the source's format.
	/// </summary>
	private static Form1 Open(out string input, out string output, params string[] files)
	{
		input = TestApp.NewDir();
		output = TestApp.NewDir();
		foreach (string f in files)
		{
			if (f.EndsWith("!"))
				File.WriteAllText(Path.Combine(input, f.TrimEnd('!')), "not an image");
			else
				MakeImage(Path.Combine(input, f), 100, 50);
		}
		Form1 form = TestApp.Start();
		TestApp.Get<CheckBox>(form, "checkBox2").Checked = true;
		TestApp.Get<TextBox>(form, "textBox19").Text = input;
		CheckedListBox list = TestApp.Get<CheckedListBox>(form, "checkedListBox1");
		if (list.Items.Count == 0)
			list.Items.AddRange(files.Select(f => (object)f.TrimEnd('!')).ToArray());
		for (int i = 0; i < list.Items.Count; i++)
			list.SetItemChecked(i, true);
		// Until the layout groups them, every radio button shares one parent; AutoCheck off keeps
		// each choice the test sets.
		foreach (RadioButton r in TestApp.AllControls(form).OfType<RadioButton>())
			r.AutoCheck = false;
		Radio(form, "radioButton3", true);
		Radio(form, "radioButton4", false);
		Radio(form, "radioButton5", true);
		Radio(form, "radioButton6", false);
		TestApp.Get<TextBox>(form, "textBox15").Text = output;
		return form;
	}

	private static void Radio(Form1 form, string name, bool value)
	{
		TestApp.Get<RadioButton>(form, name).Checked = value;
	}

	private static void MakeImage(string file, int width, int height)
	{
		using (Bitmap b = new Bitmap(width, height))
		{
			for (int x = 0; x < width; x++)
				for (int y = 0; y < height; y++)
					b.SetPixel(x, y, Color.FromArgb(x * 37 % 256, x * y % 256, (x + y * 3) * 11 % 256));
			string ext = Path.GetExtension(file);
			b.Save(file, ext == ".png" ? ImageFormat.Png : ext == ".bmp" ? ImageFormat.Bmp : ImageFormat.Jpeg);
		}
		if (Path.GetExtension(file) != ".jpg")
			return;
		// An APP1 segment after the SOI: Exif header, TIFF header and one IFD entry, Make.
		MemoryStream s = new MemoryStream();
		BinaryWriter w = new BinaryWriter(s);
		w.Write(Encoding.ASCII.GetBytes("Exif\0\0II*\0"));
		w.Write(8);
		w.Write((short)1);
		w.Write((short)0x10F);
		w.Write((short)2);
		w.Write(8);
		w.Write(26);
		w.Write(0);
		w.Write(Encoding.ASCII.GetBytes("TestCam\0"));
		byte[] exif = s.ToArray();
		byte[] j = File.ReadAllBytes(file);
		File.WriteAllBytes(file, j.Take(2).Concat(new byte[] { 0xFF, 0xE1, 0, (byte)(exif.Length + 2) }).Concat(exif).Concat(j.Skip(2)).ToArray());
	}

	/// <summary>
	/// Clicks start, which blocks in the progress window until the batch ends or stops and it is
	/// closed; true when it ended showing its show-log and open-dir buttons.
	/// </summary>
	private static bool Run(Form1 form)
	{
		bool end = false;
		TestApp.Answer(f =>
		{
			if (f != form.pForm || form.pForm.button1.Visible)
				return false;
			end = form.pForm.button2.Visible && form.pForm.button3.Visible;
			return Close(f, DialogResult.Cancel);
		});
		TestApp.Click(form, "toolBarButton1");
		return end;
	}

	private static bool Close(Form f, DialogResult r)
	{
		f.DialogResult = r;
		f.Close();
		return true;
	}

	private static string[] Log(Form1 form)
	{
		Form5 log = TestApp.Get<Form5>(form, "formLog");
		return log.listView1.Items.Cast<ListViewItem>().Select(i => i.Text + ":" + i.SubItems[1].Text).ToArray();
	}

	private static Size SizeOf(string file)
	{
		using (Image i = Image.FromFile(file))
			return i.Size;
	}

	private static Guid FormatOf(string file)
	{
		using (Image i = Image.FromFile(file))
			return i.RawFormat.Guid;
	}

	[Fact]
	public void StartWritesOneFilePerCheckedFileAndLogsEveryFile()
	{
		string input, output;
		Form1 form = Open(out input, out output, "a.jpg", "b.png", "c.bmp", "d.jpg!", "e.png");
		try
		{
			CheckedListBox list = TestApp.Get<CheckedListBox>(form, "checkedListBox1");
			list.SetItemChecked(list.Items.IndexOf("e.png"), false);
			Assert.True(Run(form));
			Assert.Equal(new[] { "a.jpg:marked", "b.png:marked", "c.bmp:marked", "d.jpg:error" }, Log(form));
			Assert.Equal(new[] { "a.jpg", "b.png", "c.bmp" }, Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(n => n));
			Assert.Equal(ImageFormat.Jpeg.Guid, FormatOf(Path.Combine(output, "a.jpg")));
			Assert.Equal(ImageFormat.Png.Guid, FormatOf(Path.Combine(output, "b.png")));
			Assert.Equal(ImageFormat.Bmp.Guid, FormatOf(Path.Combine(output, "c.bmp")));
			ShowProgressForm p = form.pForm;
			Assert.Equal(4, p.xpProgressBar1.Position);
			Assert.Contains("Errors: 1", p.label15.Text);
			Assert.False(TestApp.Get<bool>(form, "bProcessing"));
			Assert.False(TestApp.Get<Button>(form, "toolBarButton3").Enabled);
		}
		finally
		{
			form.Close();
		}
	}

	[Fact]
	public void StopThenResumeFinishesTheRest()
	{
		string input, output;
		Form1 form = Open(out input, out output, "a.png", "b.png", "c.png");
		try
		{
			// The question for the existing a.png holds the batch while stop is pressed.
			MakeImage(Path.Combine(output, "a.png"), 10, 10);
			Form4 question = TestApp.Get<Form4>(form, "formOverwrite");
			TestApp.Answer(f =>
			{
				if (f != question)
					return false;
				TestApp.Click(form.pForm, "button1");
				return Close(f, DialogResult.Yes);
			});
			// Resuming from the first file would ask again.
			TestApp.Answer(f => f == question && Close(f, DialogResult.No));
			Assert.False(Run(form));
			Assert.Single(Log(form));
			Assert.True(TestApp.Get<Button>(form, "toolBarButton3").Enabled);
			TestApp.Click(form, "toolBarButton3");
			for (int i = 0; i < 100 && !form.pForm.button2.Visible; i++)
				TestApp.Pump(50);
			Assert.Equal(new[] { "a.png:marked", "b.png:marked", "c.png:marked" }, Log(form));
			Assert.Equal(new Size(100, 50), SizeOf(Path.Combine(output, "a.png")));
			Assert.Equal(3, Directory.GetFiles(output).Length);
			form.pForm.Close();
		}
		finally
		{
			form.Close();
		}
	}

	[Theory]
	[InlineData(false, -1, "a_wm.png", "Png")]
	[InlineData(true, 0, "a.jpg", "Jpeg")]
	[InlineData(true, 4, "a.tiff", "Tiff")]
	public void OutputNameAndFormatFollowTheOutputOptions(bool diffDir, int format, string expected, string raw)
	{
		string input, output;
		Form1 form = Open(out input, out output, "a.png");
		try
		{
			Radio(form, "radioButton3", diffDir);
			Radio(form, "radioButton4", !diffDir);
			TestApp.Get<TextBox>(form, "textBox17").Text = "_wm";
			Radio(form, "radioButton5", format < 0);
			Radio(form, "radioButton6", format >= 0);
			if (format >= 0)
				TestApp.Get<ComboBox>(form, "comboBox3").SelectedIndex = format;
			Run(form);
			string file = Path.Combine(diffDir ? output : input, expected);
			Assert.Equal(((ImageFormat)typeof(ImageFormat).GetProperty(raw).GetValue(null)).Guid, FormatOf(file));
		}
		finally
		{
			form.Close();
		}
	}

	[Fact]
	public void JpegOutputHasTheQualityAskedAndKeepsTheExif()
	{
		string input, output;
		Form1 form = Open(out input, out output, "a.jpg");
		try
		{
			TestApp.Get<CheckBox>(form, "checkBox15").Checked = true;
			int[] quality = { 10, 95 };
			long[] sizes = new long[2];
			string file = Path.Combine(output, "a.jpg");
			for (int q = 0; q < 2; q++)
			{
				TestApp.Get<TextBox>(form, "textBox18").Text = quality[q] + " %";
				File.Delete(file);
				Run(form);
				sizes[q] = new FileInfo(file).Length;
				using (Image i = Image.FromFile(file))
					Assert.Equal("TestCam\0", Encoding.ASCII.GetString(i.GetPropertyItem(0x10F).Value));
			}
			Assert.True(sizes[0] < sizes[1]);
		}
		finally
		{
			form.Close();
		}
	}

	[Theory]
	[InlineData(true, false, 40, 30, 40, 30)]
	[InlineData(true, true, 40, 30, 40, 20)]
	[InlineData(false, false, 50, 20, 50, 10)]
	public void ResizeGivesTheSizeAsked(bool absolute, bool keepRatio, int width, int height, int expectedWidth, int expectedHeight)
	{
		string input, output;
		Form1 form = Open(out input, out output, "a.png");
		try
		{
			TestApp.Get<CheckBox>(form, "checkBox12").Checked = true;
			Radio(form, absolute ? "radioButton11" : "radioButton7", true);
			Radio(form, absolute ? "radioButton7" : "radioButton11", false);
			TestApp.Get<NumericUpDown>(form, absolute ? "numericUpDown7" : "numericUpDown10").Value = height;
			TestApp.Get<NumericUpDown>(form, absolute ? "numericUpDown8" : "numericUpDown9").Value = width;
			TestApp.Get<CheckBox>(form, "checkBox13").Checked = keepRatio;
			Run(form);
			Assert.Equal(new Size(expectedWidth, expectedHeight), SizeOf(Path.Combine(output, "a.png")));
		}
		finally
		{
			form.Close();
		}
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ThumbnailFitsTheBoxBesideTheOutputOrInItsFolder(bool diffDir)
	{
		string input, output, thumbs = TestApp.NewDir();
		Form1 form = Open(out input, out output, "a.png");
		try
		{
			TestApp.Get<CheckBox>(form, "checkBox14").Checked = true;
			Radio(form, "radioButton9", !diffDir);
			Radio(form, "radioButton10", diffDir);
			TestApp.Get<TextBox>(form, "textBox22").Text = "_t";
			TestApp.Get<TextBox>(form, "textBox11").Text = thumbs;
			TestApp.Get<NumericUpDown>(form, "numericUpDown11").Value = 30;
			TestApp.Get<NumericUpDown>(form, "numericUpDown12").Value = 30;
			Run(form);
			Assert.Equal(new Size(30, 15), SizeOf(diffDir ? Path.Combine(thumbs, "a.png") : Path.Combine(output, "a_t.png")));
			Assert.Equal(new Size(100, 50), SizeOf(Path.Combine(output, "a.png")));
		}
		finally
		{
			form.Close();
		}
	}

	/// <summary>
	/// Both outputs exist already (10x10). ask: the first Form4 answer, with "remember" checked
	/// unless a rename follows; rename: the name typed in the rename dialog, "" to cancel it.
	/// </summary>
	[Theory]
	[InlineData(1, DialogResult.None, null, "marked,marked")]
	[InlineData(2, DialogResult.None, null, "skipped,skipped")]
	[InlineData(3, DialogResult.None, "", "skipped,skipped")]
	[InlineData(0, DialogResult.No, null, "skipped,skipped")]
	[InlineData(0, DialogResult.Retry, "new.png", "marked,marked")]
	public void ExistingOutputIsDoneByThePreferenceOrTheAnswer(int pref, DialogResult ask, string rename, string expected)
	{
		string input, output;
		Form1 form = Open(out input, out output, "a.png", "b.png");
		try
		{
			MakeImage(Path.Combine(output, "a.png"), 10, 10);
			MakeImage(Path.Combine(output, "b.png"), 10, 10);
			TestApp.Get<Form2>(form, "formPreferences").comboBox1.SelectedIndex = pref;
			Form4 question = TestApp.Get<Form4>(form, "formOverwrite");
			int asked = 0;
			if (pref == 0)
			{
				TestApp.Answer(f =>
				{
					if (f != question)
						return false;
					asked++;
					question.checkBox1.Checked = rename == null;
					return Close(f, ask);
				});
				// Asking again despite "remember" would overwrite b.png and show in the results.
				TestApp.Answer(f => f == question && Close(f, DialogResult.Yes));
			}
			for (int i = rename == null ? 0 : pref == 3 ? 2 : 1; i > 0; i--)
				TestApp.Answer(f => f.Text == TestApp.Get<SaveFileDialog>(form, "fld2").Title && Rename(f, rename == "" ? null : rename));
			Run(form);
			Assert.Equal(expected, string.Join(",", Log(form).Select(r => r.Split(':')[1])));
			Assert.Equal(expected.StartsWith("marked") ? 100 : 10, SizeOf(Path.Combine(output, string.IsNullOrEmpty(rename) ? "a.png" : rename)).Width);
			Assert.Equal(pref == 0 ? 1 : 0, asked);
		}
		finally
		{
			form.Close();
		}
	}

	/// <summary>
	/// Types the name into mono's save dialog and saves, or cancels it for null.
	/// </summary>
	private static bool Rename(Form f, string name)
	{
		if (!TestApp.ShownASecond(f))
			return false;
		if (name == null)
			return Close(f, DialogResult.Cancel);
		TestApp.AllControls(f).OfType<ComboBox>().First(c => c.Text == "a.png").Text = name;
		TestApp.AllControls(f).OfType<Button>().First(b => b.Text.Contains("Save")).PerformClick();
		return true;
	}
}
