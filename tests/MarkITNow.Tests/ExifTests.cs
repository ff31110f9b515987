using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MarkITNow;
using Xunit;

public class ExifTests
{
	/// <summary>
	/// A small image in dir: name.jpg with camera fields (Make, Model, DateTimeOriginal) when
	/// camera is true, else a plain JPEG or PNG by the extension; a .txt name gets text.
	/// </summary>
	static string Image(string dir, string name, bool camera = false)
	{
		string path = Path.Combine(dir, name);
		if (name.EndsWith(".txt"))
		{
			File.WriteAllText(path, "not an image");
			return path;
		}
		MemoryStream ms = new MemoryStream();
		using (Bitmap b = new Bitmap(40, 30))
			b.Save(ms, name.EndsWith(".png") ? ImageFormat.Png : ImageFormat.Jpeg);
		byte[] image = ms.ToArray();
		if (camera)
		{
			// TIFF: header, IFD0 (Make, Model, Exif IFD pointer) at 8, Exif IFD (DateTimeOriginal)
			// at 50, strings at 68.
			string[] s = { "TestCam\0", "Model X1\0", "2021:03:04 05:06:07\0" };
			MemoryStream t = new MemoryStream();
			BinaryWriter w = new BinaryWriter(t);
			w.Write(new byte[] { 0x49, 0x49, 42, 0, 8, 0, 0, 0, 3, 0 });
			Action<int, int, int, int> entry = (tag, type, count, value) =>
				{ w.Write((short)tag); w.Write((short)type); w.Write(count); w.Write(value); };
			entry(0x010F, 2, s[0].Length, 68);
			entry(0x0110, 2, s[1].Length, 68 + s[0].Length);
			entry(0x8769, 4, 1, 50);
			w.Write(0);
			w.Write((short)1);
			entry(0x9003, 2, s[2].Length, 68 + s[0].Length + s[1].Length);
			w.Write(0);
			w.Write(Encoding.ASCII.GetBytes(string.Concat(s)));
			byte[] tiff = t.ToArray();
			int len = 8 + tiff.Length;
			byte[] app1 = new byte[] { 0xFF, 0xE1, (byte)(len >> 8), (byte)len }
				.Concat(Encoding.ASCII.GetBytes("Exif\0\0")).Concat(tiff).ToArray();
			image = image.Take(2).Concat(app1).Concat(image.Skip(2)).ToArray();
		}
		File.WriteAllBytes(path, image);
		return path;
	}

	[Theory]
	[InlineData("photo.jpg", true, "Make=TestCam|Model=Model X1|Date/Time Original=2021:03:04 05:06:07")]
	[InlineData("plain.png", false, "")]
	[InlineData("broken.txt", false, null)]
	public void ExifInfoListsTheFieldsOfTheCurrentFile(string name, bool camera, string expected)
	{
		Form1 form = TestApp.Start();
		try
		{
			form.currentFile = Image(TestApp.NewDir(), name, camera);
			List<string> fields = null;
			if (expected != null)
				TestApp.Answer(f =>
				{
					ShowExifForm exif = f as ShowExifForm;
					if (exif == null)
						return false;
					fields = exif.listView1.Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToList();
					exif.Close();
					return true;
				});
			TestApp.Dialogs.Clear();
			TestApp.Click(form, "button7");
			if (expected == null)
			{
				Assert.Equal(new[] { "Error" }, TestApp.Dialogs);
				return;
			}
			Assert.Empty(TestApp.Dialogs);
			foreach (string field in expected.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
				Assert.Contains(field, fields);
			if (expected == "")
				Assert.Empty(fields);
		}
		finally
		{
			form.Close();
		}
	}

	[Theory]
	[InlineData(false, 0, 1, 1, 0, "{date:exif:yyyy-MM-dd HH:mm}")]
	[InlineData(false, 2, 2, 0, 0, "{date:modified:dd.MM.yyyy}")]
	[InlineData(true, 0, 0, 0, 1, "{name:dir}")]
	public void AdvancedInsertsThePlaceholderOfTheChosenMetadata(bool name, int source, int date, int time, int names, string expected)
	{
		Form1 form = TestApp.Start();
		try
		{
			TestApp.Answer(f =>
			{
				MetaDaneForm meta = f as MetaDaneForm;
				if (meta == null)
					return false;
				TestApp.Get<RadioButton>(meta, name ? "radioButton2" : "radioButton1").Checked = true;
				TestApp.Get<ComboBox>(meta, "comboBox1").SelectedIndex = source;
				TestApp.Get<ComboBox>(meta, "comboBox2").SelectedIndex = date;
				TestApp.Get<ComboBox>(meta, "comboBox3").SelectedIndex = time;
				TestApp.Get<ComboBox>(meta, "comboBox4").SelectedIndex = names;
				TestApp.Get<Button>(meta, "button1").PerformClick();
				return true;
			});
			TestApp.Get<TextBox>(form, "textBox1").Text = "Mark";
			TestApp.Click(form, "button14");
			Assert.Equal("Mark " + expected, TestApp.Get<TextBox>(form, "textBox1").Text);
		}
		finally
		{
			form.Close();
		}
	}

	[Theory]
	[InlineData("photo.jpg", true, "{name:file}, {name:dir}, {name:path}, {date:accessed:HH:mm:ss d MMM yyyy}",
		"photo.jpg, pics, <dir>/photo.jpg, 07:08:09 6 May 2018")]
	[InlineData("photo.jpg", true, "{date:exif:yyyy-MM-dd HH:mm} {date:modified:dd.MM.yyyy}", "2021-03-04 05:06 02.01.2019")]
	[InlineData("plain.jpg", false, "a {date:exif:yyyy} b", "a  b")]
	[InlineData("plain.png", false, "{date:exif:yyyy}{name:other}{date:soon:yyyy}", "{name:other}{date:soon:yyyy}")]
	public void ResolveTextReplacesEachPlaceholderByTheFilesValue(string name, bool camera, string text, string expected)
	{
		string dir = Path.Combine(TestApp.NewDir(), "pics");
		Directory.CreateDirectory(dir);
		string file = Image(dir, name, camera);
		File.SetLastWriteTime(file, new DateTime(2019, 1, 2, 3, 4, 5));
		File.SetLastAccessTime(file, new DateTime(2018, 5, 6, 7, 8, 9));
		Assert.Equal(expected.Replace("<dir>", dir), MetaDaneForm.ResolveText(text, file));
	}

	[Fact]
	public void CreationAndCurrentDatesComeFromTheFileItsDirectoryAndTheClock()
	{
		string dir = TestApp.NewDir();
		string file = Image(dir, "plain.jpg");
		Assert.Equal(File.GetCreationTime(file).ToString("s") + Directory.GetCreationTime(dir).ToString("s") + DateTime.Now.ToString("yyyy-MM-dd"),
			MetaDaneForm.ResolveText("{date:created:s}{date:dircreated:s}{date:now:yyyy-MM-dd}", file));
	}
}
