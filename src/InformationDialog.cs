/*
 * Shows the text passed to its constructor above Retry and Cancel, and each button closes the
 * dialog with its own DialogResult; Enter means Retry and Escape means Cancel.
 */
using Alririo.Empowering.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PWDCheckUtil
{
	/// <summary>
	/// Shows a piece of information (the password hint) with Retry and Cancel.
	/// </summary>
	public class InformationDialog : Dialog
	{
		private Alririo.Empowering.Windows.Forms.Label label_Desp1;

		private Alririo.Empowering.Windows.Forms.Button btn_Retry;

		private Alririo.Empowering.Windows.Forms.Button btn_Cancel;

		private Container components = null;

		public InformationDialog(string strInformation)
		{
			InitializeComponent();
			// This must follow InitializeComponent, which creates the label.
			this.label_Desp1.Text = strInformation;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label_Desp1 = new Alririo.Empowering.Windows.Forms.Label();
			this.btn_Retry = new Alririo.Empowering.Windows.Forms.Button();
			this.btn_Cancel = new Alririo.Empowering.Windows.Forms.Button();
			base.SuspendLayout();
			this.label_Desp1.Location = new Point(16, 32);
			this.label_Desp1.Name = "label_Desp1";
			this.label_Desp1.Size = new Size(328, 48);
			this.label_Desp1.TabIndex = 0;
			this.btn_Retry.DialogResult = DialogResult.Retry;
			this.btn_Retry.Location = new Point(188, 92);
			this.btn_Retry.Name = "btn_Retry";
			this.btn_Retry.Size = new Size(75, 24);
			this.btn_Retry.TabIndex = 1;
			this.btn_Retry.Text = "Retry";
			this.btn_Cancel.DialogResult = DialogResult.Cancel;
			this.btn_Cancel.Location = new Point(269, 92);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new Size(75, 24);
			this.btn_Cancel.TabIndex = 2;
			this.btn_Cancel.Text = "Cancel";
			base.AcceptButton = this.btn_Retry;
			base.CancelButton = this.btn_Cancel;
			base.ClientSize = new Size(360, 132);
			base.Controls.Add(this.btn_Cancel);
			base.Controls.Add(this.btn_Retry);
			base.Controls.Add(this.label_Desp1);
			base.Name = "InformationDialog";
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Password Hint";
			base.TopMost = true;
			base.ResumeLayout(false);
		}
	}
}
