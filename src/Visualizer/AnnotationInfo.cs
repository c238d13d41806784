/*
 * Wraps a WPF Annotation in the renderer's AnnotationInfo and exposes its user name, text and date
 * through IAnnotation, with Login taken from the user name.
 */
using System;
using System.Windows.Annotations;
using Welletec.Pilot.XpsRender.Annotations;

namespace Visualizer
{
    public sealed class AnnotationInfo : IAnnotation
    {
        private readonly Welletec.Pilot.XpsRender.Annotations.AnnotationInfo _annotationInfo;
        public AnnotationInfo(Annotation annotation)
        {
             // The inner object is built once here, and each property reads from it on every
             // access.
             _annotationInfo = new Welletec.Pilot.XpsRender.Annotations.AnnotationInfo(annotation);
        }
        public string Login
        {
            get { return _annotationInfo.UserName; }
        }
        public string Text
        {
            get { return _annotationInfo.AnnotationText; }
        }
        public DateTime Date
        {
            get { return _annotationInfo.AnnotationDate; }
        }
    }
}
