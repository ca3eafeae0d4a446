/*
 * Drives the comparer's main window through its private fields, using the pair of templates copied
 * from tests/Data, and checks what a comparison lists and what its actions do. Counts clicks
 * Compare again before it reads the group items, so a count taken after an action reflects the
 * changed templates, not the first run. The pair gives 19 differences in nine groups. Most tests
 * pick out a difference by its short message, so they depend on those exact texts.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Compare;
using Xunit;

namespace ReportComparer.Tests
{
    public class CompareTests : FormTests
    {
        /// <summary>
        /// Copies both templates into this test's folder first, so nothing a test changes reaches
        /// the files in tests/Data.
        /// </summary>
        private StiReportComparerForm OpenPair()
        {
            return this.Open(this.Data("First.mrt"), this.Data("Second.mrt"));
        }

        /// <summary>
        /// Runs a fresh comparison, then returns the group items' texts in the order of Groups, so
        /// index 1 is Components and index 4 is Data Relations.
        /// </summary>
        private static string[] Counts(StiReportComparerForm form)
        {
            Field<ButtonItem>(form, "buttonCompareReports").PerformClick();
            return Groups.Select(name => Field<ButtonItem>(form, name).Text).ToArray();
        }

        [Fact]
        public void CompareCountsEachGroupAndListsHighThenLowThenMiddle()
        {
            using (var form = this.OpenPair())
            {
                // The counts add up to 19 (1 + 4 + 2 + 2 + 3 + 2 + 1 + 2 + 2), the number of
                // listed differences checked below.
                Assert.Equal(new[]
                {
                    "Report (1)", "Components (4)", "Data Sources (2)", "Data Sources Data Columns (2)", "Data Relations (3)",
                    "Business Objects (2)", "Business Objects Data Columns (1)", "Variables (2)", "Styles (2)"
                }, Counts(form));

                var statuses = List(form).GetVisibleControls().Select(control => control.Compare.Status).ToList();
                // OrderBy is stable, so sorting High to key 0, Low to 1 and every other status to
                // 2 leaves the list unchanged only if it already runs High, then Low, then the
                // rest.
                Assert.Equal(statuses.OrderBy(status => status == StiCompareStatus.High ? 0 : status == StiCompareStatus.Low ? 1 : 2), statuses);
                Assert.Equal(19, statuses.Count);
            }
        }

        [Fact]
        public void AnUntickedGroupIsStoredAndHiddenAndTickingBringsItBack()
        {
            using (var form = this.OpenPair())
            {
                // Clicking the item unticks it. Reloading the settings from disk afterwards shows
                // that the choice was written to the file, not only kept in memory.
                Field<ButtonItem>(form, "checkBoxComponents").PerformClick();

                StiSettings.Load();
                Assert.False(StiSettings.GetBool("ReportComparer", "checkComponents", true));
                // 19 minus the 4 component differences leaves 15.
                Assert.Equal(15, List(form).GetVisibleControls().Count);
                Assert.DoesNotContain(List(form).GetVisibleControls(), control => control.Compare.ShortMessage.StartsWith("Component"));

                // Ticking the group again brings back all 19 without a new comparison.
                Field<ButtonItem>(form, "checkBoxComponents").PerformClick();
                Assert.Equal(19, List(form).GetVisibleControls().Count);
            }
        }

        [Fact]
        public void MoreThanFiftyDifferencesArePaged()
        {
            string first = Path.Combine(this.Folder, "Many.mrt");
            string second = Path.Combine(this.Folder, "None.mrt");
            // 51 variables in the first template against an empty second give 51 differences, one
            // more than a page of 50, so the second page holds only the last one.
            File.WriteAllText(first, "<Report><Dictionary>" + string.Concat(Enumerable.Range(1, 51).Select(index => "<Variable Name=\"V" + index + "\" />")) + "</Dictionary></Report>");
            File.WriteAllText(second, "<Report />");
            using (var form = this.Open(first, second))
            {
                StiCompareStatusControl list = List(form);
                // With 51 differences the paging panel is visible and the first page covers 1 to
                // 50.
                Assert.True(Field<Panel>(list, "panelButtons").Visible);
                Assert.Equal("Total:51. 1 - 50", Field<Label>(list, "textBlockRange").Text);
                Assert.Equal(50, list.GetVisibleControls().Count);
                Assert.False(Field<Button>(list, "buttonPrevious").Enabled);
                var firstPage = list.GetVisibleControls();

                Field<Button>(list, "buttonNext").PerformClick();
                // Moving to the next page disposes the controls of the page it leaves, rather than
                // only hiding them.
                Assert.All(firstPage, control => Assert.True(control.IsDisposed));
                Assert.Equal("Total:51. 51 - 51", Field<Label>(list, "textBlockRange").Text);
                // The shown text starts with the difference's overall index and its status, here
                // 51 and High.
                Assert.Equal("51. High! Variable \"V51\" is only in First report", Field<Label>(list.GetVisibleControls().Single(), "textBlockShortMessage").Text);
                Assert.True(Field<Button>(list, "buttonPrevious").Enabled);
                // On the last page Next is disabled and Previous enabled, the mirror of the first
                // page.
                Assert.False(Field<Button>(list, "buttonNext").Enabled);
            }
        }

        [Fact]
        public void AddDeleteAndCopyChangeTheTemplatesAndRaiseActionEvent()
        {
            int raised = 0;
            EventHandler count = (sender, e) => raised++;
            // ActionEvent is static, so the handler is removed in finally; otherwise it would keep
            // counting during later tests.
            StiAction.ActionEvent += count;
            try
            {
                using (var form = this.OpenPair())
                {
                    StiCompareControl band = Difference(form, "Component \"Band\" is only in First report");
                    ActionButton(band, "Add").PerformClick();
                    ActionButton(Difference(form, "Component \"Logo\" is only in Second report"), "Delete").PerformClick();
                    ActionButton(Difference(form, "Component \"Title\": Text differs"), "Copy to Second report").PerformClick();

                    // Each of the three clicks raises the event once.
                    Assert.Equal(3, raised);
                    // A difference whose action was taken is disabled in place, and Save becomes
                    // available because a template changed.
                    Assert.False(band.Enabled);
                    Assert.True(Field<ButtonItem>(form, "buttonSave").Enabled);
                    // Counts compares again. Of the 4 component differences, Band, Logo and Title
                    // were acted on, which leaves 1: Footer, the only component difference still
                    // listed.
                    Assert.Equal("Components (1)", Counts(form)[1]);
                    Assert.Equal("Component \"Footer\" is only in First report", List(form).GetVisibleControls().Single(control => control.Compare is StiReportDifferentComponentsCompare).Compare.ShortMessage);
                }
            }
            finally
            {
                StiAction.ActionEvent -= count;
            }
        }

        [Fact]
        public void ApplyToAllPassesOverADisabledAction()
        {
            using (var form = this.OpenPair())
            {
                // ProductOrders needs data source Products in the Second report, which lacks it,
                // so its Add is disabled and the comment label says why.
                StiCompareControl productOrders = Difference(form, "Relation \"ProductOrders\" is only in First report");
                StiCompareControl returns = Difference(form, "Relation \"Returns\" is only in First report");
                Assert.False(ActionButton(productOrders, "Add").Enabled);
                Assert.Equal("Second report has no data source \"Products\" for this relation.", Field<Label>(productOrders, "labelComment").Text);
                // A component that is only in the Second report has no visible Apply to All
                // button.
                Assert.False(ActionButton(Difference(form, "Component \"Logo\" is only in Second report"), "Apply to All").Visible);

                // After Apply to All on Returns, Returns is disabled as done. ProductOrders, whose
                // Add is disabled, stays enabled and listed, and Data Relations falls from 3 to 2.
                ActionButton(returns, "Apply to All").PerformClick();

                Assert.False(returns.Enabled);
                Assert.True(productOrders.Enabled);
                Assert.Equal("Data Relations (2)", Counts(form)[4]);
            }
        }
    }
}
