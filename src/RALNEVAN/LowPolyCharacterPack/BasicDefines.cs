/*
 * Holds the pack's version as one static, writable string.
 */
using UnityEngine;

namespace RALNEVAN.LowPolyCharacterPack
{
    public class BasicDefines
    {
        public static string VERSION = "1.0.5.3";
    }
}
