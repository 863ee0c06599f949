namespace Zentevik.EvvaVex.Private.Interfaces.Utilities
{
    /// <summary>
    /// Creates a component by its locator.
    /// </summary>
    public interface IFactory
    {
        object CreateInstance(string ucl);
    }
}

namespace Zentevik.EvvaVex.Private.Interfaces.Utilities.IO
{
    /// <summary>
    /// A source of bytes.
    /// </summary>
    public interface IByteInputStream
    {
        /// <summary>
        /// Reads at most count bytes into buffer at offset; returns the number read, 0 at the end.
        /// </summary>
        int Read(byte[] buffer, int offset, int count);
    }

    /// <summary>
    /// A sink of bytes.
    /// </summary>
    public interface IByteOutputStream
    {
        void Write(byte[] buffer, int offset, int count);
    }
}
