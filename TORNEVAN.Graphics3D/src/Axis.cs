/*
 * Draws a coordinate-axis gizmo through the Geometry instance inherited from Element: three axis
 * cylinders with pyramid tips, one fixed-length force arrow per axis and, optionally, a moment
 * ring near each axis tip. Only the sign of each force and moment argument picks a direction, and
 * their magnitudes never change any size or position. DrawElement recomputes every origin from the
 * size properties on each call, so changes to those properties show on the next draw. The two
 * offsets shift X and Z positions only; no Y position is offset.
 */
using OpenTK.Graphics.OpenGL;

namespace TORNEVAN.Graphics3D
{
    /// <summary>
    /// Element Axis extruded: graphical item of the 3D Scene
    /// </summary>
    class Axis : Element
    {
        /// <summary>
        /// Set anew at the start of each DrawElement call from the size properties and offsets.
        /// </summary>
        OpenTK.Vector3 axisOriginX, axisOriginY, axisOriginZ;
        /// <summary>
        /// Force arrow origins, placed forceDist back from the matching axis tip. For a negative
        /// force they are shifted again inside DrawElement.
        /// </summary>
        OpenTK.Vector3 forceOriginX, forceOriginY, forceOriginZ;
        OpenTK.Vector3 momentumOriginX, momentumOriginY, momentumOriginZ;
        internal float axisLenghtX { get; set; }
        internal float axisLenghtY { get; set; }
        internal float axisLenghtZ { get; set; }
        internal float forceDist { get; set; }
        internal float forceThick { get; set; }
        internal float arrowHeight { get; set; }
        internal float arrowThick { get; set; }
        internal float forceArrowHeight { get; set; }
        internal float forceArrowThick { get; set; }
        /// <summary>
        /// Fixed length of every force shaft. The force values passed to DrawElement never scale
        /// it.
        /// </summary>
        internal float forceLenght;
        internal float momentumRadius { get; set; }
        internal float momentumThick { get; set; }
        internal float momentumDist { get; set; }
        internal float pace { get; set; }
        internal float axisThick { get; set; }
        /// <summary>
        /// Force arrow colour channels, left at their default of 0 by the constructor. The arrow
        /// heads use a darker shade derived from them in DrawElement.
        /// </summary>
        internal int forceR { get; set; }
        internal int forceG { get; set; }
        internal int forceB { get; set; }
        internal int momentR { get; set; }
        internal int momentG { get; set; }
        internal int momentB { get; set; }
        internal bool drawMomentum { get; set; }

        /// <summary>
        /// Defaults are in scene units: the X and Z axes are 3.2 long and Y is half that. Arrow
        /// thicknesses are derived as four times their shaft thickness, so axisThick 0.003 gives
        /// arrowThick 0.012 and forceThick 0.02 gives forceArrowThick 0.08. Setting axisThick or
        /// forceThick later does not update these derived values.
        /// </summary>
        internal Axis()
        {
            axisLenghtX = axisLenghtZ = 3.2f; axisLenghtY = 1.6f;
            axisThick = 0.003f;
            arrowHeight = 0.06f; arrowThick = axisThick * 4; pace = 0.3f;
            forceDist = 0.6f; forceLenght = 0.4f; forceThick = 0.02f; forceArrowHeight = 0.12f; forceArrowThick = forceThick * 4;
            momentumDist = 0.1f; momentumRadius = 0.2f; momentumThick = 0.04f; drawMomentum = true;

            //Axis color and transparency
            alpha = 255; r = 0; g = 0; b = 0;

            //Second axis color and transparency
            secondAlpha = 255; secondR = 0; secondG = 0; secondB = 0;
        }

        #region INSTANCE DRAWING METHODS
        /// <summary>
        /// Draw the 3D arrows representing the axes, forces and momentums
        /// </summary>
        /// <param name="forceZ">Force production for diameter for z axis</param>
        /// <param name="forceX">Force production for diameter for x axis</param>
        /// <param name="forceY">Force production for diameter for y axis</param>
        /// <param name="momZ">Momentum about Z axis</param>
        /// <param name="momX">Momentum about X axis</param>
        /// <param name="momY">Momentum about Y axis</param>
        /// <param name="offsetZ">ZTranslate offset: graphical correction</param>
        /// <param name="offsetX">XTranslate offset: graphical correction</param>
        internal virtual void DrawElement(decimal forceZ, decimal forceX, decimal forceY, decimal momZ, decimal momX, decimal momY, float offsetZ, float offsetX)
        {
            //Origins for main cilinders
            axisOriginX = new OpenTK.Vector3(axisLenghtX + offsetX, (axisThick), 0 + offsetZ);
            // Each origin is the far end of its axis. With both offsets 0, the X tip is (3.2,
            // 0.003, 0), the Y tip is (0, 1.6, 0) and the Z tip is (0, 0.003, 3.2), so the X and Z
            // tips are lifted by axisThick.
            axisOriginY = new OpenTK.Vector3(0 + offsetX, (axisLenghtY), 0 + offsetZ);
            axisOriginZ = new OpenTK.Vector3(0 + offsetX, (axisThick), (axisLenghtZ + offsetZ));

            //Draw axis
            generalGeom.DrawCylinder(axisOriginX, axisThick, axisLenghtX, 50, "x", alpha, r, g, b, 0);
            generalGeom.DrawCylinder(axisOriginY, axisThick, axisLenghtY, 50, "y", alpha, r, g, b, 0);
            generalGeom.DrawCylinder(axisOriginZ, axisThick, axisLenghtZ, 50, "z", alpha, r, g, b, 0);
            //Draw axis arrows
            generalGeom.DrawPyramid(axisOriginX, arrowThick, arrowHeight, 50, "x+", alpha, r, g, b);
            generalGeom.DrawPyramid(axisOriginY, arrowThick, arrowHeight, 50, "y+", alpha, r, g, b);
            generalGeom.DrawPyramid(axisOriginZ, arrowThick, arrowHeight, 50, "z+", alpha, r, g, b);

            //Move forces origins
            forceOriginX = new OpenTK.Vector3(axisOriginX.X - forceDist, axisOriginX.Y, 0 + offsetZ);
            // Each force origin starts forceDist back along its axis from the tip. The Z arrow
            // takes its height from axisOriginX.Y, which equals axisThick like the Z tip. With the
            // defaults and no offsets, the X origin is at 2.6, the Y origin at 1.0 and the Z
            // origin at 2.6 along their axes.
            forceOriginZ = new OpenTK.Vector3(0 + offsetX, axisOriginX.Y, axisOriginZ.Z - forceDist);
            forceOriginY = new OpenTK.Vector3(0 + offsetX, axisOriginY.Y - forceDist, 0 + offsetZ);

          
            //Set force color
            int newAlpha = 80;
            // Arrow heads get a darker shade: each channel loses 80 and is floored at 0, so forceR
            // 200 gives 120 and forceR 50 gives 0. The alpha passed to the draw calls is
            // unchanged; newAlpha is only the amount subtracted.
            int newRed = forceR - newAlpha; if (newRed < 0) newRed = 0;
            int newGreen = forceG - newAlpha; if (newGreen < 0) newGreen = 0;
            int newBlue = forceB - newAlpha; if (newBlue < 0) newBlue = 0;
            //Draw forces cilinders and arrows
            //X AXIS
            if (forceX < 0)
            {
                // A negative force flips the arrow; zero takes the positive branch. The shaft
                // origin first moves forward by forceArrowHeight, then the head origin moves back
                // by forceLenght and is drawn with "x-". With the defaults, 2.6 becomes 2.72 for
                // the shaft and 2.32 for the head.
                forceOriginX.X += forceArrowHeight;
                generalGeom.DrawCylinder(forceOriginX, forceThick, forceLenght, 50, "x", alpha, forceR, forceG, forceB, 0);
                forceOriginX.X -= forceLenght;
                generalGeom.DrawPyramid(forceOriginX, forceArrowThick, forceArrowHeight, 50, "x-", alpha, newRed, newGreen, newBlue);
            }
            else
            {
                generalGeom.DrawCylinder(forceOriginX, forceThick, forceLenght, 50, "x", alpha, forceR, forceG, forceB, 0);
                generalGeom.DrawPyramid(forceOriginX, forceArrowThick, forceArrowHeight, 50, "x+", alpha, newRed, newGreen, newBlue);
            }
            //Y AXIS
            if (forceY < 0)
            {
                // Same negative layout as X, applied along Y: the default 1.0 becomes 1.12 for the
                // shaft and 0.72 for the head.
                forceOriginY.Y += forceArrowHeight;
                generalGeom.DrawCylinder(forceOriginY, forceThick, forceLenght, 50, "y", alpha, forceR, forceG, forceB, 0);
                forceOriginY.Y -= forceLenght;                
                generalGeom.DrawPyramid(forceOriginY, forceArrowThick, forceArrowHeight, 50, "y-", alpha, newRed, newGreen, newBlue);
            }
            else
            {
                generalGeom.DrawCylinder(forceOriginY, forceThick, forceLenght, 50, "y", alpha, forceR, forceG, forceB,0);
                generalGeom.DrawPyramid(forceOriginY, forceArrowThick, forceArrowHeight, 50, "y+", alpha, newRed, newGreen, newBlue);
            }
            //Z AXIS
            if (forceZ < 0)
            {
                // Same negative layout along Z, giving 2.72 and 2.32 with the defaults.
                forceOriginZ.Z += forceArrowHeight;
                generalGeom.DrawCylinder(forceOriginZ, forceThick, forceLenght, 50, "z", alpha, forceR, forceG, forceB, 0);
                forceOriginZ.Z -= forceLenght;                
                generalGeom.DrawPyramid(forceOriginZ, forceArrowThick, forceArrowHeight, 50, "z-", alpha, newRed, newGreen, newBlue);
            }
            else
            {
                generalGeom.DrawCylinder(forceOriginZ, forceThick, forceLenght, 50, "z", alpha, forceR, forceG, forceB, 0);
                generalGeom.DrawPyramid(forceOriginZ, forceArrowThick, forceArrowHeight, 50, "z+", alpha, newRed, newGreen, newBlue);
            }

            //Move momentum circles
            momentumOriginX = new OpenTK.Vector3(axisOriginX.X - momentumDist, forceOriginX.Y, forceOriginX.Z);
            // Moment rings sit momentumDist (0.1) back from each axis tip, nearer the tip than the
            // force arrows. The X ring takes its Y and Z from forceOriginX, which the X force
            // branch never changes, so they match the X tip.
            momentumOriginY = new OpenTK.Vector3(axisOriginY.X, axisOriginY.Y - momentumDist, axisOriginY.Z);
            momentumOriginZ = new OpenTK.Vector3(axisOriginZ.X, axisOriginZ.Y, axisOriginZ.Z - momentumDist);
            //Draw momentum circles and arrows
            if (drawMomentum)
            {
                // Only the sign of each moment picks the ring direction, with zero drawn as "+".
                // All three rings share the same radius, thickness and colour.
                if (momX < 0)
                {
                    generalGeom.Draw3dMomentum(momentumOriginX, momentumRadius, momentumThick, 50, "x-", alpha, momentR, momentG, momentB, 0);
                }
                else
                {
                    generalGeom.Draw3dMomentum(momentumOriginX, momentumRadius, momentumThick, 50, "x+", alpha, momentR, momentG, momentB, 0);
                }
                if (momY < 0)
                {
                    generalGeom.Draw3dMomentum(momentumOriginY, momentumRadius, momentumThick, 50, "y-", alpha, momentR, momentG, momentB, 0);
                }
                else
                {
                    generalGeom.Draw3dMomentum(momentumOriginY, momentumRadius, momentumThick, 50, "y+", alpha, momentR, momentG, momentB, 0);
                }
                if (momZ < 0)
                {
                    generalGeom.Draw3dMomentum(momentumOriginZ, momentumRadius, momentumThick, 50, "z-", alpha, momentR, momentG, momentB, 0);
                }
                else
                {
                    generalGeom.Draw3dMomentum(momentumOriginZ, momentumRadius, momentumThick, 50, "z+", alpha, momentR, momentG, momentB, 0);
                }
            }
        }
        #endregion

    }
}
