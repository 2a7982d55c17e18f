using System;
using System.Diagnostics;
using System.IO;

namespace KeyConfig.Util
{
    /// <summary>
    /// ゲームの実行ファイルを起動します
    /// </summary>
    /// <remarks>
    /// ゾーンID は実行ファイルの Zone.Identifier ストリーム (ini 形式) の [ZoneTransfer] ZoneId です。
    /// </remarks>
    public class RunShortcut
    {
        /// <summary>
        /// 実行ファイルの完全パス
        /// </summary>
        private string filePath;

        /// <summary>
        /// 起動するファイルを指定します
        /// </summary>
        /// <param name="aFilePath">ファイルのパス</param>
        /// <exception cref="ArgumentException">パスが空か、正しくありません</exception>
        public RunShortcut( string aFilePath )
        {
            if( string.IsNullOrEmpty( aFilePath ) )
            {
                throw new ArgumentException( "ゲームのパスが指定されていません", "aFilePath" );
            }
            filePath = Path.GetFullPath( aFilePath );
        }

        /// <summary>
        /// Zone.Identifier ストリームのパス
        /// </summary>
        private string ZoneIdentifierPath
        {
            get { return filePath + ":Zone.Identifier"; }
        }

        /// <summary>
        /// ファイルがあれば true を返します
        /// </summary>
        public bool checkFileExist()
        {
            return File.Exists( filePath );
        }

        /// <summary>
        /// ゾーンID を返します。無ければ空文字です
        /// </summary>
        public string getZoneId()
        {
            return EditorFile.ReadValue( "ZoneTransfer", "ZoneId", "", ZoneIdentifierPath );
        }

        /// <summary>
        /// ゾーンID を書き込みます
        /// </summary>
        public void setZoneId( string aZoneId )
        {
            EditorFile.WriteValue( "ZoneTransfer", "ZoneId", aZoneId, ZoneIdentifierPath );
        }

        /// <summary>
        /// ファイルのフォルダを作業フォルダにして、シェル経由で起動します
        /// </summary>
        public void runShortcut()
        {
            ProcessStartInfo info = new ProcessStartInfo( filePath );
            info.WorkingDirectory = Path.GetDirectoryName( filePath );
            using( Process.Start( info ) )
            {
            }
        }
    }
}
