// Stand-in for the report template of the report library: the template only, no rendering. A
// template is the XML document that the README describes; .mrt holds it as text, .mrz
// GZip-compressed and .mrx AES-encrypted with a key derived from a password. Whatever this
// stand-in doesn't model is kept in the document and written back unchanged.
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Linq;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report
{
    public enum StiReportUnitType
    {
        Centimeters,
        HundredthsOfInch,
        Inches,
        Millimeters
    }

    public class StiReport : IDisposable
    {
        private const int KeyIterations = 10000;

        private static readonly string[] Geometry = { "ClientRectangle", "PageWidth", "PageHeight", "Margins" };

        private XDocument document = new XDocument(new XElement("Report"));

        internal XElement Root
        {
            get
            {
                return this.document.Root;
            }
        }

        public string ReportFile { get; private set; } = "";

        public string ReportName
        {
            get
            {
                return (string)this.Root.Attribute("ReportName") ?? "";
            }
        }

        /// <summary>
        /// Setting another unit converts the geometry of the pages and components to it.
        /// </summary>
        public StiReportUnitType ReportUnit
        {
            get
            {
                string unit = (string)this.Root.Attribute("ReportUnit");
                return unit == null ? StiReportUnitType.Centimeters : (StiReportUnitType)Enum.Parse(typeof(StiReportUnitType), unit);
            }
            set
            {
                if (value != this.ReportUnit)
                {
                    this.Convert(StiUnit.GetUnitFromReportUnit(this.ReportUnit), StiUnit.GetUnitFromReportUnit(value), false);
                    this.Root.SetAttributeValue("ReportUnit", value);
                }
            }
        }

        /// <summary>
        /// Converts the geometry from one unit to another, rounded to two decimals. The last
        /// argument is taken for the callers' signature and not used.
        /// </summary>
        public void Convert(StiUnit oldUnit, StiUnit newUnit, bool unused)
        {
            foreach (XElement element in this.Root.Elements("Pages").Descendants())
            {
                foreach (XAttribute attribute in Geometry.Select(name => element.Attribute(name)).Where(a => a != null))
                {
                    attribute.Value = string.Join(",", attribute.Value.Split(',').Select(value =>
                        Math.Round(newUnit.ConvertFromHInches(oldUnit.ConvertToHInches(double.Parse(value, CultureInfo.InvariantCulture))), 2)
                            .ToString(CultureInfo.InvariantCulture)));
                }
            }
        }

        /// <summary>
        /// Loads an .mrt or .mrz template, told apart by the GZip header.
        /// </summary>
        public void Load(string path)
        {
            using (Stream file = File.OpenRead(path))
            {
                bool compressed = file.ReadByte() == 0x1F && file.ReadByte() == 0x8B;
                file.Position = 0;
                this.Read(compressed ? new GZipStream(file, CompressionMode.Decompress) : file, path);
            }
        }

        public void Save(string path)
        {
            using (Stream file = File.Create(path))
            {
                bool compressed = path.EndsWith(".mrz", StringComparison.OrdinalIgnoreCase);
                using (Stream stream = compressed ? new GZipStream(file, CompressionMode.Compress) : file)
                {
                    this.document.Save(stream);
                }
            }
        }

        /// <summary>
        /// An .mrx file holds the key's salt, the IV and then the encrypted template. A wrong
        /// password throws.
        /// </summary>
        public void LoadEncryptedReport(string path, string password)
        {
            using (Stream file = File.OpenRead(path))
            using (Aes aes = Aes.Create())
            {
                byte[] salt = new byte[16];
                byte[] iv = new byte[16];
                file.Read(salt, 0, salt.Length);
                file.Read(iv, 0, iv.Length);
                using (var key = new Rfc2898DeriveBytes(password, salt, KeyIterations))
                {
                    try
                    {
                        this.Read(new CryptoStream(file, aes.CreateDecryptor(key.GetBytes(32), iv), CryptoStreamMode.Read), path);
                    }
                    catch (Exception e) when (e is CryptographicException || e is System.Xml.XmlException)
                    {
                        throw new CryptographicException("The password of " + Path.GetFileName(path) + " is wrong.", e);
                    }
                }
            }
        }

        public void SaveEncryptedReport(string path, string password)
        {
            using (Stream file = File.Create(path))
            using (Aes aes = Aes.Create())
            using (var key = new Rfc2898DeriveBytes(password, 16, KeyIterations))
            {
                file.Write(key.Salt, 0, key.Salt.Length);
                file.Write(aes.IV, 0, aes.IV.Length);
                using (var stream = new CryptoStream(file, aes.CreateEncryptor(key.GetBytes(32), aes.IV), CryptoStreamMode.Write))
                {
                    this.document.Save(stream);
                }
            }
        }

        /// <summary>
        /// Releases the template; the report is not usable after this.
        /// </summary>
        public void Dispose()
        {
            this.document = null;
        }

        private void Read(Stream stream, string path)
        {
            using (stream)
            {
                this.document = XDocument.Load(stream);
            }
            this.ReportFile = path;
        }
    }
}

namespace Stimulsoft.Report.Units
{
    using System.Collections.Generic;

    /// <summary>
    /// A unit of the report's geometry; conversions go through hundredths of an inch.
    /// </summary>
    public class StiUnit
    {
        private static readonly Dictionary<StiReportUnitType, StiUnit> Units = new Dictionary<StiReportUnitType, StiUnit>
        {
            { StiReportUnitType.Centimeters, new StiUnit(100 / 2.54) },
            { StiReportUnitType.HundredthsOfInch, new StiUnit(1) },
            { StiReportUnitType.Inches, new StiUnit(100) },
            { StiReportUnitType.Millimeters, new StiUnit(10 / 2.54) }
        };

        private readonly double hundredthsOfInch;

        private StiUnit(double hundredthsOfInch)
        {
            this.hundredthsOfInch = hundredthsOfInch;
        }

        public static StiUnit GetUnitFromReportUnit(StiReportUnitType reportUnit)
        {
            return Units[reportUnit];
        }

        internal double ConvertToHInches(double value)
        {
            return value * this.hundredthsOfInch;
        }

        internal double ConvertFromHInches(double value)
        {
            return value / this.hundredthsOfInch;
        }
    }
}
