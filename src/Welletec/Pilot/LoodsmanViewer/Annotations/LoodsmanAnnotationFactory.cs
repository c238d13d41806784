/*
 * Creates the annotation parts for a document viewer on behalf of the given user. GetManager
 * combines the user's proxy, service and adorner helpers bound to the adorner layer of the
 * viewer's content, and a merger into an AnnotationManager. GetModifier wraps an embedded modifier
 * for the file in ILoodsman save calls under the shared lock. GetBuilder returns an embedded
 * builder.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Threading;
using ExternalViewer.Annotations;
using Welletec.Pilot.XpsRender.Annotations;
using Welletec.Pilot.XpsRender.Viewer;
using Visualizer.Tools;

namespace Welletec.Pilot.LoodsmanViewer.Annotations
{
    class LoodsmanAnnotationFactory : IAnnotationFactory
    {
        private readonly IUser _mUser;
        /// <summary>
        /// Protected so that a subclass can build its own modifier over the same file, lock and
        /// dispatcher.
        /// </summary>
        protected readonly string _filePath;
        protected readonly object _lockObject;
        protected readonly ILoodsman _loodsman;
        protected readonly Dispatcher _dispatcher;

        public LoodsmanAnnotationFactory(IUser user, string filePath, object lockObject, ILoodsman loodsman, Dispatcher dispatcher)
        {
            _filePath = filePath;
            _mUser = user;
            _lockObject = lockObject;
            _loodsman = loodsman;
            _dispatcher = dispatcher;
        }

        public IAnnotationManager GetManager(IDocumentViewer documentViewerEx)
        {
            var proxy = new LoodsmanAnnotationProxy(_mUser);
            // The content host's content must be a FrameworkElement, or this cast throws
            // InvalidCastException.
            var frameworkElement = (FrameworkElement)documentViewerEx.GetPartContentHost().Content;
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(frameworkElement);
            // If the viewer is not a DocumentViewerEx, the as-casts hand null to both helpers.
            var annotationServiceHelper = new AnnotationServiceHelper(documentViewerEx as DocumentViewerEx, layer);
            var annotationAdornerHelper = new AnnotationAdornerHelper(documentViewerEx as DocumentViewerEx, layer);
            return new AnnotationManager(documentViewerEx, proxy, annotationServiceHelper, annotationAdornerHelper, new AnnotationMerger(true));
        }

        public virtual IAnnotationModifier GetModifier()
        {
            return new LoodsmanAnnotationModifier(new EmbeddedAnnotationModifier(_filePath), _lockObject, _loodsman, _dispatcher);
        }

        public IAnnotationBuilder GetBuilder(IOnAnnotationLoadListener listener)
        {
            return new EmbeddedAnnotationBuilder(listener);
        }
    }
}
