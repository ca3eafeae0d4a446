namespace ReportComparer
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report.Helper;

    /// <summary>
    /// Asks for the password of an encrypted (.mrx) report, and says which password was wrong when
    /// one is given.
    /// </summary>
    public class StiLoadPasswordForm : Form
    {
        #region Designer fields
        private Label labelFile;
        private TextBox textBoxPassword;
        private Label labelWrongPassword;
        private Button buttonOk;
        private Button buttonCancel;
        #endregion

        #region Properties
        public string FileName { get; set; }

        /// <summary>
        /// Read this after the dialog closes. It returns the text as typed, which may be empty.
        /// </summary>
        public string Password
        {
            get
            {
                return this.textBoxPassword.Text;
            }
        }
        #endregion

        /// <summary>
        /// FileName must be set before the form is shown. Only the last path segment is displayed.
        /// </summary>
        private void ThisLoad(object sender, EventArgs e)
        {
            this.labelFile.Text = string.Format(StiLocalizationExt.Get("ReportComparer", "PasswordOfFile"), Path.GetFileName(this.FileName));
        }

        /// <summary>
        /// A null or empty wrongPassword means the first attempt, and the warning label stays
        /// hidden.
        /// </summary>
        public StiLoadPasswordForm(string wrongPassword)
        {
            InitializeComponent();

            if (!string.IsNullOrEmpty(wrongPassword))
            {
                this.labelWrongPassword.Text = string.Format(StiLocalizationExt.Get("ReportComparer", "WrongPassword"), wrongPassword);
                this.labelWrongPassword.Visible = true;
            }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.labelFile = new Label();
            this.textBoxPassword = new TextBox();
            this.labelWrongPassword = new Label();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelFile
            // 
            this.labelFile.AutoSize = true;
            this.labelFile.Location = new Point(12, 12);
            this.labelFile.Name = "labelFile";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new Point(12, 30);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new Size(296, 20);
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // labelWrongPassword
            // 
            this.labelWrongPassword.AutoSize = true;
            this.labelWrongPassword.ForeColor = Color.Red;
            this.labelWrongPassword.Location = new Point(12, 56);
            this.labelWrongPassword.Name = "labelWrongPassword";
            this.labelWrongPassword.Visible = false;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(152, 80);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(233, 80);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            // 
            // StiLoadPasswordForm
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(320, 115);
            this.Controls.Add(this.labelFile);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.labelWrongPassword);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiLoadPasswordForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = StiLocalizationExt.Get("ReportComparer", "Password");
            this.Load += new EventHandler(this.ThisLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
