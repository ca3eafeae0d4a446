/*
 * Checks the main window at start: its toolbar, the items disabled until a pair is open, and the
 * group ticks read from the stored settings. The settings go to the test's own folder set up by
 * the base class, so stored choices reach only windows that the same test opens later. The
 * settings dialog is answered by a timer, first with Cancel and then with OK.
 */
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Controls.Win.DotNetBar;
using Xunit;

namespace ReportComparer.Tests
{
    public class StartTests : FormTests
    {
        [Fact]
        public void MainWindowStartsLocalizedWithStoredGroups()
        {
            // Stored under the key checkBussinesObjects, which the window reads for the Business
            // Objects group. Saving puts the value on disk before the window starts.
            StiSettings.Set("ReportComparer", "checkBussinesObjects", false);
            StiSettings.Save();

            using (var form = new StiReportComparerForm())
            {
                form.Show();

                // The item between Compare and Settings has no text.
                Assert.Equal(new[] { "Open", "Save", "Compare", null, "Settings", "Close" },
                    Field<Bar>(form, "barTop").Items.Cast<ToolStripItem>().Select(item => item.Text));
                Assert.False(Field<ButtonItem>(form, "buttonSave").Enabled);
                Assert.False(Field<ButtonItem>(form, "buttonCompareReports").Enabled);
                Assert.False(Field<ButtonItem>(form, "buttonGroupCompare").Enabled);
                // Every group is ticked except Business Objects, whose stored value is false.
                Assert.Equal(Groups.Select(name => name != "checkBoxBusinessObjects"), Groups.Select(name => Field<ButtonItem>(form, name).Checked));
            }
        }

        [Fact]
        public void SettingsOkStoresWhatTheNextStartShowsAndCancelStoresNothing()
        {
            using (var form = new StiReportComparerForm())
            {
                form.Show();
                // Unticks Styles in the dialog and then cancels, so nothing should reach the file.
                this.WhenShown("StiReportComparerSettingsForm", dialog =>
                {
                    ((CheckBox)dialog.Controls.Find("checkStyles", true)[0]).Checked = false;
                    Field<Button>(dialog, "buttonCancel").PerformClick();
                });
                Field<ButtonItem>(form, "buttonSettings").PerformClick();
                // Reloading from disk gives true for Styles, so the cancelled change was not
                // stored.
                StiSettings.Load();
                Assert.True(StiSettings.GetBool("ReportComparer", "checkStyles", true));

                // This time OK is clicked after unticking Data Relations, so that choice must be
                // stored.
                this.WhenShown("StiReportComparerSettingsForm", dialog =>
                {
                    ((CheckBox)dialog.Controls.Find("checkDataRelations", true)[0]).Checked = false;
                    Field<Button>(dialog, "buttonOk").PerformClick();
                });
                Field<ButtonItem>(form, "buttonSettings").PerformClick();
            }

            // A new window reads the stored settings: Data Relations stays unticked, and Styles,
            // whose change was cancelled, is still ticked.
            using (var form = new StiReportComparerForm())
            {
                form.Show();
                Assert.False(Field<ButtonItem>(form, "checkBoxDataRelations").Checked);
                Assert.True(Field<ButtonItem>(form, "checkBoxStyles").Checked);
            }
        }
    }
}
