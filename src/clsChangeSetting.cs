/*
 * Finds drive letters and drive kinds through WMI, then writes a per-letter DefaultIcon entry
 * under HKLM Explorer DriveIcons that reflects each lock setting. GetDriveInfo and GetUSB1394Drive
 * fill ArrayLists that the caller owns. ChangeDriveIconAction pairs a letter list with a type-code
 * list by index, where "1" is floppy, "2" is removable or external disk, "3" is network and "4" is
 * optical. The icon folder is read once in the constructor. Other members forward to exports in
 * ConfigSVC.dll or broadcast notifications. Most methods swallow exceptions, so a failure stops
 * the work part way without any signal.
 */
namespace PWDCheckUtil
{
	using System;
	using Microsoft.Win32;
	using System.Runtime.InteropServices;
	using System.Management;
	using System.Collections;
	using System.Threading;

	/// <summary>
	/// Summary description for clsChangeSetting.
	/// </summary>
	public class clsChangeSetting
	{
		[DllImport("user32.dll", EntryPoint="SendMessage")]
		public static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);

		/// <summary>
		/// These are the decimal forms of the Win32 message values 0x219 and 0x1A.
		/// </summary>
		private const int WM_DEVICECHANGE = 537;
		private const int WM_SETTINGCHANGE = 26;

		private const int SPI_SETNONCLIENTMETRICS = 42;
		private const int	SPI_SETICONMETRICS = 46;


		/// <summary>
		/// 0xFFFF is the Win32 handle that addresses all top-level windows.
		/// </summary>
		private const int HWND_BROADCAST = 65535;
		private const int SPI_SETICONS = 88;
		private const int SPIF_UPDATEINIFILE = 0x01;
		/// <summary>
		/// ChangeDriveIconAction reuses this field for two keys in turn: first the Explorer key,
		/// then HKLM\Software.
		/// </summary>
		private RegistryKey eLock2ChangeIcon;
		private ArrayList aryAllDrive = new ArrayList();
		private string strCurrentDirectory;

		[DllImport("ConfigSVC.dll")] //此部份是用来更换icon
		public static extern void ChangeDriveIcon();
		[DllImport("ConfigSVC.dll")]
		public static extern bool ConfigSVC(string strServiceName);

		/// <summary>
		/// For example, a Destination of C:\X gives C:\X\Monitor\images\DriveNotify_ICO\, and the
		/// trailing backslash lets icon file names be appended directly. A missing key or value
		/// throws out of the constructor.
		/// </summary>
		public clsChangeSetting()
		{			
			RegistryKey rgkConfig = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\eLock2 Icon Destination",true);

			strCurrentDirectory = rgkConfig.GetValue("Destination").ToString();
			rgkConfig.Close();
			strCurrentDirectory += @"\Monitor";
			strCurrentDirectory += @"\images\DriveNotify_ICO\";
		}

		/// <summary>
		/// DriveLetter and DriveType are read at the same index, so DriveType must hold the numeric
		/// codes and have at least as many entries as DriveLetter. For each setting, 0 selects the
		/// lock icon, 1 the unlocked value, and any other number the read-only icon.
		/// </summary>
		public void ChangeDriveIconAction(ArrayList DriveLetter, ArrayList DriveType, int iCurHDSetting, int iCurODDSetting, int iCurFPYSetting, int iCurNHDSetting)
		{
			//change display icon
			try
			{
				string strPath= @"Microsoft\Windows\CurrentVersion\Explorer\DriveIcons" ;
				string subPath = null;

				//clear the drivicon in the hive.
				strPath = @"Software\Microsoft\Windows\CurrentVersion\Explorer";
				eLock2ChangeIcon = Registry.LocalMachine.OpenSubKey(strPath, true); //win64

				// DriveIcons is created first because the one-argument DeleteSubKeyTree throws on
				// a missing key; recreating it afterwards leaves an empty key before the per-drive
				// entries are added.
				eLock2ChangeIcon.CreateSubKey("DriveIcons").Close();
				eLock2ChangeIcon.DeleteSubKeyTree("DriveIcons");
				eLock2ChangeIcon.CreateSubKey("DriveIcons").Close();
				eLock2ChangeIcon.Close();
				//end

				strPath = @"Microsoft\Windows\CurrentVersion\Explorer\DriveIcons";
				eLock2ChangeIcon = Registry.LocalMachine.OpenSubKey("Software", true); //win64

				for (int i=0; i<DriveLetter.Count ; i++)
				{
					// For example, letter "E" gives
					// Microsoft\Windows\CurrentVersion\Explorer\DriveIcons\E\DefaultIcon, which is
					// created relative to Software and then reopened by its full path.
					subPath = strPath + "\\" + DriveLetter[i].ToString() + "\\DefaultIcon";
					eLock2ChangeIcon.CreateSubKey(subPath).Close();
					subPath = @"Software\" + subPath;
					RegistryKey myKey = Registry.LocalMachine.OpenSubKey(subPath ,true);

					// A code that matches no case, such as "0" for an unknown drive, leaves this
					// DefaultIcon key with no default value.
					switch (DriveType[i].ToString())
					{
						case "1":	// floppy
							// A null name writes the key's default value; with iCurFPYSetting = 0,
							// that value becomes the folder path plus Floppy_Lock.ico.
							if (iCurFPYSetting == 0)
								myKey.SetValue(null, strCurrentDirectory + "Floppy_Lock.ico");				// status of locked
							else if (iCurFPYSetting == 1)
								myKey.SetValue(null, "");													// status of unlocked
							else
								myKey.SetValue(null, strCurrentDirectory + "Floppy_RDONLY.ico");					// status of read only
							break;

						case "2":	// remote hard disk
							// Unlocked hard disks get an explicit SHELL32.dll,8 reference, while
							// the other kinds get an empty string.
							if (iCurHDSetting == 0)
								myKey.SetValue(null, strCurrentDirectory + "RHD_Lock.ico");					// status of locked
							else if (iCurHDSetting == 1)
								myKey.SetValue(null, "%SystemRoot%\\System32\\SHELL32.dll,8");				// status of unlocked
							else
								myKey.SetValue(null, strCurrentDirectory + "RHD_RDONLY.ico");					// status of read only
							break;

						case "3":	// network hard disk
							if (iCurNHDSetting == 0)
								myKey.SetValue(null, strCurrentDirectory + "NHD_Lock.ico");					// status of locked
							else if (iCurNHDSetting == 1)
								myKey.SetValue(null, "");													// status of unlocked
							else
								myKey.SetValue(null, strCurrentDirectory + "NHD_RDONLY.ico");					// status of read only
							break;

						case "4":	// ODD
							if (iCurODDSetting == 0)
								myKey.SetValue(null, strCurrentDirectory + "ODD_Lock.ico");					// status of locked
							else if (iCurODDSetting == 1)
								myKey.SetValue(null, "");													// status of unlocked
							else
								myKey.SetValue(null, strCurrentDirectory + "ODD_RDONLY.ico");					// status of read only
							break;
					}
					myKey.Close();
				}
				eLock2ChangeIcon.Close();
			}
			catch
			{
			}

		}

		/// <summary>
		/// Clears and refills the lists with one code and one label per logical disk. An exception
		/// ends the scan and keeps the entries gathered so far.
		/// </summary>
		public void GetDriveInfo(ArrayList aryDriveLetter, ArrayList aryDriveType, ArrayList aryDriveTypeIndex)
		{
			try
			{
				int iMediaType = 0;
				bool bIsSupportDriveType = false;
				WqlObjectQuery wqlQuery = new WqlObjectQuery("select * from Win32_LogicalDisk");
				ManagementObjectSearcher moSearch = new ManagementObjectSearcher(wqlQuery);

				aryDriveLetter.Clear();
				aryDriveTypeIndex.Clear();
				aryDriveType.Clear();

				// Fix bug#0026885
				foreach (ManagementObject PhysicalDisk in moSearch.Get())
				{
					bIsSupportDriveType = false;

					// get drive letter
					if (PhysicalDisk["DeviceID"] != null)
						aryDriveLetter.Add(((String)PhysicalDisk["DeviceID"]).Remove(1,((String)PhysicalDisk["DeviceID"]).Length-1));

					// get media type
					if (PhysicalDisk["MediaType"] != null)
						iMediaType = Convert.ToInt32(PhysicalDisk["MediaType"].ToString());
					else
					{
						// When MediaType is missing, A: and B: count as floppy media (5) and every
						// other drive as removable media (11).
						if (PhysicalDisk["DeviceID"].ToString().Equals("A:") | PhysicalDisk["DeviceID"].ToString().Equals("B:"))
						{
							iMediaType = 5;		// 3 1/2 Floppy 2.88MB diskette
						}
						else
						{
							iMediaType = 11;	// Removable media other than floppy
						}
					}

					// USB Virtual devices
					if (PhysicalDisk["DriveType"].ToString().Equals("3") && iMediaType == 12 && PhysicalDisk["FreeSpace"] == null)
					{						
						aryDriveTypeIndex.Add("2");
						bIsSupportDriveType = true;
						aryDriveType.Add("Removable disk drive");   
					}

					// Floppy
					if (PhysicalDisk["DriveType"].ToString().Equals("2"))
					{
						// A removable drive whose media type is 0, 11 or 12 is filed as a
						// removable disk; any other media type is filed as a floppy.
						if (!(iMediaType == 0 | iMediaType == 11 | iMediaType == 12))
						{        
							//A: B:
							aryDriveTypeIndex.Add("1");
							bIsSupportDriveType = true;
							aryDriveType.Add("Floppy");
						}
						else
						{									
							//Removable Disk
							aryDriveTypeIndex.Add("2");
							bIsSupportDriveType = true;
							aryDriveType.Add("Removable disk drive");
						}
					}

					// Network
					if (PhysicalDisk["DriveType"].ToString().Equals("4"))
					{
						aryDriveTypeIndex.Add("3");
						bIsSupportDriveType = true;
						aryDriveType.Add("Network disk drive");
					}

					// ODD
					if (PhysicalDisk["DriveType"].ToString().Equals("5"))
					{
						aryDriveTypeIndex.Add("4");
						bIsSupportDriveType = true;
						aryDriveType.Add("Optical disk drive");
					}
					// DriveType holds a single value, so each disk matches at most one block
					// above, and this branch gives the rest, such as local disks that report free
					// space, exactly one "0" entry.
					if (!bIsSupportDriveType)
					{
						aryDriveTypeIndex.Add("0");
						aryDriveType.Add("Unknown");
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Collects the indexes of USB and 1394 disks, maps them to drive letters through
		/// Win32_LogicalDiskToPartition, then appends local disks that have no FreeSpace. The same
		/// letter can appear twice.
		/// </summary>
		public void GetUSB1394Drive(ArrayList aryUSB1394Drive)
		{
			try
			{
					int iIndex = 0;
					string strTemp1 = null;
					string strTemp2 = null;
					ArrayList aryPhysicalIndex = new ArrayList();
					aryPhysicalIndex.Clear();
					aryUSB1394Drive.Clear();

					// query for USB or 1394 device
					WqlObjectQuery wqlQuery = new WqlObjectQuery("select * from Win32_DiskDrive where InterfaceType = \"1394\"");
					ManagementObjectSearcher moSearch = new ManagementObjectSearcher(wqlQuery);


					foreach (ManagementObject PhysicalDisk in moSearch.Get())
					{
						if (PhysicalDisk["Index"] != null)
						{
							aryPhysicalIndex.Add(PhysicalDisk["Index"].ToString());
						}
					}
					wqlQuery = new WqlObjectQuery("select * from Win32_DiskDrive where InterfaceType = \"USB\"");
					moSearch = new ManagementObjectSearcher(wqlQuery);

					foreach (ManagementObject PhysicalDisk in moSearch.Get())
					{
						if (PhysicalDisk["Index"] != null)
						{
							aryPhysicalIndex.Add(PhysicalDisk["Index"].ToString());
						}
					}

					// query the association class
					wqlQuery = new WqlObjectQuery("select * from Win32_LogicalDiskToPartition");
					moSearch = new ManagementObjectSearcher(wqlQuery);

					foreach (ManagementObject LogicalDisk in moSearch.Get())
					{

						if (LogicalDisk["Antecedent"] != null)
						{
							strTemp1 = LogicalDisk["Antecedent"].ToString();
							// For example, an Antecedent ending in DeviceID="Disk #1, Partition
							// #0" yields "1", the text between the first '#' and the first comma.
							strTemp1 = strTemp1.Substring(strTemp1.IndexOf('#')+1, strTemp1.IndexOf(',')-strTemp1.IndexOf('#')-1);
							iIndex = Convert.ToInt32(strTemp1);

							for (int k = 0; k<aryPhysicalIndex.Count ; k++)
							{
								if (Convert.ToInt32(aryPhysicalIndex[k].ToString()) == iIndex)
								{
									strTemp2 = LogicalDisk["Dependent"].ToString();
									// For example, a Dependent ending in DeviceID="E:" yields "E",
									// after skipping the '=' and the opening quote.
									strTemp2 = strTemp2.Substring(strTemp2.IndexOf('=')+2,1);
									aryUSB1394Drive.Add(strTemp2);
								}
							}
						}
					}


					wqlQuery = new WqlObjectQuery("select * from Win32_LogicalDisk");
					moSearch = new ManagementObjectSearcher(wqlQuery);

					// Fix bug#0026885
					foreach (ManagementObject PhysicalDisk in moSearch.Get())
					{
						// USB Virtual devices			
						if (PhysicalDisk["DriveType"].ToString().Equals("3") && PhysicalDisk["FreeSpace"] == null)
						{							
							aryUSB1394Drive.Add(((String)PhysicalDisk["DeviceID"]).Remove(1,((String)PhysicalDisk["DeviceID"]).Length-1));
						}
					}
				}
				catch
				{
				}
			
		}

		/// <summary>
		/// Works the same way as GetUSB1394Drive, but matches IDE disks instead, and also appends
		/// the local disks that have no FreeSpace.
		/// </summary>
		public void GetIDEDrive(ArrayList aryIDEDrive)
		{
			try
			{
				int iIndex = 0;
				string strTemp1 = null;
				string strTemp2 = null;
				ArrayList aryPhysicalIndex = new ArrayList();
				aryPhysicalIndex.Clear();
				aryIDEDrive.Clear();

				// query for IDE device
				WqlObjectQuery wqlQuery = new WqlObjectQuery("select * from Win32_DiskDrive where InterfaceType = \"IDE\"");
				ManagementObjectSearcher moSearch = new ManagementObjectSearcher(wqlQuery);


				foreach (ManagementObject PhysicalDisk in moSearch.Get())
				{
					if (PhysicalDisk["Index"] != null)
					{
						aryPhysicalIndex.Add(PhysicalDisk["Index"].ToString());
					}
				}

				// query the association class
				wqlQuery = new WqlObjectQuery("select * from Win32_LogicalDiskToPartition");
				moSearch = new ManagementObjectSearcher(wqlQuery);

				foreach (ManagementObject LogicalDisk in moSearch.Get())
				{

					if (LogicalDisk["Antecedent"] != null)
					{
						strTemp1 = LogicalDisk["Antecedent"].ToString();
						strTemp1 = strTemp1.Substring(strTemp1.IndexOf('#')+1, strTemp1.IndexOf(',')-strTemp1.IndexOf('#')-1);
						iIndex = Convert.ToInt32(strTemp1);

						for (int k = 0; k<aryPhysicalIndex.Count ; k++)
						{
							if (Convert.ToInt32(aryPhysicalIndex[k].ToString()) == iIndex)
							{
								strTemp2 = LogicalDisk["Dependent"].ToString();
								strTemp2 = strTemp2.Substring(strTemp2.IndexOf('=')+2,1);
								aryIDEDrive.Add(strTemp2);
							}
						}
					}
				}

				wqlQuery = new WqlObjectQuery("select * from Win32_LogicalDisk");
				moSearch = new ManagementObjectSearcher(wqlQuery);

				// Fix bug#0026885
				foreach (ManagementObject PhysicalDisk in moSearch.Get())
				{
					// USB Virtual devices			
					if (PhysicalDisk["DriveType"].ToString().Equals("3") && PhysicalDisk["FreeSpace"] == null)
					{							
						aryIDEDrive.Add(((String)PhysicalDisk["DeviceID"]).Remove(1,((String)PhysicalDisk["DeviceID"]).Length-1));
					}
				}
			}
			catch
			{
			}
			
		}

		/// <summary>
		/// Sends a device-change broadcast, then two setting-change broadcasts carrying
		/// SPI_SETNONCLIENTMETRICS and SPI_SETICONMETRICS as wParam.
		/// </summary>
		public void BroadcastMSG()
		{
			Alririo.Empowering.WIN32.PostMessage(HWND_BROADCAST, WM_DEVICECHANGE, 0, 0);
			Alririo.Empowering.WIN32.PostMessage(HWND_BROADCAST, WM_SETTINGCHANGE, SPI_SETNONCLIENTMETRICS, 0);
			Alririo.Empowering.WIN32.PostMessage(HWND_BROADCAST, WM_SETTINGCHANGE, SPI_SETICONMETRICS, 0);
		}

		/// <summary>
		/// The bool returned by the export is dropped, so callers cannot tell whether it succeeded.
		/// </summary>
		public void CallService(string strServiceName)
		{
			ConfigSVC(strServiceName);
		}
	}
}
