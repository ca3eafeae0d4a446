// Stand-in for the error display of the report library's base package: a message box with the
// exception's message.
using System;
using System.Windows.Forms;

namespace Stimulsoft.Base
{
    public static class StiExceptionProvider
    {
        public static void Show(Exception exception)
        {
            MessageBox.Show(exception.Message, "Reports Comparer", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
