// Stand-in for the Windows taskbar progress of the report library's desktop integration. This
// host has no Windows taskbar, so it does nothing.
using System;

namespace Stimulsoft.Controls.DesktopIntegration
{
    public static class Windows7Taskbar
    {
        public enum ThumbnailProgressState
        {
            Indeterminate
        }

        public static void ShowTaskbarProgress(IntPtr handle, ThumbnailProgressState state)
        {
        }

        public static void HideTaskbarProgress()
        {
        }
    }
}
