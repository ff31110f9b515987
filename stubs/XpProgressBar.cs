// Stand-in for the outside Framework.Controls XpProgressBar, which no package registry serves.
// It draws a gradient bar filled to Position out of PositionMax, with its Text on top.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Framework.Controls
{
	public enum GradientMode { Vertical, VerticalCenter, Horizontal, HorizontalCenter, Diagonal }

	public class XpProgressBar : Control
	{
		private int position;
		private int positionMax = 100;

		public GradientMode GradientStyle = GradientMode.Vertical;
		public int SteepDistance = 2;
		public int SteepWidth = 6;
		public int TextShadowAlpha = 150;

		public XpProgressBar()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public int Position
		{
			get { return position; }
			set { position = Math.Max(0, Math.Min(value, positionMax)); Invalidate(); }
		}

		public int PositionMax
		{
			get { return positionMax; }
			set { positionMax = Math.Max(1, value); position = Math.Min(position, positionMax); Invalidate(); }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
			e.Graphics.FillRectangle(Brushes.White, r);
			int filled = (int)((long)(Width - 2) * position / positionMax);
			if (filled > 0)
			{
				Rectangle fill = new Rectangle(1, 1, filled, Height - 2);
				LinearGradientMode mode = GradientStyle == GradientMode.Vertical || GradientStyle == GradientMode.VerticalCenter
					? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
				using (Brush b = new LinearGradientBrush(fill, Color.FromArgb(150, 230, 150), Color.FromArgb(40, 160, 40), mode))
					e.Graphics.FillRectangle(b, fill);
				for (int x = 1 + SteepWidth; SteepDistance > 0 && x < filled; x += SteepWidth + SteepDistance)
					e.Graphics.FillRectangle(Brushes.White, x, 1, SteepDistance, Height - 2);
			}
			e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
			TextRenderer.DrawText(e.Graphics, Text, Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}
	}
}
