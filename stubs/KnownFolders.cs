// Stand-in for Syroot.Windows.IO's known folders, which no registry here serves: the user's Downloads
// folder, asked of Windows by its known-folder id, for EmailAutomator's update.
using System;
using System.Runtime.InteropServices;

namespace Syroot.Windows.IO
{
    public enum KnownFolderType
    {
        Downloads
    }

    public class KnownFolder
    {
        private static readonly Guid downloads = new Guid("374DE290-123F-4565-9164-39C4925E467B");

        public KnownFolder(KnownFolderType type)
        {
            Path = SHGetKnownFolderPath(downloads, 0, IntPtr.Zero);
        }

        public string Path { get; }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode, ExactSpelling = true, PreserveSig = false)]
        private static extern string SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken);
    }
}
