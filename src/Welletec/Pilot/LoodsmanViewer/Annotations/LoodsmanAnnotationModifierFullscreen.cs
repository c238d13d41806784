/*
 * Saves and deletes annotations in the XPS package at the given path instead of going through an
 * embedded modifier. Both operations take the shared lock and read the document index from the
 * master model once. That same index is used for the start call and for the finish or cancel call,
 * so a change of current document in the middle of a write cannot split them. Saving goes through
 * the dispatcher and opens the file as an XpsDocument, while deleting runs on the caller's thread
 * and opens the path as a Package.
 */
using Welletec.Pilot.XpsRender.Annotations;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Windows.Annotations;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using Welletec.Pilot.LoodsmanViewer.ViewerModel;
using Welletec.Pilot.XpsRender;
using Visualizer.Tools;

namespace Welletec.Pilot.LoodsmanViewer.Annotations
{
    /// <summary>
    /// Writes annotations straight into the XPS file. Each write runs under the shared lock and is
    /// bracketed by the adapter's start call and its finish call, or its cancel call when the write
    /// fails, for the current document.
    /// </summary>
    class LoodsmanAnnotationModifierFullscreen : IAnnotationModifier
    {
        private readonly string _filePath;
        private readonly object _lockObject;
        private readonly IFullScreenDataAdapter _fullScreenDataAdapter;
        private readonly Dispatcher _dispatcher;
        private readonly ExternalViewerComparableMasterModel _masterModel;

        public LoodsmanAnnotationModifierFullscreen(string filePath, object lockObject, IFullScreenDataAdapter fullScreenDataAdapter, Dispatcher dispatcher, ExternalViewerComparableMasterModel masterModel)
        {
            // A null or empty path is rejected at construction, before any save could try to open
            // it.
            if (String.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException(LocalizationResources.PathIsNullOrEmpty);
            }
            _filePath = filePath;
            _lockObject = lockObject;
            _fullScreenDataAdapter = fullScreenDataAdapter;
            _dispatcher = dispatcher;
            _masterModel = masterModel;
        }
        public void SaveToDb(IEnumerable<Annotation> annotations)
        {
            _dispatcher.Invoke(new Action(() => { SaveToDbInternal(annotations); }));
        }
        private void SaveToDbInternal(IEnumerable<Annotation> annotations)
        {
            lock (_lockObject)
            {
                var docIndex = _masterModel.CurrentDocIndex;
                _fullScreenDataAdapter.StartSaveFile(docIndex);
                try
                {
                    using (var doc = new XpsDocument(_filePath, FileAccess.ReadWrite))
                    {
                        // The store is built on the package found in PackageStore under the
                        // document's absolute URI, so it works on the package that the open
                        // XpsDocument holds.
                        using (var annotationsStore = new AnnotationsStore(PackageStore.GetPackage(new Uri(doc.Uri.AbsoluteUri, UriKind.Absolute))))
                        {
                            foreach (var annotation in annotations)
                            {
                                bool resetAnnotationsVisualization = true;
                                // An annotation already in the store is deleted and then added
                                // again, so saving replaces the stored copy instead of adding a
                                // second one, while a new annotation is simply added.
                                if (annotationsStore.GetAnnotation(annotation) != null)
                                {
                                    annotationsStore.DeleteAnnotation(annotation, resetAnnotationsVisualization);
                                }
                                annotationsStore.AddAnnotation(annotation, resetAnnotationsVisualization);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    _fullScreenDataAdapter.CancelSaveFile(docIndex);
                    throw;
                }
                // Finish runs only after the store and the document have been disposed without
                // error, so the file is closed before the adapter is told the save is done.
                _fullScreenDataAdapter.FinishSaveFile(docIndex);
            }
        }
        public void DeleteFromDb(Annotation annotation)
        {
            lock (_lockObject)
            {
                var docIndex = _masterModel.CurrentDocIndex;
                _fullScreenDataAdapter.StartSaveFile(docIndex);
                try
                {
                    // Deleting opens the path directly as a Package instead of through XpsDocument
                    // as the save does.
                    using (var fs = Package.Open(_filePath, FileMode.Open, FileAccess.ReadWrite))
                    {
                        using (var annotationsStore = new AnnotationsStore(fs))
                        {
                            bool resetAnnotationsVisualization = true;
                            annotationsStore.DeleteAnnotation(annotation, resetAnnotationsVisualization);
                        }
                    }
                }
                catch (Exception)
                {
                    _fullScreenDataAdapter.CancelSaveFile(docIndex);
                    throw;
                }
                _fullScreenDataAdapter.FinishSaveFile(docIndex);
            }
        }
    }
}
