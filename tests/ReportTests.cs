/*
 * Checks that the comparer opens templates in each file format (plain .mrt, GZip .mrz and
 * password-encrypted .mrx) and writes each back in the format and unit it came in. The helpers
 * build the .mrz and .mrx files from copies in the test's folder, the .mrx through the report
 * class's own encryption, so the form has to read what that writer produces. The last test watches
 * the files' write times to tell whether closing saved anything.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report;
using Stimulsoft.Report.Compare;
using Xunit;

namespace ReportComparer.Tests
{
    public class ReportTests : FormTests
    {
        /// <summary>
        /// The number of differences between First.mrt and Second.mrt, whichever format either is
        /// opened from.
        /// </summary>
        private const int Differences = 19;

        /// <summary>
        /// Data copies the template into the folder, and its path with the extension changed names
        /// the .mrz. The copy is then compressed into that file, and the .mrt stays beside it.
        /// </summary>
        private string Compress(string name)
        {
            string path = Path.ChangeExtension(this.Data(name), ".mrz");
            using (Stream source = File.OpenRead(Path.Combine(this.Folder, name)))
            using (Stream target = new GZipStream(File.Create(path), CompressionMode.Compress))
            {
                source.CopyTo(target);
            }
            return path;
        }

        /// <summary>
        /// Goes through StiReport so the .mrx carries the salt and IV ahead of the AES data, as
        /// LoadEncryptedReport expects.
        /// </summary>
        private string Encrypt(string name, string password)
        {
            var report = new StiReport();
            report.Load(this.Data(name));
            string path = Path.ChangeExtension(report.ReportFile, ".mrx");
            report.SaveEncryptedReport(path, password);
            return path;
        }

        [Fact]
        public void OpenComparesAnMrtWithAnMrz()
        {
            string first = this.Data("First.mrt");
            using (var form = this.Open(first, this.Compress("Second.mrt")))
            {
                Assert.Equal("First report :", Field<LabelItem>(form, "labelName1Report").Text);
                Assert.Equal("Second report :", Field<LabelItem>(form, "labelName2Report").Text);
                // A long path is shortened to its first three characters, an ellipsis, the
                // separator and the file name; under /tmp the label reads /tm.../First.mrt.
                Assert.Equal(first.Substring(0, 3) + "..." + Path.DirectorySeparatorChar + "First.mrt", Field<Label>(form, "labelFile1Report").Text);
                Assert.True(Field<ButtonItem>(form, "buttonCompareReports").Enabled);
                Assert.Equal(Differences, List(form).CountCompares());
            }
            // Opening one file as both reports still enables Compare and lists no difference.
            using (var form = this.Open(first, first))
            {
                Assert.True(Field<ButtonItem>(form, "buttonCompareReports").Enabled);
                Assert.Equal(0, List(form).CountCompares());
            }
        }

        [Fact]
        public void AnMrxOpensWithItsPasswordAndAWrongOneShowsAnError()
        {
            string first = this.Data("First.mrt");
            string second = this.Encrypt("Second.mrt", "secret");
            bool errorShown = false;
            // Registered before opening, so the timer is already polling when the error box comes
            // up; closing the box lets the modal call return.
            this.WhenShown("MessageBoxForm", box =>
            {
                errorShown = true;
                box.Close();
            });
            // With a wrong password the error is shown and Compare stays disabled.
            using (var form = this.Open(first, second, "wrong"))
            {
                Assert.True(errorShown);
                Assert.False(Field<ButtonItem>(form, "buttonCompareReports").Enabled);
            }

            // The same files then open with the right password, so a failed attempt does not block
            // a later one.
            using (var form = this.Open(first, second, "secret"))
            {
                Assert.True(Field<ButtonItem>(form, "buttonCompareReports").Enabled);
                Assert.Equal(Differences, List(form).CountCompares());
            }
        }

        [Fact]
        public void SaveWritesEachFileInItsOwnFormatAndTheSecondInItsOwnUnit()
        {
            // The first template comes from an .mrz and the second from an .mrx, so Save has to
            // write one compressed file and one encrypted file.
            string first = this.Compress("First.mrt");
            string second = this.Encrypt("Second.mrt", "secret");
            using (var form = this.Open(first, second, "secret"))
            {
                StiCompareControl footer = Difference(form, "Component \"Footer\" is only in First report");
                ActionButton(footer, "Add").PerformClick();
                Field<ButtonItem>(form, "buttonSave").PerformClick();

                Assert.False(Field<ButtonItem>(form, "buttonSave").Enabled);
                // In the form the second report is held in centimeters, while the saved file keeps
                // its own unit, inches, as checked below.
                Assert.Equal(StiReportUnitType.Centimeters, Field<StiReport>(form, "report2").ReportUnit);
            }

            // The saved first file still starts with the two GZip header bytes.
            Assert.Equal(new byte[] { 0x1F, 0x8B }, File.ReadAllBytes(first).Take(2));
            var report1 = new StiReport();
            report1.Load(first);
            var report2 = new StiReport();
            report2.LoadEncryptedReport(second, "secret");
            Assert.Equal(StiReportUnitType.Inches, report2.ReportUnit);
            // Converted to centimeters, as the form held it, so the geometry is compared in one
            // unit. The Footer that was added before saving is then no longer a difference.
            report2.ReportUnit = StiReportUnitType.Centimeters;
            Assert.DoesNotContain(new StiCompareEngine().CompareReport(report1, report2), compare => compare.ShortMessage.StartsWith("Component \"Footer\""));
        }

        [Fact]
        public void CloseAfterAFixAsksToSaveAndCancelKeepsTheWindowWhileYesSavesBoth()
        {
            string first = this.Data("First.mrt");
            string second = this.Data("Second.mrt");
            // Both files get a fixed past write time, so any save shows up as a changed time
            // without reading the contents.
            var old = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            File.SetLastWriteTimeUtc(first, old);
            File.SetLastWriteTimeUtc(second, old);
            // Not in a using block, because closing with Yes is expected to dispose the form
            // itself.
            var form = this.Open(first, second);
            StiCompareControl footer = Difference(form, "Component \"Footer\" is only in First report");
            ActionButton(footer, "Add").PerformClick();

            // Cancel on the save prompt keeps the window open and writes neither file.
            this.WhenShown("MessageBoxForm", box => box.Controls.OfType<Button>().First(button => button.Text == "Cancel").PerformClick());
            Field<ButtonItem>(form, "buttonClose").PerformClick();
            Assert.True(form.Visible);
            Assert.Equal(old, File.GetLastWriteTimeUtc(first));
            Assert.Equal(old, File.GetLastWriteTimeUtc(second));

            // Yes saves both files and closes the window.
            this.WhenShown("MessageBoxForm", box => box.Controls.OfType<Button>().First(button => button.Text == "Yes").PerformClick());
            Field<ButtonItem>(form, "buttonClose").PerformClick();
            Assert.True(form.IsDisposed);
            Assert.NotEqual(old, File.GetLastWriteTimeUtc(first));
            Assert.NotEqual(old, File.GetLastWriteTimeUtc(second));
        }
    }
}
