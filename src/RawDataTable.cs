/*
 * Keeps a table of binary data entries keyed by Guid and stores it in a ZIP archive as an XML
 * index plus one ZIP entry per concrete payload. The CreateEntry overloads add entries, but return
 * an existing entry when its name and its content or object match. SaveToZip first compacts the
 * table, so duplicates become ReferenceRawDataEntry objects that point straight at one concrete
 * entry, and then writes the index and the payloads. The ReadFromZip overloads clear the table,
 * read the index, copy each concrete payload into memory in parallel through a pool of archives,
 * and then rebuild the references.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Zenlelio.WELVIREL.PiWeb.Common.Collections;
using Zenlelio.WELVIREL.PiWeb.Common.IO;
using Zenlelio.WELVIREL.PiWeb.Common.IO.Compression;
using Zenlelio.WELVIREL.PiWeb.Common.Strings;

namespace Zenlelio.WELVIREL.PiWeb.Serialization.Xml
{
	/// <summary>
	/// This class encodes and decodes binary data.<br />
	/// Data can be encoded with several callbacks.<br />
	/// </summary>
	public sealed class RawDataTable
	{
		/// <summary>
		/// 16 KiB, used as the FileStream buffer size in CreateZipArchive.
		/// </summary>
		internal const int DefaultBufferSize = 16 * 1024;

		/// <summary>
		/// Folder prefix of the payload entries inside the ZIP, always ending in a slash.
		/// </summary>
		private readonly string _Prefix;

		//This is a name of file.
		private readonly string _DataFile;

		/// <summary>
		/// Holds every entry, concrete or reference, under its own Key; a reference keeps its own
		/// key so that holders of that Guid still resolve it after compaction.
		/// </summary>
		private readonly Dictionary<Guid, RawDataEntry> _GuidTable = new Dictionary<Guid, RawDataEntry>();

		/// <summary>
		/// With the default prefix, payloads go under "BinaryData/" and the index is
		/// "BinaryData.xml".
		/// </summary>
		internal RawDataTable(string prefix = "BinaryData")
		{
			_Prefix = prefix + "/";
			_DataFile = prefix + ".xml";
		}

		/// <summary>Returns the entry with the given key or null.</summary>
		public RawDataEntry this[Guid key]
		{
			get
			{
				RawDataEntry value;
				// Unknown keys give null rather than an exception, which ReadableNode relies on
				// when a RawDataRef points nowhere.
				return _GuidTable.TryGetValue(key, out value) ? value : null;
			}
		}

		public int Count { get { return _GuidTable.Count; } }

		/// <summary>
		/// Create a data entry by copying the content of the byte array. </summary>
		public RawDataEntry CreateEntry(string name, byte[] data)
		{
			var guid = Guid.NewGuid();

			// A missing name falls back to the current count, e.g. "3" when the table holds three
			// entries; this default is not made unique here, and GenerateFilename handles clashes
			// when saving.
			if (string.IsNullOrEmpty(name))
				name = Count.ToString(CultureInfo.InvariantCulture);

			// Built before the search so its checksum can be compared; it is only stored if no
			// match is found.
			var temporaryEntry = new BufferRawDataEntry(guid, name, string.Empty, data, true);

			// Check if we already have an identical entry and return the reference to the existing one...
			foreach (var bufferEntry in _GuidTable.Values.OfType<BufferRawDataEntry>())
			{
				// First check if the names are equal to avoid unnecessary but time-consuming MD5 checksum computations.
				if (string.Equals(bufferEntry.Name, name, StringComparison.Ordinal) && bufferEntry.ComputeMD5() == temporaryEntry.ComputeMD5())
					return bufferEntry;
			}

			// ... or add the new one
			_GuidTable[temporaryEntry.Key] = temporaryEntry;
			return temporaryEntry;
		}

		/// <summary>
		/// Create a data entry. Holds the reference of the object. Must not be changed as long as this instance is in use. Is serialized by calling the callback. Offers optional optimization possibilities.<br />
		/// </summary>
		public RawDataEntry CreateEntry<T>(T obj, string name, string category, bool shareable, RawDataSerializationCallback<T> callback, bool isCompressable, Guid? md5 = null, bool md5able = false, int? length = null, IEqualityComparer<T> comparer = null)
		{
			// Objects are matched by reference first and then by this comparer, so a custom
			// comparer can merge equal but distinct objects.
			comparer = comparer ?? EqualityComparer<T>.Default;

			// The default name is the runtime type plus the hash code, so equal objects with equal
			// hash codes end up with the same name and can then match below.
			if (string.IsNullOrEmpty(name))
				name = obj.GetType() + "_" + obj.GetHashCode();

			if (string.IsNullOrEmpty(category))
				category = string.Empty;

			// Only callback entries of the same T are considered, and an existing match is
			// returned with its original category, callback and flags unchanged.
			foreach (var entry in _GuidTable.Values.OfType<CallbackRawDataEntry<T>>())
			{
				if (!string.Equals(entry.Name, name, StringComparison.Ordinal))
					continue;

				if (!ReferenceEquals(obj, entry.Argument) && !comparer.Equals(obj, entry.Argument))
					continue;

				return entry;
			}

			var newEntry = new CallbackRawDataEntry<T>(obj, Guid.NewGuid(), name, category,
				shareable, md5, md5able, isCompressable, length, callback);
			_GuidTable[newEntry.Key] = newEntry;

			return newEntry;
		}

		/// <summary>
		/// Clear the table.
		/// </summary>
		public void Clear()
		{
			_GuidTable.Clear();
		}

		/// <summary>
		/// Save all objects to table.<br />
		/// Rehash all objects.
		/// Same data content stored only once.
		/// Same reference stored only once.<br />
		/// </summary>
		public void SaveToZip(ZipArchive zipArchive)
		{
			// An empty table writes nothing, not even the index entry, and ReadFromZip then finds
			// no index and loads an empty table.
			if (Count == 0)
				return;

			//Merge temporary entries...
			CompactTable();

			// Serialize writes and closes the index stream before any payload stream is opened
			// here; it returns the payloads keyed by their unique save names.
			var zipEntries = Serialize(zipArchive.CreateStableEntry(_DataFile, CompressionLevel.Optimal));

			foreach (var entry in zipEntries)
			{
				// Each payload stream is closed by the using before the next one is opened;
				// entries marked as not compressable are stored without compression.
				using (var binaryStream = zipArchive.CreateStableEntry(_Prefix + entry.Key,
					entry.Value.IsCompressable ? CompressionLevel.Optimal : CompressionLevel.NoCompression).Open())
				{
					entry.Value.WriteObjectTo(binaryStream);
				}
			}
		}

		/// <summary>
		/// Returns filename unchanged if it is free, or else the first free name with a numeric
		/// suffix. For example, if "data.bin" is taken the result is "data_1.bin", and if
		/// "data_3.bin" is taken it is "data_4.bin". For "my_file.bin" the part after the
		/// underscore is not a number, so the basename is kept whole and the result is
		/// "my_file_1.bin".
		/// </summary>
		internal static string GenerateFilename(string filename, HashSet<string> names)
		{
			// A name that has a directory part, such as "a/b.bin", is rejected with
			// NotSupportedException.
			if (Path.GetFileName(filename) != filename)
				throw new NotSupportedException("Unsupported file name '" + filename + "': raw data entries must be plain file names.");

			if (!names.Contains(filename))
				return filename;

			var basename = Path.GetFileNameWithoutExtension(filename);
			var extension = Path.GetExtension(filename);

			//Strip counter suffix if it already has one...
			var counter = 0;
			var index = basename.LastIndexOf('_');
			if (index != -1)
			{
				if (!int.TryParse(basename.Substring(index + 1), out counter))
					counter = 0;
				else
					basename = basename.Substring(0, index);
			}

			//Find an empty slot...
			do
			{
				filename = basename + '_' + (++counter).ToString(CultureInfo.InvariantCulture) + extension;
			} while (names.Contains(filename));

			//Done.
			return filename;
		}

		/// <summary>
		/// The order matters: the first two passes can create references to entries that are
		/// themselves references, and the last pass flattens those chains.
		/// </summary>
		private void CompactTable()
		{
			CompactByReference();  // Not checking against already existent entries, exact reference only
			CompactByChecksum();   // Due to the fact that ReferenceRawDataEntries are used to save memory, checksums are available, so we can compact these as well.

			// Prohibits the chance of generating referrals to referrals.
			CompactByReferrals();  // Generate direct references to concrete RawDataEntries otherwise.
		}

		/// <summary>
		/// Among reference entries with a data object, the first one seen for each object identity
		/// stays, and later ones become references to it. Replacements are collected first and
		/// applied after the loop, so the table is not changed while it is being enumerated.
		/// </summary>
		private void CompactByReference()
		{
			if (Count < 2)
				return;

			var entriesToExchange = new List<RawDataEntry>();
			var foundEntries = new Dictionary<object, RawDataEntry>(new ReferenceEqualityComparer<object>());

			foreach (var entry in _GuidTable.Values.OfType<ReferenceRawDataEntry>().Where(e => e.DataReferenceKey != null))
			{
				var reference = entry.DataReferenceKey;

				RawDataEntry otherEntry;
				if (foundEntries.TryGetValue(reference, out otherEntry))
					entriesToExchange.Add(new ReferenceRawDataEntry(entry.Key, otherEntry));
				else
					foundEntries[reference] = entry;
			}

			foreach (var entry in entriesToExchange)
				_GuidTable[entry.Key] = entry;
		}

		/// <summary>
		/// Same scheme as CompactByReference, but it groups reference entries by equal checksum;
		/// entries whose checksum is null are left alone.
		/// </summary>
		private void CompactByChecksum()
		{
			if (Count < 2)
				return;

			var entriesToExchange = new List<RawDataEntry>();
			var foundEntries = new Dictionary<Guid, RawDataEntry>();

			foreach (var entry in _GuidTable.Values.OfType<ReferenceRawDataEntry>())
			{
				var md5 = entry.ComputeMD5();

				if (md5 == null)
					continue;

				RawDataEntry otherEntry;
				if (foundEntries.TryGetValue(md5.Value, out otherEntry))
					entriesToExchange.Add(new ReferenceRawDataEntry(entry.Key, otherEntry));
				else
					foundEntries[md5.Value] = entry;
			}

			foreach (var entry in entriesToExchange)
				_GuidTable[entry.Key] = entry;
		}

		/// <summary>
		/// For each reference whose target is itself a reference, the chain is followed through the
		/// current table entries down to a non-reference. For example, A→B→C with C concrete
		/// becomes A→C. Targets are looked up by key in the table, so replacements made by the
		/// earlier passes are followed.
		/// </summary>
		private void CompactByReferrals()
		{
			var entriesToExchange = new List<RawDataEntry>();

			foreach (var entry in _GuidTable.Values.OfType<ReferenceRawDataEntry>())
			{
				var currentEntry = entry;
				var nextEntry = _GuidTable[currentEntry.Referral.Key];

				if (!(nextEntry is ReferenceRawDataEntry))
					continue;

				while (nextEntry is ReferenceRawDataEntry)
				{
					currentEntry = (ReferenceRawDataEntry)nextEntry;
					nextEntry = _GuidTable[currentEntry.Referral.Key];
				}

				entriesToExchange.Add(new ReferenceRawDataEntry(entry.Key, nextEntry));
			}

			foreach (var entry in entriesToExchange)
				_GuidTable[entry.Key] = entry;
		}

		/// <summary>
		/// Opens Table from ZIP stream.
		/// </summary>
		/// <param name="filename">Full path to database file</param>
		public void ReadFromZip(string filename)
		{
			// The factory opens a separate FileStream for each archive, so the parallel reads in
			// ReadFromZip do not share one stream position. The pool and its archives are disposed
			// after every payload has been copied into memory.
			using (var zipFilePool = new ObjectPool<ZipArchive>(() => CreateZipArchive(filename), 8))
				ReadFromZip(zipFilePool);
		}

		internal static ZipArchive CreateZipArchive(string filename)
		{
			// FileShare.ReadWrite lets several archives from the pool hold the same file open at
			// once.
			var stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, DefaultBufferSize);
			try
			{
				// leaveOpen is false, so the archive owns the stream once it is built; if
				// construction throws, the stream is disposed here instead.
				return new ZipArchive(stream, ZipArchiveMode.Read, false, Encoding.UTF8);
			}
			catch
			{
				stream.Dispose();
				throw;
			}
		}

		/// <summary>Opens Table from ZIP stream.</summary>
		/// <param name="zipFile">Stream of the ZipFile</param>
		public void ReadFromZip(ZipArchive zipFile)
		{
			// Wraps the caller's single archive so it can take the same pooled path as the file
			// overload.
			ReadFromZip(new SingletonObjectPool<ZipArchive>(zipFile));
		}

		private void ReadFromZip(IObjectPool<ZipArchive> pool)
		{
			// Clearing first means a failed read leaves the table empty or partly filled, and
			// never mixed with earlier content.
			Clear();

			var serializationTable = Deserialize(pool, out var entries);

			// Concrete entries, those with no Reference, are located by SaveName, or by Name when
			// no SaveName was stored, and copied into memory buffers in parallel. ToArray
			// materializes all results before the loop writes them, so the dictionary is only
			// changed on this thread. HashedMemoryBuffer receives the stored checksum, which may
			// be null.
			foreach (var (key, bufferEntry) in serializationTable.Where(e => e.Value.Reference == Guid.Empty).Select(e => new { Key = e.Key, Entry = e.Value, ZipEntry = FindZipEntry(pool, e.Value.SaveName ?? e.Value.Name, entries) }).AsParallel().Select(item =>
			{
				using (var stream = item.ZipEntry.ToStream()) // Take stream out of pool early...
				{
					// this prevents different zipentries mapping to the same buffer...
					// just copy to memory;
					var memoryBuffer = new HashedMemoryBuffer(new ChunkedMemoryBuffer(stream), item.Entry.MD5);
					return Tuple.Create(item.Key, new BufferRawDataEntry(item.Key, item.Entry.Name, item.Entry.Category, memoryBuffer, item.ZipEntry.IsCompressable, item.Entry.MD5));
				}
			}).ToArray())
				_GuidTable[key] = bufferEntry;

			// References are resolved only after every concrete entry is present; the indexer
			// throws if the target Guid is missing. Tables written by SaveToZip hold only direct
			// references, so a single pass is enough.
			foreach (var entry in serializationTable.Where(e => e.Value.Reference != Guid.Empty))
				_GuidTable[entry.Key] = new ReferenceRawDataEntry(entry.Key, _GuidTable[entry.Value.Reference]);
		}

		/// <summary>
		/// Tries the exact save name, then its bytes in the system default encoding decoded as
		/// UTF-8, and then, when the name has a directory part such as "sub/a.bin", the bare file
		/// name "a.bin" in both forms. If nothing matches it throws KeyNotFoundException.
		/// </summary>
		internal static ZipEntry FindZipEntry(IObjectPool<ZipArchive> pool, string saveName, Dictionary<string, ZipArchiveEntry> entries)
		{
			if (entries.TryGetValue(saveName, out var entry))
				return new ZipEntry(pool, entry);

			// Fix for PCD-677...
			saveName = Encoding.UTF8.GetString(Encoding.Default.GetBytes(saveName));

			if (entries.TryGetValue(saveName, out entry))
				return new ZipEntry(pool, entry);

			//Special case: <guid>.cs.bak is considered a file in the version below 1.5.0, but is part of the filename in 1.5.0+

			var filePart = Path.GetFileName(saveName);

			if (!string.Equals(filePart, saveName, StringComparison.OrdinalIgnoreCase))
			{
				var filePartUtf8 = Encoding.UTF8.GetString(Encoding.Default.GetBytes(filePart));

				if (entries.TryGetValue(filePart, out entry))
					return new ZipEntry(pool, entry);

				if (entries.TryGetValue(filePartUtf8, out entry))
					return new ZipEntry(pool, entry);
			}

			throw new KeyNotFoundException("Can't find raw data entry with key " + saveName);
		}

		/// <summary>
		/// Writes one Entry element per table entry, in dictionary order. Concrete entries get a
		/// SaveName that is unique among the names already written, and they are returned keyed by
		/// that name so SaveToZip can write their payloads.
		/// </summary>
		private Dictionary<string, RawDataEntry> Serialize(ZipArchiveEntry dataEntry)
		{
			var fileNames = new HashSet<string>();
			var entries = new Dictionary<string, RawDataEntry>();

			// Serialize the raw data table
			using (var stream = dataEntry.Open())
			using (var serializer = Serializer.CreateXmlStreamSerializer(stream, null, ResourceHandling.UseResourceTable))
			{
				serializer.PushNode("RawDataTable");

				foreach (var entry in _GuidTable.Values)
				{
					serializer.PushNode("Entry");
					serializer.WriteGuidAttribute("Guid", entry.Key);
					serializer.WriteStringAttribute("Name", entry.Name);

					if (entry is ReferenceRawDataEntry reference)
					{
						serializer.WriteGuidAttribute("Reference", reference.Referral.Key);
					}
					else
					{
						var saveName = GenerateFilename(entry.Name, fileNames);
						serializer.WriteStringAttribute("SaveName", saveName);
						fileNames.Add(saveName);

						entries.Add(saveName, entry);
					}

					serializer.WriteStringAttribute("Category", entry.Category);

					if (entry.MaybeMD5 != null)
						serializer.WriteStringAttribute("MD5", entry.MaybeMD5.Value.ToByteArray().BinHexEncode());

					serializer.PopNode();
				}

				serializer.PopNode();
			}

			return entries;
		}

		/// <summary>
		/// Index row read back from XML; a Reference of Guid.Empty marks a concrete entry whose
		/// data lives in its own ZIP entry.
		/// </summary>
		private class SerializationEntry
		{
			public string Name;
			public string SaveName;
			public string Category;
			public Guid? MD5;
			public Guid Reference;
		}

		/// <summary>
		/// Returns an empty result and an empty entries map when the archive has no index. Payload
		/// entries are keyed by their file name alone (ZipArchiveEntry.Name), so two entries with
		/// the same file name in different folders make ToDictionary throw.
		/// </summary>
		private Dictionary<Guid, SerializationEntry> Deserialize(IObjectPool<ZipArchive> pool, out Dictionary<string, ZipArchiveEntry> entries)
		{
			var elements = new Dictionary<Guid, SerializationEntry>();

			using(var zipFile = pool.Get())
			{
				entries = new Dictionary<string, ZipArchiveEntry>();

				// Deserialize the raw data table
				var rawDataTableEntry = zipFile.Value.GetEntry(_DataFile);

				if (rawDataTableEntry == null)
					return elements;

				// Load data entries from ZIP
				entries = zipFile.Value.Entries.Where(e => e.FullName.StartsWith(_Prefix, StringComparison.Ordinal)).ToDictionary(e => e.Name, e => e);

				using (var stream = rawDataTableEntry.Open())
				{
					var deserializer = Deserializer.CreateXmlStreamDeserializer(stream);

					foreach (var item in deserializer.ReadNodes("Entry"))
					{
						var guid = item.ReadGuidAttribute("Guid");
						var name = item.ReadStringAttribute("Name");

						var reference = item.HasAttribute("Reference")
							? item.ReadGuidAttribute("Reference")
							: Guid.Empty;

						var saveName = item.HasAttribute("SaveName")
							? item.ReadStringAttribute("SaveName")
							: null;

						var category = item.HasAttribute("Category")
							? item.ReadStringAttribute("Category")
							: "";

						Guid? md5 = null;

						if (item.HasAttribute("MD5"))
						{
							var md5String = item.ReadStringAttribute("MD5");

							// Only a 32-character hex string, i.e. 16 bytes, is accepted as a
							// checksum; any other length leaves MD5 null instead of failing.
							if (md5String.Length == 32)
								md5 = new Guid(md5String.BinHexDecode());
						}

						elements[guid] = new SerializationEntry { Name = name, SaveName = saveName, Category = category, Reference = reference, MD5 = md5 };
					}
				}
			}

			return elements;
		}

		/// <summary>
		/// Stores the pool and the entry name rather than a ZipArchiveEntry, so every ToStream call
		/// can open the entry on whichever archive the pool hands out.
		/// </summary>
		internal struct ZipEntry
		{
			private const double MinCompressionRatio = 0.9;

			private readonly IObjectPool<ZipArchive> _Pool;
			private readonly string _EntryName;
			public ZipEntry(IObjectPool<ZipArchive> pool, bool isCompressable, string entryName)
			{
				IsCompressable = isCompressable;
				_Pool = pool;
				_EntryName = entryName;
			}

			public ZipEntry(IObjectPool<ZipArchive> pool, ZipArchiveEntry entry) : this(pool, ShouldBeCompressed(entry), entry.FullName)
			{
				// Empty.
			}

			public bool IsCompressable { get; }

			public Stream ToStream()
			{
				var archive = _Pool.Get();
				// The pooled archive is held until the returned stream is disposed, at which point
				// LockingStream disposes the pool handle.
				return new LockingStream(archive.Value.GetEntry(_EntryName).Open(), archive.Dispose);
			}

			private static bool ShouldBeCompressed(ZipArchiveEntry entry)
			{
				// Compressed size divided by uncompressed size: 500 of 1000 bytes gives 0.5, so
				// the entry counts as compressable; 950 of 1000 gives 0.95, so it does not. For an
				// empty entry the ratio is 0/0, which is NaN, so the test is false.
				return ((double)entry.CompressedLength / entry.Length < MinCompressionRatio);
			}
		}

		/// <summary>
		/// Read-only pass-through stream that runs a handler after disposing the inner stream,
		/// which ties the life of a pooled archive to one entry stream.
		/// </summary>
		private class LockingStream : Stream
		{
			private readonly Stream _InnerStream;
			private readonly Action _DisposeHandler;
			public LockingStream(Stream innerStream, Action disposeHandler)
			{
				_InnerStream = innerStream;
				_DisposeHandler = disposeHandler;
			}

			public override bool CanRead => _InnerStream.CanRead;

			public override bool CanSeek => _InnerStream.CanSeek;

			public override bool CanWrite => false;

			public override long Length => _InnerStream.Length;

			public override long Position
			{
				get => _InnerStream.Position;
				set => _InnerStream.Position = value;
			}

			public override void Flush()
			{
				_InnerStream.Flush();
			}

			public override long Seek(long offset, SeekOrigin origin)
			{
				return _InnerStream.Seek(offset, origin);
			}

			public override void SetLength(long value)
			{
				_InnerStream.SetLength(value);
			}

			public override int Read(byte[] buffer, int offset, int count)
			{
				return _InnerStream.Read(buffer, offset, count);
			}

			public override void Write(byte[] buffer, int offset, int count)
			{
				throw new NotImplementedException("This stream does not support writing data.");
			}

			protected override void Dispose(bool disposing)
			{
				// The inner stream is closed before the handler runs, so the archive is released
				// only after its entry stream is gone.
				_InnerStream.Dispose();
				_DisposeHandler();
				base.Dispose(disposing);
			}
		}
	}
}
