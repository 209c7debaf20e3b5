/*
 * Connection settings of the client, read from and written to a plain XML file at FileName, one
 * element a setting.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Quatevia.ePOP3
{
	public class EPOPClientConfiguration
	{
		public EPOPClientConfiguration()
		{
			// The default file is looked for beside the application, in its base directory, not in
			// the current directory.
			FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "client.config");
			TempPath = Path.GetTempPath();
			EpmsiURL = string.Empty;
			EpmsiUser = string.Empty;
			EpmsiPassword = string.Empty;
			EpopServerIP = string.Empty;
			ProxyHost = string.Empty;
			ProxyUser = string.Empty;
			ProxyPassword = string.Empty;
		}

		#region Properties
		public string FileName { get; set; }
		public string TempPath { get; set; }
		public bool DirectConnect { get; set; }
		public string EpmsiURL { get; set; }
		public string EpmsiUser { get; set; }
		public string EpmsiPassword { get; set; }
		public string EpopServerIP { get; set; }
		public int EpopServerPort { get; set; }
		public bool EncryptTransmission { get; set; }
		public bool UseProxy { get; set; }
		public string ProxyHost { get; set; }
		public int ProxyPort { get; set; }
		public bool UseProxyAutentification { get; set; }
		public string ProxyUser { get; set; }
		public string ProxyPassword { get; set; }
		#endregion

		#region Methods
		/// <summary>
		/// Reads every setting that the file holds but FileName, which is where the file stands; a
		/// missing file throws
		/// </summary>
		public void LoadFromFile()
		{
			XmlDocument document = new XmlDocument();
			// Load throws on a missing or malformed file. No property is touched in that case,
			// since they are only set after the load.
			document.Load(FileName);
			foreach (PropertyInfo property in GetType().GetProperties())
			{
				// Gets the first child of the root whose element name equals the property name. An
				// absent element leaves its property at its current value.
				XmlNode node = document.DocumentElement[property.Name];
				// FileName is skipped, so a loaded file never changes where later saves go. Texts
				// are converted with the invariant culture, e.g. "8080" or "True". A text that
				// fails to convert throws, leaving the properties read before it already set.
				if (node != null && property.Name != "FileName")
					property.SetValue(this, Convert.ChangeType(node.InnerText, property.PropertyType, CultureInfo.InvariantCulture), null);
			}
		}

		public void SaveToFile()
		{
			XmlDocument document = new XmlDocument();
			document.AppendChild(document.CreateElement("configuration"));
			// Every public property is written as invariant text, FileName included, e.g. UseProxy
			// as "False". LoadFromFile reads each element back.
			foreach (PropertyInfo property in GetType().GetProperties())
				document.DocumentElement.AppendChild(document.CreateElement(property.Name)).InnerText = Convert.ToString(property.GetValue(this, null), CultureInfo.InvariantCulture);
			// Save replaces the whole file, so elements of an earlier file that match no property
			// are not kept.
			document.Save(FileName);
		}
		#endregion
	}
}
