// Stand-in for the maker's annotation engine (Welletec.Pilot.XpsRender.Annotations). The store
// keeps annotations in the XPS package with WPF's own XmlStreamStore; the rest only keeps what it
// is given, since showing annotations is the real renderer's work.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows.Annotations;
using System.Windows.Annotations.Storage;
using System.Windows.Documents;
using Welletec.Pilot.XpsRender.Viewer;

namespace Welletec.Pilot.XpsRender.Annotations
{
    public interface IAnnotationViewModel
    {
    }

    /// <summary>Gives the renderer the factory of the document it shows.</summary>
    public class AnnotationHandler
    {
        public IAnnotationFactory Factory { get; set; }

        /// <summary>
        /// Hands the annotations changed in the renderer to the factory's modifier; the stand-in
        /// renderer edits none, so there is nothing to hand on.
        /// </summary>
        public void SaveAnnotations()
        {
        }
    }

    public interface IAnnotationFactory
    {
        IAnnotationManager GetManager(IDocumentViewer documentViewer);
        IAnnotationModifier GetModifier();
        IAnnotationBuilder GetBuilder(IOnAnnotationLoadListener listener);
    }

    public interface IAnnotationManager
    {
    }

    public interface IAnnotationModifier
    {
        void SaveToDb(IEnumerable<Annotation> annotations);
        void DeleteFromDb(Annotation annotation);
    }

    public interface IAnnotationBuilder
    {
    }

    public interface IOnAnnotationLoadListener
    {
    }

    public interface IAnnotationProxy
    {
        string GetUserName();
        string GetUserMark();
        Guid GetUserId();
        bool CanUserEdit(Annotation annotation);
    }

    public class AnnotationServiceHelper
    {
        public AnnotationServiceHelper(DocumentViewerEx documentViewer, AdornerLayer layer)
        {
        }
    }

    public class AnnotationAdornerHelper
    {
        public AnnotationAdornerHelper(DocumentViewerEx documentViewer, AdornerLayer layer)
        {
        }
    }

    public class AnnotationMerger
    {
        public AnnotationMerger(bool mergeByAuthor)
        {
        }
    }

    public class AnnotationManager : IAnnotationManager
    {
        public AnnotationManager(IDocumentViewer documentViewer, IAnnotationProxy proxy, AnnotationServiceHelper serviceHelper,
            AnnotationAdornerHelper adornerHelper, AnnotationMerger merger)
        {
        }
    }

    public class EmbeddedAnnotationBuilder : IAnnotationBuilder
    {
        public EmbeddedAnnotationBuilder(IOnAnnotationLoadListener listener)
        {
        }
    }

    /// <summary>Saves annotations into the XPS file itself.</summary>
    public class EmbeddedAnnotationModifier : IAnnotationModifier
    {
        private readonly string _filePath;

        public EmbeddedAnnotationModifier(string filePath)
        {
            _filePath = filePath;
        }

        public void SaveToDb(IEnumerable<Annotation> annotations)
        {
            using (var package = Package.Open(_filePath, FileMode.Open, FileAccess.ReadWrite))
            using (var store = new AnnotationsStore(package))
            {
                foreach (var annotation in annotations)
                {
                    store.DeleteAnnotation(annotation, true);
                    store.AddAnnotation(annotation, true);
                }
            }
        }

        public void DeleteFromDb(Annotation annotation)
        {
            using (var package = Package.Open(_filePath, FileMode.Open, FileAccess.ReadWrite))
            using (var store = new AnnotationsStore(package))
            {
                store.DeleteAnnotation(annotation, true);
            }
        }
    }

    /// <summary>
    /// The annotations of an XPS package, kept in one package part. Changes are written when the
    /// store is disposed.
    /// </summary>
    public class AnnotationsStore : IDisposable
    {
        private static readonly Uri PartUri = new Uri("/Annotations/Annotations.xml", UriKind.Relative);
        private readonly Package _package;
        private readonly Package _ownPackage;
        private readonly Stream _partStream;
        private readonly XmlStreamStore _store;

        public AnnotationsStore(Stream stream, FileAccess access)
            : this(Package.Open(stream, FileMode.Open, access))
        {
            _ownPackage = _package;
        }

        public AnnotationsStore(Package package)
        {
            _package = package;
            var part = package.PartExists(PartUri)
                ? package.GetPart(PartUri)
                : package.FileOpenAccess == FileAccess.Read ? null : package.CreatePart(PartUri, "text/xml");
            _partStream = part == null ? new MemoryStream() : part.GetStream();
            _store = new XmlStreamStore(_partStream);
        }

        public IList<Annotation> GetAnnotations()
        {
            return _store.GetAnnotations();
        }

        public Annotation GetAnnotation(Annotation annotation)
        {
            return _store.GetAnnotation(annotation.Id);
        }

        public void AddAnnotation(Annotation annotation, bool resetAnnotationsVisualization)
        {
            _store.AddAnnotation(annotation);
        }

        public void DeleteAnnotation(Annotation annotation, bool resetAnnotationsVisualization)
        {
            _store.DeleteAnnotation(annotation.Id);
        }

        public void Dispose()
        {
            _store.Flush();
            _partStream.Dispose();
            if (_ownPackage != null)
                _ownPackage.Close();
        }
    }

    /// <summary>What the host is told of one annotation.</summary>
    public class AnnotationInfo
    {
        public AnnotationInfo(Annotation annotation)
        {
            UserName = annotation.Authors.FirstOrDefault();
            AnnotationDate = annotation.LastModificationTime;
            AnnotationText = string.Concat(annotation.Cargos.SelectMany(cargo => cargo.Contents).Select(content => content.InnerText));
        }

        public string UserName { get; private set; }
        public string AnnotationText { get; private set; }
        public DateTime AnnotationDate { get; private set; }
    }
}
