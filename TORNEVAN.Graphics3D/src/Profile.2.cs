/*
 * Builds and draws an extruded structural cross-section in the scene. GetParallelepipeds picks one
 * of several section outlines by shape, sizes it from height, width and the thickness fields,
 * turns it by angle about profileCenter (offset from Scene.fixed_origin) and returns it as
 * four-corner quads in the world X–Z plane. DrawElement lifts each quad into a bottom ring at
 * fixed_origin.Y and a top ring profileDepth higher, then hands both rings to
 * generalGeom.DrawParallel. Shape 2 skips the quads and calls generalGeom.DrawCircleProfile
 * instead. Both methods read the fields and Scene.fixed_origin at call time, so the dimensions
 * must be set before DrawElement runs.
 */
using System;
using System.Collections.Generic;
using OpenTK;
namespace TORNEVAN.Graphics3D
{
    /// <summary>
    /// The colour fields set in the constructor are not declared here, so they come from Element.
    /// DrawElement draws one instance on each call and keeps no geometry between calls.
    /// </summary>
    class Profile : Element
    {
        /// <summary>
        /// Selects the section outline. GetParallelepipeds builds quads for 1, 3, 4, 5, 6 and 7,
        /// and DrawElement handles 2 as a ring. Any other value, including the default 0, produces
        /// an empty quad list, so nothing is drawn.
        /// </summary>
        internal int shape { get; set; }
        /// <summary>
        /// Overall depth of the section along its local v axis for shapes 1, 3, 5 and 7. It is the
        /// leg length along u for shape 4, the stem length for shape 6, and the outer diameter for
        /// shape 2.
        /// </summary>
        internal float height { get; set; }
        /// <summary>
        /// Overall extent across the section for shapes 1, 3, 6 and 7. It is the length of the
        /// second leg for shape 4, and it sets where the flanges end (width −
        /// profileEccentricity.X) for shape 5. Shape 2 does not read it.
        /// </summary>
        internal float width { get; set; }
        /// <summary>
        /// Wall, web, flange or leg thickness. For shape 3 it is only the web thickness, because
        /// the flanges there use secondThickness. For shape 2 it is the ring wall, so it should
        /// stay below height/2 or the inner radius turns negative.
        /// </summary>
        internal float thickness { get; set; }
        /// <summary>
        /// Read only by shape 3, where it sets the thickness of the top and bottom flanges and
        /// shortens the web to height − 2·secondThickness.
        /// </summary>
        internal float secondThickness { get; set; }
        /// <summary>
        /// Rotation of the section in the X–Z plane. It goes straight into Math.Cos and Math.Sin,
        /// so it is in radians; 90 degrees must be passed as about 1.5708.
        /// </summary>
        internal float angle { get; set; }
        /// <summary>
        /// Read only by shapes 4 to 7, through factor_mirror. Shapes 1, 2 and 3 look the same
        /// whatever its value.
        /// </summary>
        internal bool mirror { get; set; }

        /// <summary>
        /// Extrusion height along world Y. The bottom face sits at Scene.fixed_origin.Y and the top
        /// face at fixed_origin.Y + profileDepth. It has no property, so it stays at the
        /// constructor's 0.2 unless changed inside this class.
        /// </summary>
        float profileDepth;
        /// <summary>
        /// Shifts the section's reference corner or web away from profileCenter for shapes 4, 5 and
        /// 6. In shape 4, X moves the corner across (v) and Y moves it along (u). In shape 5, X
        /// moves the web along u. In shape 6, Y moves the flange along u.
        /// </summary>
        internal Vector2 profileEccentricity;
        /// <summary>
        /// Section anchor relative to Scene.fixed_origin, with swapped axes: profileCenter.Y is
        /// added to world X and profileCenter.X to world Z. The same swap is used in both the quad
        /// and the circle paths.
        /// </summary>
        internal Vector2 profileCenter;
        /// <summary>
        /// Scratch list of upper-face corners. DrawElement replaces it on every call and refills it
        /// for each quad, so afterwards it holds only the last quad drawn.
        /// </summary>
        List<Vector3> points_top;
        /// <summary>
        /// Bottom-face counterpart of points_top. It is filled in the same corner order, so index i
        /// in both lists is the same vertical edge.
        /// </summary>
        List<Vector3> points_bottom;
        /// <summary>
        /// World position handed to DrawCircleProfile. It is set only when shape is 2 and then lies
        /// on the top face (fixed_origin.Y + profileDepth).
        /// </summary>
        Vector3 center;

        /// <summary>
        /// Starts as shape 0, which draws nothing until shape is changed. Both colour sets start
        /// fully opaque black, because 255 is the alpha value.
        /// </summary>
        internal Profile() {
            shape = 0;
            // Default extrusion depth of 0.2 scene units along Y.
            profileDepth = 0.2f;
            mirror = false;
            alpha = 255;
            r = 0;
            g = 0;
            b = 0;
            secondAlpha = 255;
            secondR = 0;
            secondG = 0;
            secondB = 0;
        }


        /// <summary>
        /// Returns the section as a list of quads. Each quad holds four Vector2 corners listed in
        /// order around its rectangle, with Vector2.X meaning world X and Vector2.Y meaning world
        /// Z, already offset by Scene.fixed_origin and profileCenter and turned by angle. Pieces
        /// are added in drawing order: for example, the box of shape 1 yields four strips and the L
        /// of shape 4 yields two. The list is empty for unhandled shape values.
        /// </summary>
        internal List<List<Vector2>> GetParallelepipeds() {
            List<List<Vector2>> parallelepipeds = new List<List<Vector2>>();
            // OpenTK Vector2 is a struct, so each List.Add below stores a copy. That lets these
            // four locals be overwritten for the next piece without changing quads already added.
            Vector2 point1 = new Vector2();
            Vector2 point2 = new Vector2();
            Vector2 point3 = new Vector2();
            Vector2 point4 = new Vector2();

            float hh;
            float ww;

            // Multiplies the whole rotated offset in shapes 4, 5 and 6, and in the web of shape 7.
            // Negating both X and Z offsets reflects every corner through profileCenter, which is
            // a half-turn of the section.
            int factor_mirror = 1;
            if(mirror){
                factor_mirror = -1;
            }
            // Only the listed cases add quads. No default branch exists, so shape 0, 2 or any
            // unknown value returns the empty list.
            switch (this.shape)
            {
                // Hollow rectangular box with outer size width × height and wall thickness, built
                // as four non-overlapping strips: a full-width top, a right wall, a full-width
                // bottom, and a left wall fitted between the top and bottom.
                case 1:
                    // hh and ww are the centre-line spans of the walls. hh/2 ± thickness/2 gives
                    // the faces of a horizontal wall (height/2 and height/2 − thickness), and ww/2
                    // ± thickness/2 does the same for the side walls.
                    hh = height - thickness;
                    ww = width - thickness;
                    // Here and in cases 3, 4, 5 and 7, a local corner (u, v) is rotated and placed
                    // as X = fixed_origin.X + profileCenter.Y + u·cos − v·sin and Z =
                    // fixed_origin.Z + profileCenter.X + u·sin + v·cos. For this corner u =
                    // −width/2 and v = height/2. Example: angle 0, width 6, height 10 gives an
                    // offset of (−3, 5).
                    point1.X = Scene.fixed_origin.X + (profileCenter.Y - width / 2 * (float)Math.Cos(angle) - (hh / 2 + thickness / 2) * (float)Math.Sin(angle));
                    point1.Y = Scene.fixed_origin.Z + ( profileCenter.X + (hh / 2 + thickness / 2) * (float)Math.Cos(angle) - width/2 * (float)Math.Sin(angle));
                    point2.X = Scene.fixed_origin.X + (profileCenter.Y + width / 2 * (float)Math.Cos(angle) - (hh / 2 + thickness / 2) * (float)Math.Sin(angle));
                    point2.Y = Scene.fixed_origin.Z + ( profileCenter.X + (hh / 2 + thickness / 2) * (float)Math.Cos(angle) + width / 2 * (float)Math.Sin(angle));
                    point3.X = Scene.fixed_origin.X + (profileCenter.Y + width / 2 * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                    point3.Y = Scene.fixed_origin.Z +  (profileCenter.X + (hh / 2 - thickness / 2) * (float)Math.Cos(angle) + width / 2 * (float)Math.Sin(angle));
                    point4.X = Scene.fixed_origin.X + (profileCenter.Y - width / 2 * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                    point4.Y = Scene.fixed_origin.Z +(profileCenter.X + (hh / 2 - thickness / 2) * (float)Math.Cos(angle) - width / 2 * (float)Math.Sin(angle));
                    // Top strip: u from −width/2 to width/2, v from height/2 − thickness to
                    // height/2. Example: height 10, width 6, thickness 1 (hh 9, ww 5) gives u
                    // −3..3 and v 4..5.
                    parallelepipeds.Add(new List<Vector2>() {point1, point2, point3, point4});

                    // Right wall: u from width/2 − thickness to width/2, v between ±(height/2 −
                    // thickness). It stops at the inner faces of the top and bottom strips, so no
                    // area is covered twice. With the example sizes: u 2..3, v −4..4.
                    point1.X = Scene.fixed_origin.X + (profileCenter.Y + (ww / 2 - thickness / 2) * (float)Math.Cos(angle)  - (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                    point1.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 - thickness / 2) * (float)Math.Cos(angle) + (ww / 2 - thickness / 2) * (float)Math.Sin(angle));
                    point2.X = Scene.fixed_origin.X + (profileCenter.Y + (ww / 2 + thickness / 2) * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                    point2.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 - thickness / 2) * (float)Math.Cos(angle) + (ww / 2 + thickness / 2) * (float)Math.Sin(angle));
                    point3.X = Scene.fixed_origin.X + (profileCenter.Y + (ww / 2 + thickness / 2) * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                    point3.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 - thickness / 2) * (float)Math.Cos(angle)  + (ww / 2 + thickness / 2) * (float)Math.Sin(angle));
                    point4.X = Scene.fixed_origin.X + (profileCenter.Y + (ww / 2 - thickness / 2) * (float)Math.Cos(angle)  + (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                    point4.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 - thickness / 2) * (float)Math.Cos(angle) + (ww / 2 - thickness / 2) * (float)Math.Sin(angle));
                    parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });

                    // Bottom strip: the top strip reflected to negative v, so v runs from
                    // −(height/2 − thickness) to −height/2 across the full width.
                    point1.X = Scene.fixed_origin.X + (profileCenter.Y - width / 2 * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                    point1.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 - thickness / 2) * (float)Math.Cos(angle) - width / 2 * (float)Math.Sin(angle));
                    point2.X = Scene.fixed_origin.X + (profileCenter.Y + width / 2 * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                    point2.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 - thickness / 2) * (float)Math.Cos(angle) + width / 2 * (float)Math.Sin(angle));
                    point3.X = Scene.fixed_origin.X + (profileCenter.Y + width / 2 * (float)Math.Cos(angle) + (hh / 2 + thickness / 2) * (float)Math.Sin(angle));
                    point3.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 + thickness / 2) * (float)Math.Cos(angle) + width / 2 * (float)Math.Sin(angle));
                    point4.X = Scene.fixed_origin.X + (profileCenter.Y - width / 2 * (float)Math.Cos(angle)  + (hh / 2 + thickness / 2) * (float)Math.Sin(angle));
                    point4.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 + thickness / 2) * (float)Math.Cos(angle) - width / 2 * (float)Math.Sin(angle));
                    parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });

                    // Left wall: the right wall reflected to negative u, so u runs from −(width/2
                    // − thickness) to −width/2 between the same v limits.
                    point1.X = Scene.fixed_origin.X + (profileCenter.Y - (ww / 2 - thickness / 2) * (float)Math.Cos(angle)  - (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                    point1.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 - thickness / 2) * (float)Math.Cos(angle) - (ww / 2 - thickness / 2) * (float)Math.Sin(angle));
                    point2.X = Scene.fixed_origin.X + (profileCenter.Y - (ww / 2 + thickness / 2) * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                    point2.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 - thickness / 2) * (float)Math.Cos(angle) - (ww / 2 + thickness / 2) * (float)Math.Sin(angle));
                    point3.X = Scene.fixed_origin.X + (profileCenter.Y - (ww / 2 + thickness / 2) * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                    point3.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 - thickness / 2) * (float)Math.Cos(angle) - (ww / 2 + thickness / 2) * (float)Math.Sin(angle));
                    point4.X = Scene.fixed_origin.X + (profileCenter.Y - (ww / 2 - thickness / 2) * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                    point4.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 - thickness / 2) * (float)Math.Cos(angle)  - (ww / 2 - thickness / 2) * (float)Math.Sin(angle));
                    parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });
                    break;
                // I-section of three pieces: a top flange, a web and a bottom flange. The flanges
                // are width wide and secondThickness deep, and the web is thickness wide.
                case 3:
                    // hh/2 ± secondThickness/2 gives the flange faces: height/2 and height/2 −
                    // secondThickness.
                    hh = height - secondThickness;
                    // Top flange: u from −width/2 to width/2, v from height/2 − secondThickness to
                    // height/2. Example: height 10, width 6, secondThickness 1 gives v 4..5.
                    point1.X = Scene.fixed_origin.X + (profileCenter.Y - width / 2 * (float)Math.Cos(angle) - (hh / 2 + secondThickness / 2) * (float)Math.Sin(angle));
                    point1.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 + secondThickness / 2) * (float)Math.Cos(angle)  - width / 2 * (float)Math.Sin(angle));
                    point2.X = Scene.fixed_origin.X + (profileCenter.Y + width / 2 * (float)Math.Cos(angle) - (hh / 2 + secondThickness / 2) * (float)Math.Sin(angle));
                    point2.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 + secondThickness / 2) * (float)Math.Cos(angle) + width / 2 * (float)Math.Sin(angle));
                    point3.X = Scene.fixed_origin.X + (profileCenter.Y + width / 2 * (float)Math.Cos(angle) - (hh / 2 - secondThickness / 2) * (float)Math.Sin(angle));
                    point3.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 - secondThickness / 2) * (float)Math.Cos(angle) + width / 2 * (float)Math.Sin(angle));
                    point4.X = Scene.fixed_origin.X + (profileCenter.Y - width / 2 * (float)Math.Cos(angle) - (hh / 2 - secondThickness / 2) * (float)Math.Sin(angle));
                    point4.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 - secondThickness / 2) * (float)Math.Cos(angle) - width / 2 * (float)Math.Sin(angle));
                    parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });

                    // Web: u from −thickness/2 to thickness/2, v between ±(height/2 −
                    // secondThickness), so it fits exactly between the flanges. Example: thickness
                    // 0.5 with the sizes above gives u −0.25..0.25 and v −4..4.
                    point1.X = Scene.fixed_origin.X + (profileCenter.Y - thickness / 2 * (float)Math.Cos(angle) - (hh / 2 - secondThickness / 2) * (float)Math.Sin(angle));
                    point1.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 - secondThickness / 2) * (float)Math.Cos(angle) - thickness / 2 * (float)Math.Sin(angle));
                    point2.X = Scene.fixed_origin.X + (profileCenter.Y + thickness / 2 * (float)Math.Cos(angle) - (hh / 2 - secondThickness / 2) * (float)Math.Sin(angle));
                    point2.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 - secondThickness / 2) * (float)Math.Cos(angle) + thickness / 2 * (float)Math.Sin(angle));
                    point3.X = Scene.fixed_origin.X + (profileCenter.Y + thickness / 2 * (float)Math.Cos(angle) + (hh / 2 - secondThickness / 2) * (float)Math.Sin(angle));
                    point3.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 - secondThickness / 2) * (float)Math.Cos(angle) + thickness / 2 * (float)Math.Sin(angle));
                    point4.X = Scene.fixed_origin.X + (profileCenter.Y - thickness / 2 * (float)Math.Cos(angle) + (hh / 2 - secondThickness / 2) * (float)Math.Sin(angle));
                    point4.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 - secondThickness / 2) * (float)Math.Cos(angle) - thickness / 2 * (float)Math.Sin(angle));
                    parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });

                    // Bottom flange: the top flange reflected to negative v, from −(height/2 −
                    // secondThickness) to −height/2.
                    point1.X = Scene.fixed_origin.X + (profileCenter.Y - width / 2 * (float)Math.Cos(angle) + (hh / 2 - secondThickness / 2) * (float)Math.Sin(angle));
                    point1.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 - secondThickness / 2) * (float)Math.Cos(angle) - width / 2 * (float)Math.Sin(angle));
                    point2.X = Scene.fixed_origin.X + (profileCenter.Y + width / 2 * (float)Math.Cos(angle) + (hh / 2 - secondThickness / 2) * (float)Math.Sin(angle));
                    point2.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 - secondThickness / 2) * (float)Math.Cos(angle) + width / 2 * (float)Math.Sin(angle));
                    point3.X = Scene.fixed_origin.X + (profileCenter.Y + width / 2 * (float)Math.Cos(angle) + (hh / 2 + secondThickness / 2) * (float)Math.Sin(angle));
                    point3.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 + secondThickness / 2) * (float)Math.Cos(angle) + width / 2 * (float)Math.Sin(angle));
                    point4.X = Scene.fixed_origin.X + (profileCenter.Y - width / 2 * (float)Math.Cos(angle) + (hh / 2 + secondThickness / 2) * (float)Math.Sin(angle));
                    point4.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 + secondThickness / 2) * (float)Math.Cos(angle) - width / 2 * (float)Math.Sin(angle));
                    parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });
                    break;
                // L-section of two legs meeting at a corner at local (u, v) =
                // (−profileEccentricity.Y, −profileEccentricity.X). With eccentricity zero that
                // corner sits on profileCenter, and mirror reflects the whole L through it.
                case 4:
                    // First leg: u from −ey to height − ey, v from −ex to thickness − ex, where ex
                    // and ey are profileEccentricity.X and .Y. Example: height 5, thickness 0.5,
                    // eccentricity 0 gives u 0..5 and v 0..0.5.
                    point1.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(- profileEccentricity.Y * (float)Math.Cos(angle) + (profileEccentricity.X - thickness) * (float)Math.Sin(angle)));
                    point1.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- (profileEccentricity.X - thickness) * (float)Math.Cos(angle) - profileEccentricity.Y * (float)Math.Sin(angle)));
                    point2.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*((height - profileEccentricity.Y) * (float)Math.Cos(angle) + (profileEccentricity.X - thickness) * (float)Math.Sin(angle)));
                    point2.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- (profileEccentricity.X - thickness) * (float)Math.Cos(angle) + (height - profileEccentricity.Y) * (float)Math.Sin(angle)));
                    point3.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*((height - profileEccentricity.Y) * (float)Math.Cos(angle) + profileEccentricity.X * (float)Math.Sin(angle)));
                    point3.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- profileEccentricity.X * (float)Math.Cos(angle) + (height - profileEccentricity.Y) * (float)Math.Sin(angle)));
                    point4.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(- profileEccentricity.Y * (float)Math.Cos(angle) + profileEccentricity.X * (float)Math.Sin(angle)));
                    point4.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- profileEccentricity.X * (float)Math.Cos(angle) - profileEccentricity.Y * (float)Math.Sin(angle)));
                    parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });

                    // Second leg: u from −ey to thickness − ey, v from −ex to width − ex. It
                    // overlaps the first leg in the thickness × thickness corner square. Example:
                    // width 3 gives u 0..0.5 and v 0..3.
                    point1.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(- profileEccentricity.Y * (float)Math.Cos(angle) - (width - profileEccentricity.X) * (float)Math.Sin(angle)));
                    point1.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*((width - profileEccentricity.X) * (float)Math.Cos(angle) - profileEccentricity.Y * (float)Math.Sin(angle)));
                    point2.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(- (profileEccentricity.Y - thickness) * (float)Math.Cos(angle) - (width - profileEccentricity.X) * (float)Math.Sin(angle)));
                    point2.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*((width - profileEccentricity.X) * (float)Math.Cos(angle) - (profileEccentricity.Y - thickness) * (float)Math.Sin(angle)));
                    point3.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(- (profileEccentricity.Y - thickness) * (float)Math.Cos(angle) + profileEccentricity.X * (float)Math.Sin(angle)));
                    point3.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- profileEccentricity.X * (float)Math.Cos(angle) - (profileEccentricity.Y - thickness) * (float)Math.Sin(angle)));
                    point4.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(- profileEccentricity.Y * (float)Math.Cos(angle) + profileEccentricity.X * (float)Math.Sin(angle)));
                    point4.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- profileEccentricity.X * (float)Math.Cos(angle) - profileEccentricity.Y * (float)Math.Sin(angle)));
                    parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });
                    break;

                // Channel section: a web at u = −profileEccentricity.X with a top and a bottom
                // flange running toward +u up to width − profileEccentricity.X. factor_mirror can
                // flip all three pieces through profileCenter.
                case 5:
                    // As in case 1, hh/2 ± thickness/2 gives the flange faces at height/2 and
                    // height/2 − thickness.
                    hh = height - thickness;
                    // Top flange: u from −(thickness/2 + ex) to width − ex, v from height/2 −
                    // thickness to height/2. Example: height 10, width 4, thickness 1, ex 0.5
                    // gives u −1..3.5 and v 4..5.
                    point1.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(- (thickness / 2 + profileEccentricity.X) * (float)Math.Cos(angle) - (hh / 2 + thickness / 2) * (float)Math.Sin(angle)));
                    point1.Y =Scene.fixed_origin.Z +  (profileCenter.X + factor_mirror*((hh / 2 + thickness / 2) * (float)Math.Cos(angle) - (thickness / 2 + profileEccentricity.X) * (float)Math.Sin(angle)));
                    point2.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*((width - profileEccentricity.X) * (float)Math.Cos(angle) - (hh / 2 + thickness / 2) * (float)Math.Sin(angle)));
                    point2.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*((hh / 2 + thickness / 2) * (float)Math.Cos(angle) + (width - profileEccentricity.X) * (float)Math.Sin(angle)));
                    point3.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*((width - profileEccentricity.X) * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                    point3.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*((hh / 2 - thickness / 2) * (float)Math.Cos(angle) + (width - profileEccentricity.X) * (float)Math.Sin(angle)));
                    point4.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(- (thickness / 2 + profileEccentricity.X) * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                    point4.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*((hh / 2 - thickness / 2) * (float)Math.Cos(angle) - (thickness / 2 + profileEccentricity.X) * (float)Math.Sin(angle)));
                    parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });

                    // Web: u from −(thickness/2 + ex) to thickness/2 − ex, centred on u = −ex,
                    // with v between ±(height/2 − thickness). It shares its outer face with the
                    // flanges' start. With the example sizes: u −1..0, v −4..4.
                    point1.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(- (thickness / 2 + profileEccentricity.X) * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                    point1.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*((hh / 2 - thickness / 2) * (float)Math.Cos(angle) - (thickness / 2 + profileEccentricity.X) * (float)Math.Sin(angle)));
                    point2.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*((thickness / 2 - profileEccentricity.X) * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                    point2.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*((hh / 2 - thickness / 2) * (float)Math.Cos(angle) + (thickness / 2 - profileEccentricity.X) * (float)Math.Sin(angle)));
                    point3.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*((thickness / 2 - profileEccentricity.X) * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                    point3.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- (hh / 2 - thickness / 2) * (float)Math.Cos(angle) + (thickness / 2 - profileEccentricity.X) * (float)Math.Sin(angle)));
                    point4.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(- (thickness / 2 + profileEccentricity.X) * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                    point4.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- (hh / 2 - thickness / 2) * (float)Math.Cos(angle) - (thickness / 2 + profileEccentricity.X) * (float)Math.Sin(angle)));
                    parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });

                    // Bottom flange: the top flange's u range, with v from −(height/2 − thickness)
                    // to −height/2.
                    point1.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(- (thickness / 2 + profileEccentricity.X) * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                    point1.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- (hh / 2 - thickness / 2) * (float)Math.Cos(angle) - (thickness / 2 + profileEccentricity.X) * (float)Math.Sin(angle)));
                    point2.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*((width - profileEccentricity.X) * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                    point2.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- (hh / 2 - thickness / 2) * (float)Math.Cos(angle) + (width - profileEccentricity.X) * (float)Math.Sin(angle)));
                    point3.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*((width - profileEccentricity.X) * (float)Math.Cos(angle) + (hh / 2 + thickness / 2) * (float)Math.Sin(angle)));
                    point3.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- (hh / 2 + thickness / 2) * (float)Math.Cos(angle) + (width - profileEccentricity.X) * (float)Math.Sin(angle)));
                    point4.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(- (thickness / 2 + profileEccentricity.X) * (float)Math.Cos(angle) + (hh / 2 + thickness / 2) * (float)Math.Sin(angle)));
                    point4.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- (hh / 2 + thickness / 2) * (float)Math.Cos(angle) - (thickness / 2 + profileEccentricity.X) * (float)Math.Sin(angle)));
                    parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });
                    break;
                // T-section. A stem of length height and thickness thickness, centred across, runs
                // along u from −profileEccentricity.Y. A flange of width width and thickness
                // thickness starts at the same u.
                case 6:

                    // Stem corners. At angle 0 with mirror off they span X from −ey to height − ey
                    // and Z ±thickness/2 around the centre. Example: height 8, thickness 1, ey 0
                    // gives X 0..8 and Z −0.5..0.5 relative to the anchor.
                    point1.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(-profileEccentricity.Y * (float)Math.Cos(angle) - thickness / 2 * (float)Math.Sin(angle)));
                    point1.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(-thickness / 2 * (float)Math.Cos(angle) + profileEccentricity.Y * (float)Math.Sin(angle)));
                    point2.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(-profileEccentricity.Y * (float)Math.Cos(angle) + thickness / 2 * (float)Math.Sin(angle)));
                    point2.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(thickness / 2 * (float)Math.Cos(angle) + profileEccentricity.Y * (float)Math.Sin(angle)));
                    point3.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*((height - profileEccentricity.Y) * (float)Math.Cos(angle) + thickness / 2 * (float)Math.Sin(angle)));
                    point3.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(thickness / 2 * (float)Math.Cos(angle) - (height - profileEccentricity.Y) * (float)Math.Sin(angle)));
                    point4.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*((height - profileEccentricity.Y) * (float)Math.Cos(angle) - thickness / 2 * (float)Math.Sin(angle)));
                    point4.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(-thickness / 2 * (float)Math.Cos(angle) - (height - profileEccentricity.Y) * (float)Math.Sin(angle)));
                    parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });

                    // Flange corners. At angle 0 with mirror off they span X from −ey to thickness
                    // − ey and Z ±width/2. Example: width 6 with the sizes above gives X 0..1 and
                    // Z −3..3, overlapping the stem's first thickness of length.
                    point1.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(-profileEccentricity.Y * (float)Math.Cos(angle) - width / 2 * (float)Math.Sin(angle)));
                    point1.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(-width / 2 * (float)Math.Cos(angle) + profileEccentricity.Y * (float)Math.Sin(angle)));
                    point2.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(-profileEccentricity.Y * (float)Math.Cos(angle) + width / 2 * (float)Math.Sin(angle)));
                    point2.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(width / 2 * (float)Math.Cos(angle) + profileEccentricity.Y * (float)Math.Sin(angle)));
                    point3.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*((thickness - profileEccentricity.Y) * (float)Math.Cos(angle) + width / 2 * (float)Math.Sin(angle)));
                    point3.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(width / 2 * (float)Math.Cos(angle) - (thickness - profileEccentricity.Y) * (float)Math.Sin(angle)));
                    point4.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*((thickness - profileEccentricity.Y) * (float)Math.Cos(angle) - width / 2 * (float)Math.Sin(angle)));
                    point4.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(-width / 2 * (float)Math.Cos(angle) - (thickness - profileEccentricity.Y) * (float)Math.Sin(angle)));
                    parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });

                    break;
                // Z-section: a centred web with a top flange and a bottom flange running to
                // opposite sides of it.
                case 7:

                    // hh/2 ± thickness/2 again gives the flange faces at height/2 and height/2 −
                    // thickness.
                    hh = height - thickness;
                    // A Z is unchanged by a half-turn, so multiplying by factor_mirror would leave
                    // it looking the same. Each branch therefore writes its flange corners out
                    // explicitly, and mirror swaps the sides the flanges point to.
                    if(factor_mirror == 1){
                        // Unmirrored top flange: u from −thickness/2 to width/2, v from height/2 −
                        // thickness to height/2. Example: height 10, width 6, thickness 1 gives u
                        // −0.5..3 and v 4..5.
                        point1.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(-thickness / 2 * (float)Math.Cos(angle) - (hh / 2 + thickness / 2) * (float)Math.Sin(angle)));
                        point1.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 + thickness / 2) * (float)Math.Cos(angle) - thickness / 2 * (float)Math.Sin(angle));
                        point2.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(width / 2 * (float)Math.Cos(angle) - (hh / 2 + thickness / 2) * (float)Math.Sin(angle)));
                        point2.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 + thickness / 2) * (float)Math.Cos(angle) + width / 2 * (float)Math.Sin(angle));
                        point3.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(width / 2 * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                        point3.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 - thickness / 2) * (float)Math.Cos(angle) + width / 2 * (float)Math.Sin(angle));
                        point4.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(-thickness / 2 * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                        point4.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 - thickness / 2) * (float)Math.Cos(angle)- thickness/2 * (float)Math.Sin(angle));
                        parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });

                        // Web: u ±thickness/2, v between ±(height/2 − thickness). factor_mirror is
                        // 1 in this branch, so it has no effect here.
                        point1.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(-thickness / 2 * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                        point1.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*((hh / 2 - thickness / 2) * (float)Math.Cos(angle) - thickness / 2 * (float)Math.Sin(angle)));
                        point2.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(thickness / 2 * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                        point2.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*((hh / 2 - thickness / 2) * (float)Math.Cos(angle) + thickness / 2 * (float)Math.Sin(angle)));
                        point3.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(thickness / 2 * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                        point3.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- (hh / 2 - thickness / 2) * (float)Math.Cos(angle) + thickness / 2 * (float)Math.Sin(angle)));
                        point4.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(-thickness / 2 * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                        point4.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- (hh / 2 - thickness / 2) * (float)Math.Cos(angle) - thickness / 2 * (float)Math.Sin(angle)));
                        parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });

                        // Unmirrored bottom flange, pointing the other way: u from −width/2 to
                        // thickness/2, v from −(height/2 − thickness) to −height/2. With the
                        // example sizes: u −3..0.5.
                        point1.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(thickness / 2 * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                        point1.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 - thickness / 2) * (float)Math.Cos(angle) + thickness / 2 * (float)Math.Sin(angle));
                        point2.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(- width / 2 * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                        point2.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 - thickness / 2) * (float)Math.Cos(angle) - width / 2 * (float)Math.Sin(angle));
                        point3.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(- width / 2 * (float)Math.Cos(angle) + (hh / 2 + thickness / 2) * (float)Math.Sin(angle)));
                        point3.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 + thickness / 2) * (float)Math.Cos(angle) - width / 2 * (float)Math.Sin(angle));
                        point4.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(thickness / 2 * (float)Math.Cos(angle) + (hh / 2 + thickness / 2) * (float)Math.Sin(angle)));
                        point4.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 + thickness / 2) * (float)Math.Cos(angle) + thickness / 2 * (float)Math.Sin(angle));
                        parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });
                    }
                    else if(factor_mirror == -1){
                        // Mirrored top flange, now toward −u: u from −width/2 to thickness/2, v
                        // from height/2 − thickness to height/2.
                        point1.X = Scene.fixed_origin.X + (profileCenter.Y + thickness / 2 * (float)Math.Cos(angle) - (hh / 2 + thickness / 2) * (float)Math.Sin(angle));
                        point1.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 + thickness / 2) * (float)Math.Cos(angle) + thickness / 2 * (float)Math.Sin(angle));
                        point2.X = Scene.fixed_origin.X + (profileCenter.Y - width / 2 * (float)Math.Cos(angle) - (hh / 2 + thickness / 2) * (float)Math.Sin(angle));
                        point2.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 + thickness / 2) * (float)Math.Cos(angle) - width / 2 * (float)Math.Sin(angle));
                        point3.X = Scene.fixed_origin.X + (profileCenter.Y - width / 2 * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                        point3.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 - thickness / 2) * (float)Math.Cos(angle) - width / 2 * (float)Math.Sin(angle));
                        point4.X = Scene.fixed_origin.X + (profileCenter.Y + thickness / 2 * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                        point4.Y = Scene.fixed_origin.Z + (profileCenter.X + (hh / 2 - thickness / 2) * (float)Math.Cos(angle) + thickness/2 * (float)Math.Sin(angle));
                        parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });

                        // Negating a rectangle centred on profileCenter yields the same rectangle
                        // with its corners listed from the opposite side. The web here therefore
                        // covers the same area as in the unmirrored branch.
                        point1.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(-thickness / 2 * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                        point1.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*((hh / 2 - thickness / 2) * (float)Math.Cos(angle) - thickness / 2 * (float)Math.Sin(angle)));
                        point2.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(thickness / 2 * (float)Math.Cos(angle) - (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                        point2.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*((hh / 2 - thickness / 2) * (float)Math.Cos(angle) + thickness / 2 * (float)Math.Sin(angle)));
                        point3.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(thickness / 2 * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                        point3.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- (hh / 2 - thickness / 2) * (float)Math.Cos(angle) + thickness / 2 * (float)Math.Sin(angle)));
                        point4.X = Scene.fixed_origin.X + (profileCenter.Y + factor_mirror*(-thickness / 2 * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle)));
                        point4.Y = Scene.fixed_origin.Z + (profileCenter.X + factor_mirror*(- (hh / 2 - thickness / 2) * (float)Math.Cos(angle) - thickness / 2 * (float)Math.Sin(angle)));
                        parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });

                        // Mirrored bottom flange, now toward +u: u from −thickness/2 to width/2, v
                        // from −(height/2 − thickness) to −height/2.
                        point1.X = Scene.fixed_origin.X + (profileCenter.Y + width / 2 * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                        point1.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 - thickness / 2) * (float)Math.Cos(angle) + width / 2 * (float)Math.Sin(angle));
                        point2.X = Scene.fixed_origin.X + (profileCenter.Y - thickness / 2 * (float)Math.Cos(angle) + (hh / 2 - thickness / 2) * (float)Math.Sin(angle));
                        point2.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 - thickness / 2) * (float)Math.Cos(angle) - thickness / 2 * (float)Math.Sin(angle));
                        point3.X = Scene.fixed_origin.X + (profileCenter.Y - thickness / 2 * (float)Math.Cos(angle) + (hh / 2 + thickness / 2) * (float)Math.Sin(angle));
                        point3.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 + thickness / 2) * (float)Math.Cos(angle) - thickness / 2 * (float)Math.Sin(angle));
                        point4.X = Scene.fixed_origin.X + (profileCenter.Y + width / 2 * (float)Math.Cos(angle) + (hh / 2 + thickness / 2) * (float)Math.Sin(angle));
                        point4.Y = Scene.fixed_origin.Z + (profileCenter.X - (hh / 2 + thickness / 2) * (float)Math.Cos(angle) + width / 2 * (float)Math.Sin(angle));
                        parallelepipeds.Add(new List<Vector2>() { point1, point2, point3, point4 });
                    }
                    break;
            }
            // A new list is returned on each call, so callers may keep it. It reflects the field
            // values and Scene.fixed_origin at the time of the call.
            return parallelepipeds;
        }



        /// <summary>
        /// Draws the section once as a solid of depth profileDepth along Y. Shape 2 goes to a ring
        /// call; every other shape goes through GetParallelepipeds, with one DrawParallel call per
        /// quad. An unhandled shape value makes no draw call.
        /// </summary>
        internal void DrawElement()
        {

            // OpenTK Vector3 is a struct. Each Add below stores a copy, so these two working
            // corners can be edited in place for every vertex.
            Vector3 point_top = new Vector3();
            Vector3 point_bottom = new Vector3();
            // Fresh lists on each call. Any list references obtained from an earlier call are not
            // refilled.
            points_top = new List<Vector3>();
            points_bottom = new List<Vector3>();

            // Only X and Z change per corner. Y is fixed here so that every bottom corner lies at
            // fixed_origin.Y and every top corner profileDepth above it.
            point_bottom.Y = Scene.fixed_origin.Y;
            point_top.Y = Scene.fixed_origin.Y + profileDepth;
            // Shape 2 is a round tube, drawn without quads. GetParallelepipeds has no case for it
            // and would return nothing.
            if(shape == 2){
                // Copies fixed_origin, then applies the same axis swap as the quads:
                // profileCenter.Y goes to X and profileCenter.X goes to Z. Y is raised to the top
                // face.
                center = new Vector3(Scene.fixed_origin);
                center.X += this.profileCenter.Y;
                center.Z += this.profileCenter.X;
                center.Y += this.profileDepth;
                // Outer radius is height/2 and inner radius is height/2 − thickness. Example:
                // height 10, thickness 1 gives radii 5 and 4. width, angle and mirror are not used
                // for this shape.
                generalGeom.DrawCircleProfile(center, height / 2 - thickness, height / 2, profileDepth, 50, alpha, r, g, b, Texture, Texture2);
            }
            else{
            // Each quad's corners come back already placed in world X and Z, so this loop only
            // adds the Y of the two faces.
            List<List<Vector2>> parallelepipeds = GetParallelepipeds();
            foreach (List<Vector2> parallelepiped in parallelepipeds)
            {
                // The same two field lists are emptied and refilled for every quad, so each
                // DrawParallel call sees only the four corners of its own quad.
                points_top.Clear();
                points_bottom.Clear();
                foreach (Vector2 point in parallelepiped)
                {
                    // Vector2.Y from GetParallelepipeds holds world Z. Top and bottom corners
                    // share X and Z, so the sides of each solid are vertical.
                    point_bottom.X = point_top.X = point.X;
                    point_bottom.Z = point_top.Z = point.Y;
                    points_top.Add(point_top);
                    points_bottom.Add(point_bottom);
                }
                // Bottom and top rings are passed in matching corner order, so points_top[i] sits
                // straight above points_bottom[i]. Only alpha, r, g and b are passed as colour,
                // along with both textures.
                generalGeom.DrawParallel(points_top, points_bottom, alpha, r, g, b, true, true, true, true, Texture, Texture2);
            }
              }
        }
           
    }
}
