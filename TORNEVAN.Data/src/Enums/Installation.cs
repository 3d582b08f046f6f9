/*
 * Names the four installation kinds as integer codes and gives predicates that compare a raw int,
 * as stored in data, against them.
 */
namespace TORNEVAN.Data.Enums
{
    public enum Installation
    {
        NoLeverArm = 0,
        StandOffWithoutClamping = 1,
        StandOffWithClamping = 2,
        StandOffWithGrouting = 3
    }

    public static class InstallationUtility
    {
        public static bool IsStandOffWithClamping(int installation)
        {
            return installation == (int)Installation.StandOffWithClamping;
        }

        public static bool IsStandOffWithoutClamping(int installation)
        {
            return installation == (int)Installation.StandOffWithoutClamping;
        }

        /// <summary>
        /// True only for codes 1 and 2; 0, 3 and unknown values give false.
        /// </summary>
        public static bool IsStandOffWithOrWithoutClamping(int installation)
        {
            return IsStandOffWithClamping(installation) || IsStandOffWithoutClamping(installation);
        }
    }
}
