// Stand-in for the outside TextAlignCtrl dial, which no package registry serves. A round dial
// with a caption: dragging in it turns the pointer and reports the angle in degrees.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TextAlignCtrl
{
	public delegate void AngleChangedEventHandler(object sender, int Angle);

	public class TextAlign : UserControl
	{
		private int angle;

		/// <summary>
		/// Caption drawn under the centre.
		/// </summary>
		public string str = string.Empty;

		public event AngleChangedEventHandler OnAngleChangedEvent;

		public TextAlign()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public int Angle
		{
			get { return angle; }
			set { angle = value; Invalidate(); }
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			TurnTo(e.Location);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (e.Button == MouseButtons.Left)
				TurnTo(e.Location);
		}

		private void TurnTo(Point p)
		{
			// Counter-clockwise from the right-hand side, screen y pointing down.
			int a = (int)Math.Round(Math.Atan2(Height / 2 - p.Y, p.X - Width / 2) * 180 / Math.PI);
			if (a < 0)
				a += 360;
			if (a == angle)
				return;
			Angle = a;
			if (OnAngleChangedEvent != null)
				OnAngleChangedEvent(this, a);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			int d = Math.Min(Width, Height) - 2;
			e.Graphics.FillEllipse(Brushes.White, 1, 1, d, d);
			e.Graphics.DrawEllipse(SystemPens.ControlDark, 1, 1, d, d);
			e.Graphics.TranslateTransform(1 + d / 2f, 1 + d / 2f);
			SizeF caption = e.Graphics.MeasureString(str, Font);
			e.Graphics.DrawString(str, Font, Brushes.Gray, -caption.Width / 2, d / 6f);
			e.Graphics.RotateTransform(-angle);
			e.Graphics.DrawLine(Pens.Red, 0, 0, d / 2f - 2, 0);
		}
	}
}
