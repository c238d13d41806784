/*
 * Contract for a preview model that exposes signature, annotation and XPS render view models,
 * loads from a stream, clears, and accepts a rotation saver.
 */
using System.IO;
using Welletec.Pilot.XpsRender.External;
using Welletec.Pilot.XpsRender.Signatures;
using Welletec.Pilot.XpsRender.Annotations;
using Welletec.Pilot.XpsRender.Viewer;

namespace Visualizer
{
    public interface IBasePreviewModel
    {
        ISignatureViewModel SignatureViewModel { get; }
        IAnnotationViewModel AnnotationViewModel { get; }
        XpsRenderViewModel XpsRenderViewModel { get; }

        void SetRotationSaver(IRotationSaver rotatorSaver);
        void Load(Stream stream);
        void Clear();
    }
}
