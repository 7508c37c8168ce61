namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Determines how Zip64 extensions are used.
	/// </summary>
	public enum UseZip64
	{
		/// <summary>
		/// Zip64 is not used.
		/// </summary>
		Off,

		/// <summary>
		/// Zip64 is always used.
		/// </summary>
		On,

		/// <summary>
		/// Zip64 is used when required.
		/// </summary>
		Dynamic,
	}
}
