/*
 * Loads two report files, aligns their measurement units and shows their differences through
 * StiCompareStatusControl. Opening goes through StiOpenReportsForm, then LoadReport (with a
 * password dialog for .mrx files), then unit alignment, then BuildCompares. BuildCompares passes
 * the pair and the nine category toggles to the status control, and RefreshCountsGroupCompare
 * writes each category's difference count into its toggle's text and Tag. Toggling a category
 * saves its state to StiSettings and reruns the comparison only when that category had
 * differences. Any StiAction event enables Save, and opening another pair or closing the form
 * first asks whether to save.
 */
namespace ReportComparer
{
    #region Using

    using System;
    using System.IO;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;

    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Controls.DesktopIntegration;
    using Stimulsoft.Controls.Win.DotNetBar;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Compare;
    using Stimulsoft.Report.Units;
    using Stimulsoft.Report.Helper;

    #endregion

    /// <summary>
    /// Represents the form allows to compare two reports.
    /// </summary>
    public class StiReportComparerForm : Form
    {
        #region Fields
        /// <summary>
        /// The loaded pair, owned by this form. It is replaced and disposed on each open, disposed
        /// again in Dispose, and written back to its own files by SaveReport.
        /// </summary>
        private StiReport report1;
        private StiReport report2;

        /// <summary>
        /// Paths returned by StiOpenReportsForm, used for the file labels in the bottom bar and for
        /// their tooltips.
        /// </summary>
        private string urlReport1;
        private string urlReport2;

        /// <summary>
        /// Passwords that opened .mrx files, kept so SaveReport can encrypt each file again with
        /// the same password. They stay unchanged when a load fails or the password dialog is
        /// canceled.
        /// </summary>
        private string passwordReport1 = null;
        private string passwordReport2 = null;

        /// <summary>
        /// Each report's unit as read from its file, recorded before the second report is switched
        /// to the first report's unit. SaveReport restores reportUnit2Report before writing the
        /// second report.
        /// </summary>
        private StiReportUnitType reportUnit1Report;
        private StiReportUnitType reportUnit2Report;
        /// <summary>
        /// Unit objects derived from the two report units; comparing them decides whether the
        /// second report is realigned after loading.
        /// </summary>
        private StiUnit unit1Report;
        private StiUnit unit2Report;
        #endregion

        #region Designer fields
        private System.ComponentModel.IContainer components;
        private Bar barTop;
        private ButtonItem buttonOpenReports;
        private ButtonItem buttonSave;
        private ButtonItem buttonClose;
        private ButtonItem buttonCompareReports;
        private ButtonItem buttonGroupCompare;
        private ButtonItem buttonSettings;
        private ButtonItem checkBoxReport;
        private ButtonItem checkBoxComponents;
        private ButtonItem checkBoxDataSources;
        private ButtonItem checkBoxDataColumns;
        private ButtonItem checkBoxDataRelations;
        private ButtonItem checkBoxBusinessObjects;
        private ButtonItem checkBoxVariables;
        private ButtonItem checkBoxStyles;
        private ButtonItem checkBoxBusinessObjectsDataColumns;
        private Bar barBottomUrl;
        private System.Windows.Forms.Panel panel1Report;
        private System.Windows.Forms.Label labelFile1Report;
        private ControlContainerItem controlContainerFirstReport;
        private LabelItem labelName1Report;
        private StiCompareStatusControl compareStatusControl;
        private LabelItem labelName2Report;
        private ControlContainerItem controlContainerSecondReport;
        private System.Windows.Forms.Panel panel2Report;
        private System.Windows.Forms.Label labelFile2Report;
        private System.Windows.Forms.ToolTip toolTipFilesReport;
        #endregion

        #region Methods

        #region Event handlers

        #region Toolbar
        /// <summary>
        /// Asks about unsaved changes and lets the user pick two files. It loads them into new
        /// StiReport instances and aligns their units. Once both have a file, it fills the bottom
        /// bar and runs the comparison.
        /// </summary>
        private void buttonOpenReports_Click(object sender, System.EventArgs e)
        {
            // Save is enabled only by an StiAction event, so this prompt appears only when the
            // current pair has edits. Yes saves both reports, No discards the edits, and Cancel
            // keeps the current pair open.
            if (buttonSave.Enabled)
            {
                DialogResult result = MessageBox.Show(StiLocalizationExt.Get("ReportComparer", "SaveChangesInReports"), "Reports Comparer", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes)
                {
                    this.SaveReport(this.report1);
                    this.SaveReport(this.report2);
                }
                if (result == DialogResult.Cancel)
                {
                    return;
                }
            }

            // The dialog is disposed when the using block ends, after its two paths have been
            // read.
            using (StiOpenReportsForm form = new StiOpenReportsForm { Owner = this })
            {
                form.ShowDialog();

                #region Dialog result = OK
                // Nothing changes unless the dialog is confirmed; a canceled dialog keeps the
                // current pair, labels and comparison.
                if (form.DialogResult == DialogResult.OK)
                {
                    this.urlReport1 = form.GetUrlReportLeft;
                    this.urlReport2 = form.GetUrlReportRight;

                    // Fresh instances are created on every open, so nothing from the previous pair
                    // carries over. The previous pair is released here, not after loading, because
                    // comparing and saving use the loaded pair.
                    this.report1?.Dispose();
                    this.report2?.Dispose();
                    this.report1 = new StiReport();
                    this.report2 = new StiReport();

                    // LoadReport catches load exceptions and shows them, so a bad first file does
                    // not stop the second load.
                    this.LoadReport(this.report1, this.urlReport1);
                    this.LoadReport(this.report2, this.urlReport2);

                    // The original units are stored before any change so SaveReport can later
                    // write the second report back in its own unit.
                    this.reportUnit1Report = this.report1.ReportUnit;
                    this.reportUnit2Report = this.report2.ReportUnit;

                    this.unit1Report = StiUnit.GetUnitFromReportUnit(this.reportUnit1Report);
                    this.unit2Report = StiUnit.GetUnitFromReportUnit(this.reportUnit2Report);

                    // When the units differ, the second report takes the first report's unit so
                    // both are compared in the same unit.
                    if (unit1Report != unit2Report)
                    {
                        this.report2.ReportUnit = this.report1.ReportUnit;
                        this.report2.Convert(unit2Report, unit2Report, false);
                    }

                    // The display and comparison run only when both reports carry a non-empty
                    // ReportFile.
                    if (this.report1.ReportFile != "" && this.report2.ReportFile != "")
                    {
                        // A freshly opened pair has nothing to save, and the compare button and
                        // category menu become usable.
                        this.buttonSave.Enabled = false;
                        this.buttonCompareReports.Enabled = true;
                        this.buttonGroupCompare.Enabled = true;

                        // Shows the bottom bar's file entries that ThisLoad hid.
                        this.controlContainerFirstReport.Visible = true;
                        this.panel1Report.Visible = true;
                        this.controlContainerSecondReport.Visible = true;
                        this.panel2Report.Visible = true;

                        // ThisLoad hides only the second name label, so only that one needs to be
                        // shown again.
                        this.labelName2Report.Visible = true;

                        // Keys are the report file paths. If both reports have the same ReportFile,
                        // the second report's key replaces the first's.
                        Hashtable reportKeys = new Hashtable();
                        // Localized texts that name the two positions in the pair; they become the
                        // key table's values and the name labels.
                        string keyReport1 = StiLocalizationExt.Get("ReportComparerViewer", "FirstReport");
                        string keyReport2 = StiLocalizationExt.Get("ReportComparerViewer", "SecondReport");
                        reportKeys.Add(this.report1.ReportFile, keyReport1);
                        reportKeys[this.report2.ReportFile] = keyReport2;

                        if (this.report1.ReportName == this.report2.ReportName && reportKeys.Count > 0 || this.report1.ReportName != this.report2.ReportName)
                        {
                            // The key table is stored on the static StiCompare.ReportsKeys before
                            // BuildCompares runs, so the comparison works with this pair's keys.
                            StiCompare.ReportsKeys = reportKeys;

                            // Each name label uses its file's key text and falls back to
                            // ReportName if the file is not a key. When both reports share one
                            // ReportFile, the table has a single entry, so both labels read the
                            // second key's text followed by " :".
                            string labelReportName1 = reportKeys.Contains(this.report1.ReportFile) ? reportKeys[this.report1.ReportFile].ToString() : this.report1.ReportName;
                            labelReportName1 += " :";
                            string labelReportName2 = reportKeys.Contains(this.report2.ReportFile) ? reportKeys[this.report2.ReportFile].ToString() : this.report2.ReportName;
                            labelReportName2 += " :";

                            // Paths over 25 characters are shortened to their first three
                            // characters, "..." and the part from the last directory separator
                            // on. For example, "/home/ann/Reports/Monthly.mrt" shows as
                            // "/ho.../Monthly.mrt". The full path goes into the tooltip.
                            if (this.urlReport1.Length > 25)
                            {
                                this.labelFile1Report.Text = this.report1.ReportFile.Substring(0, 3) + "..." + this.report1.ReportFile.Substring(this.urlReport1.LastIndexOf(Path.DirectorySeparatorChar), this.urlReport1.Length - this.urlReport1.LastIndexOf(Path.DirectorySeparatorChar));
                                this.toolTipFilesReport.SetToolTip(this.labelFile1Report, this.urlReport1);
                            }
                            else
                            {
                                this.labelFile1Report.Text = this.report1.ReportFile;
                            }

                            if (this.urlReport2.Length > 25)
                            {
                                this.labelFile2Report.Text = this.report2.ReportFile.Substring(0, 3) + "..." + this.report2.ReportFile.Substring(this.urlReport2.LastIndexOf(Path.DirectorySeparatorChar), this.urlReport2.Length - this.urlReport2.LastIndexOf(Path.DirectorySeparatorChar));
                                this.toolTipFilesReport.SetToolTip(this.labelFile2Report, this.urlReport2);
                            }
                            else
                            {
                                this.labelFile2Report.Text = this.report2.ReportFile;
                            }

                            this.labelName1Report.Text = labelReportName1;
                            this.labelName2Report.Text = labelReportName2;

                            // Runs the comparison with the current category toggles and refreshes
                            // the counts shown on them.
                            this.BuildCompares();
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Writes both reports back to their files and disables Save until the next StiAction
        /// event.
        /// </summary>
        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            this.SaveReport(this.report1);
            this.SaveReport(this.report2);
            this.buttonSave.Enabled = false;
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Reruns the comparison for the current pair with the category toggles as they are checked
        /// now. An indeterminate taskbar progress shows while the status control builds its list.
        /// It does the same work as BuildCompares, and each category toggle calls it.
        /// </summary>
        private void buttonCompareReports_Click(object sender, System.EventArgs e)
        {
            Windows7Taskbar.ShowTaskbarProgress(this.Handle, Windows7Taskbar.ThumbnailProgressState.Indeterminate);
            bool report = this.checkBoxReport.Checked;
            bool components = this.checkBoxComponents.Checked;
            bool dataSources = this.checkBoxDataSources.Checked;
            bool dataColumns = this.checkBoxDataColumns.Checked;
            bool dataRelations = this.checkBoxDataRelations.Checked;
            bool businessObjects = this.checkBoxBusinessObjects.Checked;
            bool dataColumnsBusinessObjects = this.checkBoxBusinessObjectsDataColumns.Checked;
            bool variables = this.checkBoxVariables.Checked;
            bool styles = this.checkBoxStyles.Checked;

            this.compareStatusControl.BuildCompares(this.report1, this.report2, report, components, dataSources, dataColumns,
                dataRelations, businessObjects, dataColumnsBusinessObjects, variables, styles);

            // Counts are refreshed after every comparison because the toggles' Tag values decide
            // whether a later toggle click reruns it.
            this.RefreshCountsGroupCompare();

            Windows7Taskbar.HideTaskbarProgress();
        }

        private void buttonSettings_Click(object sender, System.EventArgs e)
        {
            // Shows the settings dialog modally with this form as owner; nothing from it is read
            // back here.
            new StiReportComparerSettingsForm() { Owner = this }.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Sets the extended localization file from the current culture name and hides the bottom
        /// bar's report entries until a pair is opened. It then restores the nine category toggles
        /// from StiSettings.
        /// </summary>
        private void ThisLoad(object sender, System.EventArgs e)
        {
            StiLocalizationExt.Localization = StiLocalization.CultureName + ".xml";

            this.controlContainerFirstReport.Visible = false;
            this.controlContainerSecondReport.Visible = false;
            this.labelName2Report.Visible = false;
            StiSettings.Load();

            // Each toggle defaults to checked when no setting is stored, matching the designer,
            // where every category item starts checked.
            checkBoxReport.Checked = StiSettings.GetBool("ReportComparer", "checkReport", true);
            checkBoxComponents.Checked = StiSettings.GetBool("ReportComparer", "checkComponents", true);
            checkBoxDataSources.Checked = StiSettings.GetBool("ReportComparer", "checkDataSources", true);
            checkBoxDataColumns.Checked = StiSettings.GetBool("ReportComparer", "checkDataColumns", true);
            checkBoxDataRelations.Checked = StiSettings.GetBool("ReportComparer", "checkDataRelations", true);
            checkBoxBusinessObjects.Checked = StiSettings.GetBool("ReportComparer", "checkBussinesObjects", true);
            checkBoxBusinessObjectsDataColumns.Checked = StiSettings.GetBool("ReportComparer", "checkBussinesObjectsDataColumns", true);
            checkBoxVariables.Checked = StiSettings.GetBool("ReportComparer", "checkVariables", true);
            checkBoxStyles.Checked = StiSettings.GetBool("ReportComparer", "checkStyles", true);
        }

        /// <summary>
        /// Uses the same save prompt as opening a new pair. Yes saves both reports and closes, No
        /// closes without saving, and Cancel sets e.Cancel so the form stays open.
        /// </summary>
        private void ThisClosing(object sender, FormClosingEventArgs e)
        {
            if (buttonSave.Enabled)
            {
                DialogResult result = MessageBox.Show(this, StiLocalizationExt.Get("ReportComparer", "SaveChangesInReports"), "Reports Comparer", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes)
                {
                    this.SaveReport(this.report1);
                    this.SaveReport(this.report2);
                }
                if (result == DialogResult.Cancel)
                    e.Cancel = true;
            }
        }

        #region CheckBoxes
        /// <summary>
        /// Stores this category's new state in StiSettings right away so ThisLoad restores it next
        /// time. Tag holds the difference count written by RefreshCountsGroupCompare, and the
        /// comparison is rerun only when that count is nonzero. Toggling a category that had no
        /// differences therefore leaves the current results as they are.
        /// </summary>
        private void checkBoxReport_Click(object sender, EventArgs e)
        {
            bool check = this.checkBoxReport.Checked;
            StiSettings.Set("ReportComparer", "checkReport", check);
            StiSettings.Save();

            if ((int)this.checkBoxReport.Tag != 0)
            {
                this.buttonCompareReports_Click(sender, e);
            }
        }

        /// <summary>
        /// Same pattern as checkBoxReport_Click for components, saved under checkComponents.
        /// </summary>
        private void checkBoxComponents_Click(object sender, EventArgs e)
        {
            bool check = this.checkBoxComponents.Checked;
            StiSettings.Set("ReportComparer", "checkComponents", check);
            StiSettings.Save();

            if ((int)this.checkBoxComponents.Tag != 0)
            {
                this.buttonCompareReports_Click(sender, e);
            }
        }

        /// <summary>
        /// Same pattern for data sources, saved under checkDataSources.
        /// </summary>
        private void checkBoxDataSources_Click(object sender, EventArgs e)
        {
            bool check = this.checkBoxDataSources.Checked;
            StiSettings.Set("ReportComparer", "checkDataSources", check);
            StiSettings.Save();

            if ((int)this.checkBoxDataSources.Tag != 0)
            {
                this.buttonCompareReports_Click(sender, e);
            }
        }

        /// <summary>
        /// Same pattern for data source columns, saved under checkDataColumns.
        /// </summary>
        private void checkBoxDataColumns_Click(object sender, EventArgs e)
        {
            bool check = this.checkBoxDataColumns.Checked;
            StiSettings.Set("ReportComparer", "checkDataColumns", check);
            StiSettings.Save();

            if ((int)this.checkBoxDataColumns.Tag != 0)
            {
                this.buttonCompareReports_Click(sender, e);
            }
        }

        /// <summary>
        /// Same pattern for data relations, saved under checkDataRelations.
        /// </summary>
        private void checkBoxDataRelations_Click(object sender, EventArgs e)
        {
            bool check = this.checkBoxDataRelations.Checked;
            StiSettings.Set("ReportComparer", "checkDataRelations", check);
            StiSettings.Save();

            if ((int)this.checkBoxDataRelations.Tag != 0)
            {
                this.buttonCompareReports_Click(sender, e);
            }
        }

        /// <summary>
        /// Same pattern for business objects, saved under the key checkBussinesObjects that
        /// ThisLoad reads.
        /// </summary>
        private void checkBoxBusinessObjects_Click(object sender, EventArgs e)
        {
            bool check = this.checkBoxBusinessObjects.Checked;
            StiSettings.Set("ReportComparer", "checkBussinesObjects", check);
            StiSettings.Save();

            if ((int)this.checkBoxBusinessObjects.Tag != 0)
            {
                this.buttonCompareReports_Click(sender, e);
            }
        }

        /// <summary>
        /// Same pattern for business object columns, saved under checkBussinesObjectsDataColumns,
        /// the key ThisLoad reads.
        /// </summary>
        private void checkBoxBusinessObjectsDataColumns_Click(object sender, EventArgs e)
        {
            bool check = this.checkBoxBusinessObjectsDataColumns.Checked;
            StiSettings.Set("ReportComparer", "checkBussinesObjectsDataColumns", check);
            StiSettings.Save();

            if ((int)this.checkBoxBusinessObjectsDataColumns.Tag != 0)
            {
                this.buttonCompareReports_Click(sender, e);
            }
        }

        /// <summary>
        /// Same pattern for variables, saved under checkVariables.
        /// </summary>
        private void checkBoxVariables_Click(object sender, EventArgs e)
        {
            bool check = this.checkBoxVariables.Checked;
            StiSettings.Set("ReportComparer", "checkVariables", check);
            StiSettings.Save();

            if ((int)this.checkBoxVariables.Tag != 0)
            {
                this.buttonCompareReports_Click(sender, e);
            }
        }

        private void checkBoxStyles_Click(object sender, EventArgs e)
        {
            bool check = this.checkBoxStyles.Checked;
            StiSettings.Set("ReportComparer", "checkStyles", check);
            StiSettings.Save();

            if ((int)this.checkBoxStyles.Tag != 0)
            {
                this.buttonCompareReports_Click(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// Handler for StiAction.ActionEvent, subscribed in the constructor; any such event marks
        /// the pair as changed by enabling Save.
        /// </summary>
        private void StiAction_ActionEvent(object sender, EventArgs e)
        {
            this.buttonSave.Enabled = true;
        }

        #endregion

        #region Method
        /// <summary>
        /// Replaces the designer's fixed English texts and tooltips with localized strings; it must
        /// run after InitializeComponent has created the items.
        /// </summary>
        private void Localize()
        {
            this.buttonOpenReports.Text = StiLocalization.Get("Buttons", "Open");
            this.buttonOpenReports.Tooltip = StiLocalizationExt.Get("ReportComparerViewer", "OpenReports");

            this.buttonSave.Text = StiLocalization.Get("Buttons", "Save");
            this.buttonSave.Tooltip = StiLocalizationExt.Get("ReportComparerViewer", "SaveReports");

            this.buttonCompareReports.Text = StiLocalizationExt.Get("ReportComparerViewer", "Compare");
            this.buttonCompareReports.Tooltip = StiLocalizationExt.Get("ReportComparerViewer", "CompareReports");

            this.buttonSettings.Text = StiLocalization.Get("Export", "Settings");
            this.buttonSettings.Tooltip = StiLocalization.Get("Export", "Settings");

            this.buttonClose.Text = StiLocalization.Get("Buttons", "Close");
            this.buttonClose.Tooltip = StiLocalization.Get("Buttons", "Close");
        }

        /// <summary>
        /// Writes one report back to its own ReportFile and picks the format from the extension,
        /// compared without regard to case.
        /// </summary>
        private void SaveReport(StiReport report)
        {
            // The second report was switched to the first report's unit on open, so its original
            // unit is restored before writing to keep the file in its own unit.
            if (report == this.report2)
            {
                if (report.ReportUnit != this.reportUnit2Report)
                {
                    report.ReportUnit = this.reportUnit2Report;
                }
            }
            string urlReport = report.ReportFile;
            string extension = Path.GetExtension(urlReport);

            // .mrx files are written encrypted with the password that opened that same report.
            if (string.Equals(extension, ".mrx", StringComparison.InvariantCultureIgnoreCase))
            {
                report.SaveEncryptedReport(urlReport, report == this.report1 ? this.passwordReport1 : this.passwordReport2);
            }

            else if (string.Equals(extension, ".mrt", StringComparison.InvariantCultureIgnoreCase))
            {
                // The .mrt and .mrz branches both call Save with the path; a file with any other
                // extension is not written.
                report.Save(urlReport);
            }

            else if (string.Equals(extension, ".mrz", StringComparison.InvariantCultureIgnoreCase))
            {
                report.Save(urlReport);
            }

            // Afterwards the second report is switched back to the first report's unit so later
            // comparisons keep using one unit.
            if (this.report1.ReportUnit != this.report2.ReportUnit)
            {
                this.report2.ReportUnit = this.report1.ReportUnit;
            }
        }

        /// <summary>
        /// Forwards to the three-argument overload with an empty wrongPassword argument.
        /// </summary>
        private void LoadReport(StiReport report, string urlReport)
        {
            LoadReport(report, urlReport, "");
        }

        /// <summary>
        /// Loads a report by its file extension, compared without regard to case. For .mrx it asks
        /// for a password through StiLoadPasswordForm and passes wrongPassword on to that form.
        /// Load errors are shown through StiExceptionProvider instead of being thrown, and any
        /// other extension leaves the report unloaded.
        /// </summary>
        private void LoadReport(StiReport report, string urlReport, string wrongPassword)
        {
            if (string.Equals(Path.GetExtension(urlReport), ".mrx", StringComparison.InvariantCultureIgnoreCase))
            {
                using (StiLoadPasswordForm form = new StiLoadPasswordForm(wrongPassword) { Owner = this, FileName = urlReport })
                {
                    form.ShowDialog();
                    // Canceling the password dialog skips loading this report.
                    if (form.DialogResult == DialogResult.OK)
                    {
                        string password = form.Password;

                        try
                        {
                            // The password is recorded only after LoadEncryptedReport returns, so
                            // a failed attempt leaves the stored password unchanged.
                            report.LoadEncryptedReport(urlReport, password);
                            if (report == this.report1)
                            {
                                this.passwordReport1 = password;
                            }
                            else
                            {
                                this.passwordReport2 = password;
                            }
                        }
                        catch (Exception e)
                        {
                            StiExceptionProvider.Show(e);
                        }
                    }
                }
            }

            else if (string.Equals(Path.GetExtension(urlReport), ".mrt", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    report.Load(urlReport);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            else if (string.Equals(Path.GetExtension(urlReport), ".mrz", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    report.Load(urlReport);
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
        }

        /// <summary>
        /// Same steps as buttonCompareReports_Click, called once a newly opened pair is ready.
        /// </summary>
        private void BuildCompares()
        {
            Windows7Taskbar.ShowTaskbarProgress(this.Handle, Windows7Taskbar.ThumbnailProgressState.Indeterminate);
            bool report = this.checkBoxReport.Checked;
            bool components = this.checkBoxComponents.Checked;
            bool dataSources = this.checkBoxDataSources.Checked;
            bool dataColumns = this.checkBoxDataColumns.Checked;
            bool dataRelations = this.checkBoxDataRelations.Checked;
            bool businessObjects = this.checkBoxBusinessObjects.Checked;
            bool dataColumnsBusinessObjects = this.checkBoxBusinessObjectsDataColumns.Checked;
            bool variables = this.checkBoxVariables.Checked;
            bool styles = this.checkBoxStyles.Checked;

            this.compareStatusControl.BuildCompares(this.report1, this.report2, report, components, dataSources, dataColumns,
                dataRelations, businessObjects, dataColumnsBusinessObjects, variables, styles);

            this.RefreshCountsGroupCompare();

            Windows7Taskbar.HideTaskbarProgress();
        }

        /// <summary>
        /// Reads the status control's comparison list once. For each of the nine categories it
        /// counts the entries, shows the count after the localized category name and stores it in
        /// the item's Tag as a boxed int. For example, three component differences give the
        /// components item its name followed by (3) and a Tag of 3, so the next click on that item
        /// reruns the comparison. A count of 0 suppresses the rerun.
        /// </summary>
        private void RefreshCountsGroupCompare()
        {
            List<StiCompare> compareList = this.compareStatusControl.GetCompareList();
            int count = this.compareStatusControl.CountCompareReport(compareList);

            this.checkBoxReport.Text = StiLocalizationExt.Get("ReportComparerViewer", "Report") + " (" + count + ")";
            this.checkBoxReport.Tag = count;

            count = this.compareStatusControl.CountCompareComponent(compareList);

            this.checkBoxComponents.Text = StiLocalizationExt.Get("ReportComparerViewer", "Components") + " (" + count + ")";
            this.checkBoxComponents.Tag = count;

            count = this.compareStatusControl.CountCompareDataSource(compareList);

            this.checkBoxDataSources.Text = StiLocalizationExt.Get("ReportComparerViewer", "DataSources") + " (" + count + ")";
            this.checkBoxDataSources.Tag = count;

            count = this.compareStatusControl.CountCompareDataColumn(compareList);

            this.checkBoxDataColumns.Text = StiLocalizationExt.Get("ReportComparerViewer", "DataSourcesDataColumns") + " (" + count + ")";
            this.checkBoxDataColumns.Tag = count;

            count = this.compareStatusControl.CountCompareDataRelation(compareList);

            this.checkBoxDataRelations.Text = StiLocalizationExt.Get("ReportComparerViewer", "DataRelations") + " (" + count + ")";
            this.checkBoxDataRelations.Tag = count;

            count = this.compareStatusControl.CountCompareBusinessObject(compareList);

            this.checkBoxBusinessObjects.Text = StiLocalizationExt.Get("ReportComparerViewer", "BusinessObjects") + " (" + count + ")";
            this.checkBoxBusinessObjects.Tag = count;

            count = this.compareStatusControl.CountCompareBusinessObjectDataColumns(compareList);

            this.checkBoxBusinessObjectsDataColumns.Text = StiLocalizationExt.Get("ReportComparerViewer", "BusinessObjectsDataColumns") + " (" + count + ")";
            this.checkBoxBusinessObjectsDataColumns.Tag = count;

            count = this.compareStatusControl.CountCompareVariable(compareList);

            this.checkBoxVariables.Text = StiLocalizationExt.Get("ReportComparerViewer", "Variables") + " (" + count + ")";
            this.checkBoxVariables.Tag = count;

            count = this.compareStatusControl.CountCompareStyle(compareList);

            this.checkBoxStyles.Text = StiLocalizationExt.Get("ReportComparerViewer", "Styles") + " (" + count + ")";
            this.checkBoxStyles.Tag = count;
        }
        #endregion

        #endregion

        /// <summary>
        /// Default localization is loaded before InitializeComponent, and Localize runs after it so
        /// the items exist when their texts are replaced. The StiAction.ActionEvent subscription is
        /// what enables Save after edits, and Dispose undoes it.
        /// </summary>
        public StiReportComparerForm()
        {
            StiOptions.Localization.LoadDefault();

            StiLocalizationExt.Localization = StiLocalization.Localization;
            InitializeComponent();

            this.Localize();

            StiAction.ActionEvent += this.StiAction_ActionEvent;
        }

        /// <summary>
        /// Besides the designer components, it unsubscribes from StiAction.ActionEvent and disposes
        /// the current pair. The event is reached through the type, so the subscription would
        /// otherwise keep this form referenced.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                StiAction.ActionEvent -= this.StiAction_ActionEvent;
                this.report1?.Dispose();
                this.report2?.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Lays out the window: barTop docked at the top with the open, save, compare, category,
        /// settings and close items; barBottomUrl docked at the bottom with two name labels and two
        /// bordered panels holding the file labels; and compareStatusControl filling the rest.
        /// Save, Compare and the category menu start disabled, and every category item starts
        /// checked and toggles itself on click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiReportComparerForm));
            this.barTop = new Bar();
            this.buttonOpenReports = new ButtonItem();
            this.buttonSave = new ButtonItem();
            this.buttonCompareReports = new ButtonItem();
            this.buttonGroupCompare = new ButtonItem();
            this.checkBoxReport = new ButtonItem();
            this.checkBoxComponents = new ButtonItem();
            this.checkBoxDataSources = new ButtonItem();
            this.checkBoxDataColumns = new ButtonItem();
            this.checkBoxDataRelations = new ButtonItem();
            this.checkBoxBusinessObjects = new ButtonItem();
            this.checkBoxBusinessObjectsDataColumns = new ButtonItem();
            this.checkBoxVariables = new ButtonItem();
            this.checkBoxStyles = new ButtonItem();
            this.buttonSettings = new ButtonItem();
            this.buttonClose = new ButtonItem();
            this.barBottomUrl = new Bar();
            this.panel1Report = new System.Windows.Forms.Panel();
            this.labelFile1Report = new System.Windows.Forms.Label();
            this.panel2Report = new System.Windows.Forms.Panel();
            this.labelFile2Report = new System.Windows.Forms.Label();
            this.labelName1Report = new LabelItem();
            this.controlContainerFirstReport = new ControlContainerItem();
            this.labelName2Report = new LabelItem();
            this.controlContainerSecondReport = new ControlContainerItem();
            this.compareStatusControl = new StiCompareStatusControl();
            this.toolTipFilesReport = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barBottomUrl)).BeginInit();
            this.barBottomUrl.SuspendLayout();
            this.panel1Report.SuspendLayout();
            this.panel2Report.SuspendLayout();
            this.SuspendLayout();
            // 
            // barTop
            // 
            this.barTop.AccessibleDescription = "DotNetBar Bar (barTop)";
            this.barTop.AccessibleName = "DotNetBar Bar";
            this.barTop.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.barTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barTop.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.barTop.GrabHandleStyle = (eGrabHandleStyle)10;
            this.barTop.Items.AddRange(new BaseItem[] {
                this.buttonOpenReports,
                this.buttonSave,
                this.buttonCompareReports,
                this.buttonGroupCompare,
                this.buttonSettings,
                this.buttonClose});
            this.barTop.Location = new System.Drawing.Point(0, 0);
            this.barTop.Name = "barTop";
            this.barTop.RoundCorners = false;
            this.barTop.Size = new System.Drawing.Size(604, 25);
            this.barTop.Stretch = true;
            this.barTop.Style = (eDotNetBarStyle)8;
            this.barTop.TabIndex = 22;
            this.barTop.TabStop = false;
            this.barTop.Text = "toolStrip1";
            // 
            // buttonOpenReports
            // 
            this.buttonOpenReports.ButtonStyle = eButtonStyle.ImageAndText;
            this.buttonOpenReports.Image = global::ReportComparer.Properties.Resources.Open;
            this.buttonOpenReports.Name = "buttonOpenReports";
            this.buttonOpenReports.PopupPositionAdjusted = false;
            this.buttonOpenReports.Text = "Open";
            this.buttonOpenReports.Tooltip = "Open Reports";
            this.buttonOpenReports.Click += new System.EventHandler(this.buttonOpenReports_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.ButtonStyle = eButtonStyle.ImageAndText;
            this.buttonSave.Enabled = false;
            this.buttonSave.Image = global::ReportComparer.Properties.Resources.Save;
            this.buttonSave.ItemAlignment = (eItemAlignment)2;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.PopupPositionAdjusted = false;
            this.buttonSave.Text = "Save";
            this.buttonSave.Tooltip = "Save Reports";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCompareReports
            // 
            this.buttonCompareReports.BeginGroup = true;
            this.buttonCompareReports.ButtonStyle = eButtonStyle.ImageAndText;
            this.buttonCompareReports.Enabled = false;
            this.buttonCompareReports.Image = global::ReportComparer.Properties.Resources.Start;
            this.buttonCompareReports.Name = "buttonCompareReports";
            this.buttonCompareReports.PopupPositionAdjusted = false;
            this.buttonCompareReports.Text = "Compare";
            this.buttonCompareReports.Tooltip = "Compare Reports";
            this.buttonCompareReports.Click += new System.EventHandler(this.buttonCompareReports_Click);
            // 
            // buttonGroupCompare
            // 
            this.buttonGroupCompare.AutoExpandOnClick = true;
            this.buttonGroupCompare.BeginGroup = true;
            this.buttonGroupCompare.ButtonStyle = eButtonStyle.ImageAndText;
            this.buttonGroupCompare.Enabled = false;
            this.buttonGroupCompare.Image = global::ReportComparer.Properties.Resources.Group;
            this.buttonGroupCompare.Name = "buttonGroupCompare";
            this.buttonGroupCompare.PopupPositionAdjusted = false;
            this.buttonGroupCompare.SubItems.AddRange(new BaseItem[] {
                this.checkBoxReport,
                this.checkBoxComponents,
                this.checkBoxDataSources,
                this.checkBoxDataColumns,
                this.checkBoxDataRelations,
                this.checkBoxBusinessObjects,
                this.checkBoxBusinessObjectsDataColumns,
                this.checkBoxVariables,
                this.checkBoxStyles});
            this.buttonGroupCompare.Tooltip = "Group Compare";
            // 
            // checkBoxReport
            // 
            this.checkBoxReport.AutoCheckOnClick = true;
            this.checkBoxReport.AutoCollapseOnClick = false;
            this.checkBoxReport.Checked = true;
            this.checkBoxReport.Name = "checkBoxReport";
            this.checkBoxReport.PopupPositionAdjusted = false;
            this.checkBoxReport.Text = "Report";
            this.checkBoxReport.Click += new System.EventHandler(this.checkBoxReport_Click);
            // 
            // checkBoxComponents
            // 
            this.checkBoxComponents.AutoCheckOnClick = true;
            this.checkBoxComponents.AutoCollapseOnClick = false;
            this.checkBoxComponents.Checked = true;
            this.checkBoxComponents.Name = "checkBoxComponents";
            this.checkBoxComponents.PopupPositionAdjusted = false;
            this.checkBoxComponents.Text = "Components";
            this.checkBoxComponents.Click += new System.EventHandler(this.checkBoxComponents_Click);
            // 
            // checkBoxDataSources
            // 
            this.checkBoxDataSources.AutoCheckOnClick = true;
            this.checkBoxDataSources.AutoCollapseOnClick = false;
            this.checkBoxDataSources.Checked = true;
            this.checkBoxDataSources.Name = "checkBoxDataSources";
            this.checkBoxDataSources.PopupPositionAdjusted = false;
            this.checkBoxDataSources.Text = "Data Sources";
            this.checkBoxDataSources.Click += new System.EventHandler(this.checkBoxDataSources_Click);
            // 
            // checkBoxDataColumns
            // 
            this.checkBoxDataColumns.AutoCheckOnClick = true;
            this.checkBoxDataColumns.AutoCollapseOnClick = false;
            this.checkBoxDataColumns.Checked = true;
            this.checkBoxDataColumns.Name = "checkBoxDataColumns";
            this.checkBoxDataColumns.PopupPositionAdjusted = false;
            this.checkBoxDataColumns.Text = "Data Sources Data Columns";
            this.checkBoxDataColumns.Click += new System.EventHandler(this.checkBoxDataColumns_Click);
            // 
            // checkBoxDataRelations
            // 
            this.checkBoxDataRelations.AutoCheckOnClick = true;
            this.checkBoxDataRelations.AutoCollapseOnClick = false;
            this.checkBoxDataRelations.Checked = true;
            this.checkBoxDataRelations.Name = "checkBoxDataRelations";
            this.checkBoxDataRelations.PopupPositionAdjusted = false;
            this.checkBoxDataRelations.Text = "Data Relations";
            this.checkBoxDataRelations.Click += new System.EventHandler(this.checkBoxDataRelations_Click);
            // 
            // checkBoxBusinessObjects
            // 
            this.checkBoxBusinessObjects.AutoCheckOnClick = true;
            this.checkBoxBusinessObjects.AutoCollapseOnClick = false;
            this.checkBoxBusinessObjects.Checked = true;
            this.checkBoxBusinessObjects.Name = "checkBoxBusinessObjects";
            this.checkBoxBusinessObjects.PopupPositionAdjusted = false;
            this.checkBoxBusinessObjects.Text = "Business Objects";
            this.checkBoxBusinessObjects.Click += new System.EventHandler(this.checkBoxBusinessObjects_Click);
            // 
            // checkBoxBusinessObjectsDataColumns
            // 
            this.checkBoxBusinessObjectsDataColumns.AutoCheckOnClick = true;
            this.checkBoxBusinessObjectsDataColumns.AutoCollapseOnClick = false;
            this.checkBoxBusinessObjectsDataColumns.Checked = true;
            this.checkBoxBusinessObjectsDataColumns.Name = "checkBoxBusinessObjectsDataColumns";
            this.checkBoxBusinessObjectsDataColumns.PopupPositionAdjusted = false;
            this.checkBoxBusinessObjectsDataColumns.Text = "Business Objects Data Columns";
            this.checkBoxBusinessObjectsDataColumns.Click += new System.EventHandler(this.checkBoxBusinessObjectsDataColumns_Click);
            // 
            // checkBoxVariables
            // 
            this.checkBoxVariables.AutoCheckOnClick = true;
            this.checkBoxVariables.AutoCollapseOnClick = false;
            this.checkBoxVariables.Checked = true;
            this.checkBoxVariables.Name = "checkBoxVariables";
            this.checkBoxVariables.PopupPositionAdjusted = false;
            this.checkBoxVariables.Text = "Variables";
            this.checkBoxVariables.Click += new System.EventHandler(this.checkBoxVariables_Click);
            // 
            // checkBoxStyles
            // 
            this.checkBoxStyles.AutoCheckOnClick = true;
            this.checkBoxStyles.AutoCollapseOnClick = false;
            this.checkBoxStyles.Checked = true;
            this.checkBoxStyles.Name = "checkBoxStyles";
            this.checkBoxStyles.PopupPositionAdjusted = false;
            this.checkBoxStyles.Text = "Styles";
            this.checkBoxStyles.Click += new System.EventHandler(this.checkBoxStyles_Click);
            // 
            // buttonSettings
            // 
            this.buttonSettings.BeginGroup = true;
            this.buttonSettings.ButtonStyle = eButtonStyle.ImageAndText;
            this.buttonSettings.Image = global::ReportComparer.Properties.Resources.Settings;
            this.buttonSettings.Name = "buttonSettings";
            this.buttonSettings.PopupPositionAdjusted = false;
            this.buttonSettings.Text = "Settings";
            this.buttonSettings.Tooltip = "Settings";
            this.buttonSettings.Click += new System.EventHandler(this.buttonSettings_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.BeginGroup = true;
            this.buttonClose.FixedSize = new System.Drawing.Size(85, 1);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.PopupPositionAdjusted = false;
            this.buttonClose.Text = "Close";
            this.buttonClose.Tooltip = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // barBottomUrl
            // 
            this.barBottomUrl.AntiAlias = true;
            this.barBottomUrl.BarType = (eBarType)2;
            this.barBottomUrl.Controls.Add(this.panel1Report);
            this.barBottomUrl.Controls.Add(this.panel2Report);
            this.barBottomUrl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barBottomUrl.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.barBottomUrl.Items.AddRange(new BaseItem[] {
                this.labelName1Report,
                this.controlContainerFirstReport,
                this.labelName2Report,
                this.controlContainerSecondReport});
            this.barBottomUrl.Location = new System.Drawing.Point(0, 560);
            this.barBottomUrl.MaximumSize = new System.Drawing.Size(0, 22);
            this.barBottomUrl.MinimumSize = new System.Drawing.Size(0, 22);
            this.barBottomUrl.Name = "barBottomUrl";
            this.barBottomUrl.RoundCorners = false;
            this.barBottomUrl.Size = new System.Drawing.Size(604, 22);
            this.barBottomUrl.Stretch = true;
            this.barBottomUrl.Style = (eDotNetBarStyle)8;
            this.barBottomUrl.TabIndex = 23;
            this.barBottomUrl.TabStop = false;
            this.barBottomUrl.Text = "bar1";
            // 
            // panel1Report
            // 
            this.panel1Report.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1Report.Controls.Add(this.labelFile1Report);
            this.panel1Report.Location = new System.Drawing.Point(44, 4);
            this.panel1Report.Name = "panel1Report";
            this.panel1Report.Size = new System.Drawing.Size(205, 20);
            this.panel1Report.TabIndex = 24;
            // 
            // labelFile1Report
            // 
            this.labelFile1Report.AutoSize = true;
            this.labelFile1Report.Location = new System.Drawing.Point(3, 0);
            this.labelFile1Report.Name = "labelFile1Report";
            this.labelFile1Report.Size = new System.Drawing.Size(64, 15);
            this.labelFile1Report.TabIndex = 0;
            this.labelFile1Report.Text = "file1Report";
            // 
            // panel2Report
            // 
            this.panel2Report.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2Report.Controls.Add(this.labelFile2Report);
            this.panel2Report.Location = new System.Drawing.Point(335, 4);
            this.panel2Report.Name = "panel2Report";
            this.panel2Report.Size = new System.Drawing.Size(205, 20);
            this.panel2Report.TabIndex = 25;
            // 
            // labelFile2Report
            // 
            this.labelFile2Report.AutoSize = true;
            this.labelFile2Report.Location = new System.Drawing.Point(3, 0);
            this.labelFile2Report.Name = "labelFile2Report";
            this.labelFile2Report.Size = new System.Drawing.Size(64, 15);
            this.labelFile2Report.TabIndex = 0;
            this.labelFile2Report.Text = "file2Report";
            // 
            // labelName1Report
            // 
            this.labelName1Report.Name = "labelName1Report";
            this.labelName1Report.Text = "Ready";
            // 
            // controlContainerFirstReport
            // 
            this.controlContainerFirstReport.AllowItemResize = false;
            this.controlContainerFirstReport.Control = this.panel1Report;
            this.controlContainerFirstReport.MenuVisibility = eMenuVisibility.VisibleAlways;
            this.controlContainerFirstReport.Name = "controlContainerFirstReport";
            // 
            // labelName2Report
            // 
            this.labelName2Report.Name = "labelName2Report";
            this.labelName2Report.Text = "Name2Report";
            // 
            // controlContainerSecondReport
            // 
            this.controlContainerSecondReport.AllowItemResize = false;
            this.controlContainerSecondReport.Control = this.panel2Report;
            this.controlContainerSecondReport.MenuVisibility = eMenuVisibility.VisibleAlways;
            this.controlContainerSecondReport.Name = "controlContainerSecondReport";
            // 
            // compareStatusControl
            // 
            this.compareStatusControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.compareStatusControl.Location = new System.Drawing.Point(0, 25);
            this.compareStatusControl.Name = "compareStatusControl";
            this.compareStatusControl.Size = new System.Drawing.Size(604, 535);
            this.compareStatusControl.TabIndex = 0;
            // 
            // StiReportComparerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 582);
            this.Controls.Add(this.compareStatusControl);
            this.Controls.Add(this.barBottomUrl);
            this.Controls.Add(this.barTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiReportComparerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Report Comparer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ThisClosing);
            this.Load += new System.EventHandler(this.ThisLoad);
            ((System.ComponentModel.ISupportInitialize)(this.barTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barBottomUrl)).EndInit();
            this.barBottomUrl.ResumeLayout(false);
            this.panel1Report.ResumeLayout(false);
            this.panel1Report.PerformLayout();
            this.panel2Report.ResumeLayout(false);
            this.panel2Report.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
