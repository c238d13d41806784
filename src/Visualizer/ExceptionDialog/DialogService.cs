/*
 * Shows a modal exception dialog whose view model is built from the executing assembly and the
 * exception, owned by the native window handle given earlier to SetParentWindow.
 */
using System;
using System.Reflection;
using System.Windows.Interop;
using Welletec.Pilot.VisualElements.Dialogs;

namespace Visualizer.ExceptionDialog
{
    class DialogService : IDialogService
    {
        private IntPtr _windowHandler;
        public void ShowException(Exception exception)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var dlg = new Welletec.Pilot.VisualElements.Dialogs.ExceptionDialog()
            {
                DataContext = new ExceptionDialogViewModelBuilder(assembly).Exception(exception, null)
            };
            var window = new WindowInteropHelper(dlg);
            // If SetParentWindow was never called, the handle is still IntPtr.Zero and the dialog
            // gets no owner.
            window.Owner = _windowHandler;
            dlg.ShowDialog();
        }
        public void SetParentWindow(IntPtr windowHandler)
        {
            _windowHandler = windowHandler;
        }
    }
}
