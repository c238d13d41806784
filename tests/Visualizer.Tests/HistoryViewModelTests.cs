/*
 * Checks how the history model, built over the fake fullscreen data, orders a file's versions,
 * finds the previous version and decides whether a version opens read-only. The constructor gives
 * file 0 three versions whose dates are out of order relative to their host indexes, then loads
 * that file's history. Every test therefore starts from the same list, and the fake viewer records
 * each path it is asked to open.
 */
using System;
using System.Linq;
using Visualizer.Tools;
using Welletec.Pilot.LoodsmanViewer.History;
using Xunit;

namespace Visualizer.Tests
{
    public class HistoryViewModelTests
    {
        private readonly FakeFullScreenData _data = new FakeFullScreenData();
        private readonly FakeViewerModel _viewer = new FakeViewerModel();
        private readonly HistoryViewModel _history;

        public HistoryViewModelTests()
        {
            _data.Files.Add("doc.xps");
            _data.ReadOnly.Add(false);
            _data.Versions.Add(new[]
            {
                new FakeFullScreenData.Version { User = "Петров", Date = new DateTime(2020, 1, 1), Reason = "создан", File = "v0.xps" },
                new FakeFullScreenData.Version { User = "Петров", Date = new DateTime(2020, 3, 1), Reason = "правка", File = "v1.xps" },
                new FakeFullScreenData.Version { User = "Сидоров", Date = new DateTime(2020, 2, 1), Reason = "замечания", File = "v2.xps" },
            }.ToList());
            _history = new HistoryViewModel(new FullScreenDataAdapter(_data), _viewer);
            // Index 0 is the only file added, and the tests read HistoryCollection only after this
            // call has filled it.
            _history.RecieveHistory(0);
        }

        [Fact]
        public void VersionsAreListedNewestDateFirst()
        {
            // Version 1 has the latest date, version 2 the middle one and version 0 the earliest,
            // so newest-first gives 1, 2, 0. Index keeps the host's version index, not the
            // position in the list.
            Assert.Equal(new[] { 1, 2, 0 }, _history.HistoryCollection.Select(item => item.Index));
            Assert.Equal("Сидоров", _history.HistoryCollection[1].UserName);
        }

        [Fact]
        public void PreviousVersionIsTheOneBeforeTheSelectedIndex()
        {
            // Before any version is made current, the test expects an empty string rather than
            // null.
            Assert.Equal(string.Empty, _history.GetPreviousVersion());

            _history.SetCurrentVersion("v2.xps");
            // Previous is counted by host index, not by date: v2 (index 2) gives index 1, which is
            // v1, even though v1 has the later date. v0 at index 0 has nothing before it, so the
            // result is empty.
            Assert.Equal("v1.xps", _history.GetPreviousVersion());

            _history.SetCurrentVersion("v0.xps");
            Assert.Equal(string.Empty, _history.GetPreviousVersion());
        }

        [Fact]
        public void OnlyTheNewestVersionOpensWritable()
        {
            _history.SetCurrentVersion("v2.xps");
            _history.ShowSelectedDocument();
            _history.SetCurrentVersion("v1.xps");
            _history.ShowSelectedDocument();

            // The expected writable version is v2, the last by host index, although v1 has the
            // later date. ReadOnly[0] is false, so the file itself does not force read-only.
            Assert.Equal(new[] { "v2.xps", "v1.xps read-only" }, _viewer.Opened);
        }
    }
}
