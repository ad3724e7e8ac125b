/*
 * Shows a modal prompt and checks the typed password against the stored one when OK is pressed. A
 * match closes the prompt with OK. A wrong or empty entry opens WrongPasswordDialog: Retry there
 * keeps the prompt open with a cleared box, and any other answer closes the prompt with Cancel.
 * Enter presses OK, and Escape or the Cancel button closes with Cancel.
 */
using Alririo.Empowering.Framework.PasswordSetting;
using Alririo.Empowering.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PWDCheckUtil
{
	/// <summary>
	/// Asks for the password before the devices are unlocked.
	/// </summary>
	public class EnterPassword : Dialog
	{
		private Alririo.Empowering.Windows.Forms.Label label_Desp1;

		private TextBox txt_Password;

		private Alririo.Empowering.Windows.Forms.Button btn_OK;

		private Alririo.Empowering.Windows.Forms.Button btn_Cancel;

		private Container components = null;

		public EnterPassword()
		{
			InitializeComponent();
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
			this.txt_Password = new TextBox();
			this.btn_OK = new Alririo.Empowering.Windows.Forms.Button();
			this.btn_Cancel = new Alririo.Empowering.Windows.Forms.Button();
			base.SuspendLayout();
			this.label_Desp1.Location = new Point(16, 32);
			this.label_Desp1.Name = "label_Desp1";
			this.label_Desp1.Size = new Size(328, 32);
			this.label_Desp1.TabIndex = 0;
			this.label_Desp1.Text = "Devices are locked. Enter the password to unlock them and uninstall Alririo eLock Management.";
			this.txt_Password.Location = new Point(16, 72);
			this.txt_Password.Name = "txt_Password";
			this.txt_Password.PasswordChar = '*';
			this.txt_Password.Size = new Size(328, 20);
			this.txt_Password.TabIndex = 1;
			this.btn_OK.Location = new Point(188, 108);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new Size(75, 24);
			this.btn_OK.TabIndex = 2;
			this.btn_OK.Text = "OK";
			this.btn_OK.Click += new EventHandler(btnOK_Click);
			this.btn_Cancel.DialogResult = DialogResult.Cancel;
			this.btn_Cancel.Location = new Point(269, 108);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new Size(75, 24);
			this.btn_Cancel.TabIndex = 3;
			this.btn_Cancel.Text = "Cancel";
			base.AcceptButton = this.btn_OK;
			base.CancelButton = this.btn_Cancel;
			base.ClientSize = new Size(360, 148);
			base.Controls.Add(this.btn_Cancel);
			base.Controls.Add(this.btn_OK);
			base.Controls.Add(this.txt_Password);
			base.Controls.Add(this.label_Desp1);
			base.Name = "EnterPassword";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Enter Password";
			base.TopMost = true;
			base.ResumeLayout(false);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			PasswordManager passwordManager = new PasswordManager();
			// A new PasswordManager is made on each click, so the stored password is read again
			// for every try.
			if (passwordManager.CheckPassword(this.txt_Password.Text))
			{
				// Setting DialogResult ends the modal loop and hands OK back to the caller of
				// ShowDialog.
				base.DialogResult = DialogResult.OK;
				return;
			}
			// Wrong password: Retry clears the box for another try, anything else cancels.
			WrongPasswordDialog wrongPasswordDialog = new WrongPasswordDialog();
			if (wrongPasswordDialog.ShowDialog(this) == DialogResult.Retry)
			{
				this.txt_Password.Clear();
				this.txt_Password.Focus();
			}
			else
			{
				base.DialogResult = DialogResult.Cancel;
			}
		}
	}
}
