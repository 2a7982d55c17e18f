/*
 * Resolves the settings, name map and log file paths once, as fixed file names in the entry
 * assembly's folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace KeyConfig
{
	/// <summary>
	/// CONFIG.INIやCONFIG.DAT（項目名のマッピングファイル）、KEYCONFIG.LOG.TXTのパスを
	/// 指定します
	/// </summary>
	public static class KeyConfigPaths
	{
		/// <summary>
		/// CONFIG.INIのパスを取得します
		/// </summary>
		public static string ShootingIni { get; private set; }

		/// <summary>
		/// CONFIG.DATのパスを取得します
		/// </summary>
		public static string Dictionary { get; private set; }

		/// <summary>
		/// KEYCONFIG.LOG.TXTのパスを取得します
		/// </summary>
		public static string Debug { get; private set; }

		static KeyConfigPaths()
		{
			// Uses the entry assembly's folder, not the working directory, so the files are found
			// whatever folder the program starts in.
			string currentPath = Path.GetDirectoryName( Assembly.GetEntryAssembly().Location );
			ShootingIni = Path.Combine( currentPath , "CONFIG.INI" );
			Dictionary = Path.Combine( currentPath , "CONFIG.DAT" );
			Debug = Path.Combine( currentPath , "KEYCONFIG.LOG.TXT" );
		}
	}
}
