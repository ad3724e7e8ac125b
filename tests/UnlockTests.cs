/*
 * Checks that CheckPWD unlocks everything without asking when the framework's BaseFolder value is
 * missing, and that the settings clsRegistry writes are read back.
 */
using Microsoft.Win32;
using Xunit;

namespace PWDCheckUtil
{
	public class UnlockTests
	{
		[Fact]
		public void WithoutFrameworkUnlocksWithoutAsking()
		{
			TestMachine.Install(false, 0, 2);
			TestMachine.CheckPWD();
			Assert.Equal(1, TestMachine.Uninstallable());
			Assert.Equal("1,1,1,1,1,1,1,1,1", TestMachine.Settings());
			// The drive icons written while unlocking are reset.
			Assert.Empty(Registry.LocalMachine.OpenSubKey(TestMachine.strDriveIconsKey).GetSubKeyNames());
		}

		[Fact]
		public void SettingsWrittenAreReadBack()
		{
			TestMachine.Install(true, 1, 1);	// CreateKey, then the password and the framework
			clsRegistry instRegistry = new clsRegistry();
			instRegistry.ChangeDeviceSetting(3, 4, 5, 6, 7);
			instRegistry.ChangeInterfaceSetting(8, 9, 10, 11);
			// Interface values come back reordered: 10 and 11 come before 8 and 9, and the
			// printer's 7 is last.
			Assert.Equal("3,4,5,6,10,11,8,9,7", TestMachine.Settings());
		}
	}
}
