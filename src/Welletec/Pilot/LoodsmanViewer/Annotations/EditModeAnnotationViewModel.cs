/*
 * A view model for edit mode that loads nothing and reports that there are no annotations, that
 * annotations are hidden and that the annotation service has already started. It is built on a
 * plain handler and an empty loading changer.
 */
using System.Windows.Annotations;
using Welletec.Pilot.XpsRender.Annotations;
using Welletec.Pilot.XpsRender.Viewer;

namespace Welletec.Pilot.LoodsmanViewer.Annotations
{
    class EditModeAnnotationViewModel : AnnotationViewModel
    {
        public EditModeAnnotationViewModel() : base(new AnnotationHandler(), new EmptyLoadingChanger()) { }

        public override void Load(IDocumentViewer documentViewer) { }

        public override bool HasAnnotations
        {
            get { return false; }
        }

        public override bool AnnotationsVisible
        {
            get { return false; }
        }

        public override bool IsAnnotationServiceStarted
        {
            get { return true; }
        }
    }
}
