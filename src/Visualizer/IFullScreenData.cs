/*
 * IUnknown-based interop interface: file count and start index, per-file path and info, history
 * entries addressed by file and history index, save steps named start, finish and cancel, refresh
 * and a signed notification. Most members return a bool with out results.
 */
using System;
using System.Runtime.InteropServices;

namespace Visualizer
{
    [Guid("45987FC6-2B4F-4EFB-ABA5-31681804C637")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFullScreenData
    {
        string GetLastError();
        int GetFileCount();
        int GetFileStartIndex();
        bool GetFile(int index, out string fileName);
        bool GetFileInfo(int index, out string title, out bool readOnly);
        bool GetHistoryCount(int index, out int count);
        bool GetHistoryInfo(int index, int indexHistory, out string userName, out DateTime date, out string reason);
        bool GetHistoryFile(int index, int indexHistory, out string fileName);
        bool StartSaveFile(int index, out bool wasChanged);
        bool FinishSaveFile(int index);
        bool CancelSaveFile(int index);
        bool Refresh();
        bool OnDocumentSigned(int index);
    }
}
