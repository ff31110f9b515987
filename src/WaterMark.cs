using System;
using System.Drawing;
using System.Drawing.Drawing2D;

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
	}
}
