/*
 * Declares a five-value enum numbered 0 to 4 in declaration order.
 */
namespace KeyConfig
{
    public enum ReadMode
    {
        /// <summary>
        /// None is zero, so unset fields default to it.
        /// </summary>
        None,
        Keyboard,
        Pad,
        Screen,
        Unknown,
    }
}
