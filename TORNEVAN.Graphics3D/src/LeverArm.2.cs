/*
 * Draws a lever arm at each given center: a rod cylinder of length offset starting at
 * StartingPoint, a nut at StartingPoint and, when lockNut is set, a second nut further along. The
 * rod uses the leverAlpha/R/G/B colour and the nuts use the inherited colours.
 */
using System.Collections.Generic;
using OpenTK;

namespace TORNEVAN.Graphics3D
{
    class LeverArm : Anchor
    {
        #region PROPERTIES
        internal float offset
        {
            get;
            set;
        }
        internal float StartingPoint
        {
            get;
            set;
        }
        internal string codeAnchors
        {
            get;
            set;
        }
        internal bool mortar
        {
            get;
            set;
        }
        internal bool lockNut
        {
            get;
            set;
        }
        #endregion
        #region FIELDS
        /// <summary>
        /// Height of each nut cylinder.
        /// </summary>
        internal const float nutH = 0.05f;
        protected internal int leverAlpha, leverR, leverG, leverB;
        #endregion
        #region CONSTRUCTOR
        /// <summary>
        /// The rod defaults to (0, 100, 0) and the nuts to (230, 34, 34), all opaque.
        /// </summary>
        internal LeverArm()
        {
            offset = 0;
            lockNut = false;
            mortar = false;
            alpha = secondAlpha = leverAlpha = 255;
            r = secondR = 230;
            leverR = 0;
            g = secondG = 34;
            leverG = 100;
            b = secondB = 34;
            leverB = 0;
        }
        #endregion
        #region METHODS
        /// <summary>
        /// StartingPoint is lowered by 0.001 on every call and the change is kept. The slot list is
        /// ignored.
        /// </summary>
        internal override void DrawElement(List<Vector3> cen, List<int> slot)
        {
            StartingPoint -= 0.001f;
            foreach(Vector3 center in cen)
            {
                DrawLevelArmCylinder(center);
                DrawLevelArmLockNut(center);
                // The lock nut sits offset - nutH - 0.001 below StartingPoint, so offset 0.5 puts
                // it 0.449 below.
                if(lockNut)
                    DrawLevelArmLockNut(center, offset - nutH-0.001f);
            }
        }

        private void DrawLevelArmCylinder(Vector3 center)
        {
            Vector3 actualCenter = new Vector3(center.X, StartingPoint, center.Z);
            generalGeom.DrawCylinder(actualCenter, rad, offset, nSample, "y", leverAlpha, leverR, leverG, leverB, 0u);
        }
        private void DrawLevelArmLockNut(Vector3 center, float yOffset = 0)
        {
            Vector3 actualCenter = new Vector3(center.X, StartingPoint-yOffset, center.Z);
            // Each nut is a fixed-radius cylinder drawn with 6 samples plus a cap circle with the
            // second colour.
            generalGeom.DrawCylinder(actualCenter, 0.099999994f, nutH, 6, "y", alpha, r, g, b, Texture);
            generalGeom.DrawCircle(actualCenter, 0.099999994f, 6, secondAlpha, secondR, secondG, secondB, Texture2);
        }
        #endregion
    }
}
