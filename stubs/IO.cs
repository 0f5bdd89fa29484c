// Stand-in for the maker's Zenlelio.WELVIREL.PiWeb.Common.IO library, which can't be had here.
// Holds only the members that the serialization library calls; the buffers keep their bytes in one array.
using System;
using System.IO;

namespace Zenlelio.WELVIREL.PiWeb.Common.IO
{
    /// <summary>
    /// Bytes held in memory.
    /// </summary>
    public class ChunkedMemoryBuffer
    {
        internal readonly byte[] _Data;

        public ChunkedMemoryBuffer(byte[] data)
        {
            _Data = (byte[])data.Clone();
        }

        public ChunkedMemoryBuffer(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                _Data = memory.ToArray();
            }
        }

        public int Length => _Data.Length;

        public void WriteToStream(Stream stream)
        {
            stream.Write(_Data, 0, _Data.Length);
        }

        public Stream ToStream()
        {
            return new MemoryStream(_Data, false);
        }
    }

    /// <summary>
    /// A stream that is written into memory, or that reads a <see cref="ChunkedMemoryBuffer"/>.
    /// </summary>
    public class ChunkedMemoryStream : MemoryStream
    {
        public ChunkedMemoryStream()
        {
        }

        public ChunkedMemoryStream(ChunkedMemoryBuffer buffer)
            : base(buffer._Data, false)
        {
        }

        public ChunkedMemoryBuffer ToBuffer()
        {
            return new ChunkedMemoryBuffer(ToArray());
        }
    }

    /// <summary>
    /// A memory buffer together with the MD5 hash of its content, if that is known.
    /// </summary>
    public class HashedMemoryBuffer
    {
        public HashedMemoryBuffer(ChunkedMemoryBuffer buffer, Guid? md5)
        {
            Buffer = buffer;
        }

        public ChunkedMemoryBuffer Buffer { get; }

        public int Length => Buffer.Length;
    }
}
