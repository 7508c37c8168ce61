using System;

namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Enumerate the strategy for <see cref="ZipFile.TestArchive(bool)"></see>.
	/// </summary>
	public enum TestStrategy
	{
		/// <summary>
		/// Find the first error then stop.
		/// </summary>
		FindFirstError,
		
		/// <summary>
		/// Find all possible errors.
		/// </summary>
		FindAllErrors,
	}
	
	/// <summary>
	/// Operations to test.
	/// </summary>
	public enum TestOperation
	{
		/// <summary>
		/// Setting up testing.
		/// </summary>
		Initialising,

		/// <summary>
		/// Testing an individual entries header
		/// </summary>
		EntryHeader,
		
		/// <summary>
		/// Testing an individual entries data
		/// </summary>
		EntryData,
		
		/// <summary>
		/// Testing an individual entry has completed.
		/// </summary>
		EntryComplete,
		
		/// <summary>
		/// Running miscellaneous tests
		/// </summary>
		MiscellaneousTests,
		
		/// <summary>
		/// Testing is complete
		/// </summary>
		Complete,
	}
	
	/// <summary>
	/// Delegate invoked during <see cref="ZipFile.TestArchive(bool)">testing</see> if supplied.
	/// </summary>
	public delegate void ZipTestResultHandler(TestStatus status, string message);
}
