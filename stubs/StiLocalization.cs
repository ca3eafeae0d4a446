// Stand-in for the localization of the report library: the strings are read from a localization
// file embedded in this assembly (Localization/en.xml), one element a category, one a key.
using System;
using System.Xml.Linq;

namespace Stimulsoft.Base.Localization
{
    public static class StiLocalization
    {
        private static XElement strings;

        public static string CultureName { get; private set; }

        public static string Localization { get; private set; }

        public static string Get(string category, string key)
        {
            return Get(strings, category, key);
        }

        internal static void Load(string localization)
        {
            strings = Read(localization);
            CultureName = (string)strings.Attribute("cultureName");
            Localization = localization;
        }

        internal static XElement Read(string localization)
        {
            using (var stream = typeof(StiLocalization).Assembly.GetManifestResourceStream(localization))
            {
                if (stream == null)
                {
                    throw new ArgumentException("No localization file " + localization);
                }
                return XElement.Load(stream);
            }
        }

        internal static string Get(XElement strings, string category, string key)
        {
            XElement value = strings?.Element(category)?.Element(key);
            if (value == null)
            {
                throw new ArgumentException("No localized string for category " + category + ", key " + key);
            }
            return value.Value;
        }
    }
}

namespace Stimulsoft.Report.Helper
{
    using Stimulsoft.Base.Localization;

    public static class StiLocalizationExt
    {
        private static XElement strings;
        private static string localization;

        public static string Localization
        {
            get
            {
                return localization;
            }
            set
            {
                strings = StiLocalization.Read(value);
                localization = value;
            }
        }

        public static string Get(string category, string key)
        {
            return StiLocalization.Get(strings, category, key);
        }
    }
}

namespace Stimulsoft.Report
{
    public static class StiOptions
    {
        public static class Localization
        {
            public static void LoadDefault()
            {
                Base.Localization.StiLocalization.Load("en.xml");
            }
        }
    }
}
