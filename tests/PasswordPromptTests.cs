/*
 * Runs CheckPWD with TestMachine answering its dialogs in the listed order. Each test then checks
 * the Uninstallable flag and the device settings left in the registry. A step that is never
 * reached fails the test through TestMachine's empty-queue assertion.
 */
using Microsoft.Win32;
using Xunit;

namespace PWDCheckUtil
{
	public class PasswordPromptTests
	{
		[Fact]
		public void RightPasswordUnlocksEveryDevice()
		{
			TestMachine.Install(true, 0, 2);
			TestMachine.CheckPWD(TestMachine.EnterPW(TestMachine.strPassword));
			Assert.Equal(1, TestMachine.Uninstallable());
			// Every setting ends at 1, including the 0 and 2 that Install wrote.
			Assert.Equal("1,1,1,1,1,1,1,1,1", TestMachine.Settings());
		}

		[Fact]
		public void WrongPasswordThenCancelLeavesEverythingLocked()
		{
			TestMachine.Install(true, 0, 2);
			TestMachine.CheckPWD(TestMachine.EnterPW("guess"), TestMachine.Click(typeof(WrongPasswordDialog), "button2"));
			Assert.Equal(0, TestMachine.Uninstallable());
			// Settings stay as Install wrote them: hard drive 0, optical drive 2, and the rest 1.
			Assert.Equal("0,2,1,1,1,1,1,1,1", TestMachine.Settings());
		}

		[Fact]
		public void UnreadableDeviceSettingStillAsksForPassword()
		{
			TestMachine.Install(true, 1, 1);
			// With the printer value gone, the prompt must still appear; otherwise the Cancel step
			// stays queued.
			Registry.LocalMachine.OpenSubKey(TestMachine.strProductKey + @"\DeviceSetting\Printer", true).DeleteValue("Printer");
			TestMachine.CheckPWD(TestMachine.Click(typeof(EnterPassword), "btn_Cancel"));
			Assert.Equal(0, TestMachine.Uninstallable());
		}

		[Fact]
		public void EmptyPasswordRetryThenRightPasswordUnlocks()
		{
			TestMachine.Install(true, 2, 1);
			// An empty entry fails like a wrong one, and Retry returns to EnterPassword, so the
			// third step finds the prompt again.
			TestMachine.CheckPWD(TestMachine.EnterPW(""), TestMachine.Click(typeof(WrongPasswordDialog), "btn_Retry"), TestMachine.EnterPW(TestMachine.strPassword));
			Assert.Equal(1, TestMachine.Uninstallable());
			Assert.Equal("1,1,1,1,1,1,1,1,1", TestMachine.Settings());
		}

		[Fact]
		public void HintShowsStoredHintAndItsRetryReturnsToPrompt()
		{
			string strHint = null;
			TestMachine.Install(true, 0, 2);
			TestMachine.CheckPWD(TestMachine.EnterPW("guess"), TestMachine.Click(typeof(WrongPasswordDialog), "linkLabel1"),
				(typeof(InformationDialog), frm => { strHint = frm.Controls.Find("label_Desp1", true)[0].Text; TestMachine.Click(frm, "btn_Retry"); }),
				TestMachine.EnterPW(TestMachine.strPassword));
			// This is the Hint value that Install writes under the Password key.
			Assert.Equal("a cave's door", strHint);
			Assert.Equal(1, TestMachine.Uninstallable());
		}
	}
}
