/*
 * Tests drive discovery and drive icon writing on a machine that TestMachine.Install sets up with
 * hard and optical drive settings of 1.
 */
using System.Collections;
using Xunit;

namespace PWDCheckUtil
{
	public class DriveTests
	{
		[Fact]
		public void DiscoverySortsEachKindOfDrive()
		{
			TestMachine.Install(true, 1, 1);
			clsChangeSetting instChangeSetting = new clsChangeSetting();
			ArrayList aryDriveLetter = new ArrayList(), aryDriveType = new ArrayList(), aryDriveTypeIndex = new ArrayList();
			ArrayList aryUSB1394Drive = new ArrayList(), aryIDEDrive = new ArrayList();
			instChangeSetting.GetDriveInfo(aryDriveLetter, aryDriveType, aryDriveTypeIndex);
			instChangeSetting.GetUSB1394Drive(aryUSB1394Drive);
			instChangeSetting.GetIDEDrive(aryIDEDrive);
			// Letters come back in alphabetical order, with a type index list of the same length
			// that runs parallel to them.
			Assert.Equal("A B C D E G H Z", string.Join(" ", aryDriveLetter.ToArray()));
			Assert.Equal("1 1 0 4 2 2 0 3", string.Join(" ", aryDriveTypeIndex.ToArray()));
			// The USB/1394 list is not alphabetical: H comes before G.
			Assert.Equal("E H G", string.Join(" ", aryUSB1394Drive.ToArray()));
			Assert.Equal("C G", string.Join(" ", aryIDEDrive.ToArray()));
		}

		[Fact]
		public void IconActionWritesLockedReadOnlyAndUnlockedIcons()
		{
			TestMachine.Install(true, 1, 1);
			string strIconFolder = @"C:\eLock\Monitor\images\DriveNotify_ICO\";
			// Each letter is paired with the type at the same position in the second list, and the
			// four ints are the settings the icons are chosen by.
			new clsChangeSetting().ChangeDriveIconAction(new ArrayList { "A", "E", "D", "Z" }, new ArrayList { "1", "2", "4", "3" }, 2, 0, 0, 1);
			Assert.Equal(strIconFolder + "Floppy_Lock.ico", TestMachine.Icon("A"));
			Assert.Equal(strIconFolder + "RHD_RDONLY.ico", TestMachine.Icon("E"));
			Assert.Equal(strIconFolder + "ODD_Lock.ico", TestMachine.Icon("D"));
			// Z's DefaultIcon key exists, otherwise Icon would fail, and its default value is
			// empty.
			Assert.Equal("", TestMachine.Icon("Z"));
		}
	}
}
