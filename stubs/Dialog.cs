// Stand-in for the maker's framework's dialog base: a plain Form that holds its own close,
// help and minimize buttons; close ends the dialog with Cancel.
namespace Alririo.Empowering.Windows.Forms
{
	using System.Drawing;
	using System.Windows.Forms;

	public class Dialog : Form
	{
		protected System.Windows.Forms.Button m_btnClose = new System.Windows.Forms.Button();
		protected System.Windows.Forms.Button m_btnHelp = new System.Windows.Forms.Button();
		protected System.Windows.Forms.Button m_btnMin = new System.Windows.Forms.Button();

		public Dialog()
		{
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			AddTitleButton(m_btnClose, "x", 28);
			AddTitleButton(m_btnHelp, "?", 54);
			AddTitleButton(m_btnMin, "_", 80);
			m_btnClose.DialogResult = DialogResult.Cancel;
		}

		private void AddTitleButton(System.Windows.Forms.Button btnTitle, string strText, int iFromRight)
		{
			btnTitle.Text = strText;
			btnTitle.Size = new Size(24, 24);
			btnTitle.Location = new Point(this.ClientSize.Width - iFromRight, 2);
			btnTitle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnTitle.TabStop = false;
			this.Controls.Add(btnTitle);
		}
	}
}
