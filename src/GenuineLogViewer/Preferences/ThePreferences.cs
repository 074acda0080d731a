namespace GenuineLogViewer.Preferences
{
	using System;
	using System.IO;
	using System.Xml;

	/// <summary>
	/// Settings kept between runs in one XML file under the user's application-data folder.
	/// Each value is stored under its path, such as "/ContentExplorer/Width"; the file is read on
	/// every get and saved on every set.
	/// </summary>
	public class ThePreferences
	{
		private static string FileName
		{
			get
			{
				string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GenuineLogViewer");
				return Path.Combine(folder, "Preferences.xml");
			}
		}

		private static XmlDocument Load()
		{
			XmlDocument document = new XmlDocument();
			if (File.Exists(FileName))
				document.Load(FileName);
			else
				document.AppendChild(document.CreateElement("Preferences"));
			return document;
		}

		/// <summary>
		/// Paths are kept in an attribute, so any text, column names with spaces included, is a
		/// valid path.
		/// </summary>
		private static XmlElement Find(XmlDocument document, string path)
		{
			foreach (XmlElement element in document.DocumentElement.ChildNodes)
				if (element.GetAttribute("Path") == path)
					return element;
			return null;
		}

		/// <summary>
		/// The value stored under the path, or null when none is.
		/// </summary>
		public static string GetValue(string path)
		{
			XmlElement element = Find(Load(), path);
			return element == null ? null : element.InnerText;
		}

		public static void SetValue(string path, string value)
		{
			XmlDocument document = Load();
			XmlElement element = Find(document, path);
			if (element == null)
			{
				element = document.CreateElement("Value");
				element.SetAttribute("Path", path);
				document.DocumentElement.AppendChild(element);
			}
			element.InnerText = value;

			Directory.CreateDirectory(Path.GetDirectoryName(FileName));
			document.Save(FileName);
		}

		/// <summary>
		/// The saved width of a form's grid column, or 0 when none is saved.
		/// </summary>
		public static int GetColumnWidth(string formLabel, string mappingName)
		{
			string width = GetValue(ColumnWidthPath(formLabel, mappingName));
			return width == null ? 0 : Int32.Parse(width);
		}

		public static void SetColumnWidth(string formLabel, string mappingName, int width)
		{
			SetValue(ColumnWidthPath(formLabel, mappingName), width.ToString());
		}

		private static string ColumnWidthPath(string formLabel, string mappingName)
		{
			return "/ColumnWidths/" + formLabel + "/" + mappingName;
		}
	}
}
