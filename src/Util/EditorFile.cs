/*
 * Reads and writes single key=value entries in Shift-JIS INI files by scanning every line.
 * SectionName and KeyName classify each line, and SameName compares names without regard to case.
 * The int and bool readers and writers build on the string versions. Each write loads all lines,
 * changes one entry and writes the whole file back.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace KeyConfig.Util
{
    /// <summary>
    /// ini ファイルを読み書きします (引数の順は ini のプロファイル関数と同じ)
    /// </summary>
    /// <remarks>
    /// セクション名とキー名は大文字小文字を区別しません。ファイルは Shift-JIS です。
    /// </remarks>
    public static class EditorFile
    {
        /// <summary>
        /// ini ファイルの文字コード
        /// </summary>
        private static readonly Encoding encoding = Encoding.GetEncoding( "shift-jis" );

        #region 読み込み

        /// <summary>
        /// 値を読み込みます。ファイル、セクション、キーが無ければ既定値を返します
        /// </summary>
        public static string ReadValue( string aSection, string aKey, string aDefault, string aPath )
        {
            if( !File.Exists( aPath ) )
            {
                return aDefault;
            }

            // Lines before the first header see a null section, which SameName never matches, so
            // they are ignored.
            string section = null;
            foreach( string line in File.ReadAllLines( aPath, encoding ) )
            {
                string name = SectionName( line );
                if( name != null )
                {
                    section = name;
                }
                else if( SameName( section, aSection ) && SameName( KeyName( line ), aKey ) )
                {
                    // Only the text after the first '=' is kept and trimmed, and a key that
                    // appears twice returns its first value.
                    return line.Substring( line.IndexOf( '=' ) + 1 ).Trim();
                }
            }
            return aDefault;
        }

        /// <summary>
        /// 整数を読み込みます。整数でない値は例外になります
        /// </summary>
        public static int ReadValue( string aSection, string aKey, int aDefault, string aPath )
        {
            // Passing null as the default lets this tell an absent key from a present one. A
            // present but empty or non-numeric value such as abc makes int.Parse throw
            // FormatException.
            string value = ReadValue( aSection, aKey, null, aPath );
            return ( value == null ) ? aDefault : int.Parse( value );
        }

        /// <summary>
        /// 真偽値を読み込みます。0 なら false、それ以外の整数なら true です
        /// </summary>
        public static bool ReadValue( string aSection, string aKey, bool aDefault, string aPath )
        {
            // The default travels as 1 or 0, and any nonzero integer reads as true, so Size=3
            // gives true.
            return ReadValue( aSection, aKey, aDefault ? 1 : 0, aPath ) != 0;
        }

        #endregion

        #region 書き込み

        /// <summary>
        /// 値を書き込みます。ほかの行はそのまま残します
        /// </summary>
        /// <remarks>
        /// キーがあればその行を置き換え、無ければセクションの最後に足し、
        /// セクションも無ければファイルの最後に足します。
        /// </remarks>
        public static void WriteValue( string aSection, string aKey, string aValue, string aPath )
        {
            List<string> lines = File.Exists( aPath ) ? new List<string>( File.ReadAllLines( aPath, encoding ) ) : new List<string>();
            string newLine = aKey + "=" + aValue;
            string section = null;
            // 対象セクションの最後の行の次 (セクションが無ければ -1)
            int sectionEnd = -1;
            int index = -1;

            // The loop stops once the key is found. sectionEnd starts just after a matching header
            // and moves past each non-blank line of that section, so trailing blank lines stay
            // below an inserted key. A later header with the same name restarts sectionEnd there.
            for( int i = 0; i < lines.Count && index < 0; i++ )
            {
                string name = SectionName( lines[i] );
                if( name != null )
                {
                    section = name;
                    if( SameName( section, aSection ) ) sectionEnd = i + 1;
                }
                else if( SameName( section, aSection ) )
                {
                    if( SameName( KeyName( lines[i] ), aKey ) ) index = i;
                    else if( lines[i].Trim().Length > 0 ) sectionEnd = i + 1;
                }
            }

            if( index >= 0 )
            {
                // The whole line is replaced, so the key takes the caller's spelling: button0=1
                // becomes BUTTON0=75.
                lines[index] = newLine;
            }
            else if( sectionEnd >= 0 )
            {
                lines.Insert( sectionEnd, newLine );
            }
            else
            {
                lines.Add( "[" + aSection + "]" );
                lines.Add( newLine );
            }
            File.WriteAllLines( aPath, lines.ToArray(), encoding );
        }

        /// <summary>
        /// 整数を書き込みます
        /// </summary>
        public static void WriteValue( string aSection, string aKey, int aValue, string aPath )
        {
            WriteValue( aSection, aKey, aValue.ToString(), aPath );
        }

        /// <summary>
        /// 真偽値を 1/0 で書き込みます
        /// </summary>
        public static void WriteValue( string aSection, string aKey, bool aValue, string aPath )
        {
            WriteValue( aSection, aKey, aValue ? 1 : 0, aPath );
        }

        #endregion

        #region 行の解析

        /// <summary>
        /// セクション行 ([名前]) ならその名前、そうでなければ null を返します
        /// </summary>
        private static string SectionName( string aLine )
        {
            string line = aLine.Trim();
            if( line.StartsWith( "[" ) && line.IndexOf( ']' ) > 0 )
            {
                // Text after ']' is ignored and the name is trimmed. "[]" gives an empty name
                // rather than null.
                return line.Substring( 1, line.IndexOf( ']' ) - 1 ).Trim();
            }
            return null;
        }

        /// <summary>
        /// キー行 (キー=値) ならそのキー、そうでなければ null を返します
        /// </summary>
        private static string KeyName( string aLine )
        {
            int equal = aLine.IndexOf( '=' );
            // A line starting with '=' has no key. Comment lines are not set apart, so "; a=b"
            // yields the key "; a", which matches only a key spelled that way.
            return ( equal > 0 ) ? aLine.Substring( 0, equal ).Trim() : null;
        }

        private static bool SameName( string a, string b )
        {
            // A null name on the left never matches, whatever b holds.
            return a != null && string.Equals( a, b, System.StringComparison.OrdinalIgnoreCase );
        }

        #endregion
    }
}
