/*
 * Runs the directory trackers on a fresh temporary folder that has one subfolder. In each test,
 * Track attaches a handler and starts the tracker, then the test writes files and waits on a
 * shared event that the handler sets. The subtree tracker must report a file written in the
 * subfolder. The top-folder tracker must report only the file in the folder itself. A tracker
 * stopped while its delay is still running must report nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using MelvoMex.FileSystem;
using Xunit;

namespace Beldaza.Tests.MelvoMex
{
    /// <summary>
    /// The trackers that 002's realtime file services start: a new file is reported after the
    /// delay, a stopped tracker reports nothing more.
    /// </summary>
    public class FileCreationTrackerTests : IDisposable
    {
        private readonly string m_folder = TestFolder.Create("mm-tracker");
        private readonly List<string> m_created = new List<string>();
        /// <summary>
        /// Set by the Created handler on each report, so a test can block on it with a timeout
        /// instead of polling m_created.
        /// </summary>
        private readonly ManualResetEvent m_reported = new ManualResetEvent(false);

        public FileCreationTrackerTests()
        {
            Directory.CreateDirectory(Path.Combine(m_folder, "sub"));
        }

        public void Dispose()
        {
            TestFolder.Delete(m_folder);
        }

        /// <summary>
        /// The handler is attached before StartTrack, so no report can arrive with nobody
        /// listening. m_created is locked because the handler may run on another thread while the
        /// test reads the list.
        /// </summary>
        private void Track(FileCreationTracker tracker)
        {
            tracker.Created += (sender, e) =>
            {
                lock (m_created) m_created.Add(e.FullPath);
                m_reported.Set();
            };
            tracker.StartTrack();
        }

        [Fact]
        public void NewFilesAreReportedAfterTheDelayFromTheWatchedFolders()
        {
            using (var tracker = new SimpleDirectorySubtreeFileCreationTracker(m_folder) { DelayInMilliseconds = 300 })
            {
                Track(tracker);
                string file = Path.Combine(m_folder, "sub", "raa01.asc");
                File.WriteAllText(file, "1");

                Assert.True(m_reported.WaitOne(10000));
                lock (m_created) Assert.Contains(file, m_created);
            }
        }

        [Fact]
        public void TopFolderTrackerIgnoresSubfolders()
        {
            using (var tracker = new SimpleDirectoryFileCreationTracker(m_folder) { DelayInMilliseconds = 100 })
            {
                Track(tracker);
                File.WriteAllText(Path.Combine(m_folder, "sub", "ignored.asc"), "1");
                string file = Path.Combine(m_folder, "raa02.asc");
                File.WriteAllText(file, "2");

                Assert.True(m_reported.WaitOne(10000));
                // Waits well past the 100 ms delay, so a late report for the subfolder file would
                // already be in the list when it is compared.
                Thread.Sleep(1500);
                lock (m_created) Assert.Equal(new[] { file }, m_created.ToArray());
            }
        }

        [Fact]
        public void StoppedTrackerDropsTheEventsItStillHolds()
        {
            var tracker = new SimpleDirectoryFileCreationTracker(m_folder) { DelayInMilliseconds = 2500 };
            Track(tracker);
            File.WriteAllText(Path.Combine(m_folder, "raa03.asc"), "3");
            // 1500 ms into the 2500 ms delay, the file's event is still held when StopTrack runs.
            // The next 2500 ms wait then covers the moment it would have been reported, about 1000
            // ms later.
            Thread.Sleep(1500);

            tracker.StopTrack();

            Assert.False(m_reported.WaitOne(2500));
        }
    }
}
