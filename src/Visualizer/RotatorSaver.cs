/*
 * Implements IRotationSaver by writing a rotated stream over one destination file inside an
 * ILoodsman save session. The path and ILoodsman are fixed in the constructor, so every
 * SaveRotation call targets the same file, creating it or truncating it first.
 */
using System.IO;
using Welletec.Pilot.XpsRender.External;
using Visualizer.Tools;

namespace Visualizer
{
    public class RotatorSaver : IRotationSaver
    {
        private readonly string _destFileName;
        private readonly ILoodsman _loodsman;

        public RotatorSaver(string destFileName, ILoodsman loodsman)
        {
            _loodsman = loodsman;
            _destFileName = destFileName;
        }

        public void SaveRotation(Stream rotatedStream)
        {
            // Every started session ends in either FinishSaveFile or CancelSaveFile. An exception
            // while writing cancels the session and is rethrown.
            _loodsman.StartSaveFile();
            try
            {
                using (var destionationStream = File.Open(_destFileName, FileMode.Create, FileAccess.ReadWrite))
                {
                    // CopyTo reads from the stream's current position, so a stream not rewound to
                    // 0 is written only from where it stands.
                    rotatedStream.CopyTo(destionationStream);
                }
                _loodsman.FinishSaveFile();
            }
            catch (System.Exception)
            {
                _loodsman.CancelSaveFile();
                throw;
            }
        }
    }
}
