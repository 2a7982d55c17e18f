/*
 * Builds the three file paths the tool uses, Dictionary, Config and Debug, inside one directory.
 * That directory is the application's startup folder unless one is given.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace KeyConfig
{
    interface IKeyConfigPath
    {
        string Dictionary { get; }
        string Config { get; }
        string Debug { get; }
    }

    class KeyConfigPath : IKeyConfigPath
    {
        internal KeyConfigPath()
            : this (Application.StartupPath)
        {
        }

        /// <summary>
        /// Path.Combine only joins strings; the files need not exist.
        /// </summary>
        internal KeyConfigPath(string dir)
        {
            this.Dictionary = Path.Combine(dir, "CONFIG.DAT");
            this.Config = Path.Combine(dir, "CONFIG.INI");
            this.Debug = Path.Combine(dir, "KEYCONFIG.LOG.TXT");
        }

        public string Dictionary { get; private set; }
        public string Config { get; private set; }
        public string Debug { get; private set; }
    }
}
