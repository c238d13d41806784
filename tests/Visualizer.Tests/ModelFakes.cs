/*
 * A viewer model and preview that record what the worker and the history ask of them. OpenFile
 * logs each path, adding " read-only" when so opened. The factory getters log the lock object they
 * were given and return null. Preview exposes a FakePreview that keeps a copy of whatever stream
 * it is loaded with.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Threading;
using Visualizer.Tools;
using Welletec.Pilot.Core;
using Welletec.Pilot.XpsRender.Annotations;
using Welletec.Pilot.XpsRender.External;
using Welletec.Pilot.XpsRender.Printer;
using Welletec.Pilot.XpsRender.Signatures;
using Welletec.Pilot.XpsRender.Viewer;

namespace Visualizer.Tests
{
    /// <summary>A viewer model that records what the worker and the history ask of it.</summary>
    class FakeViewerModel : IExternalViewerModel
    {
        public readonly List<string> Opened = new List<string>();
        public readonly List<object> FactoryLocks = new List<object>();
        public readonly FakePreview PreviewModel = new FakePreview();

        public IPreviewModel Preview { get { return PreviewModel; } }
        public void Clear() { }
        public void SaveAnnotations() { }
        /// <summary>
        /// The suffix format is what HistoryViewModelTests compares against, for example "v1.xps
        /// read-only".
        /// </summary>
        public void OpenFile(string filePath, bool readOnly) { Opened.Add(filePath + (readOnly ? " read-only" : "")); }

        public void InitModel(AnnotationHandler annotationHandler, SignatureHandler signatureHandler,
            PrintManager printManager, PrinterDialogFactory printerDialogFactory, Dispatcher dispatcher)
        {
        }

        public IAnnotationFactory GetAnnotationFactory(IUser user, string filepath, object lockObject, ILoodsman loodsman, Dispatcher dispatcher)
        {
            // An empty FactoryLocks list means no annotation or signature factory was requested;
            // ModelWorkerTests relies on that.
            FactoryLocks.Add(lockObject);
            return null;
        }

        public ISignatureFactory GetSignatureFactory(IUser user, string filepath, object lockObject, ILoodsman loodsman, Dispatcher dispatcher)
        {
            FactoryLocks.Add(lockObject);
            return null;
        }
    }

    class FakePreview : IPreviewModel
    {
        public byte[] Loaded;
        public IRotationSaver RotationSaver;

        public IAnnotationViewModel AnnotationViewModel { get; set; }
        public ISignatureViewModel SignatureViewModel { get; set; }
        public int SelectedTabIndex { get; set; }

        public void Load(Stream stream)
        {
            // Copies from the stream's current position to its end into a byte array, so the bytes
            // can be compared after the caller is done with the stream.
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            Loaded = copy.ToArray();
        }

        /// <summary>
        /// Loaded is null both before any load and after Clear, so a null value alone cannot tell
        /// these apart.
        /// </summary>
        public void Clear() { Loaded = null; }
        /// <summary>
        /// Recorded so a test can check that none was set, for example when a file is loaded
        /// read-only.
        /// </summary>
        public void SetRotationSaver(IRotationSaver rotationSaver) { RotationSaver = rotationSaver; }
        public void AddUpdateMask(EUpdateFlag flag) { }
    }
}
