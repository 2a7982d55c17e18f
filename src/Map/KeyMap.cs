/*
 * Translates names through a lookup table and passes unknown names through unchanged.
 */
using System;
using System.Collections.Generic;

namespace KeyConfig.Map
{
    class KeyMap
    {
        private Dictionary<string, string> table;

        internal KeyMap(Dictionary<string, string> table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            this.table = table;
        }


        /// <summary>
        /// With the table {a: b}, Parse("a") returns "b" and Parse("c") returns "c".
        /// </summary>
        internal string Parse(string name)
        {
            if (table.ContainsKey(name))
            {
                return table[name];
            }
            return name;
        }
    }
}
