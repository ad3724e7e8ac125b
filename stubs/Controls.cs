// Stand-ins for the maker's framework's skinned controls: the WinForms controls, with the
// extra properties that the dialogs set kept as plain properties.
namespace Alririo.Empowering.Windows.Forms
{
	using System.Drawing;
	using System.Drawing.Text;

	public class Button : System.Windows.Forms.Button
	{
		public bool AutoResizeWithText { get; set; }
		public Color DisableTextColor { get; set; }
		public TextRenderingHint TextRendering { get; set; }
	}

	public class Label : System.Windows.Forms.Label
	{
		public bool DrawLine { get; set; }
		public Image Image2 { get; set; }
		public int ImageCount { get; set; }
	}

	public class PictureBox : System.Windows.Forms.PictureBox
	{
	}
}
