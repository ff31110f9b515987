using System.Linq;
using System.Windows.Forms;
using MarkITNow;
using UIComponents;
using Xunit;

public class LayoutTests
{
	/// <summary>
	/// Opens each accordion panel by its caption bar and checks, in every panel of the window, that
	/// the shown controls sit below the caption, inside their container, apart from each other,
	/// and wide enough for their text; the open panel and the closed ones fit their column.
	/// </summary>
	[Fact]
	public void EveryPanelShowsItsControlsWholeAndApart()
	{
		Form1 form = TestApp.Start();
		try
		{
			Assert.True(form.Width <= 1280 && form.Height <= 1024);
			foreach (string name in new[] { "xpPanel2", "xpPanel3", "xpPanel1" })
			{
				XPPanel open = TestApp.Get<XPPanel>(form, name);
				TestApp.Call(open, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 20, 10, 0));
				TestApp.Pump();
				Assert.Equal(XPPanelState.Expanded, open.PanelState);
				CheckColumn(TestApp.Get<ItemLayoutPanel>(form, "itemLayoutPanel1"));
			}
			CheckColumn(TestApp.Get<ItemLayoutPanel>(form, "itemLayoutPanel2"));
		}
		finally
		{
			form.Close();
		}
	}

	private static void CheckColumn(ItemLayoutPanel column)
	{
		Control last = column.Controls[column.Controls.Count - 1];
		Assert.True(last.Bottom <= column.ClientSize.Height, column.Name + " needs scrolling");
		foreach (XPPanel p in column.Controls)
			if (p.PanelState == XPPanelState.Expanded)
				CheckChildren(p, 26);
	}

	private static void CheckChildren(Control parent, int top)
	{
		Control[] shown = parent.Controls.Cast<Control>().Where(c => c.Visible).ToArray();
		foreach (Control c in shown)
		{
			string what = parent.Name + "/" + c.Name;
			Assert.True(c.Top >= top && c.Left >= 0 && c.Right <= parent.ClientSize.Width && c.Bottom <= parent.ClientSize.Height, what + " is cut off");
			if (c is Label && !((Label)c).AutoEllipsis || c is CheckBox || c is RadioButton)
				Assert.True(TextRenderer.MeasureText(c.Text, c.Font, System.Drawing.Size.Empty, TextFormatFlags.NoPadding).Width <= c.Width - (c is Label ? 0 : 18), what + " text is cut off");
			foreach (Control d in shown)
				Assert.False(c != d && c.Bounds.IntersectsWith(d.Bounds), what + " overlaps " + d.Name);
			if (c is Panel)
				CheckChildren(c, 0);
		}
	}
}
