namespace ReportComparer
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report.Helper;

    /// <summary>
    /// The Settings dialog: the difference groups that the main window compares, stored under
    /// "ReportComparer" with the keys that its ThisLoad reads.
    /// </summary>
    public class StiReportComparerSettingsForm : Form
    {
        #region Fields
        /// <summary>
        /// Keys, Names and checkBoxes are parallel: index i of each describes one group, so all
        /// three must keep the same order. Keys are the stored setting names, so renaming one makes
        /// the old stored value unreadable and the group falls back to ticked.
        /// </summary>
        private static readonly string[] Keys =
        {
            "checkReport", "checkComponents", "checkDataSources", "checkDataColumns", "checkDataRelations",
            "checkBussinesObjects", "checkBussinesObjectsDataColumns", "checkVariables", "checkStyles"
        };

        private static readonly string[] Names =
        {
            "Report", "Components", "DataSources", "DataSourcesDataColumns", "DataRelations",
            "BusinessObjects", "BusinessObjectsDataColumns", "Variables", "Styles"
        };

        private readonly CheckBox[] checkBoxes = new CheckBox[Keys.Length];
        #endregion

        #region Designer fields
        private FlowLayoutPanel panelGroups;
        private Button buttonOk;
        private Button buttonCancel;
        #endregion

        /// <summary>
        /// The OK button's DialogResult closes the form after this handler runs. Cancel writes
        /// nothing, so ticks changed in the dialog are dropped.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            for (int index = 0; index < Keys.Length; index++)
            {
                StiSettings.Set("ReportComparer", Keys[index], this.checkBoxes[index].Checked);
            }
            StiSettings.Save();
        }

        public StiReportComparerSettingsForm()
        {
            InitializeComponent();

            for (int index = 0; index < Keys.Length; index++)
            {
                // A key that was never stored reads as true, so every group starts ticked.
                this.checkBoxes[index] = new CheckBox
                {
                    AutoSize = true,
                    Name = Keys[index],
                    Text = StiLocalizationExt.Get("ReportComparerViewer", Names[index]),
                    Checked = StiSettings.GetBool("ReportComparer", Keys[index], true)
                };
                // The panel flows top-down, so the boxes appear in Keys order.
                this.panelGroups.Controls.Add(this.checkBoxes[index]);
            }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.panelGroups = new FlowLayoutPanel();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // panelGroups
            // 
            this.panelGroups.FlowDirection = FlowDirection.TopDown;
            this.panelGroups.Location = new Point(12, 12);
            this.panelGroups.Name = "panelGroups";
            this.panelGroups.Size = new Size(250, 225);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(106, 245);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(187, 245);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            // 
            // StiReportComparerSettingsForm
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(274, 280);
            this.Controls.Add(this.panelGroups);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiReportComparerSettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = StiLocalization.Get("Export", "Settings");
            this.ResumeLayout(false);
        }
        #endregion
    }
}
