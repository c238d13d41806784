/*
 * Implemented by ExternalViewerNormalModel, which forwards Load to its model worker.
 */
using System.IO;

namespace Visualizer
{
    public interface ISignatureLoader
    {
        void Load(Stream stream);
    }
}
