using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// About window.
	/// </summary>
	public class Form3 : Form
	{
		public TrialForm trial;
		public int language;
		public Label label3;
		public Button button2;

		public Form3()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.label3 = new Label();
			this.button2 = new Button();
		}

		public void SetLanguage(Language g)
		{
		}
	}
}
