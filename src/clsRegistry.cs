/*
 * Reads and writes nine device settings stored under the Filesystem, Communication Port, Wireless
 * and Printer subkeys of eLock Management\DeviceSetting in HKLM. The Read methods copy values into
 * the public fields, and the Change methods write their arguments back. CreateKey builds the key
 * tree and sets every setting to 1. Nothing here catches exceptions, so a missing key or value
 * reaches the caller as an exception.
 */
namespace PWDCheckUtil
{
	using System;
	using Microsoft.Win32;

	/// <summary>
	/// Summary description for clsRegistry.
	/// </summary>
	public class clsRegistry
	{
		/// <summary>
		/// These fields are filled only by the Read methods; until one of them runs, each field
		/// holds 0.
		/// </summary>
		public int iHDSetting;
		public int iODDSetting;
		public int iFPYSetting;
		public int iNETHDSetting;
		public int iIRDASetting;
		public int iBTSetting;
		public int iSERPortSetting;
		public int iPARPortSetting;
		public int iPrinterSetting;

		public clsRegistry()
		{
		}
		
		/// <summary>
		/// Loads the file-system and printer settings. ReadInterfaceInitSetting loads the other
		/// four, and ReadInitSetting loads all of them in one call.
		/// </summary>
		public void ReadDeviceInitSetting()
		{
			//File system
			RegistryKey myKey1 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Filesystem", true);
			// For example, a stored 1 becomes "1" and then 1, while a missing value makes ToString
			// throw because GetValue returned null.
			iHDSetting = Convert.ToInt32(myKey1.GetValue("HardDrive").ToString());
			iODDSetting = Convert.ToInt32(myKey1.GetValue("ODD").ToString());
			iFPYSetting = Convert.ToInt32(myKey1.GetValue("FPY").ToString());
			iNETHDSetting = Convert.ToInt32(myKey1.GetValue("NetDrive").ToString());
			myKey1.Close();

			//Printer
			RegistryKey myKey5 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Printer", true);
			iPrinterSetting = Convert.ToInt32(myKey5.GetValue("Printer").ToString());
			myKey5.Close();
		}
		
		public void ReadInterfaceInitSetting()
		{
			//Communication Port
			RegistryKey myKey2 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Communication Port", true);
			iSERPortSetting = Convert.ToInt32(myKey2.GetValue("SERPort").ToString());
			iPARPortSetting = Convert.ToInt32(myKey2.GetValue("PARPort").ToString());
			myKey2.Close();

			//Wireless
			RegistryKey myKey3 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Wireless", true);
			iIRDASetting = Convert.ToInt32(myKey3.GetValue("IRDA").ToString());
			iBTSetting = Convert.ToInt32(myKey3.GetValue("Bluetooth").ToString());
			myKey3.Close();
		}
		
		/// <summary>
		/// Fills all nine fields; PWDCheckUtil.ReadInitSetting reads the same values into locals.
		/// </summary>
		public void ReadInitSetting()
		{
			//File system
			RegistryKey myKey1 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Filesystem", true);
			iHDSetting = Convert.ToInt32(myKey1.GetValue("HardDrive").ToString());
			iODDSetting = Convert.ToInt32(myKey1.GetValue("ODD").ToString());
			iFPYSetting = Convert.ToInt32(myKey1.GetValue("FPY").ToString());
			iNETHDSetting = Convert.ToInt32(myKey1.GetValue("NetDrive").ToString());
			myKey1.Close();

			//Communication Port
			RegistryKey myKey2 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Communication Port", true);
			iSERPortSetting = Convert.ToInt32(myKey2.GetValue("SERPort").ToString());
			iPARPortSetting = Convert.ToInt32(myKey2.GetValue("PARPort").ToString());
			myKey2.Close();

			//Wireless
			RegistryKey myKey3 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Wireless", true);
			iIRDASetting = Convert.ToInt32(myKey3.GetValue("IRDA").ToString());
			iBTSetting = Convert.ToInt32(myKey3.GetValue("Bluetooth").ToString());
			myKey3.Close();

			//Printer
			RegistryKey myKey5 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Printer", true);
			iPrinterSetting = Convert.ToInt32(myKey5.GetValue("Printer").ToString());
			myKey5.Close();
		}
		
		/// <summary>
		/// CreateSubKey also creates any missing parent keys, so a single call per path builds the
		/// whole chain, including the Password key.
		/// </summary>
		public void CreateKey()
		{
			RegistryKey myKey = Registry.LocalMachine.OpenSubKey(@"Software", true);
			myKey.CreateSubKey(@"alririo\Alririo eLock Management\Password").Close();
			myKey.CreateSubKey(@"alririo\Alririo eLock Management\DeviceSetting\Filesystem").Close();
			myKey.CreateSubKey(@"alririo\Alririo eLock Management\DeviceSetting\Wireless").Close();
			myKey.CreateSubKey(@"alririo\Alririo eLock Management\DeviceSetting\Communication Port").Close();
			myKey.CreateSubKey(@"alririo\Alririo eLock Management\DeviceSetting\Printer").Close();
			myKey.Close();
			
			//File system
			RegistryKey myKey1 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Filesystem", true);
			// An int argument is stored as a DWORD. A value of 1 in every setting is the state
			// that PWDCheckUtil.ReadInitSetting treats as needing no password.
			myKey1.SetValue("HardDrive", 1);
			myKey1.SetValue("ODD", 1);
			myKey1.SetValue("FPY", 1);
			myKey1.SetValue("NetDrive", 1);
			myKey1.Close();
			
			//Communication Port
			RegistryKey myKey2 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Communication Port", true);
			myKey2.SetValue("SERPort", 1);
			myKey2.SetValue("PARPort", 1);
			myKey2.Close();

			//Wireless
			RegistryKey myKey3 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Wireless", true);
			myKey3.SetValue("IRDA", 1);
			myKey3.SetValue("Bluetooth", 1);
			myKey3.Close();
			
			//Printer
			RegistryKey myKey5 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Printer", true);
			myKey5.SetValue("Printer", 1);
			myKey5.Close();
		}

		/// <summary>
		/// Arguments are ordered hard drive, ODD, FPY, NetDrive, printer, and ExpressUnlockAll
		/// passes 1 for each. Only the Filesystem and Printer keys are written.
		/// </summary>
		public void ChangeDeviceSetting(int iCurHDSetting, int iCurODDSetting, int iCurFPYSetting, int iCurNHDSetting, int iCurPrinterSetting)
		{
			//File system
			RegistryKey myKey1 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Filesystem", true);
			myKey1.SetValue("HardDrive", iCurHDSetting);
			myKey1.SetValue("ODD", iCurODDSetting);
			myKey1.SetValue("FPY", iCurFPYSetting);
			myKey1.SetValue("NetDrive", iCurNHDSetting);
			myKey1.Close();

			//Printer
			RegistryKey myKey5 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Printer", true);
			myKey5.SetValue("Printer", iCurPrinterSetting);
			myKey5.Close();
		}
		
		/// <summary>
		/// Arguments are ordered IRDA, Bluetooth, SERPort, PARPort, which differs from the order
		/// the values are written in, so match callers to this signature.
		/// </summary>
		public void ChangeInterfaceSetting(int iCurIRDASetting, int iCurBTSetting, int iCurSERPortSetting, int iCurPARPortSetting)
		{
			//Communication Port
			RegistryKey myKey2 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Communication Port", true);
			myKey2.SetValue("SERPort", iCurSERPortSetting);
			myKey2.SetValue("PARPort", iCurPARPortSetting);
			myKey2.Close();

			//Wireless
			RegistryKey myKey3 = Registry.LocalMachine.OpenSubKey(@"Software\alririo\Alririo eLock Management\DeviceSetting\Wireless", true);
			myKey3.SetValue("IRDA", iCurIRDASetting);
			myKey3.SetValue("Bluetooth", iCurBTSetting);
			myKey3.Close();
		}

	}
}
