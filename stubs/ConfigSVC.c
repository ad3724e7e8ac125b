/*
 * Stand-in for ConfigSVC.dll, the native library behind clsChangeSetting's DllImports.
 * The shell's drive icon refresh and the Windows lock service are not rebuilt here:
 * each function prints one line saying what it was asked.
 */
#include <stdio.h>

void ChangeDriveIcon(void)
{
	printf("ConfigSVC: ChangeDriveIcon, drive icons refreshed\n");
	fflush(stdout);
}

int ConfigSVC(const char *strServiceName)
{
	printf("ConfigSVC: service %s asked to apply the device settings\n", strServiceName);
	fflush(stdout);
	return 1;
}
