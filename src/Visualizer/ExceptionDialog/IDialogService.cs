/*
 * Contract for showing an exception, with a settable parent window handle.
 */
using System;

namespace Visualizer.ExceptionDialog
{
    public interface IDialogService
    {
        void ShowException(Exception exception);
        void SetParentWindow(IntPtr windowHandler);
    }
}
