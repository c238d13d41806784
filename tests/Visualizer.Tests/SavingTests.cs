/*
 * Pins the order RotatorSaver keeps between writing the file and the host save session. The write
 * must happen between Start and Finish, and a failed write must cancel the session instead of
 * finishing it and let the exception through.
 */
using System.Collections.Generic;
using System.IO;
using Visualizer.Tools;
using Xunit;

namespace Visualizer.Tests
{
    public class SavingTests
    {
        [Fact]
        public void RotationIsWrittenBeforeTheSessionFinishes()
        {
            var path = Path.GetTempFileName();
            var contentAtFinish = new List<byte[]>();
            var api = new FakeLoodsmanApi();
            // Snapshots the file when Finish is called, so contentAtFinish[0] equal to {1, 2, 3}
            // shows the rotation was on disk before the session finished.
            api.OnFinish = () => contentAtFinish.Add(File.ReadAllBytes(path));
            var saver = new RotatorSaver(path, new LoodsmanAdapter(api));

            saver.SaveRotation(new MemoryStream(new byte[] { 1, 2, 3 }));

            Assert.Equal(new[] { "Start", "Finish" }, api.Calls);
            Assert.Equal(new byte[] { 1, 2, 3 }, contentAtFinish[0]);
            File.Delete(path);
        }

        [Fact]
        public void FailedRotationWriteCancelsInsteadOfFinishingAndReportsTheFailure()
        {
            var api = new FakeLoodsmanApi();
            // The folder does not exist, so the write throws DirectoryNotFoundException after
            // Start. The expected calls are then Start and Cancel, with no Finish.
            var saver = new RotatorSaver(Path.Combine(Path.GetTempPath(), "missing-folder", "a.xps"), new LoodsmanAdapter(api));

            Assert.Throws<DirectoryNotFoundException>(() => saver.SaveRotation(new MemoryStream(new byte[] { 1 })));

            Assert.Equal(new[] { "Start", "Cancel" }, api.Calls);
        }
    }
}
