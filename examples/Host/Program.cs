/*
 * Runs the viewer control in a plain WPF window, with ExampleHost playing the host for the XPS
 * files given on the command line. Main wraps the control in ExternalViewerWrapper and passes in a
 * host that knows the window's handle. It initialises the viewer with that host and its user, then
 * loads the first file if there is one. Any failure is shown from the viewer's last error before
 * the window runs. ExampleHost lets every save and notification call succeed without doing
 * anything. It lists the command-line files as the fullscreen files and gives each one a single
 * history entry, which is the file itself. The operating-system user is the only user.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using Visualizer;

namespace Host
{
    /// <summary>
    /// Does the host's part for the embedded viewer: shows it in a window and drives it through
    /// IExternalViewerApi with the XPS files named on the command line.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] files)
        {
            var window = new Window { Title = "Visualizer", Width = 1000, Height = 800 };
            var viewer = new ExternalViewerControl();
            window.Content = viewer;
            IExternalViewerApi api = new ExternalViewerWrapper { PluginInstance = viewer };

            // EnsureHandle creates the Win32 handle before the window is shown, so the host has a
            // real handle to report while the viewer initialises.
            var host = new ExampleHost(files, new WindowInteropHelper(window).EnsureHandle());
            // Short-circuit order matters: LoadFile runs only after Initialize succeeds, and only
            // when at least one file was given, so an empty command line opens an empty viewer.
            if (!api.Initialize(host, host.User) || (files.Length > 0 && !api.LoadFile(files[0], false)))
            {
                MessageBox.Show(api.GetLastError());
            }
            // Run blocks until the window closes; any error box has already been dismissed by
            // then.
            new Application().Run(window);
        }
    }

    /// <summary>
    /// The host's side: save sessions and notifications succeed, and the files given are the
    /// fullscreen files, each with one version, with the user running the program as the one user.
    /// </summary>
    class ExampleHost : ILoodsmanApi, IFullScreenData, IUserCollectionHolderExternal
    {
        private readonly string[] _files;
        private readonly IntPtr _window;

        public ExampleHost(string[] files, IntPtr window)
        {
            // The array is kept as given, so an index outside it makes GetFile, GetFileInfo and
            // GetHistoryInfo throw instead of returning false.
            _files = files;
            _window = window;
            User = new CurrentUser();
        }

        public IUserExternal User { get; private set; }

        public string GetLastError() { return string.Empty; }
        public bool OnDocumentChanged() { return true; }
        public bool OnDocumentSigned() { return true; }
        /// <summary>
        /// Reports that nothing changed, so the session has nothing to write back.
        /// </summary>
        public bool StartSaveFile(out bool wasChanged) { wasChanged = false; return true; }
        public bool FinishSaveFile() { return true; }
        public bool CancelSaveFile() { return true; }
        public IFullScreenData GetFullScreenData() { return this; }
        /// <summary>
        /// The handle is handed over as an int, the form the host interface expects.
        /// </summary>
        public bool GetWindowHandle(out int windowHandler) { windowHandler = _window.ToInt32(); return true; }

        public bool GetUsersForSignatureDefinitions(out IUserCollectionHolderExternal userCollectionHolder)
        {
            // The host is its own user list, which holds the one current user.
            userCollectionHolder = this;
            return true;
        }

        public bool GetCount(out int count) { count = 1; return true; }
        /// <summary>
        /// The index is ignored: any index returns the same user.
        /// </summary>
        public bool GetUser(int index, out IUserExternal user) { user = User; return true; }

        public int GetFileCount() { return _files.Length; }
        /// <summary>
        /// The fullscreen view starts at the first command-line file.
        /// </summary>
        public int GetFileStartIndex() { return 0; }
        public bool GetFile(int index, out string fileName) { fileName = _files[index]; return true; }

        public bool GetFileInfo(int index, out string title, out bool readOnly)
        {
            title = Path.GetFileName(_files[index]);
            readOnly = false;
            return true;
        }

        /// <summary>
        /// Every file has exactly one history entry.
        /// </summary>
        public bool GetHistoryCount(int index, out int count) { count = 1; return true; }

        public bool GetHistoryInfo(int index, int indexHistory, out string userName, out DateTime date, out string reason)
        {
            User.GetFio(out userName);
            // The entry's date is the file's last write time, and its author is the current user.
            date = File.GetLastWriteTime(_files[index]);
            reason = string.Empty;
            return true;
        }

        /// <summary>
        /// The single history entry opens the file itself.
        /// </summary>
        public bool GetHistoryFile(int index, int indexHistory, out string fileName) { return GetFile(index, out fileName); }
        public bool StartSaveFile(int index, out bool wasChanged) { return StartSaveFile(out wasChanged); }
        public bool FinishSaveFile(int index) { return true; }
        public bool CancelSaveFile(int index) { return true; }
        public bool Refresh() { return true; }
        public bool OnDocumentSigned(int index) { return true; }
    }

    class CurrentUser : IUserExternal
    {
        public string GetLastError() { return string.Empty; }
        /// <summary>
        /// The login and the full name are both the operating-system user name, and the role is
        /// empty.
        /// </summary>
        public bool GetLogin(out string login) { login = Environment.UserName; return true; }
        public bool GetFio(out string fio) { fio = Environment.UserName; return true; }
        public bool GetRole(out string role) { role = string.Empty; return true; }
    }
}
