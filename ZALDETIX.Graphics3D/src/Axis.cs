/*
 * Draws a reference triad: three thin cylinders, each with a pyramid arrowhead, placed relative to
 * offsets and a depth supplied by the caller. The constructor sets the sizes and the primary and
 * second colours. DrawElement works out the three origins again on every call from the current
 * lengths, so a length changed between calls takes effect on the next draw. It then passes the
 * origins, sizes and primary colour to the Geometry helper inherited from Element.
 */
namespace ZALDETIX.Graphics3D
{
    #region Using Directives

    using OpenTK.Graphics.OpenGL;
    using OpenTK;
    using System.Drawing.Imaging;

    #endregion Using Directives

    /// <summary>
    /// Gets its colour fields, nSample and the Geometry helper from Element.
    /// </summary>
    class Axis : Element
    {
        #region private members
        Vector3 axisOriginX;
        Vector3 axisOriginY;
        Vector3 axisOriginZ;
        Vector3 forceOriginX;
        Vector3 forceOriginY;
        Vector3 forceOriginZ;
        #endregion
        #region internal members
        internal float forceLenght;
        internal float axisLenghtX{get; set;}
        internal float axisLenghtY{get; set;}
        internal float axisLenghtZ {get; set;}
        internal float forceDist {get; set;}
        internal float forceThick {get; set;}
        internal float arrowHeight {get; set;}
        internal float arrowThick {get; set;}
        internal float forceArrowHeight {get; set;}
        internal float forceArrowThick {get; set;}
        internal float pace {get; set;}
        internal float axisThick {get; set;}
        internal int forceR { get; set; }
        internal int forceG { get; set; }
        internal int forceB { get; set; }
        internal int momentR { get; set; }
        internal int momentG { get; set; }
        internal int momentB { get; set; }


        #endregion
        /// <summary>
        /// class constructor 
        /// </summary>
         internal Axis()
        {
            axisLenghtX = axisLenghtZ = 3.2f;
            axisLenghtY = 1.6f;
            axisThick = 0.0005f;
            arrowHeight = 0.06f;
            // Worked out only once, here in the constructor: the default axisThick of 0.0005 gives
            // 0.002. Changing axisThick later does not update this value.
            arrowThick = axisThick * 4f;
            pace = 0.3f;
            forceDist = 0.6f;
            forceLenght = 0.4f ;
            forceThick = 0.01f;
            forceArrowHeight = 0.12f;
            // Also fixed at construction: 0.01 times 4 gives 0.04.
            forceArrowThick = forceThick * 4f;

            // This primary colour (0, 50, 0, opaque) replaces Element's black, and it is the
            // colour DrawElement passes to every cylinder and pyramid.
            alpha = 255;
            r = 0;
            g = 50;
            b = 0;

            secondAlpha = 255;
            secondR = 181;
            secondG = 222;
            secondB = 181;

            return;                        
        }
        /// <summary>
        /// draws axis and arrows
        /// </summary>
        internal virtual void DrawElement(decimal forceZ, float offsetZ, float offsetX, float depth)
        {
            // The X origin lies axisLenghtX along +X from the offset, raised by axisThick and
            // lowered by depth. For example, offsetX 1 and depth 0.3 give (4.2, -0.2995, offsetZ).
            axisOriginX = new Vector3((axisLenghtX) +offsetX, axisThick  - depth, 0 + offsetZ);
            // The Y origin sits at the offset itself. The Y arrowhead below is placed axisLenghtY
            // lower than this point with direction "y-", so the Y axis is shown pointing downward.
            axisOriginY = new Vector3((0) + offsetX, axisThick - depth, 0 + offsetZ);
            axisOriginZ = new Vector3((0) + offsetX, axisThick - depth, (axisLenghtZ) + offsetZ);
          
            //draws axis
            generalGeom.DrawCylinder(axisOriginX, axisThick, axisLenghtX, nSample, "x", alpha, r, g, b, 0, 0);
            generalGeom.DrawCylinder(axisOriginY, axisThick, axisLenghtY, nSample, "y", alpha, r, g, b, 0, 0);
            generalGeom.DrawCylinder(axisOriginZ, axisThick, axisLenghtZ, nSample, "z", alpha, r, g, b, 0, 0);
            
            //draws arrows
            generalGeom.DrawPyramid(axisOriginX, arrowThick, arrowHeight, nSample, "x+", alpha, r, g, b);
            // Built from an explicit point, because the Y origin is the upper end of the axis
            // while the arrow belongs at the lower end.
            generalGeom.DrawPyramid(new Vector3(0 + offsetX, axisThick - depth - axisLenghtY, 0 + offsetZ), arrowThick, arrowHeight, nSample, "y-", alpha, r, g, b);
            generalGeom.DrawPyramid(axisOriginZ, arrowThick, arrowHeight, nSample, "z+", alpha, r, g, b);

            return;                        
        }       
    }
}
