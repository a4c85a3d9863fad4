/*
 * Contract for a byte window over an input Stream: indexed reads, match-length queries and
 * available-byte counts.
 */
using System;
using System.IO;

namespace SevenZip.Compression.LZ
{
	interface IInWindowStream
	{
		void SetStream(Stream inStream);
		void Init();
		void ReleaseStream();
		Byte GetIndexByte(Int32 index);
		UInt32 GetMatchLen(Int32 index, UInt32 distance, UInt32 limit);
		UInt32 GetNumAvailableBytes();
	}
}
