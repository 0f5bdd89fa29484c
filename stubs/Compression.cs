// Stand-in for the maker's Zenlelio.WELVIREL.PiWeb.Common.IO.Compression library, which can't be had here.
using System;
using System.IO.Compression;

namespace Zenlelio.WELVIREL.PiWeb.Common.IO.Compression
{
    /// <summary>
    /// Helper methods for ZIP archives.
    /// </summary>
    public static class ZipArchiveExtensions
    {
        private static readonly DateTimeOffset StableTime = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);

        /// <summary>
        /// Creates an entry with a fixed time stamp, so that the same data saved twice gives the same archive.
        /// </summary>
        public static ZipArchiveEntry CreateStableEntry(this ZipArchive archive, string entryName, CompressionLevel compressionLevel = CompressionLevel.Optimal)
        {
            var entry = archive.CreateEntry(entryName, compressionLevel);
            entry.LastWriteTime = StableTime;
            return entry;
        }
    }
}
