// Stand-in for the maker's printing part (Welletec.Pilot.XpsRender.Printer): the print dialog
// and its model keep what they are given; printing itself is not done here.
using System.IO;
using System.Windows;
using Welletec.Pilot.XpsRender.Viewer;

namespace Welletec.Pilot.XpsRender.Printer
{
    public class PrintManager
    {
    }

    public interface IPrintDialogFactory
    {
        Window CreateView(IDocumentViewer documentViewer);
    }

    public class CustomPrintDialogViewModel
    {
        public CustomPrintDialogViewModel(IDocumentViewer documentViewer, Stream document, object lockObject)
        {
        }
    }

    public class CustomPrintDialogView : Window
    {
        public CustomPrintDialogViewModel ViewModel
        {
            get { return DataContext as CustomPrintDialogViewModel; }
            set { DataContext = value; }
        }
    }
}
