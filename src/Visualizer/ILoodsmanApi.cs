/*
 * IUnknown-based interop interface offering change and signing notifications, users for signature
 * definitions, an int window handle, full-screen data, and save steps named start, finish and
 * cancel.
 */
using System.Runtime.InteropServices;

namespace Visualizer
{
    [Guid("E11B172A-6FC4-4F28-86B3-DFE625535645")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILoodsmanApi
    {
        string GetLastError();

        bool OnDocumentChanged();

        bool OnDocumentSigned();

        bool GetUsersForSignatureDefinitions(out IUserCollectionHolderExternal userCollectionHolder);

        bool GetWindowHandle(out int windowHandler);

        IFullScreenData GetFullScreenData();

        bool StartSaveFile(out bool WasChanged);

        bool FinishSaveFile();

        bool CancelSaveFile();
    }

}
