using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PWDCheckUtil
{
	/// <summary>
	/// The tests' machine: a registry and a drive inventory of their own, and CheckPWD run with
	/// its dialogs answered.
	/// </summary>
	static class TestMachine
	{
		public const string strProductKey = @"Software\alririo\Alririo eLock Management";
		public const string strDriveIconsKey = @"Software\Microsoft\Windows\CurrentVersion\Explorer\DriveIcons";
		public const string strPassword = "open sesame";

		static TestMachine()
		{
			// Mono reads MONO_REGISTRY_PATH once, at the first registry access.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "PWDCheckUtil.Tests." + Guid.NewGuid()));
			Environment.SetEnvironmentVariable("WMI_INVENTORY", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "inventory.xml"));
		}

		// What the installed product leaves, with the hard drive and optical drive settings given.
		public static void Install(bool bFramework, int iHDSetting, int iODDSetting)
		{
			Registry.LocalMachine.DeleteSubKeyTree("Software", false);
			Registry.LocalMachine.CreateSubKey("Software");
			clsRegistry instRegistry = new clsRegistry();
			instRegistry.CreateKey();
			instRegistry.ChangeDeviceSetting(iHDSetting, iODDSetting, 1, 1, 1);
			RegistryKey rgkPassword = Registry.LocalMachine.OpenSubKey(strProductKey + @"\Password", true);
			rgkPassword.SetValue("Password", strPassword);
			rgkPassword.SetValue("Hint", "a cave's door");
			Registry.LocalMachine.OpenSubKey(strProductKey, true).SetValue("Uninstallable", 0);
			RegistryKey rgkFramework = Registry.LocalMachine.CreateSubKey(@"Software\Alririo\Empowering Technology 2.0\Framework");
			if (bFramework)
				rgkFramework.SetValue("BaseFolder", @"C:\Alririo");
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\eLock2 Icon Destination").SetValue("Destination", @"C:\eLock");
		}

		public static int Uninstallable()
		{
			return (int)Registry.LocalMachine.OpenSubKey(strProductKey).GetValue("Uninstallable");
		}

		// Every device setting, file system, ports, wireless, printer.
		public static string Settings()
		{
			clsRegistry instRegistry = new clsRegistry();
			instRegistry.ReadInitSetting();
			return string.Join(",", instRegistry.iHDSetting, instRegistry.iODDSetting, instRegistry.iFPYSetting, instRegistry.iNETHDSetting,
				instRegistry.iSERPortSetting, instRegistry.iPARPortSetting, instRegistry.iIRDASetting, instRegistry.iBTSetting, instRegistry.iPrinterSetting);
		}

		public static object Icon(string strDriveLetter)
		{
			return Registry.LocalMachine.OpenSubKey(strDriveIconsKey + @"\" + strDriveLetter + @"\DefaultIcon").GetValue(null);
		}

		public static (Type, Action<Form>) EnterPW(string strTyped)
		{
			return (typeof(EnterPassword), frm => { frm.Controls.Find("txt_Password", true)[0].Text = strTyped; Click(frm, "btn_OK"); });
		}

		public static (Type, Action<Form>) Click(Type tForm, string strControl)
		{
			return (tForm, frm => Click(frm, strControl));
		}

		public static void Click(Form frm, string strControl)
		{
			Control ctl = frm.Controls.Find(strControl, true)[0];
			LinkLabel lnk = ctl as LinkLabel;
			if (lnk != null)
				typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lnk, new object[] { new LinkLabelLinkClickedEventArgs(lnk.Links[0]) });
			else
				((IButtonControl)ctl).PerformClick();
		}

		// Runs CheckPWD as the hidden form does, answering its dialogs from a Timer inside their
		// modal loop: each step acts on the newest open dialog once it is of the step's type. A
		// dialog still open after 30 seconds is cancelled, so that a wrong turn fails, not hangs.
		public static void CheckPWD(params (Type tForm, Action<Form> actStep)[] aSteps)
		{
			Queue<(Type tForm, Action<Form> actStep)> queSteps = new Queue<(Type, Action<Form>)>(aSteps);
			DateTime dtDeadline = DateTime.Now.AddSeconds(30);
			using (Timer tmrSteps = new Timer())
			{
				tmrSteps.Interval = 100;
				tmrSteps.Tick += (sender, e) =>
				{
					Form frmTop = Application.OpenForms.Cast<Form>().LastOrDefault(frm => frm.Visible);
					if (frmTop == null)
						return;
					if (DateTime.Now > dtDeadline)
						frmTop.DialogResult = DialogResult.Cancel;
					else if (queSteps.Count > 0 && frmTop.GetType() == queSteps.Peek().tForm)
						frmTop.BeginInvoke(queSteps.Dequeue().actStep, frmTop);
				};
				tmrSteps.Start();
				new PWDCheckUtil().CheckPWD();
			}
			Assert.Empty(queSteps);
		}
	}
}
