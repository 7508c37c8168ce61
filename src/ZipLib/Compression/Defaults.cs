namespace ICSharpCode.SharpZipLib.Zip.Compression
{
	/// <summary>
	/// This enumeration contains the defined values for <see cref="DeflateStrategy">Strategies</see>
	/// </summary>
	public enum DeflateStrategy
	{
		/// <summary>
		/// The default strategy.
		/// </summary>
		Default  = 0,
		
		/// <summary>
		/// This strategy filters the results of the compress {normally do not use 
		/// for general purposes}
		/// </summary>
		Filtered = 1,
		
		/// <summary>
		/// This strategy only uses Huffman encoding {normally do not use for general purposes}
		/// </summary>
		HuffmanOnly = 2,
	}
}
