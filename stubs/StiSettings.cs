// Stand-in for the settings store of the report library's base package: the settings live in
// an XML file, settings.xml, in the ReportComparer folder under the user's application data.
using System;
using System.IO;
using System.Xml.Linq;

namespace Stimulsoft.Base
{
    public static class StiSettings
    {
        private static XElement settings = new XElement("Settings");

        private static string FileName
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ReportComparer", "settings.xml");
            }
        }

        public static void Load()
        {
            settings = File.Exists(FileName) ? XElement.Load(FileName) : new XElement("Settings");
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            settings.Save(FileName);
        }

        public static bool GetBool(string category, string key, bool defaultValue)
        {
            XElement value = settings.Element(category)?.Element(key);
            return value == null ? defaultValue : (bool)value;
        }

        public static void Set(string category, string key, object value)
        {
            if (settings.Element(category) == null)
            {
                settings.Add(new XElement(category));
            }
            settings.Element(category).SetElementValue(key, value);
        }
    }
}
