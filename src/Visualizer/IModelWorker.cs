/*
 * Worker that a viewer model delegates to. ExternalViewerNormalModel passes itself to LoadFile,
 * Reload and Clear, forwards Load and SaveAnnotation, and reads the dispatcher, handlers and user
 * from it. Before opening full screen, it calls MakeFullscreenDataAdapter and then reads
 * FullScreenDataAdapter.
 */
using System.IO;
using System.Windows.Threading;
using Welletec.Pilot.XpsRender.Viewer;
using Welletec.Pilot.LoodsmanViewer.Tools;
using Microsoft.Practices.Prism.Commands;
using Visualizer.Tools;
using FileAttributes = System.IO.FileAttributes;


namespace Visualizer
{
    public interface IModelWorker
    {
        void LoadFile(string filePath, bool readOnly, IPreviewModel previewModel, IExternalViewerModel externalViewer);
        void Load(Stream stream);
        void Reload(IExternalViewerModel externalViewer);
        void Clear(IExternalViewerModel externalViewer);
        void SaveAnnotation();
        Dispatcher GetDispatcher();
        void SetFactoriesForModels(IPreviewModel previewModel, string filePath, bool readOnly);
        ILoodsman LoodsmanHandler { get; }
        ILoodsmanApi LoodsmanApiHandler { get; }
        IFullScreenDataAdapter FullScreenDataAdapter { get; }
        IUserExternal UserExternal { get; }
        int GetSignatureCount();
        ISignature GetSignature(int index);
        void MakeFullscreenDataAdapter();
    }
}
