using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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
