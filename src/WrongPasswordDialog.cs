/*
 * Shows a topmost dialog after a failed password check and hands Retry or Cancel back to its
 * caller through DialogResult. InitializeComponent loads layout, text and images from the form's
 * resources. Each button sets DialogResult and then disposes the form. The link first shows the
 * stored password hint in a nested dialog, then passes on that dialog's choice the same way.
 */
using Alririo.Empowering.Framework.PasswordSetting;
using Alririo.Empowering.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace PWDCheckUtil
{
	public class WrongPasswordDialog : Dialog
	{
		private Alririo.Empowering.Windows.Forms.Button btn_Retry;

		private Alririo.Empowering.Windows.Forms.Button button2;

		private Alririo.Empowering.Windows.Forms.PictureBox pictureBox1;

		private Alririo.Empowering.Windows.Forms.Label label_Desp1;

		private LinkLabel linkLabel1;

		/// <summary>
		/// Stays null because InitializeComponent never creates it, so Dispose skips it.
		/// </summary>
		private Container components = null;

		public WrongPasswordDialog()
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
			ResourceManager resourceManager = new ResourceManager(typeof(WrongPasswordDialog));
			this.btn_Retry = new Alririo.Empowering.Windows.Forms.Button();
			this.button2 = new Alririo.Empowering.Windows.Forms.Button();
			this.pictureBox1 = new Alririo.Empowering.Windows.Forms.PictureBox();
			this.label_Desp1 = new Alririo.Empowering.Windows.Forms.Label();
			this.linkLabel1 = new LinkLabel();
			base.SuspendLayout();
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnHelp.Name = "m_btnHelp";
			this.m_btnMin.Name = "m_btnMin";
			this.btn_Retry.AccessibleDescription = resourceManager.GetString("btn_Retry.AccessibleDescription");
			this.btn_Retry.AccessibleName = resourceManager.GetString("btn_Retry.AccessibleName");
			this.btn_Retry.Anchor = (AnchorStyles)resourceManager.GetObject("btn_Retry.Anchor");
			this.btn_Retry.AutoResizeWithText = true;
			this.btn_Retry.BackColor = Color.FromArgb(232, 237, 242);
			this.btn_Retry.BackgroundImage = (Image)resourceManager.GetObject("btn_Retry.BackgroundImage");
			this.btn_Retry.DisableTextColor = Color.FromArgb(231, 242, 247);
			this.btn_Retry.Dock = (DockStyle)resourceManager.GetObject("btn_Retry.Dock");
			this.btn_Retry.Enabled = (bool)resourceManager.GetObject("btn_Retry.Enabled");
			this.btn_Retry.FlatStyle = (FlatStyle)resourceManager.GetObject("btn_Retry.FlatStyle");
			this.btn_Retry.Font = (Font)resourceManager.GetObject("btn_Retry.Font");
			this.btn_Retry.ForeColor = Color.FromArgb(255, 255, 255);
			this.btn_Retry.Image = (Image)resourceManager.GetObject("btn_Retry.Image");
			this.btn_Retry.ImageAlign = (ContentAlignment)resourceManager.GetObject("btn_Retry.ImageAlign");
			this.btn_Retry.ImageIndex = (int)resourceManager.GetObject("btn_Retry.ImageIndex");
			this.btn_Retry.ImeMode = (ImeMode)resourceManager.GetObject("btn_Retry.ImeMode");
			this.btn_Retry.Location = (Point)resourceManager.GetObject("btn_Retry.Location");
			this.btn_Retry.Name = "btn_Retry";
			this.btn_Retry.RightToLeft = (RightToLeft)resourceManager.GetObject("btn_Retry.RightToLeft");
			this.btn_Retry.Size = (Size)resourceManager.GetObject("btn_Retry.Size");
			this.btn_Retry.TabIndex = (int)resourceManager.GetObject("btn_Retry.TabIndex");
			this.btn_Retry.Text = resourceManager.GetString("btn_Retry.Text");
			this.btn_Retry.TextAlign = (ContentAlignment)resourceManager.GetObject("btn_Retry.TextAlign");
			this.btn_Retry.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
			this.btn_Retry.Visible = (bool)resourceManager.GetObject("btn_Retry.Visible");
			this.btn_Retry.Click += new EventHandler(btnRetry_Click);
			this.button2.AccessibleDescription = resourceManager.GetString("button2.AccessibleDescription");
			this.button2.AccessibleName = resourceManager.GetString("button2.AccessibleName");
			this.button2.Anchor = (AnchorStyles)resourceManager.GetObject("button2.Anchor");
			this.button2.AutoResizeWithText = true;
			this.button2.BackColor = Color.FromArgb(232, 237, 242);
			this.button2.BackgroundImage = (Image)resourceManager.GetObject("button2.BackgroundImage");
			this.button2.DisableTextColor = Color.FromArgb(231, 242, 247);
			this.button2.Dock = (DockStyle)resourceManager.GetObject("button2.Dock");
			this.button2.Enabled = (bool)resourceManager.GetObject("button2.Enabled");
			this.button2.FlatStyle = (FlatStyle)resourceManager.GetObject("button2.FlatStyle");
			this.button2.Font = (Font)resourceManager.GetObject("button2.Font");
			this.button2.ForeColor = Color.FromArgb(255, 255, 255);
			this.button2.Image = (Image)resourceManager.GetObject("button2.Image");
			this.button2.ImageAlign = (ContentAlignment)resourceManager.GetObject("button2.ImageAlign");
			this.button2.ImageIndex = (int)resourceManager.GetObject("button2.ImageIndex");
			this.button2.ImeMode = (ImeMode)resourceManager.GetObject("button2.ImeMode");
			this.button2.Location = (Point)resourceManager.GetObject("button2.Location");
			this.button2.Name = "button2";
			this.button2.RightToLeft = (RightToLeft)resourceManager.GetObject("button2.RightToLeft");
			this.button2.Size = (Size)resourceManager.GetObject("button2.Size");
			this.button2.TabIndex = (int)resourceManager.GetObject("button2.TabIndex");
			this.button2.Text = resourceManager.GetString("button2.Text");
			this.button2.TextAlign = (ContentAlignment)resourceManager.GetObject("button2.TextAlign");
			this.button2.TextRendering = System.Drawing.Text.TextRenderingHint.SystemDefault;
			this.button2.Visible = (bool)resourceManager.GetObject("button2.Visible");
			this.button2.Click += new EventHandler(btnCancel_Click);
			this.pictureBox1.AccessibleDescription = resourceManager.GetString("pictureBox1.AccessibleDescription");
			this.pictureBox1.AccessibleName = resourceManager.GetString("pictureBox1.AccessibleName");
			this.pictureBox1.Anchor = (AnchorStyles)resourceManager.GetObject("pictureBox1.Anchor");
			this.pictureBox1.BackColor = Color.Transparent;
			this.pictureBox1.BackgroundImage = (Image)resourceManager.GetObject("pictureBox1.BackgroundImage");
			this.pictureBox1.Dock = (DockStyle)resourceManager.GetObject("pictureBox1.Dock");
			this.pictureBox1.Enabled = (bool)resourceManager.GetObject("pictureBox1.Enabled");
			this.pictureBox1.Font = (Font)resourceManager.GetObject("pictureBox1.Font");
			this.pictureBox1.Image = (Image)resourceManager.GetObject("pictureBox1.Image");
			this.pictureBox1.ImeMode = (ImeMode)resourceManager.GetObject("pictureBox1.ImeMode");
			this.pictureBox1.Location = (Point)resourceManager.GetObject("pictureBox1.Location");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.RightToLeft = (RightToLeft)resourceManager.GetObject("pictureBox1.RightToLeft");
			this.pictureBox1.Size = (Size)resourceManager.GetObject("pictureBox1.Size");
			this.pictureBox1.SizeMode = (PictureBoxSizeMode)resourceManager.GetObject("pictureBox1.SizeMode");
			this.pictureBox1.TabIndex = (int)resourceManager.GetObject("pictureBox1.TabIndex");
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Text = resourceManager.GetString("pictureBox1.Text");
			this.pictureBox1.Visible = (bool)resourceManager.GetObject("pictureBox1.Visible");
			this.label_Desp1.AccessibleDescription = resourceManager.GetString("label_Desp1.AccessibleDescription");
			this.label_Desp1.AccessibleName = resourceManager.GetString("label_Desp1.AccessibleName");
			this.label_Desp1.Anchor = (AnchorStyles)resourceManager.GetObject("label_Desp1.Anchor");
			this.label_Desp1.AutoSize = (bool)resourceManager.GetObject("label_Desp1.AutoSize");
			this.label_Desp1.BackColor = Color.Transparent;
			this.label_Desp1.Dock = (DockStyle)resourceManager.GetObject("label_Desp1.Dock");
			this.label_Desp1.DrawLine = false;
			this.label_Desp1.Enabled = (bool)resourceManager.GetObject("label_Desp1.Enabled");
			this.label_Desp1.Font = (Font)resourceManager.GetObject("label_Desp1.Font");
			this.label_Desp1.ForeColor = Color.FromArgb(3, 62, 104);
			this.label_Desp1.Image = (Image)resourceManager.GetObject("label_Desp1.Image");
			this.label_Desp1.Image2 = null;
			this.label_Desp1.ImageAlign = (ContentAlignment)resourceManager.GetObject("label_Desp1.ImageAlign");
			this.label_Desp1.ImageCount = 0;
			this.label_Desp1.ImageIndex = (int)resourceManager.GetObject("label_Desp1.ImageIndex");
			this.label_Desp1.ImeMode = (ImeMode)resourceManager.GetObject("label_Desp1.ImeMode");
			this.label_Desp1.Location = (Point)resourceManager.GetObject("label_Desp1.Location");
			this.label_Desp1.Name = "label_Desp1";
			this.label_Desp1.RightToLeft = (RightToLeft)resourceManager.GetObject("label_Desp1.RightToLeft");
			this.label_Desp1.Size = (Size)resourceManager.GetObject("label_Desp1.Size");
			this.label_Desp1.TabIndex = (int)resourceManager.GetObject("label_Desp1.TabIndex");
			this.label_Desp1.Text = resourceManager.GetString("label_Desp1.Text");
			this.label_Desp1.TextAlign = (ContentAlignment)resourceManager.GetObject("label_Desp1.TextAlign");
			this.label_Desp1.Visible = (bool)resourceManager.GetObject("label_Desp1.Visible");
			this.linkLabel1.AccessibleDescription = resourceManager.GetString("linkLabel1.AccessibleDescription");
			this.linkLabel1.AccessibleName = resourceManager.GetString("linkLabel1.AccessibleName");
			this.linkLabel1.Anchor = (AnchorStyles)resourceManager.GetObject("linkLabel1.Anchor");
			this.linkLabel1.AutoSize = (bool)resourceManager.GetObject("linkLabel1.AutoSize");
			this.linkLabel1.Dock = (DockStyle)resourceManager.GetObject("linkLabel1.Dock");
			this.linkLabel1.Enabled = (bool)resourceManager.GetObject("linkLabel1.Enabled");
			this.linkLabel1.Font = (Font)resourceManager.GetObject("linkLabel1.Font");
			this.linkLabel1.Image = (Image)resourceManager.GetObject("linkLabel1.Image");
			this.linkLabel1.ImageAlign = (ContentAlignment)resourceManager.GetObject("linkLabel1.ImageAlign");
			this.linkLabel1.ImageIndex = (int)resourceManager.GetObject("linkLabel1.ImageIndex");
			this.linkLabel1.ImeMode = (ImeMode)resourceManager.GetObject("linkLabel1.ImeMode");
			this.linkLabel1.LinkArea = (LinkArea)resourceManager.GetObject("linkLabel1.LinkArea");
			this.linkLabel1.Location = (Point)resourceManager.GetObject("linkLabel1.Location");
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.RightToLeft = (RightToLeft)resourceManager.GetObject("linkLabel1.RightToLeft");
			this.linkLabel1.Size = (Size)resourceManager.GetObject("linkLabel1.Size");
			this.linkLabel1.TabIndex = (int)resourceManager.GetObject("linkLabel1.TabIndex");
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = resourceManager.GetString("linkLabel1.Text");
			this.linkLabel1.TextAlign = (ContentAlignment)resourceManager.GetObject("linkLabel1.TextAlign");
			this.linkLabel1.Visible = (bool)resourceManager.GetObject("linkLabel1.Visible");
			this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(LblShowHint_Click);
			base.AccessibleDescription = resourceManager.GetString("$this.AccessibleDescription");
			base.AccessibleName = resourceManager.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = (Size)resourceManager.GetObject("$this.AutoScaleBaseSize");
			this.AutoScroll = (bool)resourceManager.GetObject("$this.AutoScroll");
			base.AutoScrollMargin = (Size)resourceManager.GetObject("$this.AutoScrollMargin");
			base.AutoScrollMinSize = (Size)resourceManager.GetObject("$this.AutoScrollMinSize");
			this.BackgroundImage = (Image)resourceManager.GetObject("$this.BackgroundImage");
			base.ClientSize = (Size)resourceManager.GetObject("$this.ClientSize");
			base.Controls.Add(this.linkLabel1);
			base.Controls.Add(this.label_Desp1);
			base.Controls.Add(this.pictureBox1);
			base.Controls.Add(this.button2);
			base.Controls.Add(this.btn_Retry);
			base.Enabled = (bool)resourceManager.GetObject("$this.Enabled");
			this.Font = (Font)resourceManager.GetObject("$this.Font");
			base.Icon = (Icon)resourceManager.GetObject("$this.Icon");
			base.ImeMode = (ImeMode)resourceManager.GetObject("$this.ImeMode");
			base.Location = (Point)resourceManager.GetObject("$this.Location");
			base.MaximumSize = (Size)resourceManager.GetObject("$this.MaximumSize");
			base.MinimumSize = (Size)resourceManager.GetObject("$this.MinimumSize");
			base.Name = "WrongPasswordDialog";
			this.RightToLeft = (RightToLeft)resourceManager.GetObject("$this.RightToLeft");
			base.StartPosition = (FormStartPosition)resourceManager.GetObject("$this.StartPosition");
			this.Text = resourceManager.GetString("$this.Text");
			base.TopMost = true;
			base.Controls.SetChildIndex(this.m_btnClose, 0);
			base.Controls.SetChildIndex(this.m_btnMin, 0);
			base.Controls.SetChildIndex(this.m_btnHelp, 0);
			base.Controls.SetChildIndex(this.btn_Retry, 0);
			base.Controls.SetChildIndex(this.button2, 0);
			base.Controls.SetChildIndex(this.pictureBox1, 0);
			base.Controls.SetChildIndex(this.label_Desp1, 0);
			base.Controls.SetChildIndex(this.linkLabel1, 0);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// DialogResult is set before Dispose so the caller can read the choice once the form is
		/// gone.
		/// </summary>
		private void btnRetry_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Retry;
			base.Dispose();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Dispose();
		}

		/// <summary>
		/// Any result from the hint dialog other than Retry becomes Cancel, so this dialog closes
		/// on every path after the hint is shown.
		/// </summary>
		private void LblShowHint_Click(object sender, EventArgs e)
		{
			PasswordManager passwordManager = new PasswordManager();
			string hintString = passwordManager.ReadHint();
			InformationDialog informationDialog = new InformationDialog(hintString);
			informationDialog.ShowDialog(this);
			if (informationDialog.DialogResult == DialogResult.Retry)
			{
				base.DialogResult = DialogResult.Retry;
				base.Dispose();
			}
			else
			{
				base.DialogResult = DialogResult.Cancel;
				base.Dispose();
			}
			informationDialog.Dispose();
		}
	}
}
