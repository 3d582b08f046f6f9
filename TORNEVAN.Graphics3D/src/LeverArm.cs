/*
 * Draws lever-arm bolts using Anchor's layout calculators with StartingPoint as the height. Each
 * center gets a rod of length offset and a nut, plus a second nut lower down when lockNut is set.
 * The hexagon and triangle calculators also redraw their edge dimensions on each call.
 */
using System.Collections.Generic;

using OpenTK;

namespace TORNEVAN.Graphics3D
{
    /// <summary>
    /// Inherits from "Anchor" class. Finds its use when the code is "I", defining the type of the plate. Draws the 6 anchors used for materializing the shims in the other two types of plates.
    /// </summary>
    class LeverArm : Anchor
    {
        internal float offset { get; set; }
        internal float StartingPoint { get; set; }
        internal string codeAnchors {get; set;}
        internal bool mortar { get; set; }
        internal bool lockNut { get; set; }

        internal const float nutH = 0.05f;

        // colours for lever (when different from the anchors)
        protected internal int leverAlpha;
        protected internal int leverR;
        protected internal int leverG;
        protected internal int leverB;

        internal LeverArm()
        {
            offset = 0;//default offset set to 0
            lockNut = false;
            mortar = false;
            alpha = 255;
            r = 230;
            g = 34;
            b = 34;

            secondAlpha = 255;
            secondR = 230;
            secondG = 34;
            secondB = 34;

            leverAlpha = 255;
            leverR = 0;
            leverG = 100;
            leverB = 0;
        }

        internal override void DrawElement(List<Vector3> cen, List<int> slot)
        {
            List<Vector3> anchorCenters = new List<Vector3>();

            // The decrement persists, so every call moves the bolts another 0.001 down.
            StartingPoint -= 0.001f;

            List<Vector3> slCenters1, slCenters2;


            // Layout follows code as in Anchor, but cen and slot are not used and the slot lists
            // are ignored.
            if (this.code == "H" || this.code == "I")
            {
                anchorCenters = this.CalcPositionsHexCircle(this.StartingPoint, out slCenters1, out slCenters2);
            }

            else if (this.code == "L")
            {
                anchorCenters = this.CalcPositionsTri(this.StartingPoint, out slCenters1, out slCenters2);
            }

            else
            {
                anchorCenters = CalcPositions(this.StartingPoint, out slCenters1, out slCenters2);
            }


            anchorCenters.ForEach((center) => 
            {              

                // Rod in the lever colour, then a nut of radius 2.5 × rad = 0.1 and height nutH,
                // drawn with 6 samples instead of nSample.
                generalGeom.DrawCylinder(center, rad, offset, nSample, "y", leverAlpha, leverR, leverG, leverB, 0);
                generalGeom.DrawCylinder(center, rad * 2.5f, nutH, 6, "y", alpha, r, g, b, this.Texture);
                generalGeom.DrawCircle(center, rad * 2.5f, 6, secondAlpha, secondR, secondG, secondB, this.Texture2);

                if (lockNut)
                {
                    // center is a local copy, so only the lock nut moves: Y shifts by -(offset -
                    // nutH - 0.001), e.g. offset 0.5 takes Y 0 to -0.449.
                    center.Y -= offset - nutH - 0.001f;
                    generalGeom.DrawCylinder(center, rad * 2.5f, nutH, 6, "y", alpha, r, g, b, this.Texture);
                    generalGeom.DrawCircle(center, rad * 2.5f, 6, secondAlpha, secondR, secondG, secondB, this.Texture2);
                    
                }
            });
        }

    }//eoc
}//eon
