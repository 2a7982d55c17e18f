using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace KeyConfig.Map
{
	static class KeyNameMapReader
	{
		internal static KeyNameMap ReadFrom( string path )
		{
			// A missing file yields an empty map rather than an error, so callers always get a
			// usable map.
			if ( ! File.Exists( path ) ) {
				return new KeyNameMap( new Dictionary<string, string>() );
			}

			FileStream fs = new FileStream( path , FileMode.Open , FileAccess.Read , FileShare.Read );
			Dictionary<string , string> dic = new Dictionary<string , string>();

			// Disposing the reader also closes the file stream.
			using ( StreamReader	sr	= new StreamReader( fs , Encoding.GetEncoding( "shift-jis" ) ) ) {
				while ( sr.Peek() != -1 ) {
					string line = sr.ReadLine();
					Match m;
					// A line that starts with '#', blanks aside, does not match and is skipped;
					// keys and values are trimmed, and a repeated key makes Add throw.
					if ( ( m = rKey.Match(line) ) != Match.Empty ) {
						dic.Add( m.Groups["key"].Value.Trim() , m.Groups["value"].Value.Trim() );
					}
				}
			}

			return new KeyNameMap( dic );
		}
		
		static Regex rKey = new Regex("(?<!#.*)(?<key>[^=#\\s].*)[=](?<value>.*)");
	}
}
