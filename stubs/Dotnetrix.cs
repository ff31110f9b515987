// Stand-in for the outside Dotnetrix.Controls TrackBar, which no package registry serves. The
// program uses it as an ordinary track bar.
namespace Dotnetrix.Controls
{
	public class TrackBar : System.Windows.Forms.TrackBar
	{
	}
}
