/*
 * Builds the 3D drawing of an anchored support on top of Element. The constructor sets a default
 * layout type and two colours, and DrawElement turns the spacing and height properties into
 * geometry calls on generalGeom. Type 3 lays one row of vertical rods along Z at X = 0 over a
 * single thick horizontal cylinder. Every other type places four rods at the corners of a
 * beamsSpaceX by beamsSpaceZ rectangle over four flat bars, two per axis. Both layouts end with
 * DrawQuote calls that put dimension lines in the xz plane at depth -concreteDepth, and
 * DrawElement reads the properties directly, so they must be set before it is called.
 */
namespace ZALDETIX.Graphics3D
{
    using OpenTK;
    using System.Collections.Generic;

    internal class Support : Element
    {
        private const float cylinder_radius = 0.05f;
        /// <summary>
        /// Offset subtracted from startingPointY to get the start of every rod, so by default rods
        /// start 0.1 below startingPointY; as an instance field it can be changed per support,
        /// unlike the two constants.
        /// </summary>
        internal float cylinder_height = 0.1f;
        private const float stick_width = 0.1f;

        /// <summary>
        /// Number of rods in the type 3 layout: 4 selects the four-rod row and any other value the
        /// three-rod row. It also multiplies beamsSpaceZ to give the length of the horizontal
        /// cylinder.
        /// </summary>
        internal int anchorage_points { get; set; }

        /// <summary>
        /// Distance between rod centres along X in the four-corner layout; the bars along X reach
        /// from -beamsSpaceX to +beamsSpaceX.
        /// </summary>
        internal float beamsSpaceX { get; set; }

        /// <summary>
        /// Distance between neighbouring rod centres along Z, used by both layouts.
        /// </summary>
        internal float beamsSpaceZ { get; set; }

        /// <summary>
        /// Reference height: rods begin at startingPointY - cylinder_height, and their base pieces
        /// sit 2 units lower, matching the rod length of 2.
        /// </summary>
        internal float startingPointY { get; set; }

        /// <summary>
        /// Selects the layout in DrawElement: only 3 gives the single row, while the default 1 and
        /// any other value give the four-corner layout.
        /// </summary>
        internal int type { get; set; }

        /// <summary>
        /// Starts with type 1, zero spacings, an opaque black first colour for the rods and an
        /// opaque second colour for the base pieces. With zero spacings every rod and bar collapses
        /// onto the origin until the properties are set.
        /// </summary>
        internal Support()
        {
            this.type = 1;
            this.beamsSpaceX = 0f;
            this.beamsSpaceZ = 0f;
            this.startingPointY = 0f;
            this.alpha = 0xff;
            this.r = 0;
            this.g = 0;
            this.b = 0;
            this.secondAlpha = 0xff;
            this.secondR = 0xad;
            this.secondG = 0xd8;
            this.secondB = 230;
        }

        /// <summary>
        /// Draws the rods, the base pieces and the dimension lines for the current type. cemento1n
        /// and anchorSx only place the Z-direction dimension lines at X = -cemento1n - anchorSx/2.
        /// cemento2p and anchorSz place the X-direction line of the four-corner layout at Z =
        /// cemento2p + anchorSz/2, and concreteDepth sets the Y of every dimension line.
        /// </summary>
        internal void DrawElement(float cemento2p, float cemento1n, float anchorSx, float anchorSz, float concreteDepth)
        {
            OpenTK.Vector3 vector;
            OpenTK.Vector3 vector2;

            var buffer1 = new List<OpenTK.Vector3>();
            var buffer2 = new List<OpenTK.Vector3>();

            // when singol support is in the middle
            if (this.type == 3)
            {
                if (this.anchorage_points == 4)
                {
                    // Rods sit at half-spacing offsets so the row is centred on Z = 0: with
                    // beamsSpaceZ = 1 they stand at -1.5, -0.5, 0.5 and 1.5, each of radius 0.05
                    // and length 2, with 30 segments along Y.
                    vector = new OpenTK.Vector3(0f, this.startingPointY - this.cylinder_height, -1.5f * this.beamsSpaceZ);
                    this.generalGeom.DrawCylinder(vector, 0.05f, 2f, 30, "y", this.alpha, this.r, this.g, this.b, 0, 0);
                    vector = new OpenTK.Vector3(0f, this.startingPointY - this.cylinder_height, -0.5f * this.beamsSpaceZ);
                    this.generalGeom.DrawCylinder(vector, 0.05f, 2f, 30, "y", this.alpha, this.r, this.g, this.b, 0, 0);
                    vector = new OpenTK.Vector3(0f, this.startingPointY - this.cylinder_height, 0.5f * this.beamsSpaceZ);
                    this.generalGeom.DrawCylinder(vector, 0.05f, 2f, 30, "y", this.alpha, this.r, this.g, this.b, 0, 0);
                    vector = new OpenTK.Vector3(0f, this.startingPointY - this.cylinder_height, 1.5f * this.beamsSpaceZ);
                    this.generalGeom.DrawCylinder(vector, 0.05f, 2f, 30, "y", this.alpha, this.r, this.g, this.b, 0, 0);
                    // Start of the horizontal cylinder, 2 below the rod start; its Z of 2 *
                    // beamsSpaceZ is half of the 4 * beamsSpaceZ length drawn later.
                    vector2 = new OpenTK.Vector3(0f, (this.startingPointY - this.cylinder_height) - 2f, 2f * this.beamsSpaceZ);
                    
                    // Three dimension lines, one per gap between neighbouring rods, each measuring
                    // beamsSpaceZ and drawn at angle 270.
                    this.generalGeom.DrawQuote(
                        new OpenTK.Vector3(-cemento1n - (anchorSx / 2f), -concreteDepth, -1.5f * this.beamsSpaceZ),
                        new OpenTK.Vector3(-cemento1n - (anchorSx / 2f), -concreteDepth, -0.5f * this.beamsSpaceZ), 
                        quoteDistance, 
                        "xz", 
                        270);

                    this.generalGeom.DrawQuote(
                        new OpenTK.Vector3(-cemento1n - (anchorSx / 2f), -concreteDepth, -0.5f * this.beamsSpaceZ), 
                        new OpenTK.Vector3(-cemento1n - (anchorSx / 2f), -concreteDepth, 0.5f * this.beamsSpaceZ), 
                        quoteDistance, 
                        "xz", 
                        270);

                    this.generalGeom.DrawQuote(
                        new OpenTK.Vector3(-cemento1n - (anchorSx / 2f), -concreteDepth, 0.5f * this.beamsSpaceZ), 
                        new OpenTK.Vector3(-cemento1n - (anchorSx / 2f), -concreteDepth, 1.5f * this.beamsSpaceZ), 
                        quoteDistance, 
                        "xz", 
                        270);
                }
                else
                {
                    // With any other anchorage_points value, three rods are drawn at -1, 0 and +1
                    // times beamsSpaceZ.
                    vector = new OpenTK.Vector3(0f, this.startingPointY - this.cylinder_height, -1f * this.beamsSpaceZ);
                    this.generalGeom.DrawCylinder(vector, 0.05f, 2f, 30, "y", this.alpha, this.r, this.g, this.b, 0, 0);
                    vector = new OpenTK.Vector3(0f, this.startingPointY - this.cylinder_height, 0f);
                    this.generalGeom.DrawCylinder(vector, 0.05f, 2f, 30, "y", this.alpha, this.r, this.g, this.b, 0, 0);
                    vector = new OpenTK.Vector3(0f, this.startingPointY - this.cylinder_height, 1f * this.beamsSpaceZ);
                    this.generalGeom.DrawCylinder(vector, 0.05f, 2f, 30, "y", this.alpha, this.r, this.g, this.b, 0, 0);
                    // A Z of 1.5 * beamsSpaceZ is half the cylinder length when anchorage_points
                    // is 3. For other values the length still scales with anchorage_points while
                    // this start stays fixed.
                    vector2 = new OpenTK.Vector3(0f, (this.startingPointY - this.cylinder_height) - 2f, 1.5f * this.beamsSpaceZ);

                    this.generalGeom.DrawQuote(
                        new OpenTK.Vector3(-cemento1n - (anchorSx / 2f), -concreteDepth, -1f * this.beamsSpaceZ),
                        new OpenTK.Vector3(-cemento1n - (anchorSx / 2f), -concreteDepth, 0f), 
                        quoteDistance, 
                        "xz", 
                        270);
                    
                    // This line runs from +beamsSpaceZ back to the middle rod, so both lines end
                    // at Z = 0.
                    this.generalGeom.DrawQuote(
                        new OpenTK.Vector3(-cemento1n - (anchorSx / 2f), -concreteDepth, 1f * this.beamsSpaceZ), 
                        new OpenTK.Vector3(-cemento1n - (anchorSx / 2f), -concreteDepth, 0f), 
                        quoteDistance, 
                        "xz", 
                        270);
                }

                // One cylinder of radius 0.20 along Z in the second colour, at the level 2 below
                // the rod start; its length is beamsSpaceZ times anchorage_points.
                this.generalGeom.DrawCylinder(vector2, (float)0.20f, beamsSpaceZ * this.anchorage_points, 30, "z", this.secondAlpha, this.secondR, this.secondG, this.secondB, 0, 0);
            }
            else
            {
                // Four rods at the rectangle's corners: with beamsSpaceX = 2 and beamsSpaceZ = 1
                // they stand at X = ±1, Z = ±0.5.
                vector = new OpenTK.Vector3(-0.5f * this.beamsSpaceX, this.startingPointY - this.cylinder_height, -0.5f * this.beamsSpaceZ);
                this.generalGeom.DrawCylinder(vector, 0.05f, 2f, 30, "y", this.alpha, this.r, this.g, this.b, 0, 0);
                vector = new OpenTK.Vector3(-0.5f * this.beamsSpaceX, this.startingPointY - this.cylinder_height, 0.5f * this.beamsSpaceZ);
                this.generalGeom.DrawCylinder(vector, 0.05f, 2f, 30, "y", this.alpha, this.r, this.g, this.b, 0, 0);
                vector = new OpenTK.Vector3(0.5f * this.beamsSpaceX, this.startingPointY - this.cylinder_height, -0.5f * this.beamsSpaceZ);
                this.generalGeom.DrawCylinder(vector, 0.05f, 2f, 30, "y", this.alpha, this.r, this.g, this.b, 0, 0);
                vector = new OpenTK.Vector3(0.5f * this.beamsSpaceX, this.startingPointY - this.cylinder_height, 0.5f * this.beamsSpaceZ);
                this.generalGeom.DrawCylinder(vector, 0.05f, 2f, 30, "y", this.alpha, this.r, this.g, this.b, 0, 0);
                
                OpenTK.Vector3 vector3;
                vector3 = new Vector3();
                buffer1 = new List<OpenTK.Vector3>();
                buffer2 = new List<OpenTK.Vector3>();

                // Bars are 0.05 thick: buffer1 holds the top outline 2 below the rod start and
                // buffer2 the bottom outline 0.05 lower. vector keeps this Y for all four bars
                // because later steps only change X and Z. OpenTK.Vector3 is a struct, so each Add
                // stores the current values, and reassigning the two variables afterwards does not
                // alter points already added.
                vector.Y = (this.startingPointY - this.cylinder_height) - 2f;
                vector3.Y = ((this.startingPointY - this.cylinder_height) - 2f) - 0.05f;
                // The first bar runs along Z under the rods at X = -beamsSpaceX/2. It is 0.1 wide
                // and reaches from -beamsSpaceZ to +beamsSpaceZ; with beamsSpaceX = 2 its sides
                // are at X = -1.05 and -0.95. The four corners are added in order around the
                // rectangle.
                vector.X = vector3.X = (-this.beamsSpaceX / 2f) - 0.05f;
                vector.Z = vector3.Z = -this.beamsSpaceZ;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                vector.X = vector3.X = (-this.beamsSpaceX / 2f) + 0.05f;
                vector.Z = vector3.Z = -this.beamsSpaceZ;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                vector.X = vector3.X = (-this.beamsSpaceX / 2f) + 0.05f;
                vector.Z = vector3.Z = this.beamsSpaceZ;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                vector.X = vector3.X = (-this.beamsSpaceX / 2f) - 0.05f;
                vector.Z = vector3.Z = this.beamsSpaceZ;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                // Each DrawConcrete call receives the matching top and bottom outlines and the
                // second colour.
                this.generalGeom.DrawConcrete(buffer1, buffer2, this.secondAlpha, this.secondR, this.secondG, this.secondB, true, true, true, true, 0, 0, 0.0f);


                buffer1 = new List<OpenTK.Vector3>();
                buffer2 = new List<OpenTK.Vector3>();

                // Second Z-direction bar, mirrored to X = +beamsSpaceX/2.
                vector.X = vector3.X = (this.beamsSpaceX / 2f) - 0.05f;
                vector.Z = vector3.Z = -this.beamsSpaceZ;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                vector.X = vector3.X = (this.beamsSpaceX / 2f) + 0.05f;
                vector.Z = vector3.Z = -this.beamsSpaceZ;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                vector.X = vector3.X = (this.beamsSpaceX / 2f) + 0.05f;
                vector.Z = vector3.Z = this.beamsSpaceZ;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                vector.X = vector3.X = (this.beamsSpaceX / 2f) - 0.05f;
                vector.Z = vector3.Z = this.beamsSpaceZ;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                this.generalGeom.DrawConcrete(buffer1, buffer2, this.secondAlpha, this.secondR, this.secondG, this.secondB, true, true, true, true, 0, 0, 0.0f);


                buffer1 = new List<OpenTK.Vector3>();
                buffer2 = new List<OpenTK.Vector3>();

                // Two bars along X cross the first pair. They span -beamsSpaceX to +beamsSpaceX
                // and are centred on Z = -beamsSpaceZ/2 and then +beamsSpaceZ/2, so each passes
                // under two rods.
                vector.X = vector3.X = -this.beamsSpaceX;
                vector.Z = vector3.Z = (-this.beamsSpaceZ / 2f) - 0.05f;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                vector.X = vector3.X = this.beamsSpaceX;
                vector.Z = vector3.Z = (-this.beamsSpaceZ / 2f) - 0.05f;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                vector.X = vector3.X = this.beamsSpaceX;
                vector.Z = vector3.Z = (-this.beamsSpaceZ / 2f) + 0.05f;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                vector.X = vector3.X = -this.beamsSpaceX;
                vector.Z = vector3.Z = (-this.beamsSpaceZ / 2f) + 0.05f;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                this.generalGeom.DrawConcrete(buffer1, buffer2, this.secondAlpha, this.secondR, this.secondG, this.secondB, true, true, true, true, 0, 0, 0.0f);

                buffer1 = new List<OpenTK.Vector3>();
                buffer2 = new List<OpenTK.Vector3>();

                vector.X = vector3.X = -this.beamsSpaceX;
                vector.Z = vector3.Z = (this.beamsSpaceZ / 2f) - 0.05f;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                vector.X = vector3.X = this.beamsSpaceX;
                vector.Z = vector3.Z = (this.beamsSpaceZ / 2f) - 0.05f;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                vector.X = vector3.X = this.beamsSpaceX;
                vector.Z = vector3.Z = (this.beamsSpaceZ / 2f) + 0.05f;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                vector.X = vector3.X = -this.beamsSpaceX;
                vector.Z = vector3.Z = (this.beamsSpaceZ / 2f) + 0.05f;
                buffer1.Add(vector);
                buffer2.Add(vector3);

                this.generalGeom.DrawConcrete(buffer1, buffer2, this.secondAlpha, this.secondR, this.secondG, this.secondB, true, true, true, true, 0, 0, 0.0f);

                // Both dimension lines read buffer1, which at this point holds the last bar, so
                // this step must stay after it. Halving that bar's X ends gives ±beamsSpaceX/2,
                // the rod spacing: with beamsSpaceX = 2 the line runs from -1 to 1, at Z =
                // cemento2p + anchorSz/2 and angle 0.
                this.generalGeom.DrawQuote(new OpenTK.Vector3(buffer1[0].X / 2f, -concreteDepth, cemento2p + (anchorSz / 2f)), new OpenTK.Vector3(buffer1[1].X / 2f, -concreteDepth, cemento2p + (anchorSz / 2f)), quoteDistance, "xz", 0);
                // The Z ends come from the last bar's near edge, beamsSpaceZ/2 - 0.05, and its
                // negation. With beamsSpaceZ = 1 the line runs from 0.45 to -0.45, a length of
                // 0.9.
                this.generalGeom.DrawQuote(new OpenTK.Vector3(-cemento1n - (anchorSx / 2f), -concreteDepth, buffer1[0].Z), new OpenTK.Vector3(-cemento1n - (anchorSx / 2f), -concreteDepth, -buffer1[1].Z), quoteDistance, "xz", 270);
            }
        }
    }
}
