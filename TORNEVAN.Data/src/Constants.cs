/*
 * Nine single-bit ushort masks for anchors one to nine, plus one combined mask and four edge
 * constants, all fixed at compile time.
 */
namespace TORNEVAN.Data
{
    public static class Constants
    {
        //anchors
        public const ushort anchor1 = 0x0001; //0
        /// <summary>
        /// Each anchor mask owns one bit, so sets of anchors combine by OR: anchor1 | anchor3 is
        /// 0x0005, and (set &amp; anchor3) != 0 tests whether anchor3 is in the set.
        /// </summary>
        public const ushort anchor2 = 0x0002; //1
        public const ushort anchor3 = 0x0004; //2
        public const ushort anchor4 = 0x0008; //3
        public const ushort anchor5 = 0x0010; //4
        public const ushort anchor6 = 0x0020; //5
        public const ushort anchor7 = 0x0040; //6
        public const ushort anchor8 = 0x0080; //7
        public const ushort anchor9 = 0x0100; //8

        public const ushort allAnchors = 0x1FFF;

        public const ushort edge1p = 0xA000;
        public const ushort edge2p = 0x8000;
        public const ushort edge1n = 0x6000;
        public const ushort edge2n = 0x4000;
    }
}
