/*
 * A plugin that reads the annotations stored in a file and exposes them by count and index. Open
 * opens the file for reading and writing, wraps each stored annotation in an AnnotationInfo and
 * keeps that list after the streams close, and Close empties it. Open must run before the other
 * calls, because the list is only created there.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Annotations;
using Welletec.Pilot.XpsRender.Annotations;
using Proxy.Net;
using Proxy.Net.CrossPlatform;

namespace Visualizer
{
    [Plugin]
    public class XpsAnnotations : NonVisualPlugin, IXpsAnnotations, IHYCrossPlatformInterface
    {
        private List<AnnotationInfo> _annotationsList;
        public void Open(string fileName)
        {
            using (var fs = File.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
            using (var annotationsStore = new AnnotationsStore(fs, FileAccess.ReadWrite))
            {
                LoadAnnotationList(annotationsStore.GetAnnotations());
            }
        }

        public void Close()
        {
            _annotationsList.Clear();
        }

        public int GetAnnotationsCount()
        {
            return _annotationsList.Count();
        }

        public IAnnotation GetAnnotation(int index)
        {
            // An index outside 0 to count minus 1 makes the list indexer throw
            // ArgumentOutOfRangeException.
            return _annotationsList[index];
        }

        private void LoadAnnotationList(IEnumerable<Annotation> annotations)
        {
            _annotationsList = new List<AnnotationInfo>();
            foreach (var annotation in annotations)
            {
                _annotationsList.Add(new AnnotationInfo(annotation));
            }
        }
    }
}
