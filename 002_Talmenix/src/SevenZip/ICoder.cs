using System;
using System.IO;

namespace SevenZip
{
	/// <summary>
	/// A size of -1 means unknown. Implementations receive running input and output counts while
	/// coding runs.
	/// </summary>
	public interface ICodeProgress
	{
		/// <summary>
		/// Callback progress.
		/// </summary>
		/// <param name="inSize">
		/// Input size. -1 if unknown.
		/// </param>
		/// <param name="outSize">
		/// Output size. -1 if unknown.
		/// </param>
		void SetProgress(Int64 inSize, Int64 outSize);
	};

	/// <summary>
	/// The sizes may be -1 when unknown, and progress receives updates during the call.
	/// </summary>
	public interface ICoder
	{
		/// <summary>
		/// Codes streams.
		/// </summary>
		/// <param name="inStream">
		/// Input Stream.
		/// </param>
		/// <param name="outStream">
		/// Output Stream.
		/// </param>
		/// <param name="inSize">
		/// Input Size. -1 if unknown.
		/// </param>
		/// <param name="outSize">
		/// Output Size. -1 if unknown.
		/// </param>
		/// <param name="progress">
		/// Callback progress reference.
		/// </param>
		void Code(Stream inStream, Stream outStream, Int64 inSize, Int64 outSize, ICodeProgress progress);
	};

	/// <summary>
	/// Provides the fields that represent properties idenitifiers for setting the encoding properties.
	/// </summary>
	public interface ISetCoderProperties
	{
		/// <summary>
		/// propIDs and properties are parallel arrays. Each ID pairs with the object at the same
		/// index, so both must have equal length.
		/// </summary>
		void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
	};


	/// <summary>
	/// Writes the encoder settings to outStream. A decoder reads those bytes back through
	/// SetDecoderProperties.
	/// </summary>
	public interface IWriteCoderProperties
	{
		void WriteCoderProperties(Stream outStream);
	}


	/// <summary>
	/// Provides the fields that represent properties idenitifiers for decoding.
	/// </summary>
	public interface ISetDecoderProperties
	{
		void SetDecoderProperties(Byte[] properties);
	}
}
