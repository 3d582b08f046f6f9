/*
 * Holds shared 16-bit constants: nine single-bit anchor flags, each a distinct power of two so
 * they can be combined with bitwise OR and tested with AND, plus fixed values named for edges.
 */
using System;
using System.Data.OleDb;

namespace PELRETIX.Data
{
    public static class Constants
    {
        /// <summary>
        /// Shifting 1 left by n sets bit n alone, so anchor1 is 1 and anchor9 is 256.
        /// </summary>
        public const UInt16 anchor1 = (1 << 0);
        public const UInt16 anchor2 = (1 << 1);
        public const UInt16 anchor3 = (1 << 2);
        public const UInt16 anchor4 = (1 << 3);
        public const UInt16 anchor5 = (1 << 4);
        public const UInt16 anchor6 = (1 << 5);
        public const UInt16 anchor7 = (1 << 6);
        public const UInt16 anchor8 = (1 << 7);
        public const UInt16 anchor9 = (1 << 8);
        public const UInt16 allAnchors = 8191;

        public const UInt16 edge1p = 40960;
        public const UInt16 edge2p = 32768;
        public const UInt16 edge1n = 24576;
        public const UInt16 edge2n = 16384;
    }
}
