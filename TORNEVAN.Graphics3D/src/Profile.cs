/*
 * Builds the cross-section of a structural profile and draws it as extruded prisms. DrawElement
 * reads shape, height, width, thickness, secondThickness, profileEccentricity, angle and mirror,
 * and works out rectangles in a local (u, v) frame. It rotates each rectangle by angle about
 * profileCenter and passes it twice to generalGeom.DrawParallel: once on the base plane at
 * Scene.fixed_origin.Y and once raised by profileDepth. The ring shape goes to
 * generalGeom.DrawCircleProfile instead, and every other drawable shape is built from two to four
 * separate rectangles. Cases 1, 3, 5 and 7 change height or width partway through and add the
 * amounts back before their break.
 */
using System;
using System.Collections.Generic;
using OpenTK;

namespace TORNEVAN.Graphics3D
{
    /// <summary>
    /// Holds the size, placement and shape code of one profile section and draws it on demand. The
    /// members alpha, r, g, b, secondAlpha, Texture, Texture2 and generalGeom are not declared
    /// here, and because the class is not partial they come from Element or its bases.
    /// </summary>
    class Profile : Element
    {
        /// <summary>
        /// 0 = null, 1 = Square, 2 = Circle, 3 = UProfile, 4 = LShaped1, 5 = LShaped2, 6 = TShaped1, 7 = TShaped2
        /// </summary>
        internal int shape { get; set; }
        /// <summary>
        /// Height of profile.
        /// </summary>
        internal float height { get; set; }
        /// <summary>
        /// Width of profile.
        /// </summary>
        internal float width { get; set; }
        /// <summary>
        /// Thickness of profile.
        /// </summary>
        internal float thickness { get; set; }
        /// <summary>
        /// Second Thickness of profile for shapes: 3
        /// </summary>
        internal float secondThickness { get; set; }
        /// <summary>
        /// Depth/extruding out of wall.
        /// </summary>
        private float profileDepth;
        /// <summary>
        /// Rotation Angle of Profile in this row
        /// </summary>
        internal float angle { get; set; }
        /// <summary>
        /// Local offset of the outline, read only by the L and T shapes. Case 4 reads both
        /// components, case 5 reads only X (subtracted from every u coordinate), and case 6 reads
        /// only Y (subtracted from every v coordinate). Cases 1, 2, 3 and 7 ignore it.
        /// </summary>
        internal Vector2 profileEccentricity;
        /// <summary>
        /// The pivot of the rotation, with crossed axes: profileCenter.Y is added to world X and
        /// profileCenter.X to world Z. This holds for every shape, the ring centre included, so a
        /// profileCenter of (2, 0) moves the section along world Z, not X.
        /// </summary>
        internal Vector2 profileCenter;
        /// <summary>
        /// Read only by cases 4 to 7, through mirrorDir in DrawElement. In cases 4, 5 and 6 it
        /// negates both the X and the Z offset from profileCenter, which turns the outline half a
        /// turn. Case 7 has its own branch that reflects the flanges across the web.
        /// </summary>
        internal bool mirror { get; set; }
        /// <summary>
        /// Corner list for the raised outline; DrawElement gives it a new list before each
        /// rectangle, so corners from one rectangle never carry into the next DrawParallel call.
        /// </summary>
        private List<Vector3> points_top;
        /// <summary>
        /// Corner list for the base outline, filled in step with points_top; entries at the same
        /// index share X and Z and differ only in Y by profileDepth.
        /// </summary>
        private List<Vector3> points_bottom;
        /// <summary>
        /// Written only by the ring case. It is fixed_origin moved by profileCenter (with the same
        /// crossed axes as the corners) and raised by profileDepth.
        /// </summary>
        private Vector3 center;

        /// <summary>
        /// Defaults to shape 0, which draws nothing, and to an unmirrored outline. profileDepth is
        /// private and is set only here, so every extrusion this class makes is 5/100 = 0.05 units
        /// along Y. The sizes, angle and offsets keep their zero defaults until a caller sets them.
        /// </summary>
        internal Profile()
        {
            shape = 0;
            profileDepth = 5f / 100f;
            mirror = false;

            // Both color sets start at alpha 255 with all three channels at 0.
            alpha = 255;
            r = 0;
            g = 0;
            b = 0;

            // The second color set gets the same defaults. DrawElement passes only alpha, r, g and
            // b to its drawing calls.
            secondAlpha = 255;
            secondR = 0;
            secondG = 0;
            secondB = 0;
        }

        /// <summary>
        /// Rebuilds all geometry from the fields on every call. Each corner uses one formula. For a
        /// local point (u, v), world X = fixed_origin.X + profileCenter.Y + u*cos(angle) -
        /// v*sin(angle) and world Z = fixed_origin.Z + profileCenter.X + v*cos(angle) +
        /// u*sin(angle). Math.Cos and Math.Sin take radians, so angle is in radians. At angle 0, u
        /// runs along X and v along Z. At pi/2, the point u = 1, v = 0 lands 1 unit along +Z.
        /// </summary>
        internal void DrawElement()
        {
            Vector3 top, bottom;
            // X and Z start at 0 and each case overwrites them before adding a corner. Y is set
            // once here: bottom lies at fixed_origin.Y and top at fixed_origin.Y + profileDepth,
            // and this gap is the extrusion depth of every DrawParallel prism.
            top.X = top.Z = bottom.X = bottom.Z = 0; top.Y = Scene.fixed_origin.Y + profileDepth; bottom.Y = Scene.fixed_origin.Y;
            points_top = new List<Vector3>();
            points_bottom = new List<Vector3>();

            // mirrorDir is +1 or -1 and multiplies whole offsets in cases 4 to 7; the ring and
            // cases 1 and 3 never read it.
            int mirrorDir = 1;
            if (mirror) mirrorDir = -1;
            
            // A shape outside 0 to 7 matches no case. Like 0, it draws nothing and leaves every
            // field unchanged.
            switch (shape)
            {
                case 0:
                    break;
                case 1:
                    // Case 1 draws a hollow rectangle as four wall bars of thickness t, each a
                    // separate prism; mirror is ignored. height is lowered by t so that height/2
                    // +/- t/2 lands on the outer face h/2 and the inner face h/2 - t. For example,
                    // h = 10 and t = 1 give a temporary height of 9, so the top wall spans v = 4
                    // to 5.
                    height -= thickness;
                    // Top wall: u from -w/2 to w/2, v from h/2 - t to h/2. The corners are listed
                    // outer-left, outer-right, inner-right, inner-left. With w = 6 the wall spans
                    // u = -3 to 3.
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y - ((width / 2f) * (float)Math.Cos(angle)) - ((height / 2f + thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f + thickness / 2f) * (float)Math.Cos(angle)) - ((width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + ((width / 2f) * (float)Math.Cos(angle)) - ((height / 2f + thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f + thickness / 2f) * (float)Math.Cos(angle)) + ((width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + ((width / 2f) * (float)Math.Cos(angle)) - ((height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f - thickness / 2f) * (float)Math.Cos(angle)) + ((width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y - ((width / 2f) * (float)Math.Cos(angle)) - ((height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f - thickness / 2f) * (float)Math.Cos(angle)) - ((width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    // Each DrawParallel call in this method gets one four-corner outline as two
                    // lists, base and raised, with the same color, boolean and texture arguments
                    // every time.
                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                    
                    // The side walls use width - t so they fit between the top and bottom walls
                    // without overlap. For w = 6, h = 10 and t = 1, the right wall spans u = 2 to
                    // 3 and v = -4 to 4, because width is 5 and height is still 9 here.
                    width -= thickness;
                    points_top = new List<Vector3>();
                    points_bottom = new List<Vector3>();
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + (width / 2f - thickness / 2f) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle);
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + (height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (width / 2f - thickness / 2f) * (float)Math.Sin(angle) ;
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + (width / 2f + thickness / 2f) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle);
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + (height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (width / 2f + thickness / 2f) * (float)Math.Sin(angle);
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + (width / 2f + thickness / 2f) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle);
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - (height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (width / 2f + thickness / 2f) * (float)Math.Sin(angle);
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + (width / 2f - thickness / 2f) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle);
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - (height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (width / 2f - thickness / 2f) * (float)Math.Sin(angle);
                    points_top.Add(top); points_bottom.Add(bottom);
                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                    
                    // Width returns to full for the bottom wall, which spans u = -w/2 to w/2 and v
                    // = -(h/2 - t) to -h/2. It is the top wall reflected across u.
                    width += thickness;
                    points_top = new List<Vector3>();
                    points_bottom = new List<Vector3>();
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y - (width / 2f) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle);
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - (height / 2f - thickness / 2f) * (float)Math.Cos(angle) - (width / 2f) * (float)Math.Sin(angle);
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + (width / 2f) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle);
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - (height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (width / 2f) * (float)Math.Sin(angle);
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + (width / 2f) * (float)Math.Cos(angle) + (height / 2f + thickness / 2f) * (float)Math.Sin(angle);
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - (height / 2f + thickness / 2f) * (float)Math.Cos(angle) + (width / 2f) * (float)Math.Sin(angle); ;
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y - (width / 2f) * (float)Math.Cos(angle) + (height / 2f + thickness / 2f) * (float)Math.Sin(angle);
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - (height / 2f + thickness / 2f) * (float)Math.Cos(angle) - (width / 2f) * (float)Math.Sin(angle);
                    points_top.Add(top); points_bottom.Add(bottom);
                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                    // Width drops by t again for the left wall. In full-size terms it spans u =
                    // -w/2 to -(w/2 - t), with the same v range as the right wall (-4 to 4 in the
                    // example).
                    width -= thickness;
                    points_top = new List<Vector3>();
                    points_bottom = new List<Vector3>();
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y - (width / 2f - thickness / 2f) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle);
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + (height / 2f - thickness / 2f) * (float)Math.Cos(angle) - (width / 2f - thickness / 2f) * (float)Math.Sin(angle);
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y - (width / 2f + thickness / 2f) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle);
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + (height / 2f - thickness / 2f) * (float)Math.Cos(angle) - (width / 2f + thickness / 2f) * (float)Math.Sin(angle);
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y - (width / 2f + thickness / 2f) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle);
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - (height / 2f - thickness / 2f) * (float)Math.Cos(angle) - (width / 2f + thickness / 2f) * (float)Math.Sin(angle);
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y - (width / 2f - thickness / 2f) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle);
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - (height / 2f - thickness / 2f) * (float)Math.Cos(angle) - (width / 2f - thickness / 2f) * (float)Math.Sin(angle);
                    points_top.Add(top); points_bottom.Add(bottom);
                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                            
                    // Width went -t, +t, -t during the case and height went -t, so each gets t
                    // back here before the break.
                    height += thickness;
                    width += thickness;
                    break;
                case 2:

                    // The ring centre uses the crossed axes like the corners do, but it sits on
                    // the raised plane (fixed_origin.Y + profileDepth), not the base plane. The
                    // depth itself is passed to DrawCircleProfile as a separate argument.
                    center = new Vector3(Scene.fixed_origin); center.X += profileCenter.Y; center.Z += profileCenter.X; center.Y += profileDepth;
                    // The inner radius is height/2 - thickness and the outer radius is height/2.
                    // For example, height 10 and thickness 1 give radii 4 and 5. Angle has no
                    // visible effect on a ring, and mirror is not applied.
                    generalGeom.DrawCircleProfile(center, height / 2f - thickness, height / 2f, profileDepth, 50, alpha, r, g, b, Texture, Texture2);
                    break;
                    
                case 3:
                    // Case 3 draws two full-width flanges of thickness secondThickness (s) joined
                    // by a central web of thickness t, which gives an I-shaped section; mirror is
                    // ignored. height is lowered by s so that height/2 +/- s/2 falls on h/2 and
                    // h/2 - s. For h = 10 and s = 1 the temporary height is 9.
                    height -= secondThickness;
                    // Upper flange: u from -w/2 to w/2, v from h/2 - s to h/2, which is v = 4 to 5
                    // in the example. The corners run in the same order as in case 1.
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y - ((width / 2f) * (float)Math.Cos(angle)) - ((height / 2f + secondThickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f + secondThickness / 2f) * (float)Math.Cos(angle)) - ((width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + ((width / 2f) * (float)Math.Cos(angle)) - ((height / 2f + secondThickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f + secondThickness / 2f) * (float)Math.Cos(angle)) + ((width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + ((width / 2f) * (float)Math.Cos(angle)) - ((height / 2f - secondThickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f - secondThickness / 2f) * (float)Math.Cos(angle)) + ((width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y - ((width / 2f) * (float)Math.Cos(angle)) - ((height / 2f - secondThickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f - secondThickness / 2f) * (float)Math.Cos(angle)) - ((width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                    
                    points_top = new List<Vector3>();
                    points_bottom = new List<Vector3>();
                    // Web: u from -t/2 to t/2, so thickness, not width, sets its breadth. It spans
                    // v = -(h/2 - s) to h/2 - s and meets the inner face of both flanges. For h =
                    // 10, s = 1 and t = 0.8 it covers u = -0.4 to 0.4 and v = -4 to 4.
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y - ((thickness / 2f) * (float)Math.Cos(angle)) - ((height / 2f - secondThickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f - secondThickness / 2f) * (float)Math.Cos(angle)) - ((thickness / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + ((thickness / 2f) * (float)Math.Cos(angle)) - ((height / 2f - secondThickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f - secondThickness / 2f) * (float)Math.Cos(angle)) + ((thickness / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + ((thickness / 2f) * (float)Math.Cos(angle)) + ((height / 2f - secondThickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - ((height / 2f - secondThickness / 2f) * (float)Math.Cos(angle)) + ((thickness / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y - ((thickness / 2f) * (float)Math.Cos(angle)) + ((height / 2f - secondThickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - ((height / 2f - secondThickness / 2f) * (float)Math.Cos(angle)) - ((thickness / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                    
                    points_top = new List<Vector3>();
                    points_bottom = new List<Vector3>();
                    // Lower flange: full width again, v from -(h/2 - s) to -h/2. It is the upper
                    // flange reflected across u.
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y - ((width / 2f) * (float)Math.Cos(angle)) + ((height / 2f - secondThickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - ((height / 2f - secondThickness / 2f) * (float)Math.Cos(angle)) - ((width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + ((width / 2f) * (float)Math.Cos(angle)) + ((height / 2f - secondThickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - ((height / 2f - secondThickness / 2f) * (float)Math.Cos(angle)) + ((width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + ((width / 2f) * (float)Math.Cos(angle)) + ((height / 2f + secondThickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - ((height / 2f + secondThickness / 2f) * (float)Math.Cos(angle)) + ((width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y - ((width / 2f) * (float)Math.Cos(angle)) + ((height / 2f + secondThickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - ((height / 2f + secondThickness / 2f) * (float)Math.Cos(angle)) - ((width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                    // Only height was changed in this case, so only it gets secondThickness back.
                    height += secondThickness;
                    break;
                case 4:
                    // Case 4 draws an L from two rectangles whose offsets are negated when
                    // mirrored. Here height runs along u, unlike cases 1 and 3. First leg: u from
                    // ey - h/2 to ey + h/2, v from -ex to t - ex, where ex and ey are
                    // profileEccentricity.X and .Y. For h = 10, t = 1 and ex = ey = 0 it spans u =
                    // -5 to 5 and v = 0 to 1.
                    points_top = new List<Vector3>();
                    points_bottom = new List<Vector3>();
                    // mirrorDir multiplies the whole rotated offset and leaves profileCenter
                    // alone. With mirror set, the example corner (u = -5, v = 1) at angle 0 lands
                    // at offset X = +5, Z = -1.
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(height / 2f - profileEccentricity.Y) * (float)Math.Cos(angle) + (profileEccentricity.X - thickness) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(profileEccentricity.X - thickness) * (float)Math.Cos(angle) - (height / 2f - profileEccentricity.Y) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((height / 2f + profileEccentricity.Y) * (float)Math.Cos(angle) + (profileEccentricity.X - thickness) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(profileEccentricity.X - thickness) * (float)Math.Cos(angle) + (height / 2f + profileEccentricity.Y) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((height / 2f + profileEccentricity.Y) * (float)Math.Cos(angle) + (profileEccentricity.X) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(profileEccentricity.X) * (float)Math.Cos(angle) + (height / 2f + profileEccentricity.Y) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(height / 2f - profileEccentricity.Y) * (float)Math.Cos(angle) + (profileEccentricity.X) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(profileEccentricity.X) * (float)Math.Cos(angle) - (height / 2f - profileEccentricity.Y) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                    
                    points_top = new List<Vector3>();
                    points_bottom = new List<Vector3>();
                    // Second leg: u from -ey to t - ey, v from -ex to w - ex + t, so its length
                    // along v is w + t. With the numbers above and w = 6 it spans u = 0 to 1 and v
                    // = 0 to 7. It overlaps the first leg where v is 0 to 1.
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(profileEccentricity.Y) * (float)Math.Cos(angle) - (width - profileEccentricity.X + thickness) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * ((width - profileEccentricity.X + thickness) * (float)Math.Cos(angle) - (profileEccentricity.Y) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(profileEccentricity.Y - thickness) * (float)Math.Cos(angle) - (width - profileEccentricity.X + thickness) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * ((width - profileEccentricity.X + thickness) * (float)Math.Cos(angle) - (profileEccentricity.Y - thickness) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(profileEccentricity.Y - thickness) * (float)Math.Cos(angle) + (profileEccentricity.X) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(profileEccentricity.X) * (float)Math.Cos(angle) - (profileEccentricity.Y - thickness) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(profileEccentricity.Y) * (float)Math.Cos(angle) + (profileEccentricity.X) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(profileEccentricity.X) * (float)Math.Cos(angle) - (profileEccentricity.Y) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                    break;

                case 5:
                    // Case 5 draws a channel: two flanges along u joined by a web at u = -ex, with
                    // all offsets negated when mirrored. height is lowered by t so that v =
                    // height/2 +/- t/2 hits the outer and inner flange faces, as in case 1. Only
                    // profileEccentricity.X is read.
                    height -= thickness;
                    // Upper flange: u from -ex - t/2 to w - ex, v from h/2 - t to h/2. For h = 10,
                    // w = 4, t = 1 and ex = 0 it spans u = -0.5 to 4 and v = 4 to 5.
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(thickness / 2f + profileEccentricity.X) * (float)Math.Cos(angle) - (height / 2f + thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * ((height / 2f + thickness / 2f) * (float)Math.Cos(angle) - (thickness / 2f + profileEccentricity.X) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((width - profileEccentricity.X) * (float)Math.Cos(angle) - (height / 2f + thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * ((height / 2f + thickness / 2f) * (float)Math.Cos(angle) + (width - profileEccentricity.X) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((width - profileEccentricity.X) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * ((height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (width - profileEccentricity.X) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(thickness / 2f + profileEccentricity.X) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * ((height / 2f - thickness / 2f) * (float)Math.Cos(angle) - (thickness / 2f + profileEccentricity.X) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                    
                    points_top = new List<Vector3>();
                    points_bottom = new List<Vector3>();
                    // Web: u from -ex - t/2 to -ex + t/2, v between the flanges' inner faces,
                    // -(h/2 - t) to h/2 - t. In the example it spans u = -0.5 to 0.5 and v = -4 to
                    // 4. Its left edge lines up with the flanges' left ends.
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(thickness / 2f + profileEccentricity.X) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * ((height / 2f - thickness / 2f) * (float)Math.Cos(angle) - (thickness / 2f + profileEccentricity.X) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((thickness / 2f - profileEccentricity.X) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * ((height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (thickness / 2f - profileEccentricity.X) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((thickness / 2f - profileEccentricity.X) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (thickness / 2f - profileEccentricity.X) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(thickness / 2f + profileEccentricity.X) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(height / 2f - thickness / 2f) * (float)Math.Cos(angle) - (thickness / 2f + profileEccentricity.X) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);

                    points_top = new List<Vector3>();
                    points_bottom = new List<Vector3>();
                    // Lower flange: the same u range as the upper one, v from -(h/2 - t) to -h/2,
                    // which is u = -0.5 to 4 and v = -5 to -4 in the example.
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(thickness / 2f + profileEccentricity.X) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(height / 2f - thickness / 2f) * (float)Math.Cos(angle) - (thickness / 2f + profileEccentricity.X) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((width - profileEccentricity.X) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (width - profileEccentricity.X) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((width - profileEccentricity.X) * (float)Math.Cos(angle) + (height / 2f + thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(height / 2f + thickness / 2f) * (float)Math.Cos(angle) + (width - profileEccentricity.X) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(thickness / 2f + profileEccentricity.X) * (float)Math.Cos(angle) + (height / 2f + thickness / 2f) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(height / 2f + thickness / 2f) * (float)Math.Cos(angle) - (thickness / 2f + profileEccentricity.X) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                    // Height gets back the thickness taken at the start of the case; width was not
                    // changed.
                    height += thickness;
                    break;
               case 6:
                    // Case 6 draws a T as a stem and a flange, both negated when mirrored. Height
                    // is not adjusted and only profileEccentricity.Y is read. Stem: u from -t/2 to
                    // t/2, v from -ey to h - ey, so its full length equals height. For h = 10, t =
                    // 1 and ey = 0 it spans v = 0 to 10.
                    points_top = new List<Vector3>();
                    points_bottom = new List<Vector3>();
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(thickness / 2f) * (float)Math.Cos(angle) - (height - profileEccentricity.Y) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * ((height - profileEccentricity.Y) * (float)Math.Cos(angle) - (thickness / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((thickness / 2f) * (float)Math.Cos(angle) - (height - profileEccentricity.Y) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * ((height - profileEccentricity.Y) * (float)Math.Cos(angle) + (thickness / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((thickness / 2f) * (float)Math.Cos(angle) + (profileEccentricity.Y) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(profileEccentricity.Y) * (float)Math.Cos(angle) + (thickness / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(thickness / 2f) * (float)Math.Cos(angle) + (profileEccentricity.Y) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(profileEccentricity.Y) * (float)Math.Cos(angle) - (thickness / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                    
                    points_top = new List<Vector3>();
                    points_bottom = new List<Vector3>();
                    // Flange: u from -w/2 to w/2, v from -ey - t to -ey, just beyond the stem's v
                    // = -ey end, so the total depth is h + t. With the example and w = 6 it spans
                    // u = -3 to 3 and v = -1 to 0, for an overall depth of 11.
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(width / 2f) * (float)Math.Cos(angle) + (profileEccentricity.Y + thickness) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(profileEccentricity.Y + thickness) * (float)Math.Cos(angle) - (width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((width / 2f) * (float)Math.Cos(angle) + (profileEccentricity.Y + thickness) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(profileEccentricity.Y + thickness) * (float)Math.Cos(angle) + (width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((width / 2f) * (float)Math.Cos(angle) + (profileEccentricity.Y) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(profileEccentricity.Y) * (float)Math.Cos(angle) + (width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(width / 2f) * (float)Math.Cos(angle) + (profileEccentricity.Y) * (float)Math.Sin(angle));
                    top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(profileEccentricity.Y) * (float)Math.Cos(angle) - (width / 2f) * (float)Math.Sin(angle));
                    points_top.Add(top); points_bottom.Add(bottom);
                    generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                    break;

                case 7:
                    // Case 7 draws a Z-like section: a central web with two flanges reaching to
                    // opposite sides. height is lowered by t as in case 1, so the flange faces
                    // fall at h/2 and h/2 - t. mirrorDir is only ever +1 or -1, so exactly one of
                    // the two branches runs.
                    height -= thickness;
                    // Unmirrored branch. Some expressions here multiply by mirrorDir and some do
                    // not; since it is 1 in this branch, both kinds give the same result.
                    if (mirrorDir == 1)
                    {
                        // Upper flange: u from -t/2 to w/2, v from h/2 - t to h/2. For h = 10, w =
                        // 6 and t = 1 (temporary height 9) it spans u = -0.5 to 3 and v = 4 to 5.
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(thickness / 2f) * (float)Math.Cos(angle) - (height / 2f + thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f + thickness / 2f) * (float)Math.Cos(angle) - (thickness / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((width / 2f) * (float)Math.Cos(angle) - (height / 2f + thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f + thickness / 2f) * (float)Math.Cos(angle) + (width / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((width / 2f) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (width / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(thickness / 2f) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f - thickness / 2f) * (float)Math.Cos(angle) - (thickness / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);

                        points_top = new List<Vector3>();
                        points_bottom = new List<Vector3>();
                        // Web: u from -t/2 to t/2, v from -(h/2 - t) to h/2 - t, which is v = -4
                        // to 4 in the example. It meets both flanges' inner faces.
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(thickness / 2f) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * ((height / 2f - thickness/2f) * (float)Math.Cos(angle) - (thickness / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((thickness / 2f) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * ((height / 2f - thickness/2f) * (float)Math.Cos(angle) + (thickness / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((thickness / 2f) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (thickness / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(thickness / 2f) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(height / 2f - thickness / 2f) * (float)Math.Cos(angle) - (thickness / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);

                        points_top = new List<Vector3>();
                        points_bottom = new List<Vector3>();
                        // Lower flange reaches the other way: u from -w/2 to t/2, v from -(h/2 -
                        // t) to -h/2. In the example it spans u = -3 to 0.5 and v = -5 to -4.
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((thickness / 2f) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + (-(height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (thickness / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(width / 2f) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + (-(height / 2f - thickness / 2f) * (float)Math.Cos(angle) - (width / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(width / 2f) * (float)Math.Cos(angle) + (height / 2f + thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + (-(height / 2f + thickness / 2f) * (float)Math.Cos(angle) - (width / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((thickness / 2f) * (float)Math.Cos(angle) + (height / 2f + thickness/2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + (-(height / 2f + thickness/2f) * (float)Math.Cos(angle) + (thickness / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                    }
                    else if (mirrorDir == -1)
                    {
                        // Mirrored branch. The flange corners negate u and keep v, a reflection
                        // across the web, unlike the half turn mirrorDir gives in cases 4 to 6.
                        // Upper flange: u from -w/2 to t/2, v from h/2 - t to h/2, which is u = -3
                        // to 0.5 in the example.
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + ((thickness / 2f) * (float)Math.Cos(angle) - (height / 2f + thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f + thickness / 2f) * (float)Math.Cos(angle) + (thickness / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + ((- width / 2f) * (float)Math.Cos(angle) - (height / 2f + thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f + thickness / 2f) * (float)Math.Cos(angle) + (- width / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + ((- width / 2f) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (- width / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + ((thickness / 2f) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + ((height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (thickness / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                        
                        points_top = new List<Vector3>();
                        points_bottom = new List<Vector3>();
                        // The web still multiplies by mirrorDir, negating both offsets. It is
                        // centred on profileCenter, so it covers the same area as in the
                        // unmirrored branch, with its corner list starting from the opposite
                        // corner.
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(thickness / 2f) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * ((height / 2f - thickness / 2f) * (float)Math.Cos(angle) - (thickness / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((thickness / 2f) * (float)Math.Cos(angle) - (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * ((height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (thickness / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * ((thickness / 2f) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (thickness / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + mirrorDir * (-(thickness / 2f) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle));
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X + mirrorDir * (-(height / 2f - thickness / 2f) * (float)Math.Cos(angle) - (thickness / 2f) * (float)Math.Sin(angle));
                        points_top.Add(top); points_bottom.Add(bottom);
                        generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);

                        points_top = new List<Vector3>();
                        points_bottom = new List<Vector3>();
                        // Lower flange: u from -t/2 to w/2, v from -(h/2 - t) to -h/2, on the side
                        // opposite to the unmirrored branch. In the example it spans u = -0.5 to 3
                        // and v = -5 to -4.
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + width / 2f * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle);
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - (height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (width / 2f) * (float)Math.Sin(angle);
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + (-thickness / 2f) * (float)Math.Cos(angle) + (height / 2f - thickness / 2f) * (float)Math.Sin(angle);
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - (height / 2f - thickness / 2f) * (float)Math.Cos(angle) + (- thickness / 2f) * (float)Math.Sin(angle);
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + (-thickness / 2f) * (float)Math.Cos(angle) + (height / 2f + thickness / 2f) * (float)Math.Sin(angle);
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - (height / 2f + thickness / 2f) * (float)Math.Cos(angle) + (- thickness / 2f) * (float)Math.Sin(angle);
                        points_top.Add(top); points_bottom.Add(bottom);
                        top.X = bottom.X = Scene.fixed_origin.X + profileCenter.Y + (width / 2f) * (float)Math.Cos(angle) + (height / 2f + thickness / 2f) * (float)Math.Sin(angle);
                        top.Z = bottom.Z = Scene.fixed_origin.Z + profileCenter.X - (height / 2f + thickness / 2f) * (float)Math.Cos(angle) + (width / 2f) * (float)Math.Sin(angle);
                        points_top.Add(top); points_bottom.Add(bottom);
                        generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
                    }
                    // This runs after either branch and gives height back the thickness taken at
                    // the start of the case.
                    height += thickness;
                    break;
            }
        }
    }
}
