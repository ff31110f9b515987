// Stand-in for the outside QAlbum ScalablePictureBox control, which no package registry serves.
// It shows its picture scaled to fit, keeping the picture's proportions.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QAlbum
{
	public class ScalablePictureBox : UserControl
	{
		private Image picture;

		/// <summary>
		/// When set, the previous picture is disposed when a new one replaces it.
		/// </summary>
		public bool NeedDisposeImage = true;

		public ScalablePictureBox()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		}

		public Image Picture
		{
			get { return picture; }
			set
			{
				if (NeedDisposeImage && picture != null && picture != value)
					picture.Dispose();
				picture = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (picture == null)
				return;
			float scale = Math.Min((float)ClientSize.Width / picture.Width, (float)ClientSize.Height / picture.Height);
			if (scale > 1f)
				scale = 1f;
			int w = (int)(picture.Width * scale);
			int h = (int)(picture.Height * scale);
			e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			e.Graphics.DrawImage(picture, (ClientSize.Width - w) / 2, (ClientSize.Height - h) / 2, w, h);
		}
	}
}
