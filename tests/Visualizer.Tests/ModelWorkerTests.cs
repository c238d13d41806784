/*
 * Checks that loading a read-only file through ModelWorker hands the file's bytes to the preview,
 * sets no rotation saver and requests no annotation or signature factory.
 */
using System.IO;
using System.Windows.Threading;
using Xunit;

namespace Visualizer.Tests
{
    public class ModelWorkerTests
    {
        [Fact]
        public void ReadOnlyFileIsLoadedWithNothingThatWrites()
        {
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[] { 7, 8 });
            var model = new FakeViewerModel();
            var worker = new ModelWorker(Dispatcher.CurrentDispatcher, new FakeLoodsmanApi(), new FakeUser());

            worker.LoadFile(path, true, model.Preview, model);

            Assert.Equal(new byte[] { 7, 8 }, model.PreviewModel.Loaded);
            Assert.Null(model.PreviewModel.RotationSaver);
            Assert.Empty(model.FactoryLocks);
            File.Delete(path);
        }
    }
}
