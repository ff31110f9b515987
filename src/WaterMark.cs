using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace MarkITNow
{
	/// <summary>
	/// The watermark settings Form1 keeps, and the drawing that the preview and the batch share.
	/// </summary>
	public class WaterMark
	{
		public int language;

		// Text mark
		public bool bWaterMarkText;
		public Font wmFontW;
		public Font wmFontOrignal;
		public Color wmColorW;
		public Color wmColorW1;
		public Color wmColorW2;
		public Color wmColorBorder;
		public LinearGradientMode linmode;
		public bool bRegularColor;
		public bool bAntiAlias = true;
		public bool bBorder;
		public bool bShadow;
		public Anchor aText;
		/// <summary>
		/// The text's place for anchor NONE (textBox2, textBox3); MarkImage sets it.
		/// </summary>
		public Point textPointW;
		/// <summary>
		/// Opacity of the text mark, an alpha 0..255.
		/// </summary>
		public int transText = 135;
		public int rotateText;
		public int scaletype;
		public int scalenum;
		public bool horzTile;
		public bool vertTile;
		public int tileSpaceHorz;
		public int tileSpaceVert;
		public bool wmTextTileCrop;

		// Image mark
		public bool bWaterMarkImage;
		public bool bWaterMarkLoaded;
		public string wmFileW = string.Empty;
		public Point imagePointW;
		public Anchor aImage;
		/// <summary>
		/// Opacity of the image mark, an alpha 0..255.
		/// </summary>
		public int transImage = 255;
		public float rotateImage;
		public float imageScaleX;
		public float imageScaleY;
		public int wmImWidth;
		public int wmImHeight;
		public bool horzTileImg;
		public bool vertTileImg;
		public int tileSpaceHorzImg;
		public int tileSpaceVertImg;
		public bool wmImageTileCrop;

		// Output
		public string dstFileW;
		public int jpgQuality = 80;
		public bool bPreserveExif;
		public bool bResize;
		public bool bAbsolute = true;
		public int absWidth = 800;
		public int absHeight = 600;
		public int relWidth = 100;
		public int relHeight = 100;
		public bool bThumbNail;
		public bool bThumbDiffDirectory;
		public string sThumbDirr;
		public string sThumbSuffix;
		public int ThumbSizeWidth = 160;
		public int ThumbSizeHeight = 120;

		/// <summary>
		/// Draws the applied marks on an image of imageSize: the image mark (mark, sized wmImWidth x
		/// wmImHeight) and over it the text.
		/// </summary>
		public void Draw(Graphics g, Size imageSize, string text, Image mark)
		{
			if (bWaterMarkImage && mark != null)
			{
				Size s = wmImWidth > 0 && wmImHeight > 0 ? new Size(wmImWidth, wmImHeight) : mark.Size;
				ColorMatrix cm = new ColorMatrix();
				cm.Matrix33 = transImage / 255f;
				ImageAttributes ia = new ImageAttributes();
				ia.SetColorMatrix(cm);
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				foreach (Matrix m in Copies(aImage, imagePointW, imageSize, s, rotateImage, horzTileImg, vertTileImg, tileSpaceHorzImg, tileSpaceVertImg, wmImageTileCrop))
				{
					g.Transform = m;
					g.DrawImage(mark, new Rectangle(Point.Empty, s), 0, 0, mark.Width, mark.Height, GraphicsUnit.Pixel, ia);
				}
				g.ResetTransform();
				ia.Dispose();
			}
			if (!bWaterMarkText || string.IsNullOrEmpty(text))
				return;

			// The font's points at 96 dpi, so the mark does not depend on the image's resolution.
			GraphicsPath path = new GraphicsPath();
			path.AddString(text, wmFontW.FontFamily, (int)wmFontW.Style, wmFontW.SizeInPoints * 96f / 72f, PointF.Empty, StringFormat.GenericTypographic);
			RectangleF b = path.GetBounds();
			if (b.Width <= 0 || b.Height <= 0)
				return;
			// Scale type 1 shrinks text wider than scalenum % of the image width, type 2 always
			// sizes it to that width.
			float limit = imageSize.Width * scalenum / 100f;
			float f = scaletype == 2 || (scaletype == 1 && b.Width > limit) ? limit / b.Width : 1f;
			Matrix t = new Matrix();
			t.Scale(f, f);
			t.Translate(-b.X, -b.Y);
			path.Transform(t);
			SizeF size = new SizeF(b.Width * f, b.Height * f);

			Brush brush;
			if (bRegularColor)
				brush = new SolidBrush(Fade(wmColorW));
			else
				brush = new LinearGradientBrush(new RectangleF(PointF.Empty, size), Fade(wmColorW1), Fade(wmColorW2), linmode);
			float d = Math.Max(1f, size.Height / 15f);
			Brush shadow = new SolidBrush(Fade(wmColorBorder));
			Pen border = new Pen(Fade(wmColorBorder), d / 2);
			g.SmoothingMode = bAntiAlias ? SmoothingMode.AntiAlias : SmoothingMode.None;
			foreach (Matrix m in Copies(aText, textPointW, imageSize, size, rotateText, horzTile, vertTile, tileSpaceHorz, tileSpaceVert, wmTextTileCrop))
			{
				g.Transform = m;
				if (bShadow)
				{
					g.TranslateTransform(d, d);
					g.FillPath(shadow, path);
					g.TranslateTransform(-d, -d);
				}
				g.FillPath(brush, path);
				if (bBorder)
					g.DrawPath(border, path);
			}
			g.ResetTransform();
			path.Dispose();
			brush.Dispose();
			shadow.Dispose();
			border.Dispose();
		}

		/// <summary>
		/// The colour with its alpha scaled by the text's opacity.
		/// </summary>
		private Color Fade(Color c)
		{
			return Color.FromArgb(c.A * transText / 255, c);
		}

		/// <summary>
		/// The transform of each copy of a mark of the given size: placed by the anchor (NONE at xy;
		/// the others at the edges or the centre, moved inward by fAlignV of the width and fAlignH of
		/// the height), turned by angle degrees counter-clockwise about its centre, repeated across and
		/// down with the spaces between copies; crop keeps only copies wholly inside the image.
		/// </summary>
		private static IEnumerable<Matrix> Copies(Anchor a, Point xy, Size image, SizeF mark, float angle, bool horz, bool vert, int spaceH, int spaceV, bool crop)
		{
			float left = a.fAlignV * image.Width, right = image.Width - mark.Width - left, cx = (image.Width - mark.Width) / 2;
			float top = a.fAlignH * image.Height, bottom = image.Height - mark.Height - top, cy = (image.Height - mark.Height) / 2;
			PointF p = xy;
			switch (a.aType)
			{
				case Anchor.Type.TOP_LEFT: p = new PointF(left, top); break;
				case Anchor.Type.TOP_RIGHT: p = new PointF(right, top); break;
				case Anchor.Type.BOTTOM_LEFT: p = new PointF(left, bottom); break;
				case Anchor.Type.BOTTOM_RIGHT: p = new PointF(right, bottom); break;
				case Anchor.Type.TOP_CENTER: p = new PointF(cx, top); break;
				case Anchor.Type.BOTTOM_CENTER: p = new PointF(cx, bottom); break;
				case Anchor.Type.CENTER: p = new PointF(cx, cy); break;
				case Anchor.Type.CENTER_LEFT: p = new PointF(left, cy); break;
				case Anchor.Type.CENTER_RIGHT: p = new PointF(right, cy); break;
			}
			float sx = Math.Max(1, mark.Width + spaceH), sy = Math.Max(1, mark.Height + spaceV);
			// Tiling covers the image from the anchored copy, with one copy to spare on each side
			// for rotated copies.
			int i0 = horz ? (int)Math.Floor(-(p.X + mark.Width) / sx) - 1 : 0, i1 = horz ? (int)Math.Ceiling((image.Width - p.X) / sx) + 1 : 0;
			int j0 = vert ? (int)Math.Floor(-(p.Y + mark.Height) / sy) - 1 : 0, j1 = vert ? (int)Math.Ceiling((image.Height - p.Y) / sy) + 1 : 0;
			for (int j = j0; j <= j1; j++)
				for (int i = i0; i <= i1; i++)
				{
					Matrix m = new Matrix();
					m.Translate(p.X + i * sx, p.Y + j * sy);
					m.RotateAt(-angle, new PointF(mark.Width / 2, mark.Height / 2));
					PointF[] c = { PointF.Empty, new PointF(mark.Width, 0), new PointF(0, mark.Height), new PointF(mark.Width, mark.Height) };
					m.TransformPoints(c);
					bool inside = true;
					foreach (PointF q in c)
						inside &= q.X >= -0.5f && q.Y >= -0.5f && q.X <= image.Width + 0.5f && q.Y <= image.Height + 0.5f;
					if (!crop || inside)
						yield return m;
				}
		}
	}
}
