using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MarkITNow;
using Xunit;

public class PreviewTests
{
	static readonly Color Red = Color.FromArgb(255, 0, 0);

	static Bitmap Plain(int w, int h, Color c)
	{
		Bitmap b = new Bitmap(w, h);
		using (Graphics g = Graphics.FromImage(b))
			g.Clear(c);
		return b;
	}

	static bool IsRed(Bitmap b, int x, int y)
	{
		Color c = b.GetPixel(x, y);
		return c.R > 200 && c.G < 60 && c.B < 60;
	}

	/// <summary>
	/// Bounds of the pixels of b that are not white.
	/// </summary>
	static Rectangle Ink(Bitmap b)
	{
		int x0 = b.Width, y0 = b.Height, x1 = -1, y1 = -1;
		for (int y = 0; y < b.Height; y++)
			for (int x = 0; x < b.Width; x++)
				if (b.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
				{
					x0 = Math.Min(x0, x); y0 = Math.Min(y0, y); x1 = Math.Max(x1, x); y1 = Math.Max(y1, y);
				}
		return x1 < 0 ? Rectangle.Empty : Rectangle.FromLTRB(x0, y0, x1 + 1, y1 + 1);
	}

	static WaterMark Mark()
	{
		WaterMark wm = new WaterMark();
		wm.aText = new MarkITNow.Anchor();
		wm.aImage = new MarkITNow.Anchor();
		wm.wmFontW = new Font(FontFamily.GenericSansSerif, 20);
		wm.bRegularColor = true;
		wm.wmColorW = Color.Black;
		wm.transText = 255;
		wm.scalenum = 100;
		return wm;
	}

	static Bitmap Draw(WaterMark wm, int w, int h, string text, Image mark)
	{
		Bitmap b = Plain(w, h, Color.White);
		using (Graphics g = Graphics.FromImage(b))
			wm.Draw(g, b.Size, text, mark);
		return b;
	}

	[Fact]
	public void ChoosingAFileListsAndPreviewsItWithTheText()
	{
		string dir = TestApp.NewDir();
		using (Bitmap b = Plain(200, 100, Color.White))
		{
			b.Save(Path.Combine(dir, "b.png"), ImageFormat.Png);
			b.Save(Path.Combine(dir, "a.bmp"), ImageFormat.Bmp);
		}
		File.WriteAllText(Path.Combine(dir, "notes.txt"), "x");
		Form1 form = TestApp.Start();
		try
		{
			CheckedListBox list = TestApp.Get<CheckedListBox>(form, "checkedListBox1");
			TestApp.Get<TextBox>(form, "textBox1").Text = "MARK";
			TestApp.Get<ComboBox>(form, "comboBox2").SelectedIndex = 7;
			TestApp.Get<TextBox>(form, "textBox19").Text = dir;
			Assert.Equal(new object[] { "a.bmp", "b.png" }, list.Items.Cast<object>().ToArray());
			TestApp.Get<ComboBox>(form, "comboBox4").SelectedIndex = 4;
			Assert.Equal(new object[] { "b.png" }, list.Items.Cast<object>().ToArray());

			TestApp.Get<CheckBox>(form, "checkBox2").Checked = true;
			Button start = TestApp.Get<Button>(form, "toolBarButton1");
			list.SetItemChecked(0, true);
			Assert.True(start.Enabled);
			list.SetItemChecked(0, false);
			Assert.False(start.Enabled);

			list.SelectedIndex = 0;
			Assert.Equal(dir + "\\b.png", form.currentFile);
			Assert.StartsWith("Preview - b.png ", TestApp.Get<UIComponents.XPPanel>(form, "xpPanel5").Caption);
			Assert.Equal(2f, form.fAspectRatio);
			Bitmap shown = (Bitmap)TestApp.Get<QAlbum.ScalablePictureBox>(form, "pictureBox1").Picture;
			Rectangle ink = Ink(shown);
			Assert.True(ink.Width > 20 && ink.Contains(100, 50), "text in the middle: " + ink);
		}
		finally
		{
			form.Close();
		}
	}

	[Fact]
	public void ALoadedLogoIsAppliedSizedAndRefusedWhenNotAnImage()
	{
		string dir = TestApp.NewDir();
		string logo = Path.Combine(dir, "logo.png"), photo = Path.Combine(dir, "p.png"), text = Path.Combine(dir, "x.png");
		using (Bitmap b = Plain(40, 20, Red))
			b.Save(logo, ImageFormat.Png);
		using (Bitmap b = Plain(200, 100, Color.White))
			b.Save(photo, ImageFormat.Png);
		File.WriteAllText(text, "not an image");
		Form1 form = TestApp.Start();
		try
		{
			// The browse button's own dialog, answered with the logo's path.
			TestApp.Answer(f =>
			{
				Button open = TestApp.AllControls(f).OfType<Button>().FirstOrDefault(b => b.Text == "Open");
				if (open == null || !TestApp.ShownASecond(f))
					return false;
				TestApp.AllControls(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = logo;
				open.PerformClick();
				return true;
			});
			TestApp.Click(form, "button10");
			Assert.Equal(logo, form.wm.wmFileW);
			CheckBox apply = TestApp.Get<CheckBox>(form, "checkBox3");
			Assert.True(apply.Enabled);
			Assert.Equal(40, form.wm.wmImWidth);
			Assert.Equal(20, form.wm.wmImHeight);

			// The size lock keeps the logo's proportions.
			TestApp.Get<CheckBox>(form, "checkBox16").Checked = true;
			TestApp.Get<NumericUpDown>(form, "numericUpDown13").Value = 60;
			Assert.Equal(30, form.wm.wmImHeight);
			TestApp.Get<CheckBox>(form, "checkBox16").Checked = false;
			TestApp.Get<NumericUpDown>(form, "numericUpDown13").Value = 80;
			Assert.Equal(30, form.wm.wmImHeight);

			TestApp.Dialogs.Clear();
			TestApp.Call(form, "LoadWatermark", text);
			TestApp.Pump(300);
			Assert.Single(TestApp.Dialogs);
			Assert.Equal(logo, form.wm.wmFileW);

			apply.Checked = true;
			TestApp.Get<ComboBox>(form, "comboBox1").SelectedIndex = 4;
			form.currentFile = photo;
			TestApp.Call(form, "ShowPreview");
			Bitmap shown = (Bitmap)TestApp.Get<QAlbum.ScalablePictureBox>(form, "pictureBox1").Picture;
			Assert.Equal(Rectangle.FromLTRB(120, 70, 200, 100), Ink(shown));
		}
		finally
		{
			form.Close();
		}
	}

	[Theory]
	[InlineData("30 %", 30)]
	[InlineData("75%", 75)]
	[InlineData("150 %", 100)]
	[InlineData("abc", 40)]
	public void TheTransparencyBoxSetsTheSliderAndTheOpacity(string text, int percent)
	{
		Form1 form = TestApp.Start();
		try
		{
			TrackBar bar = TestApp.Get<TrackBar>(form, "trackBar1");
			// As the window's layout gives it.
			bar.Maximum = 100;
			TextBox box = TestApp.Get<TextBox>(form, "textBox4");
			box.Text = "40 %";
			box.Text = text;
			Assert.Equal(percent, bar.Value);
			Assert.Equal((100 - percent) * 255 / 100, form.wm.transText);
			bar.Value = 20;
			TestApp.Call(form, "trackBar1_Scroll", bar, EventArgs.Empty);
			Assert.Equal("20 %", box.Text);
			Assert.Equal(204, form.wm.transText);
		}
		finally
		{
			form.Close();
		}
	}

	[Theory]
	[InlineData(MarkITNow.Anchor.Type.NONE, 0, 0, 30, 20)]
	[InlineData(MarkITNow.Anchor.Type.TOP_LEFT, 0.1f, 0.2f, 20, 20)]
	[InlineData(MarkITNow.Anchor.Type.BOTTOM_RIGHT, 0.1f, 0.2f, 170, 70)]
	[InlineData(MarkITNow.Anchor.Type.TOP_CENTER, 0.1f, 0.2f, 95, 20)]
	[InlineData(MarkITNow.Anchor.Type.CENTER, 0.1f, 0.2f, 95, 45)]
	[InlineData(MarkITNow.Anchor.Type.CENTER_RIGHT, 0.1f, 0.2f, 170, 45)]
	public void AnchorsPlaceTheMarkInsideTheMargins(MarkITNow.Anchor.Type type, float marginX, float marginY, int x, int y)
	{
		WaterMark wm = Mark();
		wm.bWaterMarkImage = true;
		wm.aImage.aType = type;
		wm.aImage.fAlignV = marginX;
		wm.aImage.fAlignH = marginY;
		wm.imagePointW = new Point(30, 20);
		using (Bitmap logo = Plain(10, 10, Red))
			Assert.Equal(new Rectangle(x, y, 10, 10), Ink(Draw(wm, 200, 100, null, logo)));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TilesRepeatWithTheSpacingAndFitKeepsWholeCopies(bool fit)
	{
		WaterMark wm = Mark();
		wm.bWaterMarkImage = true;
		wm.imagePointW = new Point(10, 10);
		wm.horzTileImg = wm.vertTileImg = true;
		wm.tileSpaceHorzImg = 10;
		wm.tileSpaceVertImg = 5;
		wm.wmImageTileCrop = fit;
		using (Bitmap logo = Plain(10, 10, Red))
		{
			Bitmap b = Draw(wm, 95, 60, null, logo);
			Assert.True(IsRed(b, 15, 15) && IsRed(b, 75, 45) && IsRed(b, 35, 30));
			Assert.False(IsRed(b, 25, 15) || IsRed(b, 15, 22));
			// Copies cut by the right and top edges at x 90..100 and y -5..5.
			Assert.Equal(!fit, IsRed(b, 92, 15));
			Assert.Equal(!fit, IsRed(b, 15, 2));
		}
	}

	[Theory]
	[InlineData(0, "WWWWWWWWWWWW", false)]
	[InlineData(1, "WW", false)]
	[InlineData(1, "WWWWWWWWWWWW", true)]
	[InlineData(2, "WW", true)]
	public void ScaleTypesSizeTheTextToTheImageWidth(int type, string text, bool scaled)
	{
		WaterMark wm = Mark();
		wm.bWaterMarkText = true;
		wm.aText.aType = MarkITNow.Anchor.Type.CENTER;
		int natural = Ink(Draw(wm, 400, 100, text, null)).Width;
		wm.scaletype = type;
		wm.scalenum = 50;
		int width = Ink(Draw(wm, 400, 100, text, null)).Width;
		if (scaled)
			Assert.InRange(width, 197, 203);
		else
			Assert.Equal(natural, width);
		Assert.True(text.Length > 2 ? natural > 210 : natural < 190);
	}
}
