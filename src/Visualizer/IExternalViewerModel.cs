/*
 * Contract for the model behind an external viewer, implemented by ExternalViewerNormalModel. In
 * that implementation, InitModel builds the preview model that Preview returns. OpenFile saves
 * annotations when a document is shown and reloads through the model worker before loading the new
 * file. The two factory methods build annotation and signature factories from a user, file path,
 * lock object, ILoodsman and dispatcher.
 */
using System.Windows;
using Welletec.Pilot.VisualElements.Themes;
using Welletec.Pilot.VisualElements.Tools;
using Welletec.Pilot.XpsRender;
using Welletec.Pilot.XpsRender.Annotations;
using Welletec.Pilot.XpsRender.External;
using Welletec.Pilot.XpsRender.Printer;
using Welletec.Pilot.XpsRender.Signatures;
using Welletec.Pilot.XpsRender.Viewer;
using Visualizer.Tools;
using IUser = Visualizer.Tools.IUser;


namespace Visualizer
{
    public interface IExternalViewerModel
    {
        IPreviewModel Preview { get; }
        void Clear();

        void SaveAnnotations();
        void OpenFile(string filePath, bool readOnly);

        void InitModel(AnnotationHandler annotationHandler, SignatureHandler signatureHandler,
            PrintManager printManager, PrinterDialogFactory printerDialogFactory,
            System.Windows.Threading.Dispatcher dispatcher);

        IAnnotationFactory GetAnnotationFactory(IUser user, string filepath, object lockObject, ILoodsman loodsman, System.Windows.Threading.Dispatcher dispatcher);
        ISignatureFactory GetSignatureFactory(IUser user, string filepath, object lockObject, ILoodsman loodsman, System.Windows.Threading.Dispatcher dispatcher);
    }
}
