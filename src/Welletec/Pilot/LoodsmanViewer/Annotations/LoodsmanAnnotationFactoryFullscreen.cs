/*
 * Fullscreen variant of the annotation factory. It keeps the base manager and builder but returns
 * a modifier that writes annotations into the XPS file directly and reports each save to the
 * fullscreen adapter for the master model's current document.
 */
using System.Windows.Threading;
using Welletec.Pilot.LoodsmanViewer.ViewerModel;
using Welletec.Pilot.XpsRender.Annotations;
using Visualizer.Tools;

namespace Welletec.Pilot.LoodsmanViewer.Annotations
{
    class LoodsmanAnnotationFactoryFullscreen : LoodsmanAnnotationFactory
    {
        private readonly ExternalViewerComparableMasterModel _masterModel;
        private readonly IFullScreenDataAdapter _fullScreenDataAdapter;
        public LoodsmanAnnotationFactoryFullscreen(IUser user, string filePath, object lockObject, ILoodsman loodsman, Dispatcher dispatcher, IFullScreenDataAdapter fullScreenDataAdapter, ExternalViewerComparableMasterModel masterModel = null) : base(user, filePath, lockObject, loodsman, dispatcher)
        {
            // The master model defaults to null and is passed to the modifier as given.
            _masterModel = masterModel;
            _fullScreenDataAdapter = fullScreenDataAdapter;
        }

       
        public override IAnnotationModifier GetModifier()
        {
            return new LoodsmanAnnotationModifierFullscreen(_filePath, _lockObject, _fullScreenDataAdapter,  _dispatcher, _masterModel);
        }
    }
}
