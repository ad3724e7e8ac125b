/*
 * Runs the whole program through start.sh in its own process, against a copy of the seed registry
 * with every device unlocked, and checks that it exits unaided and sets Uninstallable to 1.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace PWDCheckUtil
{
	public class StartTests
	{
		[Fact]
		public void StartUnlocksAndExitsWhenNothingIsLocked()
		{
			// Four levels up from the test binaries is taken as the root that holds start.sh and
			// stubs/registry.
			string strRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
			string strSeed = Path.Combine(strRoot, "stubs/registry");
			// A new folder for each run keeps the program's registry writes away from the seed and
			// from other runs.
			string strRegistry = Path.Combine(Path.GetTempPath(), "PWDCheckUtil.Start." + Guid.NewGuid());
			// A copy of the seed with every device setting 1.
			foreach (string strFile in Directory.GetFiles(strSeed, "values.xml", SearchOption.AllDirectories))
			{
				string strTarget = strRegistry + strFile.Substring(strSeed.Length);
				Directory.CreateDirectory(Path.GetDirectoryName(strTarget));
				string strValues = File.ReadAllText(strFile);
				// Only files whose path contains devicesetting change: each single digit between
				// tags becomes 1, so >2< turns into >1<.
				File.WriteAllText(strTarget, strFile.Contains("devicesetting") ? Regex.Replace(strValues, @">\d<", ">1<") : strValues);
			}

			ProcessStartInfo psiStart = new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = strRoot, UseShellExecute = false };
			psiStart.EnvironmentVariables["MONO_REGISTRY_PATH"] = strRegistry;
			psiStart.EnvironmentVariables["DISPLAY_NUMBER"] = "98";
			// If a dialog waits for input, WaitForExit returns false after 60 seconds, so the test
			// fails instead of hanging.
			using (Process prcStart = Process.Start(psiStart))
				Assert.True(prcStart.WaitForExit(60000), "PWDCheckUtil did not exit by itself");

			XElement xmlValues = XElement.Load(Path.Combine(strRegistry, "LocalMachine/software/alririo/alririo elock management/values.xml"));
			Assert.Equal("1", xmlValues.Elements("value").Single(xmlValue => (string)xmlValue.Attribute("name") == "Uninstallable").Value);
		}
	}
}
