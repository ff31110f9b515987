// Stand-in for the outside UIComponents control library (XP-style collapsible panels), which no
// package registry serves. Only the members the program calls are here.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UIComponents
{
	/// <summary>
	/// The program sets Expanded/Collapsed and tests Opened/Closed, so each pair is one value.
	/// </summary>
	public enum XPPanelState { Expanded = 0, Opened = 0, Collapsed = 1, Closed = 1 }

	/// <summary>
	/// A panel with a caption bar; clicking the bar opens or closes the body.
	/// </summary>
	public class XPPanel : Panel
	{
		private const int CaptionHeight = 24;
		private string caption = string.Empty;
		private XPPanelState state = XPPanelState.Expanded;
		private int expandedHeight;

		public event EventHandler PanelStateChange;

		public XPPanel()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			Padding = new Padding(0, CaptionHeight, 0, 0);
		}

		public string Caption
		{
			get { return caption; }
			set { caption = value; Invalidate(new Rectangle(0, 0, Width, CaptionHeight)); }
		}

		public XPPanelState PanelState
		{
			get { return state; }
			set
			{
				if (state == value)
					return;
				if (value == XPPanelState.Collapsed)
					expandedHeight = Height;
				state = value;
				Height = value == XPPanelState.Collapsed ? CaptionHeight : expandedHeight;
				if (PanelStateChange != null)
					PanelStateChange(this, EventArgs.Empty);
			}
		}

		public void TogglePanelState()
		{
			PanelState = state == XPPanelState.Expanded ? XPPanelState.Collapsed : XPPanelState.Expanded;
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if (state == XPPanelState.Expanded)
				expandedHeight = height;
			base.SetBoundsCore(x, y, width, height, specified);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (e.Y < CaptionHeight)
				TogglePanelState();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle bar = new Rectangle(0, 0, Width - 1, CaptionHeight - 1);
			using (Brush b = new SolidBrush(Color.FromArgb(198, 210, 248)))
				e.Graphics.FillRectangle(b, bar);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, bar);
			TextRenderer.DrawText(e.Graphics, (state == XPPanelState.Expanded ? "\u25B2 " : "\u25BC ") + caption,
				new Font(Font, FontStyle.Bold), new Rectangle(6, 0, Width - 12, CaptionHeight), Color.FromArgb(33, 93, 198),
				TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}
	}

	/// <summary>
	/// Stacks its child panels from top to bottom in the order they were added.
	/// </summary>
	public class ItemLayoutPanel : Panel
	{
		public ItemLayoutPanel()
		{
			AutoScroll = true;
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			e.Control.SizeChanged += delegate { PerformLayout(); };
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			int y = AutoScrollPosition.Y;
			foreach (Control c in Controls)
			{
				c.SetBounds(0, y, ClientSize.Width - (VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0), c.Height);
				y += c.Height + 2;
			}
			base.OnLayout(levent);
		}
	}

	/// <summary>
	/// The image set the panels can take their caption icons from; the program only creates it.
	/// </summary>
	public class ImageSet : Component
	{
	}
}
