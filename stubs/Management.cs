// Stand-in for WMI (System.Management), which Mono does not implement. Get() answers
// `select * from CLASS` and `select * from CLASS where PROP = "VALUE"` from a drive inventory:
// the XML file named by the WMI_INVENTORY environment variable, one element per instance
// (element name = class, attributes = properties; a missing attribute reads as null).
namespace System.Management
{
	using System.Collections;
	using System.Text.RegularExpressions;
	using System.Xml;

	public class WqlObjectQuery
	{
		public string QueryString;

		public WqlObjectQuery(string strQuery)
		{
			QueryString = strQuery;
		}
	}

	public class ManagementObject
	{
		private XmlElement xmlInstance;

		public ManagementObject(XmlElement xmlInstance)
		{
			this.xmlInstance = xmlInstance;
		}

		public object this[string strProperty]
		{
			get { return xmlInstance.HasAttribute(strProperty) ? xmlInstance.GetAttribute(strProperty) : null; }
		}
	}

	public class ManagementObjectSearcher
	{
		private WqlObjectQuery wqlQuery;

		public ManagementObjectSearcher(WqlObjectQuery wqlQuery)
		{
			this.wqlQuery = wqlQuery;
		}

		public ArrayList Get()
		{
			Match mtQuery = Regex.Match(wqlQuery.QueryString, "^select \\* from (\\w+)(?: where (\\w+) = \"(.*)\")?$", RegexOptions.IgnoreCase);
			if (!mtQuery.Success)
				throw new NotSupportedException("Query not supported: " + wqlQuery.QueryString);

			XmlDocument xmlInventory = new XmlDocument();
			xmlInventory.Load(Environment.GetEnvironmentVariable("WMI_INVENTORY"));
			ArrayList aryInstances = new ArrayList();
			foreach (XmlElement xmlInstance in xmlInventory.DocumentElement.GetElementsByTagName(mtQuery.Groups[1].Value))
			{
				if (!mtQuery.Groups[2].Success || xmlInstance.GetAttribute(mtQuery.Groups[2].Value) == mtQuery.Groups[3].Value)
					aryInstances.Add(new ManagementObject(xmlInstance));
			}
			return aryInstances;
		}
	}
}
