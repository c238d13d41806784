/*
 * Builds a new print dialog window for a document viewer on each call. All dialogs from one
 * factory share one lock object and load the shared generic resources. Each is owned by the window
 * handle given to the constructor, and with IntPtr.Zero a dialog has no owner.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Welletec.Pilot.LoodsmanViewer.Tools;
using Welletec.Pilot.XpsRender;
using Welletec.Pilot.XpsRender.Printer;
using Welletec.Pilot.XpsRender.Viewer;

namespace Visualizer.Tools
{
    public class PrinterDialogFactory : IPrintDialogFactory
    {
        private readonly IntPtr handler;
        private readonly object lockObj = new object();

        public PrinterDialogFactory(IntPtr handler)
        {
            this.handler = handler;
        }

        public Window CreateView(IDocumentViewer documentViewerEx)
        {
            var view = new CustomPrintDialogView
            {
                ViewModel = new CustomPrintDialogViewModel(documentViewerEx, documentViewerEx.FullXpsStream, lockObj)
            };
            view.Resources.MergedDictionaries.Add(ApplicationGenericResources.Instance);
            new WindowInteropHelper(view) { Owner = handler };
            return view;
        }
    }
}
