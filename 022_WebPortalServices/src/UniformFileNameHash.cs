using System.IO;

namespace WebPortal.Services
{
	public class UniformFileNameHash
	{	// spreads files across a two-level directory tree derived from a stable hash of the file name

		private const string HexNotation = "x2";	// two lowercase hex digits per byte

		// returns baseDir/<byte 1 of hash>/<byte 3 of hash>
		public static string StablePathFrom ( string baseDir, string name )
		{
			var hc = GetDeterministicHashCode ( name );
			// Takes bits 8-15 and 24-31 of the hash as two lowercase hex names, giving 256 x 256
			// folders; a hash of 0x12345678 yields baseDir/56/12.
			return Path.Combine ( baseDir, ( ( hc >> 8 ) & 0xff ).ToString ( HexNotation ), ( ( hc >> 24 ) & 0xff ).ToString ( HexNotation ) );
		}

		///<Summary>	This approx. taken from MS's String.GetHashCode (https://referencesource.microsoft.com/mscorlib/non-openbcl/system/string.cs.html#bb24ede5fb11d186)
		/// 	Unlike String.GetHashCode, it yields the same result across processes and runtime versions,
		///		so the same name always maps to the same directory</summary>
		private static int GetDeterministicHashCode ( string str )
		{
			int hash1 = (5381<<16) + 5381;
			int hash2 = hash1;

			// Hashes even-indexed characters into hash1 and odd-indexed ones into hash2, two per
			// pass.
			for ( int i = 0; i < str.Length; i+=2 )
			{
				hash1 = ((hash1 << 5) + hash1) ^ str[i];

				// An odd-length name has no partner for its last character, so stop before reading
				// past the end.
				if ( i == str.Length-1 )
					break;

				hash2 = ((hash2 << 5) + hash2) ^ str[i+1];
			}

			// Mixing can overflow; unchecked int arithmetic wraps, which is part of the result.
			return hash1 + (hash2*1566083941);
		}
	}
}
