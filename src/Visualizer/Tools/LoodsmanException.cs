using System;

namespace Visualizer.Tools
{
    /// <summary>
    /// A host call that returned false, with the host's message.
    /// </summary>
    public class LoodsmanException : Exception
    {
        public LoodsmanException(string message) : base(message)
        {
        }
    }
}
