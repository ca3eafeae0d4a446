using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ReportComparer.Tests
{
    /// <summary>
    /// Base of the tests: each test gets its own settings folder (never the user's) and a folder
    /// of its own for files, and can answer the program's modal dialogs.
    /// </summary>
    public abstract class FormTests : IDisposable
    {
        /// <summary>
        /// The main window's group items, in the toolbar's order.
        /// </summary>
        protected static readonly string[] Groups =
        {
            "checkBoxReport", "checkBoxComponents", "checkBoxDataSources", "checkBoxDataColumns", "checkBoxDataRelations",
            "checkBoxBusinessObjects", "checkBoxBusinessObjectsDataColumns", "checkBoxVariables", "checkBoxStyles"
        };

        private readonly List<Timer> timers = new List<Timer>();

        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "ReportComparer.Tests", Guid.NewGuid().ToString());

        protected FormTests()
        {
            Directory.CreateDirectory(this.Folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.Folder);
            Stimulsoft.Base.StiSettings.Load();
        }

        public void Dispose()
        {
            this.timers.ForEach(timer => timer.Dispose());
            Directory.Delete(this.Folder, true);
        }

        /// <summary>
        /// Starts the main window and opens a pair of reports with its Open button, answering the
        /// password dialog of an .mrx with the password given.
        /// </summary>
        protected StiReportComparerForm Open(string first, string second, string password = null)
        {
            var form = new StiReportComparerForm();
            form.Show();
            this.WhenShown("StiOpenReportsForm", dialog =>
            {
                Field<TextBox>(dialog, "textBoxFirstReport").Text = first;
                Field<TextBox>(dialog, "textBoxSecondReport").Text = second;
                Field<Button>(dialog, "buttonOk").PerformClick();
            });
            this.WhenShown("StiLoadPasswordForm", dialog =>
            {
                Field<TextBox>(dialog, "textBoxPassword").Text = password;
                Field<Button>(dialog, "buttonOk").PerformClick();
            });
            Field<ButtonItem>(form, "buttonOpenReports").PerformClick();
            return form;
        }

        protected static StiCompareStatusControl List(StiReportComparerForm form)
        {
            return Field<StiCompareStatusControl>(form, "compareStatusControl");
        }

        protected static StiCompareControl Difference(StiReportComparerForm form, string shortMessage)
        {
            return List(form).GetVisibleControls().Single(control => control.Compare.ShortMessage == shortMessage);
        }

        protected static Button ActionButton(StiCompareControl control, string text)
        {
            return Field<FlowLayoutPanel>(control, "panelActions").Controls.OfType<Button>().First(button => button.Text == text);
        }

        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Copies a file of tests/Data into this test's folder.
        /// </summary>
        protected string Data(string name)
        {
            string path = Path.Combine(this.Folder, name);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name), path);
            return path;
        }

        /// <summary>
        /// Once a form whose type has this name shows, answers it from a WinForms timer, so that
        /// modal dialogs are driven as a user drives them.
        /// </summary>
        protected void WhenShown(string typeName, Action<Form> answer)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    answer(form);
                }
            };
            this.timers.Add(timer);
            timer.Start();
        }
    }
}
