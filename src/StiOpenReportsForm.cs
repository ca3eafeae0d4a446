namespace ReportComparer
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report.Helper;

    /// <summary>
    /// The Open dialog: the paths of the two reports to compare.
    /// </summary>
    public class StiOpenReportsForm : Form
    {
        #region Designer fields
        private Label labelFirstReport;
        private TextBox textBoxFirstReport;
        private Button buttonBrowseFirstReport;
        private Label labelSecondReport;
        private TextBox textBoxSecondReport;
        private Button buttonBrowseSecondReport;
        private Button buttonOk;
        private Button buttonCancel;
        #endregion

        #region Properties
        /// <summary>
        /// The path exactly as typed or browsed. It is not checked here, and it is empty when
        /// nothing was entered.
        /// </summary>
        public string GetUrlReportLeft
        {
            get
            {
                return this.textBoxFirstReport.Text;
            }
        }

        public string GetUrlReportRight
        {
            get
            {
                return this.textBoxSecondReport.Text;
            }
        }
        #endregion

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // Both browse buttons share this handler. Any sender other than the first button fills
            // the second box.
            TextBox textBox = sender == this.buttonBrowseFirstReport ? this.textBoxFirstReport : this.textBoxSecondReport;
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Reports (*.mrt;*.mrz;*.mrx)|*.mrt;*.mrz;*.mrx" })
            {
                // On Cancel the box keeps whatever it already held.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    textBox.Text = dialog.FileName;
                }
            }
        }

        public StiOpenReportsForm()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.labelFirstReport = new Label();
            this.textBoxFirstReport = new TextBox();
            this.buttonBrowseFirstReport = new Button();
            this.labelSecondReport = new Label();
            this.textBoxSecondReport = new TextBox();
            this.buttonBrowseSecondReport = new Button();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelFirstReport
            // 
            this.labelFirstReport.AutoSize = true;
            this.labelFirstReport.Location = new Point(12, 12);
            this.labelFirstReport.Name = "labelFirstReport";
            this.labelFirstReport.Text = StiLocalizationExt.Get("ReportComparerViewer", "FirstReport");
            // 
            // textBoxFirstReport
            // 
            this.textBoxFirstReport.Location = new Point(12, 30);
            this.textBoxFirstReport.Name = "textBoxFirstReport";
            this.textBoxFirstReport.Size = new Size(380, 20);
            // 
            // buttonBrowseFirstReport
            // 
            this.buttonBrowseFirstReport.Location = new Point(398, 29);
            this.buttonBrowseFirstReport.Name = "buttonBrowseFirstReport";
            this.buttonBrowseFirstReport.Size = new Size(30, 22);
            this.buttonBrowseFirstReport.Text = "...";
            this.buttonBrowseFirstReport.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // labelSecondReport
            // 
            this.labelSecondReport.AutoSize = true;
            this.labelSecondReport.Location = new Point(12, 60);
            this.labelSecondReport.Name = "labelSecondReport";
            this.labelSecondReport.Text = StiLocalizationExt.Get("ReportComparerViewer", "SecondReport");
            // 
            // textBoxSecondReport
            // 
            this.textBoxSecondReport.Location = new Point(12, 78);
            this.textBoxSecondReport.Name = "textBoxSecondReport";
            this.textBoxSecondReport.Size = new Size(380, 20);
            // 
            // buttonBrowseSecondReport
            // 
            this.buttonBrowseSecondReport.Location = new Point(398, 77);
            this.buttonBrowseSecondReport.Name = "buttonBrowseSecondReport";
            this.buttonBrowseSecondReport.Size = new Size(30, 22);
            this.buttonBrowseSecondReport.Text = "...";
            this.buttonBrowseSecondReport.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(272, 115);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(353, 115);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            // 
            // StiOpenReportsForm
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(440, 150);
            this.Controls.Add(this.labelFirstReport);
            this.Controls.Add(this.textBoxFirstReport);
            this.Controls.Add(this.buttonBrowseFirstReport);
            this.Controls.Add(this.labelSecondReport);
            this.Controls.Add(this.textBoxSecondReport);
            this.Controls.Add(this.buttonBrowseSecondReport);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiOpenReportsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = StiLocalizationExt.Get("ReportComparerViewer", "OpenReports");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
