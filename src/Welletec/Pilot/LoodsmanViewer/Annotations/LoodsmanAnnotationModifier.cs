/*
 * Brackets every annotation save or delete on the embedded modifier with ILoodsman file-save
 * calls, under a lock shared with other writers. StartSaveFile comes first. FinishSaveFile follows
 * on success, and on any exception CancelSaveFile is called and the exception is rethrown.
 * SaveToDb runs its work on the dispatcher thread, while DeleteFromDb runs on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Annotations;
using System.Windows.Threading;
using Welletec.Pilot.XpsRender.Annotations;
using Visualizer.Tools;

namespace Welletec.Pilot.LoodsmanViewer.Annotations
{
    public class LoodsmanAnnotationModifier : IAnnotationModifier
    {
        private readonly object _lockObject;
        private readonly ILoodsman _loodsman;
        private readonly Dispatcher _dispatcher;
        private readonly IAnnotationModifier _saver;

        public LoodsmanAnnotationModifier(IAnnotationModifier embeddedModifier, object lockObject, ILoodsman loodsman, Dispatcher dispatcher)
        {
            _lockObject = lockObject;
            _loodsman = loodsman;
            _dispatcher = dispatcher;
            _saver = embeddedModifier;
        }

        public void SaveToDb(IEnumerable<Annotation> annotations)
        {
            // Invoke is synchronous, so the caller blocks until the save has finished.
            _dispatcher.Invoke(new Action(() => { SaveToDbInternal(annotations); }));
        }
        private void SaveToDbInternal(IEnumerable<Annotation> annotations)
        {
            lock (_lockObject)
            {
                _loodsman.StartSaveFile();
                try
                {
                    _saver.SaveToDb(annotations);
                }
                catch (Exception)
                {
                    _loodsman.CancelSaveFile();
                    throw;
                }

                // Finish is reached only when the embedded save did not throw, so exactly one of
                // Finish or Cancel follows each Start.
                _loodsman.FinishSaveFile();
            }
        }

        public void DeleteFromDb(Annotation annotation)
        {
            lock (_lockObject)
            {
                _loodsman.StartSaveFile();
                try
                {
                    _saver.DeleteFromDb(annotation);
                }
                catch (Exception)
                {
                    _loodsman.CancelSaveFile();
                    throw;
                }
                _loodsman.FinishSaveFile();
            }
        }
    }
}
