/*
 * Runs as a hidden single-instance form that decides whether the lock product may be uninstalled.
 * When the form is activated it hides itself and calls CheckPWD. CheckPWD unlocks without a
 * password if the framework's BaseFolder value is missing or if every device setting already reads
 * 1; otherwise it shows the EnterPassword dialog. An unlock sets every device and interface
 * setting to 1 through clsRegistry, resets drive icons and passes "LockServ" through
 * clsChangeSetting, then writes Uninstallable as 1. Any other outcome writes 0. The form then
 * closes, which ends Application.Run.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections;

namespace PWDCheckUtil
{
	/// <summary>
	/// Summary description for PWDCheckUtil.
	/// </summary>
	public class PWDCheckUtil : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>

		private System.ComponentModel.IContainer components;
		public int iCurHDSetting;
		public int iCurODDSetting;
		public int iCurFPYSetting;
		public int iCurNHDSetting;

		[DllImport("USER32.DLL", SetLastError = true)]
		private static extern bool ShowWindow(uint hwnd, int nCmdShow);
		[DllImport("USER32.DLL", SetLastError = true)]
		private static extern uint SetForegroundWindow(uint hwnd);

		/// <summary>
		/// This field is created before the constructor body runs, so the clsChangeSetting
		/// constructor reads the icon-folder registry key whenever the form is built, and nothing
		/// here catches an exception from that read.
		/// </summary>
		private clsChangeSetting instChangeSetting=new clsChangeSetting();

		public PWDCheckUtil()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This runs after InitializeComponent, so this form's resources are already loaded
			// under the earlier UI culture; only resource lookups made later use the new culture.
			ApplyUILangSetting();
		}


		public void CheckPWD()
		{

			try
			{
				bool bAllUnlock = false;


				RegistryKey rgkFramework = Registry.LocalMachine.OpenSubKey(@"Software\Alririo\Empowering Technology 2.0\Framework",false);

				if (rgkFramework == null || rgkFramework.GetValue("BaseFolder") == null) //check folder if exist
				{
					bAllUnlock = true;
				}
				else
				{
					// ReadInitSetting returns true when any of the nine settings is not 1 or
					// cannot be read, and that is the only path that shows the password dialog.
					if (ReadInitSetting())
					{
						EnterPassword frmEnterPW = new EnterPassword();

						// A result other than OK or Cancel matches no case and leaves bAllUnlock
						// false, so Uninstallable is written as 0.
						switch(frmEnterPW.ShowDialog())
						{
							case DialogResult.OK:				// Enter correct password
								frmEnterPW.Dispose();
								bAllUnlock = true;
								break;

							case DialogResult.Cancel:	//WinXP_DLGBOX
								frmEnterPW.Dispose();
								bAllUnlock = false;
								break;

						}
					}
					else
					{
						bAllUnlock = true;
					}
				}
				if (rgkFramework != null)
					rgkFramework.Close();


				// If this key is missing, SetValue throws and the empty catch absorbs the
				// exception, so the method returns without writing anything or reporting an error.
				RegistryKey rgkUninstallable = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management", true);
				if (bAllUnlock)	// unlock all or lock all
				{
					// This runs before Uninstallable is set, so an exception inside it leaves that
					// value unwritten.
					ExpressUnlockAll();						// unlock all device
					rgkUninstallable.SetValue("Uninstallable", 1);
				}
				else
				{
					rgkUninstallable.SetValue("Uninstallable", 0);
				}
				rgkUninstallable.Close();
			}
			catch
			{
				
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PWDCheckUtil));
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "PWDCheckUtil";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Activated += new System.EventHandler(this.PWDCheckUtil_Activated);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// A second start brings the running instance's window forward and exits without
			// showing a form of its own.
			Process otherInstance = RunningInstance();
			if(otherInstance == null)
				Application.Run(new PWDCheckUtil());
			else
			{
				ShowWindow((uint)otherInstance.MainWindowHandle.ToInt32(), 1); // Show in normal showing 
				SetForegroundWindow((uint)otherInstance.MainWindowHandle.ToInt32());  // Set to foreground display
			}

		}


		/// <summary>
		/// Reads the nine settings into locals and returns false only when all of them equal 1. For
		/// example, Printer = 0 with the other eight at 1 gives true.
		/// </summary>
		public bool ReadInitSetting()
		{
			try
			{
				//File system
				RegistryKey myKey1 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Filesystem", false);
				int iCurHDSetting = Convert.ToInt32(myKey1.GetValue("HardDrive").ToString());
				int iCurODDSetting = Convert.ToInt32(myKey1.GetValue("ODD").ToString());
				int iCurFPYSetting = Convert.ToInt32(myKey1.GetValue("FPY").ToString());
				int iCurNHDSetting = Convert.ToInt32(myKey1.GetValue("NetDrive").ToString());
				myKey1.Close();
			
				//Communication Port
				RegistryKey myKey2 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Communication Port", false);
				int iCurSERPortSetting = Convert.ToInt32(myKey2.GetValue("SERPort").ToString());
				int iCurPARPortSetting = Convert.ToInt32(myKey2.GetValue("PARPort").ToString());
				myKey2.Close();

				//Wireless
				RegistryKey myKey3 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Wireless", false);
				int iCurIRDASetting = Convert.ToInt32(myKey3.GetValue("IRDA").ToString());
				int iCurBTSetting = Convert.ToInt32(myKey3.GetValue("Bluetooth").ToString());
				myKey3.Close();

				//Printer
				RegistryKey myKey5 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Printer", false);
				int iCurPrinterSetting = Convert.ToInt32(myKey5.GetValue("Printer").ToString());
				myKey5.Close();


				if ((iCurHDSetting == 1) && (iCurODDSetting == 1) && (iCurFPYSetting == 1) && (iCurNHDSetting == 1) && (iCurSERPortSetting == 1) && (iCurPARPortSetting == 1) && (iCurIRDASetting == 1) && (iCurBTSetting == 1) && (iCurPrinterSetting == 1))
				{
					return false;	//All enable
				}
				else
				{
					return true;	// Not all enable
				}
			}
			catch
			{
				return true;	// A setting that can't be read counts as locked
			}
		}

		/// <summary>
		/// Returns the first other process with the same name whose main module path equals this
		/// assembly's path, after forward slashes are turned into backslashes. If any MainModule
		/// cannot be read, the catch returns null and a new instance starts.
		/// </summary>
		public static Process RunningInstance()
		{
			try
			{
				Process currentProcess = Process.GetCurrentProcess();
				Process[] processList = Process.GetProcessesByName(currentProcess.ProcessName);
				foreach(Process process in processList)
				{
					if ((process.Id != currentProcess.Id)&&(Assembly.GetExecutingAssembly().Location.Replace("/", "\\")==process.MainModule.FileName))
					{
						return process;
					}
				}
				return null;
			}
			catch
			{
				return null;
			}

		}

		/// <summary>
		/// The form hides before the password dialog appears, and Close ends the message loop that
		/// Main started.
		/// </summary>
		private void PWDCheckUtil_Activated(object sender, EventArgs e)
		{
			this.Hide();
			CheckPWD();
			this.Close();
		}
		/// <summary>
		/// USB and 1394 letters are appended with code "2", so ChangeDriveIconAction treats them as
		/// remote hard disks. A letter that GetDriveInfo also returned gets a second entry, and the
		/// later write to its DefaultIcon key wins.
		/// </summary>
		private void ExpressUnlockAll()
		{
			clsRegistry instRegistry = new clsRegistry();
			ArrayList aryDriveLetter = new ArrayList();
			ArrayList aryDriveType = new ArrayList();
			ArrayList aryDriveTypeIndex = new ArrayList();
			ArrayList aryUSB1394Drive = new ArrayList();
			aryDriveLetter.Clear();
			aryDriveTypeIndex.Clear();
			aryDriveType.Clear();

			instRegistry.ChangeDeviceSetting(1, 1, 1, 1, 1);

			instChangeSetting.GetDriveInfo(aryDriveLetter, aryDriveType, aryDriveTypeIndex);
			
			instChangeSetting.GetUSB1394Drive(aryUSB1394Drive);
			for (int j=0; j<aryUSB1394Drive.Count; j++)
			{
				aryDriveLetter.Add(aryUSB1394Drive[j].ToString());
				aryDriveTypeIndex.Add("2");
			}

			instChangeSetting.ChangeDriveIconAction(aryDriveLetter, aryDriveTypeIndex, 1, 1, 1, 1);
			// This runs after ChangeDriveIconAction, so the DriveIcons entries just written are
			// deleted, and both keys are left empty.
			DeleteDriveIconSettingKey();
			// The native export runs on a new foreground thread that is not joined, so the process
			// stays alive until it returns, even after the form closes.
			ThreadStart thStart=new ThreadStart(clsChangeSetting.ChangeDriveIcon);
			Thread th= new Thread(thStart);
			th.Start();

			instRegistry.ChangeInterfaceSetting(1, 1, 1, 1);
			instChangeSetting.CallService("LockServ");
		}
		private void ApplyUILangSetting()
		{
			try
			{
				// Copies the formatting culture into the UI culture so that later resource lookups
				// match the user's locale; if this fails, the UI culture stays as it was.
				string strCountryName = Thread.CurrentThread.CurrentCulture.Name;
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(strCountryName);
			}
			catch
			{
			}
		}
		private void DeleteDriveIconSettingKey()
		{
			// This method is a dirty-trick to fix bug#0027117, bug#0027121	
			try
			{
				RegistryKey rgkDriveIconKey;
				string strShellIconPath = @"Software\Microsoft\Windows\CurrentVersion\Explorer";

				rgkDriveIconKey = Registry.LocalMachine.OpenSubKey(strShellIconPath, true); //win64

				// Passing false makes a missing subkey a no-op instead of an exception.
				rgkDriveIconKey.DeleteSubKeyTree("Shell Icons", false);
				rgkDriveIconKey.DeleteSubKeyTree("DriveIcons", false);

				rgkDriveIconKey.CreateSubKey("DriveIcons").Close();
				rgkDriveIconKey.CreateSubKey("Shell Icons").Close();
					
				rgkDriveIconKey.Close();
			}
			catch
			{
			}
		}
	}
}
