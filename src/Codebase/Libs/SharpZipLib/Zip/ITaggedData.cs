namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Defines interface for classes that support tags in extra data.
	/// </summary>
	interface ITaggedDataFactory
	{		
		/// <summary>
		/// Builds tagged data from count bytes of data, starting at offset.
		/// </summary>
		ITaggedData Create(short tag, byte[] data, int offset, int count);
	}
}
