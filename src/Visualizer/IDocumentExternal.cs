/*
 * Per-index document queries plus save steps named start, finish and cancel, each returning a bool
 * with results in out parameters; Refresh returns nothing.
 */
namespace Visualizer
{
    public interface IDocumentExternal
    {
        string GetLastError();
        
        bool GetDocumentsCount(out int count);

        bool GetDocunentSelectedIndex(out int startIndex);

        bool GetDocumentActualVersion(int index, out string fileName);

        bool GetDocumentInfo(int index, out string title, out bool readOnly);

        bool StartSaveDocument(int index, out bool wasChanged);

        bool FinishSaveDocument(int index);

        bool CancelSaveDocument(int index);

        void Refresh();
    }
}
