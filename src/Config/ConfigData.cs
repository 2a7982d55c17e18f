/*
 * Holds one configuration in memory: keyboard and pad codes as ordered name-to-number pairs, plus
 * screen settings. ConfigReader fills it and ConfigWriter writes it out.
 */
using System.Collections.Generic;

namespace KeyConfig.Config
{
    class ConfigData
    {
        internal ConfigData()
        {
            this.KeyList = new List<KeyValuePair<string, int>>();
            this.PadList = new List<KeyValuePair<string, int>>();
        }

        internal List<KeyValuePair<string, int>> KeyList { get; private set; }

        internal List<KeyValuePair<string, int>> PadList { get; private set; }

        internal bool FullScreen { get; set; }

        internal bool SyncTimer { get; set; }

        internal int SkipFrame { get; set; }
    }
}
