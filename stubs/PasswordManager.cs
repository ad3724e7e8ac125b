// Stand-in for the maker's framework's password store: reads the password and its hint
// from HKLM\Software\alririo\Alririo eLock Management\Password (the key clsRegistry.CreateKey makes).
namespace Alririo.Empowering.Framework.PasswordSetting
{
	using Microsoft.Win32;

	public class PasswordManager
	{
		private const string strPasswordKey = @"Software\alririo\Alririo eLock Management\Password";

		private string ReadValue(string strName)
		{
			RegistryKey rgkPassword = Registry.LocalMachine.OpenSubKey(strPasswordKey, false);
			return rgkPassword == null ? null : (string)rgkPassword.GetValue(strName);
		}

		public bool CheckPassword(string strPassword)
		{
			return ReadValue("Password") == strPassword;
		}

		public string ReadHint()
		{
			return ReadValue("Hint");
		}
	}
}
