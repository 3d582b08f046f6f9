/*
 * Renders a two-dimensional plate editor with OpenGL immediate-mode calls: a plate outline (a
 * triangulated polygon or a disc), vertex handles, edge-length and index labels, anchor points,
 * slot ellipses, a profile cross-section, a background grid and axes. Scene owns one instance of
 * each nested drawing helper, and every helper keeps a reference back to it. Each helper reads the
 * shared zoomfact, the pointer position and the plate or anchor lists only when it draws. Stored
 * coordinates are in model units and are divided by zoomfact at draw time, while xpointer and
 * ypointer are already in drawing units and are used as they are. Vertex editing runs through
 * Plate's selectedVertex and dragvertex together with the pointer: MoveVertex and AddVertex call
 * Plate.testIntersec and store its answer in Plate.shapevalid before choosing colours. Data enters
 * through populate methods that read DataGridView rows or project profile objects.
 */
using TORNEVAN.Project;
using TORNEVAN.Poly2Tri;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TORNEVAN.Graphics2D
{
	/// <summary>
	/// Container for the drawing helpers and the view state they share; the constructor at the end
	/// of the class creates one of each nested helper.
	/// </summary>
	public class Scene
	{
    /// <summary>
    /// Double-precision point used for model-space vertices and anchor positions; being a struct,
    /// an element read from a List&lt;PointD&gt; is a copy, so assigning to its X or Y does not
    /// change the list.
    /// </summary>
    public struct PointD
    {
        
        public double X;
        
        
        public double Y;

        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
    
	/// <summary>
	/// Pairs a grid row with a slot kind; Slotted.populate builds these and Slotted.draw consumes
	/// them.
	/// </summary>
	public struct Slot
    {
        
        /// <summary>
        /// Row index in the grid read by Slotted.populate, which is also the index into
        /// Slotted.position because that method adds exactly one position per row.
        /// </summary>
        public int Anchor;
        
        
        /// <summary>
        /// Slot kind that selects the ellipse radii in Slotted.draw: populate produces 1, 2 or 3,
        /// and draw also handles 0.
        /// </summary>
        public int Type;

        public Slot(int anchor, int type)
        {
            Anchor = anchor;
            Type = type;
        }
    }
	
	 /// <summary>
	 /// Holds the plate outline in model units and draws it; also carries the vertex-editing state
	 /// that MoveVertex, AddVertex, CornerSquare and Quote read through the scene.
	 /// </summary>
	 public class Plate
        {
            /// <summary>
            /// Owning scene, read for zoomfact and the pointer position.
            /// </summary>
            Scene s;

            /// <summary>
            /// Outline vertices in model units, in the order they are joined; the last vertex
            /// connects back to the first in the outline, the triangulation and the crossing test.
            /// </summary>
            public List<PointD> vertex = new List<PointD>();
			/// <summary>
			/// Point where draw places its cross marker; Profile.draw also adds it to the profile
			/// offset. Nothing in this class computes it, so it stays (0,0) unless assigned from
			/// outside.
			/// </summary>
			public System.Drawing.PointF centGravity = new System.Drawing.PointF(0,0);
            
            /// <summary>
            /// When true, draw renders a disc of the given radius instead of triangulating vertex.
            /// </summary>
            public bool circle;
            public decimal radius;
            
            /// <summary>
            /// Set while a vertex is being dragged; Quote.draw then measures the edges next to
            /// selectedVertex to the pointer instead of to the stored vertex.
            /// </summary>
            public bool dragvertex;
            public bool addvertexMode;
            /// <summary>
            /// Index into vertex of the handle being edited; testIntersec reads the vertices on
            /// both sides of it, so it must be a valid index whenever the list has vertices.
            /// </summary>
            public int selectedVertex;
            /// <summary>
            /// Receives testIntersec's result from MoveVertex.draw and AddVertex.draw: true means
            /// the dragged edges meet the rest of the outline beyond their expected shared
            /// endpoints, and both draws then switch to red.
            /// </summary>
            public bool shapevalid;

            public Plate(Scene objects)
            {
                s = objects;
                circle = false;
            }

            /// <summary>
            /// Rebuilds vertex from the grid, reading column 1 as X and column 2 as Y for each row.
            /// </summary>
            public void populate(DataGridView grid)
            {
                vertex.Clear();

                for (int i = 0; i < grid.RowCount; i++)
                {
                    // Rows with either cell empty are skipped, so vertex indices follow the filled
                    // rows rather than grid row numbers; if row 1 is blank, grid row 2 becomes
                    // vertex 1.
                    if(grid[1, i].Value != null && grid[2, i].Value != null)
                    {
                        // double.Parse uses the current culture and throws FormatException on text
                        // it cannot read, which leaves the list holding only the rows parsed
                        // before it.
                        PointD p = new PointD(double.Parse(grid[1, i].Value.ToString()), double.Parse(grid[2, i].Value.ToString()));
                        vertex.Add(p);
                    }
                }
            }

             /// <summary>
             /// Classifies the outline by vertex count and returns an integer code: with three
             /// vertices it returns 1 only when all three side lengths compare exactly equal, and
             /// every other path, including every four-vertex path, returns 0.
             /// </summary>
             public int findShape()
            {
                int numberOfVertex = vertex.Count;
                double x1, x2, x3, y1, y2, y3, a, b, c, x4, y4, A, B, C, D;
                switch (numberOfVertex)
                {
                    case 3:
                        // Side lengths a, b and c are the distances v0→v1, v1→v2 and v2→v0, each
                        // as the square root of dx² + dy².
                        x1 = vertex[0].X;
                        y1 = vertex[0].Y;
                        x2 = vertex[1].X;
                        y2 = vertex[1].Y;
                        x3 = x2 - x1;
                        y3 = y2 - y1;
                        a = Math.Sqrt(x3*x3 + y3*y3);

                        x1 = vertex[1].X;
                        y1 = vertex[1].Y;
                        x2 = vertex[2].X;
                        y2 = vertex[2].Y;
                        x3 = x2 - x1;
                        y3 = y2 - y1;
                        b = Math.Sqrt(x3*x3 + y3*y3);

                        x1 = vertex[2].X;
                        y1 = vertex[2].Y;
                        x2 = vertex[0].X;
                        y2 = vertex[0].Y;
                        x3 = x2 - x1;
                        y3 = y2 - y1;
                        c = Math.Sqrt(x3*x3 + y3*y3);
                        // The comparison is exact, so floating-point rounding decides it;
                        // coordinates that describe an equal-sided triangle only approximately,
                        // such as one with a height of √3/2 rounded, can yield lengths that differ
                        // in the last bits and give 0.
                        if ((a - b) == 0 && (c - b) == 0)
                        {
                            return 1;
                        }
                        break;

                    // Four vertices: each check takes the direction of one edge with Atan2,
                    // subtracts the direction of another edge and passes the difference to If90; a
                    // failing check returns 0 at once.
                    case 4:
                        x1 = vertex[0].X;
                        y1 = vertex[0].Y;
                        x2 = vertex[1].X;
                        y2 = vertex[1].Y;
                        x3 = vertex[1].X;
                        y3 = vertex[1].Y;
                        x4 = vertex[2].X;
                        y4 = vertex[2].Y;
                        // A is the direction of edge v0→v1 minus that of edge v1→v2; x3,y3 and
                        // x4,y4 keep v1 and v2 for the next two checks.
                        A = Math.Atan2(y2 - y1, x2 - x1) - Math.Atan2(y4 - y3, x4 - x3);
                        if (!If90(A))
                            return 0;

                        x1 = vertex[2].X;
                        y1 = vertex[2].Y;
                        x2 = vertex[3].X;
                        y2 = vertex[3].Y;
                        // B compares edge v2→v3 against the same v1→v2 direction, and C below
                        // compares v3→v0 against it too.
                        B = Math.Atan2(y2 - y1, x2 - x1) - Math.Atan2(y4 - y3, x4 - x3);
                        if (!If90(B))
                            return 0;

                        x1 = vertex[3].X;
                        y1 = vertex[3].Y;
                        x2 = vertex[0].X;
                        y2 = vertex[0].Y;
                        C = Math.Atan2(y2 - y1, x2 - x1) - Math.Atan2(y4 - y3, x4 - x3);

                        if (!If90(C))
                            return 0;

                        // Moves v1→v2 into the first pair and loads v0→v1 as the second, so D is
                        // the v1→v2 direction minus the v0→v1 direction.
                        x1 = x3;
                        y1 = y3;
                        x2 = x4;
                        y2 = y4;

                        x3 = vertex[0].X;
                        y3 = vertex[0].Y;
                        x4 = vertex[1].X;
                        y4 = vertex[1].Y;
                        D = Math.Atan2(y2 - y1, x2 - x1) - Math.Atan2(y4 - y3, x4 - x3);

                        if (!If90(D))
                            return 0;
                        break;

                    default:
                        return 0;

                }
                // Reached after the three-vertex case fails its equality test or after the
                // four-vertex case passes all four checks.
                return 0;
            }

            //***************************************************************************
            private double RadianToDegree(double angle)
            {
                // Converts radians to degrees; π/2 gives 90.
                return angle * (180.0 / Math.PI);
            }

            //***************************************************************************
            private bool If90(double angle)
            {
                double a;
                a = Math.Abs(angle);
                // Folds the absolute angle down by steps of π/2 until it is at most π/2, then
                // accepts it only when it lies strictly between the two literals, which bracket
                // π/2 by 0.01 on each side. Since the folded value never exceeds π/2, acceptance
                // means it lies in (1.5608, π/2]. Example: π folds exactly to π/2 and passes; π −
                // 0.005 folds to π/2 − 0.005 and passes; π + 0.005 folds twice to 0.005 and fails;
                // 2.0 folds to about 0.43 and fails; 0 is never accepted.
                while (a > Math.PI / 2)
                {
                    a = a - Math.PI / 2;
                }

                if (a < 1.58079632679490 && a > 1.56079632679490)
                    return true;

                return false;
            }
			  //***************************************************************************
            public int getVertexIndex(double x, double y, double range)
            {
                // Returns the index of the first vertex whose drawn position lies inside a square
                // of half-width range around (x, y), or -1 when none does; (x, y) and range are in
                // drawing units. Example: vertex (0.5, 0.2) with zoomfact 2 is drawn at (0.25,
                // 0.1), so with range 0.03 any x in [0.22, 0.28] with y in [0.07, 0.13] hits it.
                // Where handles overlap, the lower index wins.
                int numberOfVertex = vertex.Count;
                for (int i = 0; i < numberOfVertex; i++)
                {
                    double sx = vertex[i].X / s.zoomfact;
                    double sy = vertex[i].Y / s.zoomfact;

                    if (x >= sx - range && x <= sx + range && y >= sy - range && y <= sy + range)
                    {
                        return i;
                    }
                }

                return -1;
            }
			
			//***************************************************************************
            public bool testIntersec()
            {
                // Tests the two edges that would meet at the pointer if selectedVertex were moved
                // there, prev→pointer and pointer→next, against every other edge of the closed
                // outline in drawing units. It sums doIntersect's codes, where 1 is a proper
                // crossing and 2 is a touch or collinear overlap.
                int numberOfVertex = vertex.Count;
                PointD p0 = new PointD(s.xpointer, s.ypointer);
                PointD p1 = new PointD();
                PointD p2 = new PointD();
                PointD p3 = new PointD();
                PointD p4 = new PointD();
                int or0 = 0;
                int or1 = 0;
                int count = 0;

                for (int i = 0; i < numberOfVertex; i++)
                {
                    // Skips edge selectedVertex−1, which ends at the selected vertex, and edge
                    // selectedVertex, which starts at it; these are the two edges the dragged pair
                    // replaces.
                    if (i != selectedVertex - 1 && i != selectedVertex)
                    {

                        // When selectedVertex is 0 its incoming edge is the closing edge n−1→0,
                        // which the previous test cannot catch because selectedVertex−1 is −1, so
                        // it is skipped here.
                        if (i != numberOfVertex - 1 || selectedVertex != 0)
                        {
                            // Edge i runs from vertex i to vertex i+1, wrapping to vertex 0 for
                            // the last index.
                            if (i == numberOfVertex - 1)
                            {
                                p2.X = vertex[i].X / s.zoomfact;
                                p2.Y = vertex[i].Y / s.zoomfact;

                                p3.X = vertex[0].X / s.zoomfact;
                                p3.Y = vertex[0].Y / s.zoomfact;
                            }
                            else
                            {
                                p2.X = vertex[i].X / s.zoomfact;
                                p2.Y = vertex[i].Y / s.zoomfact;

                                p3.X = vertex[i + 1].X / s.zoomfact;
                                p3.Y = vertex[i + 1].Y / s.zoomfact;
                            }

                            // p1 is the vertex before the selected one, wrapping to the last
                            // vertex when index 0 is selected.
                            if (selectedVertex > 0)
                            {
                                p1.X = vertex[selectedVertex - 1].X / s.zoomfact;
                                p1.Y = vertex[selectedVertex - 1].Y / s.zoomfact;
                            }
                            else
                            {
                                p1.X = vertex[numberOfVertex - 1].X / s.zoomfact;
                                p1.Y = vertex[numberOfVertex - 1].Y / s.zoomfact;
                            }


                            // p4 is the vertex after the selected one, wrapping to vertex 0 when
                            // the last vertex is selected.
                            if (selectedVertex == numberOfVertex - 1)
                            {
                                p4.X = vertex[0].X / s.zoomfact;
                                p4.Y = vertex[0].Y / s.zoomfact;
                            }
                            else
                            {
                                p4.X = vertex[selectedVertex + 1].X / s.zoomfact;
                                p4.Y = vertex[selectedVertex + 1].Y / s.zoomfact;
                            }
                            // or0 tests edge i against the incoming dragged edge p1→p0, and or1
                            // tests it against the outgoing edge p0→p4.
                            or0 = doIntersect(p2, p3, p1, p0);
                            count = count + or0;

                            or1 = doIntersect(p2, p3, p0, p4);
                            count = count + or1;
                        }
                    }
                }
            // The edges on either side of the skipped pair each share an endpoint with a dragged
            // edge, so each registers as touching and adds 2, giving 4 for an outline that does
            // not otherwise meet itself. For a triangle, the single remaining edge touches both
            // dragged edges, which also gives 4. Example: dragging vertex 0 of the square
            // (0,0),(1,0),(1,1),(0,1) to (0.5, 2) makes pointer→v1 cross edge 2→3, so the total is
            // 2 + 2 + 1 = 5 and the method returns true.
            if (count > 4)
                    return true;
                return false;
            }
			
			//***************************************************************
//Check if point q lies on segment pr
private bool onSegment(PointD p, PointD q, PointD r)
{
    // Bounding-box test only: q counts as lying on pr when it falls within the rectangle spanned
    // by p and r, so doIntersect calls it only after orientation has found the three points
    // collinear.
    if (q.X <= Math.Max(p.X, r.X) && q.X >= Math.Min(p.X, r.X) && q.Y <= Math.Max(p.Y, r.Y) && q.Y >= Math.Min(p.Y, r.Y))
        return true;

    return false;
}

//***************************************************************
//to find the orientation of triplet(p,q,r)
//**************************************************************
//The method returns following values
//0 --> pqr are coliinear
//1 --> Clockwise
//2 --> Counterclockwise
//**************************************************************
private int orientation(PointD p, PointD q, PointD r)
{
    double result;
    // Cross product of p→q with q→r with its sign reversed, so a left turn comes out negative.
    // Example: p=(0,0), q=(1,0), r=(1,1) gives 0·0 − 1·1 = −1, hence 2, counterclockwise in a y-up
    // frame.
    result = (q.Y - p.Y) * (r.X - q.X) - (q.X - p.X) * (r.Y - q.Y);
    // Results within ±0.00001 count as collinear, which absorbs rounding; the band is absolute,
    // and since the product grows with segment length it is relatively wider for short segments.
    if (result > -0.00001 && result < 0.00001)
        return 0;
    if (result > 0)
        return 1;
    return 2;
}

//***************************************************************
//Check if line p1 q1 intersect line p2 q2
private int doIntersect(PointD p1, PointD q1, PointD p2, PointD q2)
{
    // Tests segments p1q1 and p2q2 with four orientations. It returns 2 when an endpoint of one
    // lies on the other, 1 when they cross properly and 0 otherwise. The collinear checks run
    // first, so a shared endpoint always yields 2, which is what sets testIntersec's baseline of
    // 4.
    int o1 = orientation(p1, q1, p2);
    int o2 = orientation(p1, q1, q2);
    int o3 = orientation(p2, q2, p1);
    int o4 = orientation(p2, q2, q1); 

    if (o1 == 0 && onSegment(p1, p2, q1))
        return 2;

    if (o2 == 0 && onSegment(p1, q2, q1))
        return 2;

    if (o3 == 0 && onSegment(p2, p1, q2))
        return 2;

    if (o4 == 0 && onSegment(p2, q1, q2))
        return 2;

    // Proper crossing: p2 and q2 lie on opposite sides of p1q1, and p1 and q1 lie on opposite
    // sides of p2q2. Example: (0,0)-(2,2) against (0,2)-(2,0) gives o1≠o2 and o3≠o4, hence 1.
    if (o1 != o2 && o3 != o4)
        return 1;
    return 0;
}

			
            //***************************************************************
            public static int SortCornersClockwise(PolygonPoint A, PolygonPoint B)
            {
                // Comparison suited to List.Sort over PolygonPoint that orders points by their
                // Atan2 angle about the origin, ascending from −π to π. The local centGravity is
                // always (0,0) and hides Plate's field, and the returned value depends only on the
                // two angles. Example: A=(1,0) has angle 0 and B=(0,1) has π/2, so the result is
                // −1 and A sorts first; points on the same ray compare equal.
                double aDistance, bDistance, aAngle, bAngle;
                 PointF centGravity = new PointF(0,0);
                double aXPow = Math.Pow(A.X - centGravity.X, 2);
                double aYPow = Math.Pow(A.Y - centGravity.Y, 2);
                double bXPow = Math.Pow(B.X - centGravity.X, 2);
                double bYPow = Math.Pow(B.Y - centGravity.Y, 2);
                aDistance = Math.Sqrt(aXPow + aYPow);
                bDistance = Math.Sqrt(bXPow + bYPow);
                aAngle = Math.Atan2(A.Y - centGravity.Y, A.X - centGravity.X);
                bAngle = Math.Atan2(B.Y - centGravity.Y, B.X - centGravity.X);
                if(aAngle < bAngle)
                    return -1;               
                if(aAngle > bAngle)
                    return 1;
            
                return 0;
            }

            //*************************************************************************
            public void draw()
            {
                // Draws a cross at centGravity and then the plate fill: a Poly2Tri triangulation
                // of vertex when circle is false, otherwise a disc. Positions are divided by
                // zoomfact, but the 0.05 arm length of the cross is fixed in drawing units.
                float thickness = 0.05f;
				float x = centGravity.X / s.zoomfact;
				float y = centGravity.Y / s.zoomfact;
				Color shapecolor = Color.FromArgb(100, System.Drawing.Color.Green);	
				GL.Color4(shapecolor);
				GL.LineWidth(3);
				GL.Begin(BeginMode.Lines);
                // Two separate Lines batches draw the two diagonals of the cross, each reaching
                // 0.05 from the centre along both axes.
                GL.Vertex2(x - thickness, y - thickness);
                GL.Vertex2(x + thickness, y + thickness);
                GL.End();
				GL.Begin(BeginMode.Lines);
                GL.Vertex2(x - thickness, y + thickness);
                GL.Vertex2(x + thickness, y - thickness);
                GL.End();

                if (!circle)
                { 
                
                List<PolygonPoint> myvertexes = new List<PolygonPoint>();             
                int count = vertex.Count; 
                for (int i = 0; i < count; i++)
                {
                    myvertexes.Add(new PolygonPoint(vertex[i].X / s.zoomfact, vertex[i].Y / s.zoomfact));
                }

                 // P2T.Triangulate fills myPolygon.Triangles in place; the triangles are then
                 // emitted as one Triangles batch, three vertices each, using the float
                 // coordinates the library exposes.
                 Polygon myPolygon = new Polygon(myvertexes);
                 P2T.Triangulate(myPolygon);

                 Color triangleColor = Color.FromArgb(100, System.Drawing.Color.Blue);
                  GL.Color4(triangleColor);
		 
		GL.Begin(BeginMode.Triangles);
                foreach (DelaunayTriangle myTriangle in myPolygon.Triangles)
                {
                    GL.Vertex2(myTriangle.Points[0].Xf, myTriangle.Points[0].Yf);
                    GL.Vertex2(myTriangle.Points[1].Xf, myTriangle.Points[1].Yf);
                    GL.Vertex2(myTriangle.Points[2].Xf, myTriangle.Points[2].Yf);
                }
                GL.End();
            }
            else
            {

                // The disc is a 40-sided polygon centred on the drawing origin, not on
                // centGravity; radius is a decimal in model units that is converted to double and
                // divided by zoomfact. Example: radius 0.5 with zoomfact 2 gives a drawn radius of
                // 0.25.
                int num_segments = 40;  
		Color triangleColor = Color.FromArgb(100, System.Drawing.Color.Blue);
                  GL.Color4(triangleColor);
		  GL.Begin(BeginMode.Polygon);
                         
                            for (int i = 0; i < num_segments; i++)
                            {
                                // theta steps by 2π/40 from 0 up to 39/40 of a turn; Polygon mode
                                // closes the shape back to the first vertex.
                                float theta = 2 * 3.1415926f * (float)i / (float)num_segments;
                                
                                double tanX = (double)radius / s.zoomfact * Math.Cos(theta);
                                double tanY = (double)radius/ s.zoomfact * Math.Sin(theta);
                               GL.Vertex2(tanX, tanY);
                            }
                         GL.End();
                    
            }
		

            }
			
			  
        }
		
		 /// <summary>
		 /// Draws text labels over the plate: each edge's length at its midpoint, each anchor's
		 /// 1-based number and each vertex's 1-based number. A fresh Label is created for every
		 /// value, and its texture is deleted right after it is drawn.
		 /// </summary>
		 public class Quote
        {
            public bool enable;
            Scene s;

            public Quote(Scene objects)
            {
                s = objects;
                enable = true;
            }

            public void draw()
            {
                // First pass: one label per edge i→k, where k wraps to 0 after the last vertex.
                int count = s.plate.vertex.Count;

                for (int i = 0; i < count; i++)
                {
                    float x0 = (float)s.plate.vertex[i].X;
                    float y0 = (float)s.plate.vertex[i].Y;

                    // Edge endpoints in drawing units; the branches below replace one end with the
                    // pointer while a vertex is dragged, so the lengths follow the shape being
                    // edited.
                    double x = s.plate.vertex[i].X / s.zoomfact;
                    double y = s.plate.vertex[i].Y / s.zoomfact;


                    int k = i + 1;
                    if (i == count - 1)
                        k = 0;

                    double xm = (double)s.plate.vertex[k].X / s.zoomfact;
                    double ym = (double)s.plate.vertex[k].Y / s.zoomfact;

                    // Vertex 0 being dragged: edge 0 starts at the pointer and ends at vertex 1.
                    if (i == 0 && s.plate.selectedVertex == 0 && s.plate.dragvertex)
                    {
                        xm = ((double)s.plate.vertex[i + 1].X) / s.zoomfact;
                        ym = ((double)s.plate.vertex[i + 1].Y) / s.zoomfact;
                        x = s.xpointer;
                        y = s.ypointer;
                    }
                    else if (i == count - 1 && s.plate.selectedVertex == 0 && s.plate.dragvertex)
                    {
                        // Vertex 0 being dragged: the closing edge from the last vertex ends at
                        // the pointer.
                        x = ((double)s.plate.vertex[count - 1].X) / s.zoomfact;
                        y = ((double)s.plate.vertex[count - 1].Y) / s.zoomfact;
                        xm = s.xpointer;
                        ym = s.ypointer;
                    }
                    else if (i == s.plate.selectedVertex && i == count - 1 && s.plate.dragvertex)
                    {
                        // Last vertex being dragged: its outgoing edge runs from the pointer to
                        // vertex 0.
                        xm = ((double)s.plate.vertex[0].X) / s.zoomfact;
                        ym = ((double)s.plate.vertex[0].Y) / s.zoomfact;
                        x = s.xpointer;
                        y = s.ypointer;
                    }
                    else if (i == s.plate.selectedVertex && s.plate.dragvertex)
                    {

                        // Any other dragged vertex: its outgoing edge runs from the pointer to the
                        // next vertex.
                        xm = ((double)s.plate.vertex[i + 1].X) / s.zoomfact;
                        ym = ((double)s.plate.vertex[i + 1].Y) / s.zoomfact;
                        x = s.xpointer;
                        y = s.ypointer;
                    }
                    else if (i == s.plate.selectedVertex - 1 && s.plate.dragvertex)
                    {
                        // The edge just before a dragged vertex ends at the pointer.
                        x = ((double)s.plate.vertex[i].X) / s.zoomfact;
                        y = ((double)s.plate.vertex[i].Y) / s.zoomfact;

                        xm = s.xpointer;
                        ym = s.ypointer;

                    }

                    double xs = xm - x;
                    double ys = ym - y;

                    // Length is measured in drawing units and multiplied back by zoomfact, so the
                    // label shows model units. Example: vertices (0,0) and (3,4) with zoomfact 2
                    // are drawn 2.5 apart, and the label reads 5.
                    double distance = Math.Sqrt(xs * xs + ys * ys) * s.zoomfact;

                    double xq = (x + xm) / 2;
                    double yq = (y + ym) / 2;

                    PointF pa = new PointF((float)x, (float)y);
                    PointF pb = new PointF((float)xm, (float)ym);

                    // The label sits 0.05 drawing units off the edge midpoint, on the side given
                    // by get_perp_vector.
                    PointF newP = get_perp_vector(pa, pb, 0.05f);

                    // Label type 3 is used here for edge lengths; the later passes use 2 for
                    // anchor numbers and 4 for vertex numbers.
                    Label myLabel = new Label((decimal)distance, i.ToString());
                    myLabel.SetLabelParameters(newP.X, newP.Y);
                    myLabel.type = 3;
                    myLabel.DrawLabel(true);
                    if (myLabel != null)
                    {
                        // GL.DeleteTexture releases the texture name held in myLabel.id once the
                        // label has been drawn, so each frame's labels do not pile up textures.
                        GL.DeleteTexture(myLabel.id);
                    }
                    System.GC.Collect();
                }

                // Second pass: anchor numbers 1..n, placed 0.06 drawing units above each anchor.
                int numbersOfAnchors = s.anchors.position.Count;

                if (numbersOfAnchors > 0)
                {
                    for (int i = 0; i <= numbersOfAnchors - 1; i++)
                    {
						Label myLabel = new Label((decimal)i + 1, i.ToString());
                        myLabel.SetLabelParameters(((float)s.anchors.position[i].X) / s.zoomfact, ((float)s.anchors.position[i].Y) / s.zoomfact + 0.06f);
                        myLabel.type = 2;
                        myLabel.DrawLabel(true);
                        if (myLabel != null)
                        {
                            GL.DeleteTexture(myLabel.id);
                        }
                        System.GC.Collect();
                    }
                }


                if (count > 0)
                {
                    for (int i = 0; i <= count - 1; i++)
                    {
					// Third pass: vertex numbers 1..n, pushed 0.1 model units outward along the
					// ray from the model origin through the vertex, then scaled. Example: vertex
					// (3,4) has cos 0.6 and sin 0.8, so its label goes to (3.06, 4.08) before the
					// division by zoomfact. A vertex at the origin gets angle 0 and moves along
					// +X.
					Label myLabel = new Label((decimal)i + 1, i.ToString());
                        float x = (float)s.plate.vertex[i].X;
                        float y = (float)s.plate.vertex[i].Y;
                        double dist = 0.1;
                        double angle = Math.Atan2(y, x);
                        double distx = x + dist * Math.Cos(angle);
                        double disty = y + dist * Math.Sin(angle);
                        myLabel.SetLabelParameters((float)distx / s.zoomfact, (float)disty / s.zoomfact);
           
                        myLabel.type = 4;
                        myLabel.DrawLabel(true);
                        if (myLabel != null)
                        {
                            GL.DeleteTexture(myLabel.id);
                        }
                        System.GC.Collect();
                    }
                }



            }

            /// <summary>
            /// Returns the midpoint of ab shifted by length along the unit direction a−b turned a
            /// quarter turn clockwise, (x, y) → (y, −x), in a y-up frame. Example: a=(0,0) and
            /// b=(1,0) give the unit vector (−1,0) and the midpoint (0.5,0), so the result is (0.5,
            /// 0.05), just above the edge.
            /// </summary>
            private PointF get_perp_vector(PointF a, PointF b, float length)
            {
                PointF p = new PointF();
                p.X = a.X - b.X;
                p.Y = a.Y - b.Y;
                // scale is the length of a−b and serves as the divisor below, so the two points
                // must differ.
                float scale = (float)Math.Sqrt(Math.Pow(p.X, 2) + (float)Math.Pow(p.Y, 2));

                p.X = p.X / scale;
                p.Y = p.Y / scale;

                PointF tmp = new PointF((a.X + b.X) / 2, (a.Y + b.Y) / 2);

                return new PointF(length * p.Y + tmp.X, -length * p.X + tmp.Y);
            }
        }
		
		 /// <summary>
		 /// Draws fixed X and Y axes through the drawing origin, with arrowheads and letter labels;
		 /// coordinates are not divided by zoomfact, so the axes keep their size while the plate
		 /// scales.
		 /// </summary>
		 public class Axis
        {
            Scene s;
            public double size;
            
            public Axis(Scene objects)
            {
                s = objects;
            }

            public void draw()
            {
                // system axis
                 GL.LineWidth(1);
                  Color axiscolor = Color.FromArgb(100, System.Drawing.Color.Green);
                  GL.Color4(axiscolor);
                // Each axis spans −0.9 to 0.9 drawing units.
                GL.Begin(BeginMode.Lines);               
                GL.Vertex2(-0.9, 0.0);
                GL.Vertex2(0.9, 0.0);
                GL.End();
                GL.Begin(BeginMode.Lines);
                GL.Vertex2(0, -0.9);
                GL.Vertex2(0, 0.9);
                GL.End();

                // Triangular arrowheads reach from 0.9 to 0.96, with a base 0.04 wide.
                GL.Begin(BeginMode.Polygon);
                GL.Vertex2(-0.02, 0.9);
                GL.Vertex2(0.02, 0.9);
                GL.Vertex2(0, 0.96);
                GL.End();
               
                GL.Begin(BeginMode.Polygon);
                GL.Vertex2(0.9, -0.02);
                GL.Vertex2(0.9, 0.02);
                GL.Vertex2(0.96, 0);
                GL.End();

                // This Label overload takes the text directly; its texture is released after
                // drawing, as in Quote.
                Label myLabel = new Label("X", 2, "");
                myLabel.SetLabelParameters(0.93f, 0.07f);
                myLabel.type = 1;
                myLabel.DrawLabel(true);
                if (myLabel != null)
                {
                    GL.DeleteTexture(myLabel.id);
                }
                System.GC.Collect();

                myLabel = new Label("Y", 2, "");
                myLabel.SetLabelParameters(0.07f, 0.93f);
                myLabel.type = 1;
                myLabel.DrawLabel(true);
                if (myLabel != null)
                {
                    GL.DeleteTexture(myLabel.id);
                }
                System.GC.Collect();
            }
        }
		
		 /// <summary>
		 /// Draws an outlined square handle, 0.06 drawing units wide, around every plate vertex:
		 /// red for selectedVertex and black for the rest.
		 /// </summary>
		 public class CornerSquare
        {
            Scene s;
            public double size;
            
            public CornerSquare(Scene objects)
            {
                s = objects;
            }

            public void draw()
            {
                // Assigned on every draw, so any value set on the field beforehand is replaced.
                size = 0.06;  
                GL.Color3(Color.Black);
                GL.LineWidth(1);

                int n = s.plate.vertex.Count;
                for (int i = 0; i < n; i++)
                {
                    if (i == s.plate.selectedVertex)
                    {
                        Color shapecolor = Color.FromArgb(200, System.Drawing.Color.Red);	
                        GL.Color4(shapecolor);
                    }
                    else
                    {
                        Color shapecolor = Color.FromArgb(200, System.Drawing.Color.Black);	
                        GL.Color4(shapecolor);
                    }
                    if (s.plate.vertex != null)
                    {
                        double x = s.plate.vertex[i].X / s.zoomfact;
                        double y = s.plate.vertex[i].Y / s.zoomfact;

                        // Lines mode joins the vertices in pairs, so these eight make four
                        // separate sides (left, right, bottom and top), each size long.
                        GL.Begin(BeginMode.Lines);
                        GL.Vertex2(x - size / 2, y - size / 2);
                        GL.Vertex2(x - size / 2, y + size / 2);
                        GL.Vertex2(x + size / 2, y + size / 2);
                        GL.Vertex2(x + size / 2, y - size / 2);
                        GL.Vertex2(x - size / 2, y - size / 2);
                        GL.Vertex2(x + size / 2, y - size / 2);
                        GL.Vertex2(x - size / 2, y + size / 2);
                        GL.Vertex2(x + size / 2, y + size / 2);
                        GL.End();
                    }
                }
            }
        }
		
			 /// <summary>
			 /// Draws evenly spaced light grey lines over a fixed rectangle in drawing units, by
			 /// default −1..1 on both axes with a 0.05 step; zoomfact plays no part, so the grid
			 /// stays put while the plate scales.
			 /// </summary>
			 public class Grid
        {
            /// <summary>
            /// Held as object, so no scene member can be reached through it without a cast.
            /// </summary>
            public object s;     // parent object

            public bool enable { set; get; }

            public double step { set; get; }

            public double xmin;
            public double xmax;
            public double ymin;
            public double ymax;
         
            public Grid (object objects)
            {
                s = objects;
                step = 0.05;
                xmin = -1;
                xmax = 1;
                ymin = -1;
                ymax = 1;
                enable = true;
            }

            public void draw()
            {
                if (enable)
                {
                    // Line counts come from truncating span / step. With the defaults the span is
                    // 2 and the step 0.05, so the quotient is about 40 and count is about 41, one
                    // line per step including both ends; a quotient that rounds to just below a
                    // whole number loses its last line.
                    int count = 1 + (int)((xmax - xmin) / step);
                    int count1 = 1 + (int)((ymax - ymin) / step);

                    Color gridcolor = Color.FromArgb(150, System.Drawing.Color.LightGray);     
                    GL.Color4(gridcolor);
                    for (int i = 0; i < count; i++)
                    {                  
                        // The value held in y is used as the X coordinate of a vertical line.
                        double y = xmin + i * step;
                        GL.Begin(BeginMode.Lines);
                        GL.Vertex2(y, ymin);
                        GL.Vertex2(y, ymax);
                        GL.End();
                    }

                    // Horizontal lines; the <= bound makes this loop run count1 + 1 times, one
                    // more than the vertical loop.
                    for (int j = 0; j <= count1; j++)
                    {
                        double y = ymin + j * step;
                        GL.Begin(BeginMode.Lines);
                        GL.Vertex2(xmin, y);
                        GL.Vertex2(xmax, y);
                        GL.End();              
                    }  
   
                }              
            }       
        }
		
		 /// <summary>
		 /// Previews inserting a vertex at the pointer and draws the editing outline;
		 /// drawEditPolygon also records in addVertexIndex where the new point would go.
		 /// </summary>
		 public class AddVertex
        {
            Scene s;
            /// <summary>
            /// List position for the new point: one past the start of the edge nearest the pointer,
            /// so it lands between that edge's two vertices. It keeps its previous value, which is
            /// 0 for a new instance, when no edge is close enough.
            /// </summary>
            public int addVertexIndex { get; set; }
            public AddVertex(Scene objects)
            {
                s = objects;
            }

            /// <summary>
            /// Distance from pt to segment p1p2, found by projecting onto the segment and clamping:
            /// t is the projection parameter, and values below 0 snap to p1 while values above 1
            /// snap to p2. Example: pt=(1,1), p1=(0,0), p2=(2,0) give t = (2+0)/4 = 0.5, the
            /// closest point (1,0) and a distance of 1.
            /// </summary>
            double FindDistanceToSegment(PointD pt, PointD p1, PointD p2)
            {                           
                 PointD closest;
                    double dx = p2.X - p1.X;
                    double dy = p2.Y - p1.Y;
                    // A zero-length segment would make the divisor below 0, so it is measured as a
                    // single point.
                    if ((dx == 0) && (dy == 0))
                    {
                        closest = p1;
                        dx = pt.X - p1.X;
                        dy = pt.Y - p1.Y;
                            
                        return Math.Sqrt(dx * dx + dy * dy);
                    }

                    
                    double t = ((pt.X - p1.X) * dx + (pt.Y - p1.Y) * dy) / (dx * dx + dy * dy);

                    if (t < 0)
                    {
                        closest = new PointD(p1.X, p1.Y);
                        dx = pt.X - p1.X;
                        dy = pt.Y - p1.Y;
                    }
                    else if (t > 1)
                    {
                        closest = new PointD(p2.X, p2.Y);
                        dx = pt.X - p2.X;
                        dy = pt.Y - p2.Y;
                    }
                    else
                    {
                        closest = new PointD(p1.X + t * dx, p1.Y + t * dy);
                        dx = pt.X - closest.X;
                        dy = pt.Y - closest.Y;
                    }

                    return Math.Sqrt(dx * dx + dy * dy);
            }
            //*********************************************************************
            public void drawEditPolygon()
            {
                List<PolygonPoint> listPoints = new List<PolygonPoint>();
                // Edges farther than 10 drawing units from the pointer are never chosen; ties keep
                // the earlier edge because the test is strictly less-than.
                double distanceMin = 10;
                double distance = 0;

                int count = s.plate.vertex.Count;
                double x0 = s.xpointer;
                double y0 = s.ypointer;

                PointD pt = new PointD(s.xpointer,s.ypointer);
                
                for (int i = 0; i < count; i++)
                {
                    double x = s.plate.vertex[i].X / s.zoomfact;
                    double y = s.plate.vertex[i].Y / s.zoomfact;

                    PointD p1 = new PointD(x,y);

                    // Setting k to −1 on the last vertex makes k+1 wrap to 0, which closes the
                    // outline.
                    int k = i;
                    if (i == s.plate.vertex.Count - 1)
                        k = -1;

                    x = s.plate.vertex[k + 1].X / s.zoomfact;
                    y = s.plate.vertex[k + 1].Y / s.zoomfact; 
                    
                    PointD p2 = new PointD(x,y);

                    
                   
                    distance = FindDistanceToSegment(pt, p1, p2);
 

                   if(distance < distanceMin)
                    {    
                       
                        addVertexIndex = i + 1;
                        distanceMin = distance;
                    }
                    
                   
                   listPoints.Add(new PolygonPoint(s.plate.vertex[i].X / s.zoomfact, s.plate.vertex[i].Y / s.zoomfact));      
               }

               
               // Inserting at count, which happens for the closing edge, appends the point after
               // the last vertex, that is, between it and vertex 0. Example: with 4 vertices and
               // the pointer nearest edge 3→0, addVertexIndex is 4 and the preview becomes v0, v1,
               // v2, v3, pointer.
               listPoints.Insert(addVertexIndex, new PolygonPoint(s.xpointer, s.ypointer));
            

                GL.Color3(Color.Red);
                GL.Begin(BeginMode.LineLoop);
                count = listPoints.Count;
                for (int i = 0; i < count; i++)
                {
                    double x = listPoints[i].X;
                    double y = listPoints[i].Y;
                    GL.Vertex2(x, y);
                }
                GL.End();

            }
            //*********************************************************************
            public void draw()
            {
                // Re-runs the crossing test on every draw and stores it before the colour is
                // chosen, so shapevalid reflects the pointer position being drawn.
                s.plate.shapevalid = s.plate.testIntersec();

                if (s.plate.shapevalid)
                {
                    GL.Color3(Color.Red);
                }
                else
                {
                    Color editpolycolor = Color.FromArgb(20, System.Drawing.Color.Black);     
                    GL.Color4(editpolycolor);
                }
                    
               
                

                // The outline is drawn with selectedVertex replaced by the pointer, which is the
                // same geometry testIntersec examined.
                GL.Begin(BeginMode.LineLoop);
                int count = s.plate.vertex.Count;

                for (int i = 0; i < count; i++)
                {
                    double x = s.plate.vertex[i].X / s.zoomfact;
                    double y = s.plate.vertex[i].Y / s.zoomfact;
                    if (s.plate.selectedVertex == i)
                    {
                        x = s.xpointer;
                        y = s.ypointer;
                    }

                    GL.Vertex2(x, y);
                }
                GL.End();
            }
            
        }
		
		 /// <summary>
		 /// Previews dragging selectedVertex to the pointer: the outline is drawn in red when
		 /// testIntersec reports extra contacts, and otherwise in black over a grey triangulated
		 /// fill.
		 /// </summary>
		 public class MoveVertex
        {
            Scene s;
            public MoveVertex(Scene objects)
            {
                s = objects;
            }
            
            //*********************************************************************
            public void drawEditPolygon()
            {
                // Copies the outline in drawing units with the selected vertex replaced by the
                // pointer, triangulates it with Poly2Tri and fills the triangles in translucent
                // grey.
                List<PolygonPoint> myvertexes = new List<PolygonPoint>();
                

                int count = s.plate.vertex.Count;

                for (int i = 0; i < count; i++)
                {
                    if (s.plate.selectedVertex == i)
                    {
                        myvertexes.Add(new PolygonPoint(s.xpointer, s.ypointer));
                    }
                    else
                    {
                        myvertexes.Add(new PolygonPoint(s.plate.vertex[i].X / s.zoomfact, s.plate.vertex[i].Y / s.zoomfact));
                    }
                }

                Polygon myPolygon = new Polygon(myvertexes);
                P2T.Triangulate(myPolygon);

                Color editpolycolor = Color.FromArgb(100, System.Drawing.Color.Gray);			
                GL.Color4(editpolycolor);
		 
		GL.Begin(BeginMode.Triangles);
                foreach (DelaunayTriangle myTriangle in myPolygon.Triangles)
                {
                    GL.Vertex2(myTriangle.Points[0].Xf, myTriangle.Points[0].Yf);
                    GL.Vertex2(myTriangle.Points[1].Xf, myTriangle.Points[1].Yf);
                    GL.Vertex2(myTriangle.Points[2].Xf, myTriangle.Points[2].Yf);
                }
                GL.End();
            }
            //*********************************************************************
            public void draw()
            {
                s.plate.shapevalid = s.plate.testIntersec();

                if (s.plate.shapevalid)
                {
                    GL.Color3(Color.Red);
                }
                else
                {
                   // The fill and its triangulation run only when no extra contact was found, and
                   // the fill is drawn before the black outline so the outline stays on top.
                   drawEditPolygon();
                   GL.Color3(Color.Black);
                }

                GL.Begin(BeginMode.LineLoop);
                int count = s.plate.vertex.Count;
               
		

                for (int i = 0; i < count; i++)
                {
                    double x = s.plate.vertex[i].X / s.zoomfact;
                    double y = s.plate.vertex[i].Y / s.zoomfact;
                    if (s.plate.selectedVertex == i)
                    {
                        x = s.xpointer;
                        y = s.ypointer;
                    }

                    GL.Vertex2(x, y);
                }
                GL.End();
            }
        }
		
		
		 /// <summary>
		 /// Holds anchor points in model units, draws them as 15-pixel points and hit-tests them in
		 /// drawing units, in the same way Plate handles its vertices.
		 /// </summary>
		 public class Anchors
        {
             Scene s;

            public List<PointD> position = new List<PointD>();
            public bool circle;
            public decimal radius;
            
            public bool dragAnchor;
            public bool addAnchorMode;
            public int selectedAnchor;
            public bool shapevalid;
            
             public Anchors(Scene objects)
            {
                s = objects;
                circle = false;
                // −1 means no anchor is selected; drawSelected then emits nothing, because no
                // index equals it.
                selectedAnchor = -1;
            }

            /// <summary>
            /// Uses the same row handling as Plate.populate: columns 1 and 2 give X and Y, and rows
            /// with an empty cell are skipped.
            /// </summary>
            public void populate(DataGridView grid)
            {
                position.Clear();

                for (int i = 0; i < grid.RowCount; i++)
                {
                    if(grid[1, i].Value != null && grid[2, i].Value != null)
                    {
                        PointD p = new PointD(double.Parse(grid[1, i].Value.ToString()), double.Parse(grid[2, i].Value.ToString()));
                        position.Add(p);
                    }
                }
            }

            /// <summary>
            /// Every anchor is drawn in red in one Points batch; PointSize is in pixels, so the
            /// dots keep their size at any zoomfact.
            /// </summary>
            public void draw()
            {
                Color staticanchorcolor = Color.FromArgb(254, System.Drawing.Color.Red);
                 GL.Color4(staticanchorcolor);
                GL.PointSize(15);
                GL.Begin(BeginMode.Points);

                int count = position.Count;

                for (int i = 0; i < count; i++)
                {
                    double x = position[i].X / s.zoomfact;
                    double y = position[i].Y / s.zoomfact;

                  
                    GL.Vertex2(x, y);

                   
                }
                GL.End();
            }
            /// <summary>
            /// Draws only the selected anchor, in dark red; when it is called after draw, this dot
            /// covers the red one at the same spot.
            /// </summary>
            public void drawSelected()
            {
                Color selanchorcolor = Color.FromArgb(254, System.Drawing.Color.DarkRed);     
                GL.Color4(selanchorcolor);
                GL.PointSize(15);
                GL.Begin(BeginMode.Points);

                int count = position.Count;

                for (int i = 0; i < count; i++)
                {
                    double x = position[i].X / s.zoomfact;
                    double y = position[i].Y / s.zoomfact;
                    // The loop visits every anchor but emits a vertex only for selectedAnchor.
                    if(i == selectedAnchor)
                        GL.Vertex2(x, y);
                }
                GL.End();               
            }
            //***************************************************************
            public int getPosIndex(double x, double y, double range)
            {
                // Returns the first anchor inside a square of half-width range around (x, y) in
                // drawing units, or −1; this is the same test as Plate.getVertexIndex.
                int numberOfpos = position.Count;
                for (int i = 0; i < numberOfpos; i++)
                {
                    double sx = position[i].X / s.zoomfact;
                    double sy = position[i].Y / s.zoomfact;

                    if (x >= sx - range && x <= sx + range && y >= sy - range && y <= sy + range)
                    {
                        return i;
                    }
                }

                return -1;
            }

        }
		
		 /// <summary>
		 /// Draws one translucent red 15-pixel point at the pointer position, which is already in
		 /// drawing units.
		 /// </summary>
		 public class MoveAnchor
        {
            Scene s;
            public MoveAnchor(Scene objects)
            {
                s = objects;
            }

            public void draw()
            {
                Color staticanchorcolor = Color.FromArgb(100, System.Drawing.Color.Red);     
                GL.Color4(staticanchorcolor);
                GL.PointSize(15);
                GL.Begin(BeginMode.Points);

                double x = s.xpointer;
                double y = s.ypointer;

               
                GL.Vertex2(x, y);                   
                
                GL.End();
            }
        }
		
		  /// <summary>
		  /// Reads per-row slot flags from a grid and draws an ellipse around each flagged row's
		  /// point; ellipse sizes are fixed in drawing units, while the centres scale with
		  /// zoomfact.
		  /// </summary>
		  public class Slotted
        {
            Scene s;
            
            public bool enable;


            public List<PointD> position = new List<PointD>();
            public List<Slot> slot = new List<Slot>();

            /// <summary>
            /// Segment count and base radius for the ellipses, in drawing units; xRadius and
            /// yRadius are working values that draw rewrites for each slot.
            /// </summary>
            int num_segments = 20;
            double xRadius = 0;
            double yRadius = 0;
            double radius = 0.03;
			
			public Slotted(Scene objects)
            {
                s = objects;
                enable = true;
            }

            /// <summary>
            /// Rebuilds position and slot from the grid: every row adds one position from columns 1
            /// and 2, so a row's index is also its index in position, and columns 3 and 4 pick the
            /// slot type.
            /// </summary>
            public void populate(DataGridView grid)
            {
                position.Clear();
                slot.Clear();

                for (int i = 0; i < grid.RowCount; i++)
                {
                    // Equals(1) on the cell value compares against a boxed int, so a match needs
                    // the cell to hold an Int32; a string "1" or a bool true compares unequal.
                    if (grid[3, i].Value != null && grid[4, i].Value != null)
                    {
                        // A pair of (1,0) gives type 1, (0,1) gives type 2 and (1,1) gives type 3;
                        // (0,0) or any other value adds no slot.
                        if (grid[3, i].Value.Equals(1) && grid[4, i].Value.Equals(0))
                            slot.Add(new Slot(i, 1));

                        if (grid[3, i].Value.Equals(0) && grid[4, i].Value.Equals(1))
                            slot.Add(new Slot(i, 2));

                        if (grid[3, i].Value.Equals(1) && grid[4, i].Value.Equals(1))
                            slot.Add(new Slot(i, 3));
                    }                   
                    // Unlike Plate.populate, this runs for every row, which keeps slot anchors
                    // aligned with position; each row therefore needs values in columns 1 and 2.
                    PointD p = new PointD(double.Parse(grid[1, i].Value.ToString()), double.Parse(grid[2, i].Value.ToString()));
                    position.Add(p);
                }
            }

            public void draw()
            {
				Color slotcolor = Color.FromArgb(150, System.Drawing.Color.DarkGreen);			
				GL.Color4(slotcolor);
		
                int numberOfAnchors = position.Count;

                // Each slot is centred on its row's point, in drawing units.
                foreach (Slot mySlot in slot)
                {

                    double x = position[mySlot.Anchor].X / s.zoomfact;
                    double y = position[mySlot.Anchor].Y / s.zoomfact;

                    GL.Begin(BeginMode.Polygon);
                    // Radii per type, from the base of 0.03: type 0 gives a circle of 0.03, type 1
                    // a wide ellipse of 0.06 by 0.036, type 2 a tall one of 0.036 by 0.06, and
                    // type 3 a circle of 0.06. Any other type keeps the radii from the previous
                    // slot, or 0 on the first.
                    switch(mySlot.Type)
                    {
                        case 0:
                            xRadius = radius * 1;
                            yRadius = radius * 1;
                            break;
                        case 1:
                            xRadius = radius * 2;
                            yRadius = radius * 1.2;
                            break;
                        case 2:
                            xRadius = radius * 1.2;
                            yRadius = radius * 2;
                            break;
                        case 3:
                            xRadius = radius * 2;
                            yRadius = radius * 2;
                            break;
                    }

                    // Twenty points around the ellipse form one Polygon, which closes itself.
                    for (int i = 0; i < num_segments; i++)
                    {
                        float theta = 2 * 3.1415926f * (float)i / (float)num_segments;

                        double tanX = (double)x + xRadius * Math.Cos(theta);
                        double tanY = (double)y + yRadius * Math.Sin(theta);
                        GL.Vertex2(tanX, tanY);
                    }
                    GL.End();


                }
            }
        }
		
		 /// <summary>
		 /// Draws one cross-section of a project profile, placed at the plate's centGravity plus
		 /// the layout centre and turned by the profile angle; the shape code selects one outline
		 /// built from quadrilaterals or a ring.
		 /// </summary>
		 public class Profile
        {
            Scene s;
            
            public bool enable;
            ProfileLayout myLayout;
            /// <summary>
            /// Set only by populate; draw reads myprofile.b and h before its switch, so populate
            /// must run before the first draw.
            /// </summary>
            TORNEVAN.Project.Profile myprofile;
            public List<PointD> position = new List<PointD>();
            PointD center;
            PointD offset;

            /// <summary>
            /// thickness holds tw and thikness1 holds tf, both as float in model units.
            /// </summary>
            float thickness;
            float thikness1;

            /// <summary>
            /// Profile angle converted from degrees to radians; 90 becomes π/2.
            /// </summary>
            double angle;
            double radius;
            /// <summary>
            /// Ys and Zs from the profile, which shapes 4 to 6 use to offset their outline from the
            /// drawing centre.
            /// </summary>
            double gravityX;
            double gravityY;
            bool mirror;

            public Profile(Scene objects)
            {
                s = objects;
                enable = true;
            }

            public void populate(ProfileLayout layout, TORNEVAN.Project.Profile profile)
            {
                myLayout = layout;
                myprofile = profile;

                // Layout centre in model units, which draw adds to centGravity.
                offset.X = (double)myLayout.centerX;
                offset.Y = (double)myLayout.centerY;

                thickness = (float)myprofile.tw;
                thikness1 = (float)myprofile.tf;
                angle = myprofile.Angle * Math.PI / 180;
                radius = (double)myprofile.b;
                gravityX = (double)myprofile.Ys;
                gravityY = (double)myprofile.Zs;

                mirror = profile.mirrored;
            }

            /// <summary>
            /// Each corner is a local point (X, Y) turned by the profile angle and added to center.
            /// Cases 1 to 5 and 7 use (X·cos + Y·sin, −X·sin + Y·cos), while case 6 uses (X·cos −
            /// Y·sin, X·sin + Y·cos), the opposite turn. With angle 0 both forms reduce to (X, Y).
            /// </summary>
            public void draw()
            {
				Color profilecolor = Color.FromArgb(150, System.Drawing.Color.Black);			
				GL.Color4(profilecolor);

                // The model-unit sum is divided once, so the profile follows both centGravity and
                // the layout offset at the current zoom.
                center.X =
                    (s.plate.centGravity.X + offset.X) / s.zoomfact;
                center.Y =
                    (s.plate.centGravity.Y + offset.Y) / s.zoomfact;
 
                double cos = Math.Cos(angle);
                double sin = Math.Sin(angle);

                // Precomputed sizes in drawing units: xb2 = b/2, yh2 = h/2, x1 = b/2 − tw, y1 =
                // h/2 − tw and thickness2 = tw/2. Example: b=100, h=200, tw=10 and zoomfact 100
                // give xb2 0.5, yh2 1, x1 0.4, y1 0.9 and thickness2 0.05.
                double x1 = (((double)myprofile.b) / 2.0 - thickness) / s.zoomfact;
                double y1 = (((double)myprofile.h) / 2.0 - thickness) / s.zoomfact;
                double xb2 = (((double)myprofile.b) / 2.0) / s.zoomfact;
                double yh2 = (((double)myprofile.h) / 2.0) / s.zoomfact;
                double thickness2 = (thickness / 2.0) / s.zoomfact;
                double x12 = (((double)myprofile.b) - thickness) / s.zoomfact;
                double y12 = (((double)myprofile.h) - thickness) / s.zoomfact;
                double xb1 = (((double)myprofile.b)) / s.zoomfact;
                double yh1 = (((double)myprofile.h)) / s.zoomfact;
             
                double x;
                double y;
                double x2;
                double y2;
                double x_1; 
                double y_1;
                double x_2;
                double y_2;
                double x_3;
                double y_3;

                // Shape 0 and any unlisted code draw nothing.
                switch (myprofile.Shape)
                {
                    case 0:
                        return;

                    // Hollow rectangle, h long in local X and b wide in local Y, with walls tw
                    // thick, drawn as four strips. The first two span X ∈ [−h/2, h/2] at Y ∈
                    // [−b/2, −x1] and [x1, b/2], and the last two close the ends at X ∈ [−h/2,
                    // −y1] and [y1, h/2] between them.
                    case 1:
                        x = center.X + ((-yh2 * cos) - (xb2 * sin));
                        y = center.Y + ((yh2 * sin) - (xb2 * cos));
                        x_1 = center.X + ((-yh2 * cos) - (x1 * sin));
                        y_1 = center.Y + ((yh2 * sin) - (x1 * cos));
                        x_2 = center.X + ((yh2 * cos) - (x1 * sin));
                        y_2 = center.Y + ((-yh2 * sin) - (x1 * cos));
                        x_3 = center.X + ((yh2 * cos) - (xb2 * sin));
                        y_3 = center.Y + ((-yh2 * sin) - (xb2 * cos));


                        GL.Begin(BeginMode.Polygon);
                        GL.Vertex2(x, y);
                        GL.Vertex2(x_1, y_1);
                        GL.Vertex2(x_2, y_2);
                        GL.Vertex2(x_3, y_3);
                        GL.End();

                        x = center.X + ((yh2 * cos) + (xb2 * sin));
                        y = center.Y + ((-yh2 * sin) + (xb2 * cos));
                        x_1 = center.X + ((yh2 * cos) + (x1 * sin));
                        y_1 = center.Y + ((-yh2 * sin) + (x1 * cos));
                        x_2 = center.X + ((-yh2 * cos) + (x1 * sin));
                        y_2 = center.Y + ((yh2 * sin) + (x1 * cos));
                        x_3 = center.X + ((-yh2 * cos) + (xb2 * sin));
                        y_3 = center.Y + ((yh2 * sin) + (xb2 * cos));

                        GL.Begin(BeginMode.Polygon);
                        GL.Vertex2(x, y);
                        GL.Vertex2(x_1, y_1);
                        GL.Vertex2(x_2, y_2);
                        GL.Vertex2(x_3, y_3);
                        GL.End();

                        x = center.X + ((-yh2 * cos) - (x1 * sin));
                        y = center.Y + ((yh2 * sin) - (x1 * cos));
                        x_1 = center.X + ((-yh2 * cos) + (x1 * sin));
                        y_1 = center.Y + ((yh2 * sin) + (x1 * cos));
                        x_2 = center.X + ((-y1 * cos) + (x1 * sin));
                        y_2 = center.Y + ((y1 * sin) + (x1 * cos));
                        x_3 = center.X + ((-y1 * cos) - (x1 * sin));
                        y_3 = center.Y + ((y1 * sin) - (x1 * cos));

                        GL.Begin(BeginMode.Polygon);
                        GL.Vertex2(x, y);
                        GL.Vertex2(x_1, y_1);
                        GL.Vertex2(x_2, y_2);
                        GL.Vertex2(x_3, y_3);
                        GL.End();

                        x = center.X + ((yh2 * cos) + (x1 * sin));
                        y = center.Y + ((-yh2 * sin) + (x1 * cos));
                        x_1 = center.X + ((yh2 * cos) - (x1 * sin));
                        y_1 = center.Y + ((-yh2 * sin) - (x1 * cos));
                        x_2 = center.X + ((y1 * cos) - (x1 * sin));
                        y_2 = center.Y + ((-y1 * sin) - (x1 * cos));
                        x_3 = center.X + ((y1 * cos) + (x1 * sin));
                        y_3 = center.Y + ((-y1 * sin) + (x1 * cos));


                        GL.Begin(BeginMode.Polygon);
                        GL.Vertex2(x, y);
                        GL.Vertex2(x_1, y_1);
                        GL.Vertex2(x_2, y_2);
                        GL.Vertex2(x_3, y_3);
                        GL.End();

                        return;

                    // Ring of outer radius h/2 and inner radius h/2 − tw around center; angle does
                    // not affect it.
                    case 2:
                        int num_segments = 30;
                        double r1 = (double)myprofile.h / 2.0 / s.zoomfact;
                        double r0 = ((double)myprofile.h / 2.0 - thickness) / s.zoomfact;


                        // QuadStrip takes inner and outer points alternately; 31 pairs bring i=30
                        // back to theta ≈ 2π, which closes the ring.
                        GL.Begin(BeginMode.QuadStrip);

			for (int i = 0; i < num_segments+1; i++)
                        {
                            float theta = 2 * 3.1415926f * (float)i / (float)num_segments;

                            double tanX0 = center.X + r0 * Math.Cos(theta);
                            double tanY0 = center.Y + r0 * Math.Sin(theta);

                            double tanX1 = center.X + r1 * Math.Cos(theta);
                            double tanY1 = center.Y + r1 * Math.Sin(theta);

                            GL.Vertex2(tanX0, tanY0);
                            GL.Vertex2(tanX1, tanY1);

                        }
                        GL.End();
                        return;

                    case 3:

                        
                            // x1 and y1 are recomputed with tf. The shape is two end strips tf
                            // thick spanning the full width b, at X ∈ [−h/2, −y1] and [y1, h/2],
                            // joined by a centred strip X ∈ [−y1, y1], Y ∈ [−tw/2, tw/2].
                            x1 = (((double)myprofile.b) / 2.0 - thikness1) / s.zoomfact;
                            y1 = (((double)myprofile.h) / 2.0 - thikness1) / s.zoomfact;
                            x = center.X + ((-yh2 * cos) - (xb2 * sin));
                            y = center.Y + ((yh2 * sin) - (xb2 * cos));
                            x_1 = center.X + ((-yh2 * cos) + (xb2 * sin));
                            y_1 = center.Y + ((yh2 * sin) + (xb2 * cos));
                            x_2 = center.X + ((-y1 * cos) + (xb2 * sin));
                            y_2 = center.Y + ((y1 * sin) + (xb2 * cos));
                            x_3 = center.X + ((-y1 * cos) - (xb2 * sin));
                            y_3 = center.Y + ((y1 * sin) - (xb2 * cos));


                            GL.Begin(BeginMode.Polygon);
                            GL.Vertex2(x, y);
                            GL.Vertex2(x_1, y_1);
                            GL.Vertex2(x_2, y_2);
                            GL.Vertex2(x_3, y_3);
                            GL.End();

                            x =  center.X + ((yh2 * cos) + (xb2 * sin));
                            y =  center.Y + ((-yh2 * sin) + (xb2 * cos));
                            x_1 =  center.X + ((yh2 * cos) - (xb2 * sin));
                            y_1 =  center.Y + ((-yh2 * sin) - (xb2 * cos));
                            x_2 =  center.X + ((y1 * cos) - (xb2 * sin));
                            y_2 =  center.Y + ((-y1 * sin) - (xb2 * cos));
                            x_3 =  center.X + ((y1 * cos) + (xb2 * sin));
                            y_3 =  center.Y + ((-y1 * sin) + (xb2 * cos));

                            GL.Begin(BeginMode.Polygon);
                            GL.Vertex2(x, y);
                            GL.Vertex2(x_1, y_1);
                            GL.Vertex2(x_2, y_2);
                            GL.Vertex2(x_3, y_3);
                            GL.End();

                            x =  center.X + ((-y1 * cos) - (thickness2 * sin));
                            y =  center.Y + ((y1 * sin) - (thickness2 * cos));
                            x_1 =  center.X + ((-y1 * cos) + (thickness2 * sin));
                            y_1 =  center.Y + ((y1 * sin) + (thickness2 * cos));
                            x_2 =  center.X + ((y1 * cos) + (thickness2 * sin));
                            y_2 =  center.Y + ((-y1 * sin) + (thickness2 * cos));
                            x_3 =  center.X + ((y1 * cos) - (thickness2 * sin));
                            y_3 =  center.Y + ((-y1 * sin) - (thickness2 * cos));


                            GL.Begin(BeginMode.Polygon);
                            GL.Vertex2(x, y);
                            GL.Vertex2(x_1, y_1);
                            GL.Vertex2(x_2, y_2);
                            GL.Vertex2(x_3, y_3);
                            GL.End();

                        return;

                    // Two strips tw thick meeting at a corner at local (−Ys, −Zs): one runs along
                    // Y from −Zs to h − Zs, the other along X from −(Ys − tw) to b − Ys. Example:
                    // b = h = 100, tw = 10 and Ys = Zs = 28 give X ∈ [−28, −18], Y ∈ [−28, 72] and
                    // X ∈ [−18, 72], Y ∈ [−28, −18] before scaling.
                    case 4:

                        y1 = (((double)gravityY)) / s.zoomfact;
                        x1 = (((double)gravityX) - thickness) / s.zoomfact;
                        y12 = (((double)myprofile.h) - ((double)gravityY)) / s.zoomfact;
                        x2 = (((double)gravityX)) / s.zoomfact;

                        // mirror negates the offsets, so the corner moves to (Ys, Zs) and both
                        // strips extend the opposite way.
                        if (mirror)
                        {
                            x1 = ((-1*((double)gravityX)) + thickness) / s.zoomfact;
                            x2 = ((-1 * ((double)gravityX))) / s.zoomfact;

                            y1 = ((-1 * ((double)gravityY))) / s.zoomfact;
                            y12 = ((-1 * ((double)myprofile.h)) + ((double)gravityY)) / s.zoomfact;
                        }
                            
                        x = center.X + ((-x2 * cos) - (y1 * sin));
                        y = center.Y + ((x2 * sin) - (y1 * cos));
                        x_1 = center.X + ((-x2 * cos) + (y12 * sin));
                        y_1 = center.Y + ((x2 * sin) + (y12 * cos));
                        x_2 = center.X + ((-x1 * cos) + (y12 * sin));
                        y_2 = center.Y + ((x1 * sin) + (y12 * cos));
                        x_3 = center.X + ((-x1 * cos) - (y1 * sin));
                        y_3 = center.Y + ((x1 * sin) - (y1 * cos));

                        GL.Begin(BeginMode.Polygon);
                        GL.Vertex2(x, y);
                        GL.Vertex2(x_1, y_1);
                        GL.Vertex2(x_2, y_2);
                        GL.Vertex2(x_3, y_3);
                        GL.End();

                        y1 = (((double)gravityY)-thickness) / s.zoomfact;
                        x1 = (((double)gravityX)-thickness) / s.zoomfact;
                        y12 = (((double)gravityY)) / s.zoomfact;
                        x2 = (((double)myprofile.b) - ((double)gravityX)) / s.zoomfact;

                        if (mirror)
                        {
                            x1 = ((-1 * ((double)gravityX)) + thickness) / s.zoomfact;
                            x2 = ((-1 * ((double)myprofile.b)) + ((double)gravityX)) / s.zoomfact;

                            y1 = ((-1 * ((double)gravityY)) + thickness) / s.zoomfact;
                            y12 = ((-1 * ((double)gravityY))) / s.zoomfact;
                        }
                        

                        x = center.X + ((-x1 * cos) - (y12 * sin));
                        y = center.Y + ((x1 * sin) - (y12 * cos));
                        x_1 = center.X + ((-x1 * cos) - (y1 * sin));
                        y_1 = center.Y + ((x1 * sin) - (y1 * cos));
                        x_2 = center.X + ((x2 * cos) - (y1 * sin));
                        y_2 = center.Y + ((-x2 * sin) - (y1 * cos));
                        x_3 = center.X + ((x2 * cos) - (y12 * sin));
                        y_3 = center.Y + ((-x2 * sin) - (y12 * cos));


                        GL.Begin(BeginMode.Polygon);
                        GL.Vertex2(x, y);
                        GL.Vertex2(x_1, y_1);
                        GL.Vertex2(x_2, y_2);
                        GL.Vertex2(x_3, y_3);
                        GL.End();
                        return;

                    // Base strip of length h across X ∈ [−h/2, h/2] at Y ∈ [−Zs, −(Zs − tw)], with
                    // two upright strips tw thick at its ends rising to Y = b − Zs; mirror flips
                    // the Y signs.
                    case 5:

                        y1 = (((double)gravityY) - thickness) / s.zoomfact;
                        y12 = (((double)gravityY)) / s.zoomfact;
                        x2 = (((double)myprofile.h)/2.0) / s.zoomfact;

                        if (mirror)
                        {
                            y1 = ((-1 * ((double)gravityY)) + thickness) / s.zoomfact;
                            y12 = ((-1 * ((double)gravityY))) / s.zoomfact;
                        }
                        
                        x = center.X + ((-x2 * cos) - (y12 * sin));
                        y = center.Y + ((x2 * sin) - (y12 * cos));
                        x_1 = center.X + ((-x2 * cos) - (y1 * sin));
                        y_1 = center.Y + ((x2 * sin) - (y1 * cos));
                        x_2 = center.X + ((x2 * cos) - (y1 * sin));
                        y_2 = center.Y + ((-x2 * sin) - (y1 * cos));
                        x_3 = center.X + ((x2 * cos) - (y12 * sin));
                        y_3 = center.Y + ((-x2 * sin) - (y12 * cos));

                        GL.Begin(BeginMode.Polygon);
                        GL.Vertex2(x, y);
                        GL.Vertex2(x_1, y_1);
                        GL.Vertex2(x_2, y_2);
                        GL.Vertex2(x_3, y_3);
                        GL.End();


                        // First upright, at the X = −h/2 end, spanning X ∈ [−h/2, −(h/2 − tw)].
                        y1 = (((double)gravityY) - thickness) / s.zoomfact;
                        y2 = ((((double)myprofile.h) / 2.0) - thickness) / s.zoomfact;
                        x1 = (((double)myprofile.b) - ((double)gravityY)) / s.zoomfact;
                        x2 = (((double)myprofile.h) / 2.0) / s.zoomfact;

                        if (mirror)
                        {
                            y1 = ((-1 * ((double)gravityY)) + thickness) / s.zoomfact;
                            x1 = ((-1 * ((double)myprofile.b)) + ((double)gravityY)) / s.zoomfact;
                        }

                        x = center.X + ((-x2 * cos) - (y1 * sin));
                        y = center.Y + ((x2 * sin) - (y1 * cos));
                        x_1 = center.X + ((-x2 * cos) + (x1 * sin));
                        y_1 = center.Y + ((x2 * sin) + (x1 * cos));
                        x_2 = center.X + ((-y2 * cos) + (x1 * sin));
                        y_2 = center.Y + ((y2 * sin) + (x1 * cos));
                        x_3 = center.X + ((-y2 * cos) - (y1 * sin));
                        y_3 = center.Y + ((y2 * sin) - (y1 * cos));


                        GL.Begin(BeginMode.Polygon);
                        GL.Vertex2(x, y);
                        GL.Vertex2(x_1, y_1);
                        GL.Vertex2(x_2, y_2);
                        GL.Vertex2(x_3, y_3);
                        GL.End();

                        // Second upright, at the X = +h/2 end, spanning X ∈ [h/2 − tw, h/2].
                        x = center.X + ((x2 * cos) - (y1 * sin));
                        y = center.Y + ((-x2 * sin) - (y1 * cos));
                        x_1 = center.X + ((x2 * cos) + (x1 * sin));
                        y_1 = center.Y + ((-x2 * sin) + (x1 * cos));
                        x_2 = center.X + ((y2 * cos) + (x1 * sin));
                        y_2 = center.Y + ((-y2 * sin) + (x1 * cos));
                        x_3 = center.X + ((y2 * cos) - (y1 * sin));
                        y_3 = center.Y + ((-y2 * sin) - (y1 * cos));


                        GL.Begin(BeginMode.Polygon);
                        GL.Vertex2(x, y);
                        GL.Vertex2(x_1, y_1);
                        GL.Vertex2(x_2, y_2);
                        GL.Vertex2(x_3, y_3);
                        GL.End();
                        return;

                    // Centred stem tw wide from Y = −(Zs − tw) up to h − Zs, plus a cross strip b
                    // wide at Y ∈ [−Zs, −(Zs − tw)]; this case uses the opposite turn formula, and
                    // mirror flips the Y signs.
                    case 6:

                        y1 = -(((double)gravityY) - thickness) / s.zoomfact;
                        y12 = (((double)myprofile.h) - ((double)gravityY)) / s.zoomfact;
                        if (mirror)
                        {
                            y1 = ((((double)gravityY)) - thickness) / s.zoomfact;
                            y12 = ((-1 * ((double)myprofile.h)) + ((double)gravityY)) / s.zoomfact;
                        }
						     x = center.X + ((-thickness2 * cos) - (y1 * sin));
                            y = center.Y + ((y1 * cos) - (thickness2 * sin));
                            x_1 = center.X + ((thickness2 * cos) - (y1 * sin));
                            y_1 = center.Y + ((y1 * cos) + (thickness2 * sin));
                            x_2 = center.X + ((thickness2 * cos) - (y12 * sin));
                            y_2 = center.Y + ((y12 * cos) + (thickness2 * sin));
                            x_3 = center.X + ((-thickness2 * cos) - (y12 * sin));
                            y_3 = center.Y + ((y12 * cos) - (thickness2 * sin));


                            GL.Begin(BeginMode.Polygon);
                            GL.Vertex2(x, y);
                            GL.Vertex2(x_1, y_1);
                            GL.Vertex2(x_2, y_2);
                            GL.Vertex2(x_3, y_3);
                            GL.End();

                        x1 = -(((double)myprofile.b) / 2.0) / s.zoomfact;
                        x2 = (((double)myprofile.b) / 2.0) / s.zoomfact;
                        y1 = -(((double)gravityY) - thickness) / s.zoomfact;
                        y12 = -(((double)gravityY)) / s.zoomfact;
                        if (mirror)
                        {
                            y1 = ((((double)gravityY)) - thickness) / s.zoomfact;
                            y12 = (((double)gravityY)) / s.zoomfact;
                        }

                        x = center.X + ((x1 * cos) - (y12 * sin));
                        y = center.Y + ((y12 * cos) + (x1 * sin));
                        x_1 = center.X + ((x2 * cos) - (y12 * sin));
                        y_1 = center.Y + ((y12 * cos) + (x2 * sin));
                        x_2 = center.X + ((x2 * cos) - (y1 * sin));
                        y_2 = center.Y + ((y1 * cos) + (x2 * sin));
                        x_3 = center.X + ((x1 * cos) - (y1 * sin));
                        y_3 = center.Y + ((y1 * cos) + (x1 * sin));

                        GL.Begin(BeginMode.Polygon);
                        GL.Vertex2(x, y);
                        GL.Vertex2(x_1, y_1);
                        GL.Vertex2(x_2, y_2);
                        GL.Vertex2(x_3, y_3);
                        GL.End();
                        return;

                    // A centred strip X ∈ [−h/2, h/2], Y ∈ [−tw/2, tw/2], then two end pieces tw
                    // long in X: one reaching to Y = −b/2 at the X = −h/2 end and one reaching to
                    // Y = +b/2 at the X = +h/2 end. y1 is still h/2 − tw from the precomputation.
                    case 7:
                        x = center.X + ((-yh2 * cos) - (thickness2 * sin));
                        y = center.Y + ((yh2 * sin) - (thickness2 * cos));
                        x_1 = center.X + ((-yh2 * cos) + (thickness2 * sin));
                        y_1 = center.Y + ((yh2 * sin) + (thickness2 * cos));
                        x_2 = center.X + ((yh2 * cos) + (thickness2 * sin));
                        y_2 = center.Y + ((-yh2 * sin) + (thickness2 * cos));
                        x_3 = center.X + ((yh2 * cos) - (thickness2 * sin));
                        y_3 = center.Y + ((-yh2 * sin) - (thickness2 * cos));

                        GL.Begin(BeginMode.Polygon);
                        GL.Vertex2(x, y);
                        GL.Vertex2(x_1, y_1);
                        GL.Vertex2(x_2, y_2);
                        GL.Vertex2(x_3, y_3);
                        GL.End();

                        // The centre strip is symmetric and already drawn, so negating xb2 and
                        // thickness2 here only swaps the sides the two end pieces stand on.
                        if(mirror)
                        {
                            xb2 = -xb2;
                            thickness2 = -thickness2;
                        }
                        x = center.X + ((-yh2 * cos) - (xb2 * sin));
                        y = center.Y + ((yh2 * sin) - (xb2 * cos));
                        x_1 = center.X + ((-yh2 * cos) - (thickness2 * sin));
                        y_1 = center.Y + ((yh2 * sin) - (thickness2 * cos));
                        x_2 = center.X + ((-y1 * cos) - (thickness2 * sin));
                        y_2 = center.Y + ((y1 * sin) - (thickness2 * cos));
                        x_3 = center.X + ((-y1 * cos) - (xb2 * sin));
                        y_3 = center.Y + ((y1 * sin) - (xb2 * cos));


                        GL.Begin(BeginMode.Polygon);
                        GL.Vertex2(x, y);
                        GL.Vertex2(x_1, y_1);
                        GL.Vertex2(x_2, y_2);
                        GL.Vertex2(x_3, y_3);
                        GL.End();

                        x = center.X + ((yh2 * cos) + (xb2 * sin));
                        y = center.Y + ((-yh2 * sin) + (xb2 * cos));
                        x_1 = center.X + ((yh2 * cos) + (thickness2 * sin));
                        y_1 = center.Y + ((-yh2 * sin) + (thickness2 * cos));
                        x_2 = center.X + ((y1 * cos) + (thickness2 * sin));
                        y_2 = center.Y + ((-y1 * sin) + (thickness2 * cos));
                        x_3 = center.X + ((y1 * cos) + (xb2 * sin));
                        y_3 = center.Y + ((-y1 * sin) + (xb2 * cos));

                        GL.Begin(BeginMode.Polygon);
                        GL.Vertex2(x, y);
                        GL.Vertex2(x_1, y_1);
                        GL.Vertex2(x_2, y_2);
                        GL.Vertex2(x_3, y_3);
                        GL.End();

                        return;

                    default:
                        return;
                }

            }
        }
     

            /// <summary>
            /// One helper of each kind, created by the constructor with this scene as their owner.
            /// </summary>
            public Grid grid;
            public CornerSquare cornerSquare;
            public MoveVertex editPoligon;           
            public AddVertex addvertex; 
            public Plate plate;         
            public Axis axis;
            public Anchors anchors;
            public MoveAnchor moveanchor;
            public Quote quote;
            public Slotted slotted;
            public Profile profile;
        



        /// <summary>
        /// Divisor from model units to drawing units, used by every draw and hit test; it must be
        /// nonzero, since dividing a double by 0 yields infinite or NaN coordinates. Example: 2
        /// halves every stored coordinate on screen.
        /// </summary>
        public int zoomfact { get; set; }
        /// <summary>
        /// Pointer position already in drawing units; it is compared directly with scaled vertices
        /// and drawn without further scaling.
        /// </summary>
        public double xpointer { get; set; }
        public double ypointer { get; set; }


            
		
		
		/// <summary>
		/// Helper constructors only store the reference, and each reaches plate or anchors through
		/// it at draw time, so the order of creation here does not matter.
		/// </summary>
		public Scene()
        {
            grid = new Grid(this);
            cornerSquare = new CornerSquare(this);
            editPoligon = new MoveVertex(this);
            addvertex = new AddVertex(this);                      
            plate = new Plate(this);
            axis = new Axis(this);
            anchors = new Anchors(this);
            moveanchor = new MoveAnchor(this);
            quote = new Quote(this);
            slotted = new Slotted(this);
            profile = new Profile(this);    
        }
    }
}
