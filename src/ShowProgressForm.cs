using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MarkITNow
{
	/// <summary>
	/// Progress of the batch.
	/// </summary>
	public class ShowProgressForm : Form
	{
		public bool bStop;
		public Button button1;
		public Label label14;
		public Label label15;
		public Label label17;
		public Framework.Controls.XpProgressBar xpProgressBar1;

		public ShowProgressForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.button1 = new Button();
			this.label14 = new Label();
			this.label15 = new Label();
			this.label17 = new Label();
			this.xpProgressBar1 = new Framework.Controls.XpProgressBar();
		}

		public void SetLanguage(Language g)
		{
		}
	}
}
