/*
 * Draws the shapes of a 3D structural view with legacy immediate-mode OpenGL through OpenTK: boxes
 * and plates built from two four-point outlines, prisms with optional jagged walls, cylinders,
 * cones, spheres, circles, arcs, dimension lines and curved moment arrows. Each drawing method
 * opens and closes its own Begin/End blocks and talks to GL directly, keeping no geometry between
 * calls. Methods that rotate wrap their work in PushMatrix/PopMatrix on the modelview stack. Most
 * of them end by restoring a white colour and unbinding the 2D texture. DrawConcrete drives
 * DrawFrastagliato and the internal DrawCaps overload, using the public field i as its loop
 * counter. Draw3dMomentum reuses DrawPyramid for its arrowheads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace CommonData {
	/// <summary>
	/// Every method issues GL calls straight into the context current on the calling thread, so it
	/// must run while that context is current and outside any other Begin/End pair.
	/// DrawFrastagliato is the exception: it emits bare vertices and has to run inside its caller's
	/// Quads block.
	/// </summary>
	public class Geometry {
		/// <summary>
		/// Loop counter of DrawConcrete, kept as a field. After that loop it holds points_top.Count
		/// − 1, the last top index, which the closing wall uses. Each call to DrawConcrete
		/// overwrites it.
		/// </summary>
		public int i;
		/// <summary>
		/// Read only by DrawQuote, whose "xz" extension lines run 0.013 × Zfit past the dimension
		/// line. With the default 20, that overshoot is 0.26.
		/// </summary>
		public float Zfit = 20f;

		public Geometry() {
		}
		/// <summary>
		/// Imposta la trasparenza in openGL
		/// </summary>
		public void EnableTransparency() {
			// Blending is switched on and depth writes off, so a translucent surface drawn now
			// does not stop farther geometry drawn later from passing the depth test.
			// DisableTransparency must be called to turn depth writes back on, or later opaque
			// drawing will not occlude.
			GL.Enable(EnableCap.Blend);
			GL.DepthMask(false);
			// The source is weighted by one minus the destination colour and the destination by
			// one minus the source alpha. GL.Color3 sets alpha to 1, so for untextured colour the
			// destination term drops to zero.
			GL.BlendFunc(BlendingFactorSrc.OneMinusDstColor, BlendingFactorDest.OneMinusSrcAlpha);
		}
		/// <summary>
		/// Undoes EnableTransparency. The blend function set there stays in place and applies again
		/// the next time blending is enabled.
		/// </summary>
		public void DisableTransparency() {
			GL.DepthMask(true);
			GL.Disable(EnableCap.Blend);
		}
		/// <summary>
		/// Crea un parallelepipedo di punti dati
		/// </summary>
		public void DrawParallelepiped(List<OpenTK.Vector3> top_points,List<OpenTK.Vector3> btm_points, int alpha,int r, int g, int b, bool borders, double angle, uint Texture = 0, uint Texture2 = 0) {
			// Either a texture or a flat colour is applied, not both. With a texture bound, the
			// current colour is left as it was (white after the other methods here), so the
			// texture shows untinted. GL.Color3 takes only the red, green and blue of the Color,
			// so alpha has no visible effect. Both lists need indices 0–3, paired by index between
			// top and bottom.
			if(Texture != 0)
				GL.BindTexture(TextureTarget.Texture2D, Texture);
			else
				GL.Color3(Color.FromArgb(alpha, r, g, b));
			// The rotation sits inside a Push/Pop pair, so it affects only this box. OpenGL
			// normalises the axis (5,0,0) to the X axis, and the angle is in degrees and negated.
			// Example: angle 30 turns the box −30° about X around the origin, not around the box
			// itself.
			GL.MatrixMode(MatrixMode.Modelview);
			GL.PushMatrix();
			GL.Rotate(-angle, 5, 0, 0);
			// Six quads follow: the bottom outline in order 1,0,3,2, the top outline in order
			// 0,1,2,3, then walls over the index pairs (2,1), (1,0), (3,2) and (0,3). Each wall
			// joins btm_points[k] with top_points[k], so both outlines must list their corners in
			// the same order around the box. The third texture coordinate is always 1, and a 2D
			// texture reads only the first two.
			GL.Begin(BeginMode.Quads);
			
				#region punti di base
				GL.TexCoord3(0, 1, 1.0f);
			GL.Vertex3(btm_points[1].X, btm_points[1].Y, btm_points[1].Z);
			GL.TexCoord3(0, 0, 1.0f);
			GL.Vertex3(btm_points[0].X, btm_points[0].Y, btm_points[0].Z);
			GL.TexCoord3(1.0f, 0, 1.0f);
			GL.Vertex3(btm_points[3].X, btm_points[3].Y, btm_points[3].Z);
			GL.TexCoord3(1.0f, 1, 1.0f);
			GL.Vertex3(btm_points[2].X, btm_points[2].Y, btm_points[2].Z);
			#endregion
			#region punti superiori
			GL.TexCoord3(0, 0, 1.0f);
			GL.Vertex3(top_points[0].X, top_points[0].Y, top_points[0].Z);
			GL.TexCoord3(0, 1, 1.0f);
			GL.Vertex3(top_points[1].X, top_points[1].Y, top_points[1].Z);
			GL.TexCoord3(1.0f, 1, 1.0f);
			GL.Vertex3(top_points[2].X, top_points[2].Y, top_points[2].Z);
			GL.TexCoord3(1.0f, 0, 1.0f);
			GL.Vertex3(top_points[3].X, top_points[3].Y, top_points[3].Z);
			#endregion
			#region lati
				#region side1
			GL.TexCoord3(1.0f, 0, 1.0f);
			GL.Vertex3(btm_points[2].X, btm_points[2].Y, btm_points[2].Z);
			GL.TexCoord3(1.0f, 1, 1.0f);
			GL.Vertex3(top_points[2].X, top_points[2].Y, top_points[2].Z);
			GL.TexCoord3(0, 1, 1.0f);
			GL.Vertex3(top_points[1].X, top_points[1].Y, top_points[1].Z);
			GL.TexCoord3(0, 0, 1.0f);
			GL.Vertex3(btm_points[1].X, btm_points[1].Y, btm_points[1].Z);


			GL.TexCoord3(1.0f, 0, 1.0f);
			GL.Vertex3(btm_points[1].X, btm_points[1].Y, btm_points[1].Z);
			GL.TexCoord3(1.0f, 1, 1.0f);
			GL.Vertex3(top_points[1].X, top_points[1].Y, top_points[1].Z);
			GL.TexCoord3(0, 1, 1.0f);
			GL.Vertex3(top_points[0].X, top_points[0].Y, top_points[0].Z);
			GL.TexCoord3(0, 0, 1.0f);
			GL.Vertex3(btm_points[0].X, btm_points[0].Y, btm_points[0].Z);
				#endregion
				#region side2
			GL.TexCoord3(0, 0, 1.0f);
			GL.Vertex3(btm_points[3].X, btm_points[3].Y, btm_points[3].Z);
			GL.TexCoord3(0, 1, 1.0f);
			GL.Vertex3(top_points[3].X, top_points[3].Y, top_points[3].Z);
			GL.TexCoord3(1.0f, 1, 1.0f);
			GL.Vertex3(top_points[2].X, top_points[2].Y, top_points[2].Z);
			GL.TexCoord3(1.0f, 0, 1.0f);
			GL.Vertex3(btm_points[2].X, btm_points[2].Y, btm_points[2].Z);

			GL.TexCoord3(0, 0, 1.0f);
			GL.Vertex3(btm_points[0].X, btm_points[0].Y, btm_points[0].Z);
			GL.TexCoord3(0, 1, 1.0f);
			GL.Vertex3(top_points[0].X, top_points[0].Y, top_points[0].Z);
			GL.TexCoord3(1.0f, 1, 1.0f);
			GL.Vertex3(top_points[3].X, top_points[3].Y, top_points[3].Z);
			GL.TexCoord3(1.0f, 0, 1.0f);
			GL.Vertex3(btm_points[3].X, btm_points[3].Y, btm_points[3].Z);
				#endregion
				#endregion
			GL.End();
			GL.PopMatrix();//1layer
			GL.BindTexture(TextureTarget.Texture2D, 0);
			GL.Color3(Color.White);
		}
		/// <summary>
		/// Draws the same six-sided solid as DrawParallelepiped, from the same outlines and with
		/// the same rotation, but in two passes. The first pass draws the bottom, the top and the
		/// walls over corners (1,0) and (3,2) with Texture. The second draws the end walls (0,3)
		/// and (2,1) with Texture2. When a texture argument is 0, that pass uses the flat colour
		/// instead.
		/// </summary>
		public void DrawPlateWithCaps(List<OpenTK.Vector3> top_points, List<OpenTK.Vector3> btm_points, int alpha, int r, int g, int b, bool borders, double angle, uint Texture = 0, uint Texture2 = 0) {
			if(Texture != 0)
				GL.BindTexture(TextureTarget.Texture2D, Texture);
			else
				GL.Color3(Color.FromArgb(alpha, r, g, b));
			GL.MatrixMode(MatrixMode.Modelview);
			GL.PushMatrix();
			GL.Rotate(-angle, 5, 0, 0);
			GL.Begin(BeginMode.Quads);
			{
				#region side1
				GL.TexCoord3(0, 1, 1.0f);
				GL.Vertex3(btm_points[1].X, btm_points[1].Y, btm_points[1].Z);
				GL.TexCoord3(0, 0, 1.0f);
				GL.Vertex3(btm_points[0].X, btm_points[0].Y, btm_points[0].Z);
				GL.TexCoord3(1.0f, 0, 1.0f);
				GL.Vertex3(btm_points[3].X, btm_points[3].Y, btm_points[3].Z);
				GL.TexCoord3(1.0f, 1, 1.0f);
				GL.Vertex3(btm_points[2].X, btm_points[2].Y, btm_points[2].Z);
				#endregion
				#region side2				 
				GL.TexCoord3(0, 0, 1.0f);
				GL.Vertex3(top_points[0].X, top_points[0].Y, top_points[0].Z);
				GL.TexCoord3(0, 1, 1.0f);
				GL.Vertex3(top_points[1].X, top_points[1].Y, top_points[1].Z);
				GL.TexCoord3(1.0f, 1, 1.0f);
				GL.Vertex3(top_points[2].X, top_points[2].Y, top_points[2].Z);
				GL.TexCoord3(1.0f, 0, 1.0f);
				GL.Vertex3(top_points[3].X, top_points[3].Y, top_points[3].Z);
				#endregion
				#region back
				GL.TexCoord3(1.0f, 0, 1.0f);
				GL.Vertex3(btm_points[1].X, btm_points[1].Y, btm_points[1].Z);
				GL.TexCoord3(1.0f, 1, 1.0f);
				GL.Vertex3(top_points[1].X, top_points[1].Y, top_points[1].Z);
				GL.TexCoord3(0, 1, 1.0f);
				GL.Vertex3(top_points[0].X, top_points[0].Y, top_points[0].Z);
				GL.TexCoord3(0, 0, 1.0f);
				GL.Vertex3(btm_points[0].X, btm_points[0].Y, btm_points[0].Z);
				#endregion
				#region front
				GL.TexCoord3(0, 0, 1.0f);
				GL.Vertex3(btm_points[3].X, btm_points[3].Y, btm_points[3].Z);
				GL.TexCoord3(0, 1, 1.0f);
				GL.Vertex3(top_points[3].X, top_points[3].Y, top_points[3].Z);
				GL.TexCoord3(1.0f, 1, 1.0f);
				GL.Vertex3(top_points[2].X, top_points[2].Y, top_points[2].Z);
				GL.TexCoord3(1.0f, 0, 1.0f);
				GL.Vertex3(btm_points[2].X, btm_points[2].Y, btm_points[2].Z);
				#endregion
			}
			GL.End();
			// The matrix stays pushed while the caps are drawn, so the -angle rotation applies to
			// the long faces and to the caps alike.
			GL.BindTexture(TextureTarget.Texture2D, 0);
			if(Texture2 != 0)
				GL.BindTexture(TextureTarget.Texture2D, Texture2);
			else
				GL.Color3(Color.FromArgb(alpha, r, g, b));
			// A second Begin/End block is needed because the texture binding cannot change between
			// GL.Begin and GL.End.
			GL.Begin(BeginMode.Quads);
			#region caps


			GL.TexCoord3(0, 0, 1.0f); GL.Vertex3(btm_points[0].X, btm_points[0].Y, btm_points[0].Z);
			GL.TexCoord3(0, 1, 1.0f); GL.Vertex3(top_points[0].X, top_points[0].Y, top_points[0].Z);
			GL.TexCoord3(1.0f, 1, 1.0f); GL.Vertex3(top_points[3].X, top_points[3].Y, top_points[3].Z);
			GL.TexCoord3(1.0f, 0, 1.0f); GL.Vertex3(btm_points[3].X, btm_points[3].Y, btm_points[3].Z);

			GL.TexCoord3(1.0f, 0, 1.0f); GL.Vertex3(btm_points[2].X, btm_points[2].Y, btm_points[2].Z);
			GL.TexCoord3(1.0f, 1, 1.0f); GL.Vertex3(top_points[2].X, top_points[2].Y, top_points[2].Z);
			GL.TexCoord3(0, 1, 1.0f); GL.Vertex3(top_points[1].X, top_points[1].Y, top_points[1].Z);
			GL.TexCoord3(0, 0, 1.0f); GL.Vertex3(btm_points[1].X, btm_points[1].Y, btm_points[1].Z);

			#endregion
			GL.End();
			GL.PopMatrix();//1layer
			GL.BindTexture(TextureTarget.Texture2D, 0);
			GL.Color3(Color.White);
		}
		/// <summary>
		/// Crea una slot data la direzione
		/// </summary>
		public void DrawSlot(Vector3 center, float rad, int numSample, int flag, int alpha, int r, int g, int b, string direction) {
			// Fills a flat disc or ellipse around center as a fan of numSample triangles: rim
			// point, centre, next rim point. The base radius is twice rad, and flag 1 or 2
			// stretches one axis by a further 1.5. Example with rad 1, direction "x" and flag 2:
			// the rim reaches 3 from the centre along X and 2 along Z. Any direction other than
			// "x" or "y" emits no vertices, and numSample 0 skips the loop.
			float x, y;
			float xx = 0;
			float z = 0;
			// Angle step per triangle, in radians. numSample 12 gives about 0.5236 (30°), so after
			// numSample steps xx has gone once round.
			float cang = 2 * (float)Math.PI / numSample;
			float ler = rad * 2;
			GL.Color3(Color.White);
			GL.Color3(Color.FromArgb(alpha, r, g, b));
			GL.Begin(BeginMode.Triangles);
			// In the "x" case the disc lies in the plane y = center.Y. Flag 2 stretches X, flag 1
			// stretches Z, and any other flag value keeps a circle.
			if(direction == "x") {
				for(int i = 0; i < numSample; i++) {
					x = center.X + ((float)Math.Cos(xx) * ler);
					z = center.Z + ((float)Math.Sin(xx) * ler);
					if(flag == 2) {
						x = center.X + ((float)Math.Cos(xx) * ler * 1.5f);
					}
					if(flag == 1) {
						z = center.Z + ((float)Math.Sin(xx) * ler * 1.5f);
					}
					GL.Vertex3(x, center.Y, z);
					GL.Vertex3(center);
					xx += cang;
					// The closing rim point is recomputed at the advanced angle with the same
					// stretch. Neighbouring triangles therefore share an edge and the fan has no
					// gaps.
					x = center.X + ((float)Math.Cos(xx) * ler);
					z = center.Z + ((float)Math.Sin(xx) * ler);
					if(flag == 2) {
						x = center.X + ((float)Math.Cos(xx) * ler * 1.5f);
					}
					if(flag == 1) {
						z = center.Z + ((float)Math.Sin(xx) * ler * 1.5f);
					}
					GL.Vertex3(x, center.Y, z);
				}
			}
			// In the "y" case the disc lies in the plane z = center.Z. Here flag 2 stretches Y and
			// flag 1 stretches X, so the same flag picks a different axis than in the "x" case.
			if(direction == "y") {
				for(int i = 0; i < numSample; i++) {
					x = center.X + ((float)Math.Cos(xx) * ler);
					y = center.Y + ((float)Math.Sin(xx) * ler);
					if(flag == 2) {
						y = center.Y + ((float)Math.Sin(xx) * ler * 1.5f);
					}
					if(flag == 1) {
						x = center.X + ((float)Math.Cos(xx) * ler * 1.5f);
					}
					GL.Vertex3(x, y, center.Z);
					GL.Vertex3(center);
					xx += cang;
					x = center.X + ((float)Math.Cos(xx) * ler);
					y = center.Y + ((float)Math.Sin(xx) * ler);
					if(flag == 2) {
						y = center.Y + ((float)Math.Sin(xx) * ler * 1.5f);
					}
					if(flag == 1) {
						x = center.X + ((float)Math.Cos(xx) * ler * 1.5f);
					}
					GL.Vertex3(x, y, center.Z);
				}
			}
			GL.End();
			GL.BindTexture(TextureTarget.Texture2D, 0);
			GL.Color3(Color.White);
		}
		/// <summary>
		/// Crea un cerchio dato un centro,raggio,numsamples,colore
		/// </summary>
		public void DrawCircle(Vector3 center, float rad, int numSample, int alpha, int r, int g, int b, uint Texture = 0) {
			// Fills a disc of radius rad in the plane y = center.Y as one GL polygon with
			// numSample corners; OpenGL closes the last edge itself. Texture coordinates lie on
			// the circle inscribed in the unit square, so a bound texture maps like a round decal.
			// Example: the first corner, at angle 0, is (center.X + rad, center.Y, center.Z) with
			// texture coordinate (1, 0.5).
			Vector3 temp = new Vector3();

			float x, y;
			float xx = 0;
			float cang = 2 * (float)Math.PI / numSample;
			// White is set before the branch, so with a texture bound the texels are not tinted by
			// a colour a previous call left current.
			GL.Color3(Color.White);
			if(Texture != 0)
				GL.BindTexture(TextureTarget.Texture2D, Texture);
			else
				GL.Color3(Color.FromArgb(alpha, r, g, b));
			// Y is fixed once here; only X and Z change per corner.
			temp.Y = center.Y;

			GL.Begin(BeginMode.Polygon);
			for(int i = 0; i < numSample; i++) {
				temp.X = center.X + ((float)Math.Cos(xx) * rad);
				temp.Z = center.Z + ((float)Math.Sin(xx) * rad);
				// Texture coordinates use the vertex's angle but a fixed radius of 0.5 about (0.5,
				// 0.5).
				x = ((float)Math.Cos(xx) * 0.5f) + 0.5f;
				y = ((float)Math.Sin(xx) * 0.5f) + 0.5f;
				xx += cang;
				GL.TexCoord2(x, y);
				GL.Vertex3(temp);
			}
			GL.End();
			GL.BindTexture(TextureTarget.Texture2D, 0);
			GL.Color3(Color.White);
		}
		/// <summary>
		/// Draws only the side of a cylinder, as numSample quads of radius rad. The tube runs from
		/// the centre plane back by h along the axis named in direction ("x", "y" or "z"), and no
		/// end discs are drawn. Each quad carries the whole texture, so the texture repeats once
		/// per facet. Only the "x" case fills the returned list; for any other string the list
		/// comes back empty.
		/// </summary>
		public List<Vector3> DrawCylinder(Vector3 center, float rad, float h, int numSample, string direction, int alpha, int r, int g, int b, uint Texture = 0, uint Texture2 = 0) {
			Vector3 temp = new Vector3();
			List<Vector3> myCylinder_Coordinate = new List<Vector3>();
			float x, z, y;
			float y1 = 0;
			float angleX = 0;
			// Angle step between facets. numSample 8 gives about 0.7854 rad (45°), so the eight
			// quads close the tube.
			float cAngle = 2 * (float)Math.PI / numSample;
			GL.Color3(Color.White);
			GL.MatrixMode(MatrixMode.Modelview);
			GL.PushMatrix();
			if(Texture != 0)
				GL.BindTexture(TextureTarget.Texture2D, Texture);
			else
				GL.Color3(Color.FromArgb(alpha, r, g, b));
			GL.Begin(BeginMode.Quads);
			// Axis Y: each quad spans center.Y − h to center.Y, with its corners in the XZ plane.
			if(direction == "y") {
				for(int i = 0; i < numSample; i++) {
					x = center.X + ((float)Math.Cos(angleX) * rad);
					z = center.Z + ((float)Math.Sin(angleX) * rad);
					GL.TexCoord2(0, 0);
					GL.Vertex3(x, center.Y - h, z);
					GL.TexCoord2(0, 1);
					GL.Vertex3(x, center.Y, z);
					angleX += cAngle;
					float xx = center.X + ((float)Math.Cos(angleX) * rad);
					float zz = center.Z + ((float)Math.Sin(angleX) * rad);
					GL.TexCoord2(1, 1);
					GL.Vertex3(xx, center.Y, zz);
					GL.TexCoord2(1, 0);
					GL.Vertex3(xx, center.Y - h, zz);

				}

			} else
				if(direction == "x") {
					for(int i = 0; i < numSample; i++) {
						y = center.Y + ((float)Math.Cos(angleX) * rad);
						z = center.Z + ((float)Math.Sin(angleX) * rad);
						GL.TexCoord2(0, 0);
						GL.Vertex3(center.X - h, y, z);
						GL.TexCoord2(0, 1);
						GL.Vertex3(center.X, y, z);
						angleX += cAngle;
						// Vector3 is a struct, so each Add stores a copy. Reusing temp for the
						// next point leaves the stored entries unchanged.
						temp.X = center.X - h;
						temp.Y = y;
						temp.Z = z;
						myCylinder_Coordinate.Add(temp);
						myCylinder_Coordinate.Add(center);
						y1 = center.Y + ((float)Math.Cos(angleX) * rad);
						float zz = center.Z + ((float)Math.Sin(angleX) * rad);
						GL.TexCoord2(1, 1);
						GL.Vertex3(center.X, y1, zz);
						GL.TexCoord2(1, 0);
						GL.Vertex3(center.X - h, y1, zz);
						temp.X = center.X - h;
						temp.Y = y1;
						temp.Z = zz;
						myCylinder_Coordinate.Add(temp);
					}

				} else
					if(direction == "z") {
						for(int i = 0; i < numSample; i++) {
							x = center.X + ((float)Math.Cos(angleX) * rad);
							y = center.Y + ((float)Math.Sin(angleX) * rad);
							GL.TexCoord2(0, 0);
							GL.Vertex3(x, y, center.Z - h);
							GL.TexCoord2(0, 1);
							GL.Vertex3(x, y, center.Z);
							angleX += cAngle;
							float xx = center.X + ((float)Math.Cos(angleX) * rad);
							y1 = center.Y + ((float)Math.Sin(angleX) * rad);
							GL.TexCoord2(1, 1);
							GL.Vertex3(xx, y1, center.Z);
							GL.TexCoord2(1, 0);
							GL.Vertex3(xx, y1, center.Z - h);

						}
					}
			GL.End();
			GL.PopMatrix();//1layer
			GL.BindTexture(TextureTarget.Texture2D, 0);
			GL.Color3(Color.White);
			return myCylinder_Coordinate;
		}
		/// <summary>
		/// Crea una piramide data la direzione
		/// </summary>
		public void DrawPyramid(Vector3 center, float rad, float h, int numSample, string direction, int alpha, int r, int g, int b) {
			// Draws the sloped sides of a cone with numSample faces. Its base ring of radius rad
			// is centred on center, and its apex sits h away along the signed axis in direction;
			// "y+", for example, puts the apex at center.Y + h. Each face is one triangle: rim
			// point, apex, next rim point. The base stays open, and a string other than the six
			// "x±", "y±", "z±" draws nothing.
			List<Vector3> ptsOfpyr = new List<Vector3>();
			Vector3 temp = new Vector3();
			float angleX = 0;
			// Angle step around the base. The 50 samples Draw3dMomentum passes give about 0.1257
			// rad (7.2°) per face.
			float cAngle = 2 * (float)Math.PI / numSample;
			GL.MatrixMode(MatrixMode.Modelview);
			GL.PushMatrix();
			GL.Color3(Color.FromArgb(alpha, r, g, b));
			temp.X = center.X;
			temp.Z = center.Z;
			temp.Y = center.Y;
			GL.Begin(BeginMode.Triangles);
			if(direction == "y+")
				for(int i = 0; i < numSample; i++) {
					temp.X = center.X + (float)Math.Cos(angleX) * rad;
					temp.Z = center.Z + (float)Math.Sin(angleX) * rad;
					ptsOfpyr.Add(temp);
					GL.Vertex3(temp.X, center.Y, temp.Z);
					GL.Vertex3(center.X, center.Y + h, center.Z);
					angleX += cAngle;
					temp.X = center.X + (float)Math.Cos(angleX) * rad;
					temp.Z = center.Z + (float)Math.Sin(angleX) * rad;
					ptsOfpyr.Add(temp);
					GL.Vertex3(temp.X, center.Y, temp.Z);
				}
			// Same base ring as "y+", with the apex below the base instead of above.
			if(direction == "y-")
				for(int i = 0; i < numSample; i++) {
					temp.X = center.X + (float)Math.Cos(angleX) * rad;
					temp.Z = center.Z + (float)Math.Sin(angleX) * rad;
					ptsOfpyr.Add(temp);
					GL.Vertex3(temp.X, center.Y, temp.Z);
					GL.Vertex3(center.X, center.Y - h, center.Z);
					angleX += cAngle;
					temp.X = center.X + (float)Math.Cos(angleX) * rad;
					temp.Z = center.Z + (float)Math.Sin(angleX) * rad;
					ptsOfpyr.Add(temp);
					GL.Vertex3(temp.X, center.Y, temp.Z);
				}
			// For the x cases the base ring lies in the YZ plane, with cosine driving Y and sine
			// driving Z.
			if(direction == "x+")
				for(int i = 0; i < numSample; i++) {
					temp.Y = center.Y + (float)Math.Cos(angleX) * rad;
					temp.Z = center.Z + (float)Math.Sin(angleX) * rad;
					ptsOfpyr.Add(temp);
					GL.Vertex3(center.X, temp.Y, temp.Z);
					GL.Vertex3(center.X + h, center.Y, center.Z);
					angleX += cAngle;
					temp.Y = center.Y + (float)Math.Cos(angleX) * rad;
					temp.Z = center.Z + (float)Math.Sin(angleX) * rad;
					ptsOfpyr.Add(temp);
					GL.Vertex3(center.X, temp.Y, temp.Z);
				}
			if(direction == "x-")
				for(int i = 0; i < numSample; i++) {
					temp.Y = center.Y + (float)Math.Cos(angleX) * rad;
					temp.Z = center.Z + (float)Math.Sin(angleX) * rad;
					ptsOfpyr.Add(temp);
					GL.Vertex3(center.X, temp.Y, temp.Z);
					GL.Vertex3(center.X - h, center.Y, center.Z);
					angleX += cAngle;
					temp.Y = center.Y + (float)Math.Cos(angleX) * rad;
					temp.Z = center.Z + (float)Math.Sin(angleX) * rad;
					ptsOfpyr.Add(temp);
					GL.Vertex3(center.X, temp.Y, temp.Z);
				}
			// For the z cases the base ring lies in the XY plane, with cosine driving X and sine
			// driving Y.
			if(direction == "z+")
				for(int i = 0; i < numSample; i++) {
					temp.X = center.X + (float)Math.Cos(angleX) * rad;
					temp.Y = center.Y + (float)Math.Sin(angleX) * rad;
					ptsOfpyr.Add(temp);
					GL.Vertex3(temp.X, temp.Y, center.Z);
					GL.Vertex3(center.X, center.Y, center.Z + h);
					angleX += cAngle;
					temp.X = center.X + (float)Math.Cos(angleX) * rad;
					temp.Y = center.Y + (float)Math.Sin(angleX) * rad;
					ptsOfpyr.Add(temp);
					GL.Vertex3(temp.X, temp.Y, center.Z);
				}
			if(direction == "z-")
				for(int i = 0; i < numSample; i++) {
					temp.X = center.X + (float)Math.Cos(angleX) * rad;
					temp.Y = center.Y + (float)Math.Sin(angleX) * rad;
					ptsOfpyr.Add(temp);
					GL.Vertex3(temp.X, temp.Y, center.Z);
					GL.Vertex3(center.X, center.Y, center.Z - h);
					angleX += cAngle;
					temp.X = center.X + (float)Math.Cos(angleX) * rad;
					temp.Y = center.Y + (float)Math.Sin(angleX) * rad;
					ptsOfpyr.Add(temp);
					GL.Vertex3(temp.X, temp.Y, center.Z);
				}
			GL.End();
			GL.PopMatrix();//1layer
			GL.BindTexture(TextureTarget.Texture2D, 0);
			GL.Color3(Color.White);
		}
		/// <summary>
		/// Crea delle caps date delle coordinate
		/// </summary>
		public void DrawCaps(List<Vector3> points, int alpha, int r, int g, int b) {
			// Draws consecutive triples, points[0..2], points[3..5] and so on, as separate
			// triangles with no transform. The list is expected to hold a multiple of three
			// points, such as the list DrawCylinder returns for axis "x". An empty list draws
			// nothing. This overload needs no default arguments, so a call with exactly five
			// arguments binds here rather than to the internal overload.
			GL.Color3(Color.FromArgb(alpha, r, g, b));
			GL.MatrixMode(MatrixMode.Modelview);
			GL.PushMatrix();
			GL.Begin(BeginMode.Triangles);
			for(int i = 0; i < points.Count; i = i + 3) {
				GL.Vertex3(points[i]);
				GL.Vertex3(points[i + 1]);
				GL.Vertex3(points[i + 2]);
			}
			GL.End();
			GL.PopMatrix();//1layer
			GL.BindTexture(TextureTarget.Texture2D, 0);
			GL.Color3(Color.White);
		}
		/// <summary>
		/// Crea i bordi data due serie di punti e l'angolo corrispondente
		/// </summary>
		public void DrawBorder(List<Vector3> top_points, List<Vector3> btm_points, double angle, int alpha = 255, int r = 0, int g = 0, int b = 0) {
			// Outlines the same box as DrawParallelepiped: six line loops with the same corner
			// orders and the same −angle rotation about X. With equal arguments the lines lie
			// exactly on the drawn faces. Each box edge belongs to two faces, so it is drawn
			// twice. Line width is not set here and stays whatever an earlier call left, for
			// example 1 after DrawDashedLine or DrawQuote.
			GL.MatrixMode(MatrixMode.Modelview);
			GL.PushMatrix();
			// With the defaults r = g = b = 0 the outline is black.
			if(r == 0 && g == 0 && b == 0) {
				GL.Color3(Color.Black);
			} else {
				GL.Color3(Color.FromArgb(alpha, r, g, b));
			}

			GL.Rotate(-angle, 5, 0, 0);

			GL.Begin(BeginMode.LineLoop);
			GL.Vertex3(btm_points[1].X, btm_points[1].Y, btm_points[1].Z);
			GL.Vertex3(btm_points[0].X, btm_points[0].Y, btm_points[0].Z);
			GL.Vertex3(btm_points[3].X, btm_points[3].Y, btm_points[3].Z);
			GL.Vertex3(btm_points[2].X, btm_points[2].Y, btm_points[2].Z);
			GL.End();
			GL.Begin(BeginMode.LineLoop);
			GL.Vertex3(top_points[0].X, top_points[0].Y, top_points[0].Z);
			GL.Vertex3(top_points[1].X, top_points[1].Y, top_points[1].Z);
			GL.Vertex3(top_points[2].X, top_points[2].Y, top_points[2].Z);
			GL.Vertex3(top_points[3].X, top_points[3].Y, top_points[3].Z);
			GL.End();

			GL.Begin(BeginMode.LineLoop);
			GL.Vertex3(btm_points[2].X, btm_points[2].Y, btm_points[2].Z);
			GL.Vertex3(top_points[2].X, top_points[2].Y, top_points[2].Z);
			GL.Vertex3(top_points[1].X, top_points[1].Y, top_points[1].Z);
			GL.Vertex3(btm_points[1].X, btm_points[1].Y, btm_points[1].Z);
			GL.End();

			GL.Begin(BeginMode.LineLoop);
			GL.Vertex3(btm_points[1].X, btm_points[1].Y, btm_points[1].Z);
			GL.Vertex3(top_points[1].X, top_points[1].Y, top_points[1].Z);
			GL.Vertex3(top_points[0].X, top_points[0].Y, top_points[0].Z);
			GL.Vertex3(btm_points[0].X, btm_points[0].Y, btm_points[0].Z);
			GL.End();

			GL.Begin(BeginMode.LineLoop);
			GL.Vertex3(btm_points[3].X, btm_points[3].Y, btm_points[3].Z);
			GL.Vertex3(top_points[3].X, top_points[3].Y, top_points[3].Z);
			GL.Vertex3(top_points[2].X, top_points[2].Y, top_points[2].Z);
			GL.Vertex3(btm_points[2].X, btm_points[2].Y, btm_points[2].Z);
			GL.End();

			GL.Begin(BeginMode.LineLoop);
			GL.Vertex3(btm_points[0].X, btm_points[0].Y, btm_points[0].Z);
			GL.Vertex3(top_points[0].X, top_points[0].Y, top_points[0].Z);
			GL.Vertex3(top_points[3].X, top_points[3].Y, top_points[3].Z);
			GL.Vertex3(btm_points[3].X, btm_points[3].Y, btm_points[3].Z);
			GL.End();
			GL.PopMatrix();//1layer
			GL.BindTexture(TextureTarget.Texture2D, 0);
			GL.Color3(Color.White);
		}
		/// <summary>
		/// Crea un arco
		/// </summary>
		public void DrawArc(Vector2 center, float radius, int start_angle, int arc_angle, int alpha, int r, int g, int b) { //X,Y center e x,y
			GL.Color3(Color.FromArgb(alpha, r, g, b));

			// Degree-to-radian factor using 3.14 for π, so 90° maps to 1.57 rad.
			const float pigreco_diviso360 = 3.14f / 180;
			GL.Begin(BeginMode.LineStrip);
			for(int i = start_angle; i <= arc_angle; i++) {

				// Sine drives X and cosine drives Y, which puts 0° at +Y. For i = 90, sin(1.57) ≈
				// 1 and cos(1.57) ≈ 0, giving (center.X + radius, center.Y).
				float xx = center.X + (float)Math.Sin(i * pigreco_diviso360) * radius;
				float yy = center.Y + (float)Math.Cos(i * pigreco_diviso360) * radius;
				GL.Vertex2(xx, yy);
			}
			GL.End();
		}
		/// <summary>
		/// Crea una croce data delle coordinate
		/// </summary>
		public void DrawCross(List<Vector3> points, int alpha, int r, int g, int b) {
			// Draws two segments between opposite corners of a four-point outline, 3 to 1 and 0 to
			// 2. Both are flattened onto z = 0 whatever the points' Z values, and the list needs
			// at least four entries.
			GL.Color3(Color.FromArgb(alpha, r, g, b));

			GL.Begin(BeginMode.Lines);
			GL.Vertex3(points[3].X, points[3].Y, 0);
			GL.Vertex3(points[1].X, points[1].Y, 0);
			GL.End();

			GL.Begin(BeginMode.Lines);
			GL.Vertex3(points[0].X, points[0].Y, 0);
			GL.Vertex3(points[2].X, points[2].Y, 0);
			GL.End();

			GL.Color3(Color.White);
		}
		/// <summary>
		/// Crea una sfera dato un raggio R,centro,angolo di orentamento,alpha,r,g,b
		/// </summary>
		public void DrawSphere(float R, Vector3 center, float angle, int alpha, int r, int g, int b) {
			// Builds a UV sphere from latitude bands drawn as triangle strips. Normals are unit
			// length, and the texture wraps once around and once from pole to pole. Only angle 0
			// and angle 180 draw anything; any other value returns after setting the colour, which
			// stays current on return.
			GL.Color3(Color.FromArgb(alpha, r, g, b));
			#region Export of DrawSphere

			// Fixed tessellation: angle1 = 1/50 = 0.02 and angle2 = 2π × 0.02 ≈ 0.1257 rad (7.2°).
			// The loops below therefore make 25 latitude bands of 7.2° from −90° to +90°, each
			// with 51 vertex pairs spanning 0 to 2π in longitude.
			float precision = 50;
			float angle1, angle2, angle3, theta, phi;
			Vector3 tempv = new Vector3(0, 0, 0);
			Vector3 temp1;

			// Validate input
			if(R < 0) R = -R;
			// A negative radius has already been flipped to positive. Zero throws
			// DivideByZeroException before any GL.Begin, so no Begin/End pair is left open.
			if(R == 0) { throw new DivideByZeroException("DrawSphere: Radius cannot be 0f."); }
			if(precision == 0) { throw new DivideByZeroException("DrawSphere: Precision of 8 or greater is required."); }

			// Start drawing the sphere
			angle1 = 1.0f / precision;
			angle2 = 2 * (float)System.Math.PI * angle1;

			// Are we drawing the whole sphere?
			if(angle == 0) {
				// Band i runs from latitude angle3 = i·7.2° − 90° up to theta = (i+1)·7.2° − 90°.
				// i = 0 therefore starts at the south pole and i = 24 ends at the north pole.
				for(uint i = 0; i < precision / 2; i++) {
					angle3 = i * angle2 - ((float)System.Math.PI / 2);
					theta = (i + 1) * angle2 - ((float)System.Math.PI / 2);

					GL.Begin(BeginMode.TriangleStrip);
					// Each longitude step emits the upper vertex, then the lower one, with v
					// coordinates 2·(i+1)·0.02 and 2·i·0.02. Across the 25 bands v runs from 0 to
					// 1, while u = j·0.02 runs from 0 to 1 around.
					for(uint j = 0; j <= precision; j++) {
						phi = j * angle2;
						tempv.X = (float)(System.Math.Cos(theta) * System.Math.Cos(phi));
						tempv.Y = (float)(System.Math.Sin(theta));
						tempv.Z = (float)(System.Math.Cos(theta) * System.Math.Sin(phi));
						temp1.X = center.X + R * tempv.X;
						temp1.Y = center.Y + R * tempv.Y;
						temp1.Z = center.Z + R * tempv.Z;

						// tempv is the point on the unit sphere before scaling, so it doubles as
						// the exact outward normal.
						GL.Normal3(tempv);
						GL.TexCoord2(j * angle1, 2 * (i + 1) * angle1);
						GL.Vertex3(temp1);

						tempv.X = (float)(System.Math.Cos(angle3) * System.Math.Cos(phi));
						tempv.Y = (float)(System.Math.Sin(angle3));
						tempv.Z = (float)(System.Math.Cos(angle3) * System.Math.Sin(phi));
						temp1.X = center.X + R * tempv.X;
						temp1.Y = center.Y + R * tempv.Y;
						temp1.Z = center.Z + R * tempv.Z;

						GL.Normal3(tempv);
						GL.TexCoord2(j * angle1, 2 * i * angle1);
						GL.Vertex3(temp1);
					}
					GL.End();
				}

				// Returning here keeps the angle 180 branch from also running.
				return;
			}

			// We are just drawing a half sphere, find out which half
			if(angle == 180)
				for(uint i = 0; i < precision / 2; i++) {
					// Same bands as the angle 0 case, but each vertex is placed around (−center.X,
					// center.Y, −center.Z). The centre's X and Z are negated while the offsets
					// keep their sign.
					angle3 = i * angle2 - ((float)System.Math.PI / 2);
					theta = (i + 1) * angle2 - ((float)System.Math.PI / 2);

					GL.Begin(BeginMode.TriangleStrip);
					for(uint j = 0; j <= precision; j++) {
						phi = j * angle2;
						tempv.X = (float)(System.Math.Cos(theta) * System.Math.Cos(phi));
						tempv.Y = (float)(System.Math.Sin(theta));
						tempv.Z = (float)(System.Math.Cos(theta) * System.Math.Sin(phi));
						temp1.X = -center.X + R * tempv.X;
						temp1.Y = center.Y + R * tempv.Y;
						temp1.Z = -center.Z + R * tempv.Z;

						GL.Normal3(tempv);
						GL.TexCoord2(j * angle1, 2 * (i + 1) * angle1);
						GL.Vertex3(temp1);

						tempv.X = (float)(System.Math.Cos(angle3) * System.Math.Cos(phi));
						tempv.Y = (float)(System.Math.Sin(angle3));
						tempv.Z = (float)(System.Math.Cos(angle3) * System.Math.Sin(phi));
						temp1.X = -center.X + R * tempv.X;
						temp1.Y = center.Y + R * tempv.Y;
						temp1.Z = -center.Z + R * tempv.Z;

						GL.Normal3(tempv);
						GL.TexCoord2(j * angle1, 2 * i * angle1);
						GL.Vertex3(temp1);
					}
					GL.End();
				}
			#endregion
		}
		#region Drawing geometry for Rebar3d and ConcreteRoof
		/// <summary>
		/// Converte un angolo da gradi a radianti
		/// </summary>
		private float DegreeToRadian(float angle) {
			// Example: 45 → π × 45 / 180 ≈ 0.7854.
			return (float)Math.PI * angle / 180.0f;
		}
		/// <summary>
		/// Converte un angolo da radianti a gradi
		/// </summary>
		private float RadianToDegree(float angle) {
			// Example: π ≈ 3.1416 → 180.
			return angle * (180.0f / (float)Math.PI);
		}
		/// <summary>
		/// Crea le linee tratteggiate date le 2 coordinate,distanza,direzione,angolo e colore
		/// </summary>
		public void DrawDashedLine(Vector3 start_point, Vector3 end_point, float distance, string direction, int angle, int alpha = 255, int r = 255, int g = 26, int b = 26) {
			Color c = Color.FromArgb(alpha, r, g, b);
			GL.Color3(Color.White);
			GL.LineWidth(1.0f);
			GL.PointSize(3.0f);

			if(direction == "xz") {
				GL.Color3(c);
				// Stippling is on only around this segment and off again right after End, so later
				// lines in other methods stay solid. The repeat factor 2 stretches each bit of the
				// 16-bit pattern over two pixels.
				GL.Enable(EnableCap.LineStipple);
				short dash_pixel = System.Convert.ToInt16("FAFA", 16);
				GL.LineStipple(2, dash_pixel);
				GL.Begin(BeginMode.Lines);
				// The offset vector is (sin a, 0, cos a) × distance, so angle 0 shifts along +Z
				// and angle 90 along +X. Example: distance 10 and angle 90 move both ends by (10,
				// 0, 0).
				GL.Vertex3(start_point.X + distance * Math.Sin(DegreeToRadian(angle)), start_point.Y, start_point.Z + distance * Math.Cos(DegreeToRadian(angle)));
				GL.Vertex3(end_point.X + distance * Math.Sin(DegreeToRadian(angle)), end_point.Y, end_point.Z + distance * Math.Cos(DegreeToRadian(angle)));
				GL.End();
				GL.Disable(EnableCap.LineStipple);
			}
			if(direction == "y-") {
				GL.Color3(c);
				GL.Enable(EnableCap.LineStipple);
				short dash_pixel = System.Convert.ToInt16("FAFA", 16);
				GL.LineStipple(2, dash_pixel);
				GL.Begin(BeginMode.Lines);
				// The vertical cases always use the 45° factor, whatever angle is passed. Distance
				// 10 lowers both ends by about 7.07.
				GL.Vertex3(start_point.X, start_point.Y - (distance * Math.Sin(DegreeToRadian(45f))), start_point.Z);
				GL.Vertex3(end_point.X, end_point.Y - (distance * Math.Sin(DegreeToRadian(45f))), end_point.Z);
				GL.End();
				GL.Disable(EnableCap.LineStipple);
			}
			if(direction == "y+") {
				GL.Color3(c);
				GL.Enable(EnableCap.LineStipple);
				short dash_pixel = System.Convert.ToInt16("FAFA", 16);
				GL.LineStipple(2, dash_pixel);
				GL.Begin(BeginMode.Lines);
				GL.Vertex3(start_point.X, start_point.Y + (distance * Math.Sin(DegreeToRadian(45f))), start_point.Z);
				GL.Vertex3(end_point.X, end_point.Y + (distance * Math.Sin(DegreeToRadian(45f))), end_point.Z);
				GL.End();
				GL.Disable(EnableCap.LineStipple);
			}
			GL.Color3(Color.White);
		}
		/// <summary>
		/// Crea lo stesso di DrawDashLine ma con quote
		/// </summary>
		public void DrawQuote(Vector3 start_point, Vector3 end_point, float distance, string direction, int angle) {
			Color c1 = Color.FromArgb(255, 120, 120, 120);
			Color c2 = Color.FromArgb(255, 80, 100, 160);
			Color c3 = Color.Black;
			// In the "xz" case the extension lines overshoot the dimension line by this amount.
			// With Zfit 20 it is 0.26, so for distance 5 and angle 0 they end at Z + 5.26 while
			// the dimension line sits at Z + 5. The vertical cases do not use it, and their
			// extension lines stop at the dimension line.
			float zfit_fact2 = 0.013f * Zfit;
			GL.Color3(Color.White);
			GL.LineWidth(1.0f);
			GL.PointSize(3.0f);
			if(direction == "xz") {
				GL.Color3(c2);
				GL.Begin(BeginMode.Lines);
				GL.Vertex3(start_point.X, start_point.Y, start_point.Z);
				GL.Vertex3(start_point.X + ((distance + zfit_fact2) * Math.Sin(DegreeToRadian(angle))), start_point.Y, start_point.Z + ((distance + zfit_fact2) * Math.Cos(DegreeToRadian(angle))));
				GL.End();
				GL.Begin(BeginMode.Lines);
				GL.Vertex3(end_point.X, end_point.Y, end_point.Z);
				GL.Vertex3(end_point.X + ((distance + zfit_fact2) * Math.Sin(DegreeToRadian(angle))), end_point.Y, end_point.Z + ((distance + zfit_fact2) * Math.Cos(DegreeToRadian(angle))));
				GL.End();
				// The dots sit at the ends of the dimension line, at the plain offset without the
				// overshoot.
				GL.Color3(c3);
				GL.Begin(BeginMode.Points);
				GL.Vertex3(start_point.X + (distance * Math.Sin(DegreeToRadian(angle))), start_point.Y, start_point.Z + (distance * Math.Cos(DegreeToRadian(angle))));
				GL.Vertex3(end_point.X + (distance * Math.Sin(DegreeToRadian(angle))), end_point.Y, end_point.Z + (distance * Math.Cos(DegreeToRadian(angle))));
				GL.End();

				GL.Color3(c1);
				GL.Begin(BeginMode.Lines);
				GL.Vertex3(start_point.X + (distance * Math.Sin(DegreeToRadian(angle))), start_point.Y, start_point.Z + (distance * Math.Cos(DegreeToRadian(angle))));
				GL.Vertex3(end_point.X + (distance * Math.Sin(DegreeToRadian(angle))), end_point.Y, end_point.Z + (distance * Math.Cos(DegreeToRadian(angle))));
				GL.End();
			}
			if(direction == "y-") {
				GL.Color3(c2);
				GL.Begin(BeginMode.Lines);
				GL.Vertex3(start_point.X, start_point.Y, start_point.Z);
				GL.Vertex3(start_point.X, start_point.Y - (distance * Math.Sin(DegreeToRadian(45f))), start_point.Z);
				GL.End();
				GL.Begin(BeginMode.Lines);
				GL.Vertex3(end_point.X, end_point.Y, end_point.Z);
				GL.Vertex3(end_point.X, end_point.Y - (distance * Math.Sin(DegreeToRadian(45f))), end_point.Z);
				GL.End();

				GL.Color3(c3);
				GL.Begin(BeginMode.Points);
				GL.Vertex3(start_point.X, start_point.Y - (distance * Math.Sin(DegreeToRadian(45f))), start_point.Z);
				GL.Vertex3(end_point.X, end_point.Y - (distance * Math.Sin(DegreeToRadian(45f))), end_point.Z);
				GL.End();

				GL.Color3(c1);
				GL.Begin(BeginMode.Lines);
				GL.Vertex3(start_point.X, start_point.Y - (distance * Math.Sin(DegreeToRadian(45f))), start_point.Z);
				GL.Vertex3(end_point.X, end_point.Y - (distance * Math.Sin(DegreeToRadian(45f))), end_point.Z);
				GL.End();
			}
			if(direction == "y+") {
				GL.Color3(c2);
				GL.Begin(BeginMode.Lines);
				GL.Vertex3(start_point.X, start_point.Y, start_point.Z);
				GL.Vertex3(start_point.X, start_point.Y + (distance * Math.Sin(DegreeToRadian(45f))), start_point.Z);
				GL.End();
				GL.Begin(BeginMode.Lines);
				GL.Vertex3(end_point.X, end_point.Y, end_point.Z);
				GL.Vertex3(end_point.X, end_point.Y + (distance * Math.Sin(DegreeToRadian(45f))), end_point.Z);
				GL.End();

				GL.Color3(c3);
				GL.Begin(BeginMode.Points);
				GL.Vertex3(start_point.X, start_point.Y + (distance * Math.Sin(DegreeToRadian(45f))), start_point.Z);
				GL.Vertex3(end_point.X, end_point.Y + (distance * Math.Sin(DegreeToRadian(45f))), end_point.Z);
				GL.End();

				GL.Color3(c1);
				GL.Begin(BeginMode.Lines);
				GL.Vertex3(start_point.X, start_point.Y + (distance * Math.Sin(DegreeToRadian(45f))), start_point.Z);
				GL.Vertex3(end_point.X, end_point.Y + (distance * Math.Sin(DegreeToRadian(45f))), end_point.Z);
				GL.End();
			}
			GL.Color3(Color.White);
		}
		/// <summary>
		/// lato 2-3 e 4-5 per un triangolo
		/// lato 2-5,2-3,3-4,4-5 per 5 lati
		/// </summary>
		public void DrawConcrete(List<Vector3> points_top, List<Vector3> points_btm, int alpha, int r, int g, int b, bool bC1n = true, bool bC1p = true, bool bC2n = true, bool bC2p = true, uint Texture = 0, uint Texture2 = 0, float depth = 0) {
			Color col = Color.FromArgb(alpha, r, g, b);
			List<Vector3> temp_caps = new List<Vector3>();
			List<Vector3> temp_2_caps = new List<Vector3>();
			// Colour rule shared with the internal DrawCaps: pure red (255, 0, 0) is applied even
			// under a texture. Any other colour leaves white current, so the texture shows
			// untinted. Without a texture, the colour is applied either way.
			if(r == 255 && g == 0 && b == 0) {// if rebar flag is on, color it red
				GL.Color3(col);
			} else {
				GL.Color3(Color.White);
			}
			if(Texture != 0)
				GL.BindTexture(TextureTarget.Texture2D, Texture);
			else
				GL.Color3(col);
			GL.Begin(BeginMode.Quads);

			// Uses the field i rather than a local, because its final value, points_top.Count − 1,
			// is needed after the loop for the closing wall. The edge index picks the wall: 0 →
			// bC1p with "x+", 1 → bC2p with "z-", 2 → bC1n with "x-", and 3 and above are always
			// flat.
			for(i = 0; i < points_top.Count - 1; i++) { // per ogni punto superiore INTERNO
				// Every top point goes into temp_2_caps in order, building the outline for the top
				// cap.
				temp_2_caps.Add(points_top[i]);
				if(i == 0) {
					if(bC1p == false) {
						// DrawFrastagliato only emits vertices, so it runs inside the Quads block
						// opened above. Its teeth are appended to temp_caps.
						DrawFrastagliato(points_top[i], points_top[i + 1], points_btm[i + 1], points_btm[i], "x+", ref temp_caps);
					} else {
						// Top corners get v = 1 and bottom corners v = 0, so each flat wall shows
						// one full texture.
						GL.TexCoord2(0, 1);
						GL.Vertex3(points_top[i]);
						GL.TexCoord2(1, 1);
						GL.Vertex3(points_top[i + 1]);
						GL.TexCoord2(1, 0);
						GL.Vertex3(points_btm[i + 1]);
						GL.TexCoord2(0, 0);
						GL.Vertex3(points_btm[i]);
					}
				} else
					if(i == 1) {
						if(bC2p == false) {
							DrawFrastagliato(points_top[i], points_top[i + 1], points_btm[i + 1], points_btm[i], "z-", ref temp_caps);
						} else {
							GL.TexCoord2(0, 1);
							GL.Vertex3(points_top[i]);
							GL.TexCoord2(1, 1);
							GL.Vertex3(points_top[i + 1]);
							GL.TexCoord2(1, 0);
							GL.Vertex3(points_btm[i + 1]);
							GL.TexCoord2(0, 0);
							GL.Vertex3(points_btm[i]);
						}
					} else
						if(i == 2) {
							if(bC1n == false) {
								DrawFrastagliato(points_top[i], points_top[i + 1], points_btm[i + 1], points_btm[i], "x-", ref temp_caps);
							} else {
								GL.TexCoord2(0, 1);
								GL.Vertex3(points_top[i]);
								GL.TexCoord2(1, 1);
								GL.Vertex3(points_top[i + 1]);
								GL.TexCoord2(1, 0);
								GL.Vertex3(points_btm[i + 1]);
								GL.TexCoord2(0, 0);
								GL.Vertex3(points_btm[i]);
							}
						} else
							if(i > 2) {
								GL.TexCoord2(0, 1);
								GL.Vertex3(points_top[i]);
								GL.TexCoord2(1, 1);
								GL.Vertex3(points_top[i + 1]);
								GL.TexCoord2(1, 0);
								GL.Vertex3(points_btm[i + 1]);
								GL.TexCoord2(0, 0);
								GL.Vertex3(points_btm[i]);
							}
			}
			// Adds the last top point, which the loop stops short of, to complete the top outline.
			temp_2_caps.Add(points_top[i]);
			// Closing wall from the last point back to point 0, drawn jagged in the "z+" sense
			// when bC2n is false.
			if(bC2n == false) {
				DrawFrastagliato(points_top[i], points_top[0], points_btm[0], points_btm[i], "z+", ref temp_caps);
			} else {
				GL.TexCoord2(0, 1);
				GL.Vertex3(points_top[i]);
				GL.TexCoord2(1, 1);
				GL.Vertex3(points_top[0]);
				GL.TexCoord2(1, 0);
				GL.Vertex3(points_btm[0]);
				GL.TexCoord2(0, 0);
				GL.Vertex3(points_btm[i]);
			}
			GL.End();
			GL.BindTexture(TextureTarget.Texture2D, 0);
			GL.Color3(Color.White);
			// Each jagged wall adds three points per tooth and has at least five teeth. A
			// non-empty temp_caps therefore holds at least 15 points and always takes DrawCaps'
			// triangle branch, the only branch that applies depth. The literal 2 is passed in the
			// Texture slot.
			if(temp_caps.Count != 0)
				DrawCaps(temp_caps, alpha, r, g, b, 2, depth);
			temp_caps.Clear();
			// Both caps go through the internal DrawCaps, which draws 3, 4 or 6 points as one face
			// and more than 6 as separate triples. An outline with any other count, such as 5,
			// gets no cap.
			DrawCaps(temp_2_caps, alpha, r, g, b, Texture2);
			DrawCaps(points_btm, alpha, r, g, b, Texture2);
			GL.BindTexture(TextureTarget.Texture2D, 0);
		}
		/// <summary>
		/// Crea frastagliato data la direzione
		/// </summary>
		internal void DrawFrastagliato(Vector3 first_top, Vector3 second_top, Vector3 second_btm, Vector3 first_btm, string direction, ref List<Vector3> concreteRoofFrast) {
			int temp_num; //number of triangles
			float temp_x;
			// Only the distance between the two top points matters. The second points are never
			// drawn; the walk just covers that distance starting from the first points.
			float diff_x = Math.Abs(second_top.X - first_top.X);
			float diff_z = Math.Abs(second_top.Z - first_top.Z);
			int x = 5; //variable for maintain the apex wide
			float y = 15; //little bit distance
			if(direction == "x+") {
				// Tooth count is (int)(span / 15) + 5, so there are at least five teeth. A 60-unit
				// span gives 4 + 5 = 9 teeth, each 60/9 ≈ 6.67 long and made of two halves of ≈
				// 3.33. The bulge is 60/36 ≈ 1.67, always a quarter of a tooth's length.
				temp_num = (int)(diff_x / y) + x;
				temp_x = diff_x / (temp_num * 4);
				for(int k = 0; k < temp_num; k++) {

					// Each tooth is two quads, out to the peak and back to the base line. Top and
					// bottom points move together, so the wall keeps the height between first_top
					// and first_btm.
					concreteRoofFrast.Add(first_top);
					GL.TexCoord2(0, 1);
					GL.Vertex3(first_top);
					GL.TexCoord2(0, 0);
					GL.Vertex3(first_btm);
					first_top.X += diff_x / (temp_num * 2);
					first_btm.X += diff_x / (temp_num * 2);
					first_top.Z += temp_x;
					first_btm.Z += temp_x;
					GL.TexCoord2(1, 0);
					GL.Vertex3(first_btm);
					GL.TexCoord2(1, 1);
					GL.Vertex3(first_top);
					concreteRoofFrast.Add(first_top);
					GL.TexCoord2(0, 1);
					GL.Vertex3(first_top);
					GL.TexCoord2(0, 0);
					GL.Vertex3(first_btm);
					first_top.X += diff_x / (temp_num * 2);
					first_btm.X += diff_x / (temp_num * 2);
					first_top.Z -= temp_x;
					first_btm.Z -= temp_x;
					GL.TexCoord2(1, 0);
					GL.Vertex3(first_btm);
					GL.TexCoord2(1, 1);
					GL.Vertex3(first_top);
					concreteRoofFrast.Add(first_top);
				}
			}
			if(direction == "x-") {
				temp_num = (int)(diff_x / y) + x;
				temp_x = diff_x / (temp_num * 4);

				for(int j = 0; j < temp_num; j++) {
					concreteRoofFrast.Add(first_top);
					GL.TexCoord2(0, 1);
					GL.Vertex3(first_top);
					GL.TexCoord2(0, 0);
					GL.Vertex3(first_btm);
					first_top.X -= diff_x / (temp_num * 2);
					first_btm.X -= diff_x / (temp_num * 2);
					first_top.Z -= temp_x;
					first_btm.Z -= temp_x;
					GL.TexCoord2(1, 0);
					GL.Vertex3(first_btm);
					GL.TexCoord2(1, 1);
					GL.Vertex3(first_top);
					concreteRoofFrast.Add(first_top);
					GL.TexCoord2(0, 1);
					GL.Vertex3(first_top);
					GL.TexCoord2(0, 0);
					GL.Vertex3(first_btm);
					first_top.X -= diff_x / (temp_num * 2);
					first_btm.X -= diff_x / (temp_num * 2);
					first_top.Z += temp_x;
					first_btm.Z += temp_x;
					GL.TexCoord2(1, 0);
					GL.Vertex3(first_btm);
					GL.TexCoord2(1, 1);
					GL.Vertex3(first_top);
					concreteRoofFrast.Add(first_top);
				}
			}
			// For the z walks, the span and the steps use Z and the bulge uses X.
			if(direction == "z-") {
				temp_num = (int)(diff_z / y) + x;
				temp_x = diff_z / (temp_num * 4);

				for(int i = 0; i < temp_num; i++) {
					concreteRoofFrast.Add(first_top);
					GL.TexCoord2(0, 1);
					GL.Vertex3(first_top);
					GL.TexCoord2(0, 0);
					GL.Vertex3(first_btm);
					first_top.Z -= diff_z / (temp_num * 2);
					first_btm.Z -= diff_z / (temp_num * 2);
					first_top.X += temp_x;
					first_btm.X += temp_x;
					GL.TexCoord2(1, 0);
					GL.Vertex3(first_btm);
					GL.TexCoord2(1, 1);
					GL.Vertex3(first_top);
					concreteRoofFrast.Add(first_top);
					GL.TexCoord2(0, 1);
					GL.Vertex3(first_top);
					GL.TexCoord2(0, 0);
					GL.Vertex3(first_btm);
					first_top.Z -= diff_z / (temp_num * 2);
					first_btm.Z -= diff_z / (temp_num * 2);
					first_top.X -= temp_x;
					first_btm.X -= temp_x;
					GL.TexCoord2(1, 0);
					GL.Vertex3(first_btm);
					GL.TexCoord2(1, 1);
					GL.Vertex3(first_top);
					concreteRoofFrast.Add(first_top);
				}
			}
			if(direction == "z+") {
				temp_num = (int)(diff_z / y) + x;
				temp_x = diff_z / (temp_num * 4);
				for(int i = 0; i < temp_num; i++) {
					concreteRoofFrast.Add(first_top);
					GL.TexCoord2(0, 1);
					GL.Vertex3(first_top);
					GL.TexCoord2(0, 0);
					GL.Vertex3(first_btm);
					first_top.Z += diff_z / (temp_num * 2);
					first_btm.Z += diff_z / (temp_num * 2);
					first_top.X -= temp_x;
					first_btm.X -= temp_x;
					GL.TexCoord2(1, 0);
					GL.Vertex3(first_btm);
					GL.TexCoord2(1, 1);
					GL.Vertex3(first_top);
					concreteRoofFrast.Add(first_top);
					GL.TexCoord2(0, 1);
					GL.Vertex3(first_top);
					GL.TexCoord2(0, 0);
					GL.Vertex3(first_btm);
					first_top.Z += diff_z / (temp_num * 2);
					first_btm.Z += diff_z / (temp_num * 2);
					first_top.X += temp_x;
					first_btm.X += temp_x;
					GL.TexCoord2(1, 0);
					GL.Vertex3(first_btm);
					GL.TexCoord2(1, 1);
					GL.Vertex3(first_top);
					concreteRoofFrast.Add(first_top);
				}
			}
		}
		/// <summary>
		/// Crea delle caps data delle coordinate
		/// </summary>
		internal void DrawCaps(List<Vector3> points, int alpha, int r, int g, int b, uint Texture = 0, float depth = 0) {
			Color col = Color.FromArgb(alpha, r, g, b);
			if(r == 255 && g == 0 && b == 0) {// if rebar flag is on, color it red
				GL.Color3(col);
			} else {
				GL.Color3(Color.White);
			}
			if(Texture != 0)
				GL.BindTexture(TextureTarget.Texture2D, Texture);
			else
				GL.Color3(col);
			// Texture coordinates for the triangle: (0.5, 0) on points[0], and the two lower
			// corners of the texture on points[1] and points[2].
			if(points.Count == 3) { // CASO TRIANGOLO
				GL.Begin(BeginMode.Triangles);
				GL.TexCoord2(0.5, 0);
				GL.Vertex3(points[0]);
				GL.TexCoord2(1, 1);
				GL.Vertex3(points[1]);
				GL.TexCoord2(0, 1);
				GL.Vertex3(points[2]);
				GL.End();
			} else
				if(points.Count == 4) { // CASO QUADRIlATERO
					GL.Begin(BeginMode.Quads);
					GL.TexCoord2(0, 0);
					GL.Vertex3(points[0]);
					GL.TexCoord2(0, 1);
					GL.Vertex3(points[1]);
					GL.TexCoord2(1, 1);
					GL.Vertex3(points[2]);
					GL.TexCoord2(1, 0);
					GL.Vertex3(points[3]);
					GL.End();
				} else if(points.Count == 6) {
					// Fixed texture coordinates on a hexagon inside the unit square, assigned in
					// list order.
					GL.Begin(BeginMode.Polygon);
					GL.TexCoord2(0, 0.5);
					GL.Vertex3(points[0]);
					GL.TexCoord2(0.3, 0);
					GL.Vertex3(points[1]);
					GL.TexCoord2(0.6, 0);
					GL.Vertex3(points[2]);
					GL.TexCoord2(1, 0.5);
					GL.Vertex3(points[3]);
					GL.TexCoord2(0.6, 1);
					GL.Vertex3(points[4]);
					GL.TexCoord2(0.3, 1);
					GL.Vertex3(points[5]);
					GL.End();
				} else if(points.Count > 6) { // GENERIC CASE GOOD FOR THE FUTURE
					GL.Begin(BeginMode.Triangles);
					// i steps through 2, 5, 8 …, so each triangle is points[i−2], points[i−1],
					// points[i]. Fifteen points give five triangles; a count not divisible by
					// three leaves its last one or two points out.
					for(int i = 2; i < points.Count; i = i + 3) {
						GL.TexCoord2(0.5, 1);
						// depth is subtracted from Y: depth 2 moves a point at Y = 10 to Y = 8.
						GL.Vertex3(new Vector3(points[i - 2].X, points[i - 2].Y - (float)depth, points[i - 2].Z));
						GL.TexCoord2(0.75, 1);
						GL.Vertex3(new Vector3(points[i - 1].X, points[i - 1].Y - (float)depth, points[i - 1].Z));
						GL.TexCoord2(1, 0.5);
						GL.Vertex3(new Vector3(points[i].X, points[i].Y - (float)depth, points[i].Z));
					}
					GL.End();
				}

			GL.BindTexture(TextureTarget.Texture2D, 0);
			GL.Color3(Color.White);
		}

		#endregion

		/// <summary>
		/// Draws a half torus as a curved moment symbol, then a darker cone as its arrowhead. The
		/// ring radius is rad and the tube radius rad / 8. direction picks the ring plane: XZ for
		/// "y±", XY for "z±", ZY for "x±". The sign moves the arrowhead to the other end of the
		/// arc. Tessellation is fixed at 100 tube segments by 100 ring steps, of which 51 are used
		/// for half the ring.
		/// </summary>
		public void Draw3dMomentum(Vector3 center, float rad, float h, int numSample, string direction, int alpha, int r, int g, int b, uint Texture = 0) {

			double x = 0;
			double y = 0;
			double z = 0;
			// Tube radius: rad 8 gives ray2 = 1. The arrowhead cone then has base radius 2.5 and
			// height 7.
			double ray2 = rad / 8;
			// Darkening step for the arrowhead: each channel drops by 50, floored at 0, so (200,
			// 30, 90) becomes (150, 0, 40).
			int cosInt = 50;

			GL.Color3(Color.White);
			if(Texture != 0)
				GL.BindTexture(TextureTarget.Texture2D, Texture);
			GL.Color3(Color.FromArgb(alpha, r, g, b));
			// Start drawing the cylinder
			if(direction == "y+" || direction == "y-") {
				int _sides = 100;
				int _rings = 100;
				double phi, theta;
				// Each stack is one quad strip around the tube section between tube angles stack
				// and stack + 1. slice runs 0 to 50 of 100, so theta covers 0 to π, half the ring.
				// Vertices alternate i = 1 then i = 0 to pair the two tube angles at each ring
				// step.
				for(int stack = 0; stack < _sides; stack++) {
					GL.Begin(BeginMode.QuadStrip);
					for(int slice = 0; slice <= _rings / 2; slice++) {
						for(int i = 1; i >= 0; i--) {
							// The + 0.5 shifts the tube angle by half a segment, and % _sides
							// wraps stack + 1 = 100 back to 0 so the tube closes.
							phi = ((stack) + (i)) % _sides + 0.5;
							theta = (slice) % (_rings);
							x = (rad + (ray2 * Math.Cos(phi * 2d * Math.PI / _sides))) * Math.Cos(theta * 2d * Math.PI / _rings);
							z = (rad + (ray2 * Math.Cos(phi * 2d * Math.PI / _sides))) * Math.Sin(theta * 2d * Math.PI / _rings);
							y = ray2 * Math.Sin(phi * 2d * Math.PI / _sides);

							GL.Vertex3(center.X + x, center.Y + y, center.Z + z);
						}
					}
					GL.End();
				}
				GL.BindTexture(TextureTarget.Texture2D, 0);
				GL.Color3(Color.White);
				// theta = 0 starts the arc at center.X + rad and theta = π ends it at center.X −
				// rad, so "y+" puts the arrowhead at the end and "y-" at the start. temp.Z takes z
				// from the last loop vertex, where theta is π and sin π ≈ 0, so it lands at about
				// center.Z.
				Vector3 temp = new Vector3();
				temp.X = center.X - (float)rad;
				temp.Y = center.Y;
				temp.Z = center.Z + (float)z;
				int red = r - cosInt;
				if(red < 0) red = 0;
				int green = g - cosInt;
				if(green < 0) green = 0;
				int blue = b - cosInt;
				if(blue < 0) blue = 0;
				if(direction == "y-")
					temp.X = center.X + (float)rad;
				// The cone's base lies in the XY plane and its apex points along −Z, tangent to
				// the arc at that end.
				DrawPyramid(temp, (float)ray2 * 2.5f, (float)ray2 * 7, 50, "z-", 100, red, green, blue);

			}
			if(direction == "z+" || direction == "z-") {
				int _sides = 100;
				int _rings = 100;
				double phi, theta;
				// This loop runs 110 stacks. With the % _sides wrap, the last 10 repeat the first
				// 10 tube segments.
				for(int stack = 0; stack < _sides + 10; stack++) {
					GL.Begin(BeginMode.QuadStrip);
					for(int slice = 0; slice <= _rings / 2; slice++) {
						for(int i = 1; i >= 0; i--) {
							phi = ((stack) + (i)) % _sides + 0.5;
							theta = (slice) % (_rings);
							x = (rad + (ray2 * Math.Cos(phi * 2d * Math.PI / _sides))) * Math.Cos(theta * 2d * Math.PI / _rings);
							y = (rad + (ray2 * Math.Cos(phi * 2d * Math.PI / _sides))) * Math.Sin(theta * 2d * Math.PI / _rings);
							z = ray2 * Math.Sin(phi * 2d * Math.PI / _sides);

							GL.Vertex3(center.X + x, center.Y + y, center.Z + z);
						}
					}
					GL.End();
				}
				GL.BindTexture(TextureTarget.Texture2D, 0);
				GL.Color3(Color.White);
				// The arrowhead base sits at center.X − rad for "z+" and center.X + rad for "z-",
				// at the centre's Y and Z, with its apex pointing down along Y.
				Vector3 temp = new Vector3();
				temp.X = center.X - (float)rad;
				temp.Y = center.Y;
				temp.Z = center.Z;
				int red = r - cosInt;
				if(red < 0)
					red = 0;
				int green = g - cosInt;
				if(green < 0)
					green = 0;
				int blue = b - cosInt;
				if(blue < 0)
					blue = 0;
				if(direction == "z-")
					temp.X = center.X + (float)rad;
				DrawPyramid(temp, (float)ray2 * 2.5f, (float)ray2 * 7, 50, "y-", 100, red, green, blue);

			}
			if(direction == "x+" || direction == "x-") {
				int _sides = 100;
				int _rings = 100;
				double phi, theta;
				// Also 110 stacks, the last 10 repeating the first 10 tube segments.
				for(int stack = 0; stack < _sides + 10; stack++) {
					GL.Begin(BeginMode.QuadStrip);
					for(int slice = 0; slice <= _rings / 2; slice++) {
						for(int i = 1; i >= 0; i--) {
							phi = ((stack) + (i)) % _sides + 0.5;
							theta = (slice) % (_rings);
							z = (rad + (ray2 * Math.Cos(phi * 2d * Math.PI / _sides))) * Math.Cos(theta * 2d * Math.PI / _rings);
							y = (rad + (ray2 * Math.Cos(phi * 2d * Math.PI / _sides))) * Math.Sin(theta * 2d * Math.PI / _rings);
							x = ray2 * Math.Sin(phi * 2d * Math.PI / _sides);

							GL.Vertex3(center.X + x, center.Y + y, center.Z + z);
						}
					}
					GL.End();
				}
				GL.BindTexture(TextureTarget.Texture2D, 0);
				GL.Color3(Color.White);

				// Traced from the last loop vertex (stack 109, slice 50, i = 0): tube angle 9.5 of
				// 100 steps gives x ≈ 0.562 × ray2, so temp.X ≈ center.X + 0.062 × ray2. theta = π
				// makes y ≈ 0. The base then goes to center.Z + rad for "x+", the arc's start, or
				// center.Z − rad for "x-", its end.
				Vector3 temp = new Vector3();
				temp.X = center.X + (float)x - (float)ray2 / 2;
				temp.Y = center.Y + (float)y;
				temp.Z = center.Z + (float)rad;
				int red = r - cosInt;
				if(red < 0)
					red = 0;
				int green = g - cosInt;
				if(green < 0)
					green = 0;
				int blue = b - cosInt;
				if(blue < 0)
					blue = 0;
				if(direction == "x-")
					temp.Z = center.Z - (float)rad;
				DrawPyramid(temp, (float)ray2 * 2.5f, (float)ray2 * 7, 50, "y-", 100, red, green, blue);

			}
		}
		/// <summary>
		/// Crea il momentum fatto di cilindri data una direzione
		/// </summary>
		public void DrawMomentum(Vector3 center, float rad, float h, int numSample, string direction, int alpha, int r, int g, int b, uint Texture = 0) {
			float x, y, z, zz;
			float y1 = 0;
			float x1 = 0;
			// Band step is π / numSample, so the first loop sweeps exactly half a turn. The y
			// cases step the angle downward, the x and z cases upward.
			float cAngle = (float)Math.PI / numSample;
			// numSample / 2 is integer division. With numSample 20 the head has 10 steps of about
			// 0.0393 rad, totalling 0.3927 rad.
			float cAngle2 = 0.3926991f / (numSample / 2);

			GL.Color3(Color.White);
			if(Texture != 0)
				GL.BindTexture(TextureTarget.Texture2D, Texture);
			GL.Begin(BeginMode.Quads);
			// Start drawing the cylinder
			GL.Color3(Color.FromArgb(alpha, r, g, b));
			if(direction == "y+") {
				for(int i = 0; i < numSample; i++) {
					x = center.X + ((float)Math.Cos(x1) * rad);
					z = center.Z + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(0, 1);
					GL.Vertex3(x, center.Y, z);
					GL.TexCoord2(0, 0);
					GL.Vertex3(x, center.Y - h, z);
					x1 -= cAngle;
					float xx = center.X + ((float)Math.Cos(x1) * rad);
					zz = center.Z + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(1, 0);
					GL.Vertex3(xx, center.Y - h, zz);
					GL.TexCoord2(1, 1);
					GL.Vertex3(xx, center.Y, zz);

				}
				// The head starts twice as tall as the band and spans from centre + h/2 down to
				// centre − h, so it sticks out on both sides. h shrinks by a factor (1 −
				// 1/(numSample/2)) once per quad edge. With numSample 20 and h 1, the first quad's
				// edges use 2 and 1.8, the next starts at 1.62, and after 10 quads h is 2 × 0.9^20
				// ≈ 0.24.
				h = (float)(h * 2);
				for(int i = 0; i < numSample / 2; i++) {
					float xx = center.X + ((float)Math.Cos(x1) * rad);
					z = center.Z + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(0, 1);
					GL.Vertex3(xx, center.Y + h / 2, z);
					GL.TexCoord2(0, 0);
					GL.Vertex3(xx, center.Y - h * 1, z);
					h = (float)(h - h / (numSample / 2));
					x1 -= cAngle2;
					float xxx = center.X + ((float)Math.Cos(x1) * rad);
					zz = center.Z + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(1, 0);
					GL.Vertex3(xxx, center.Y - h * 1, zz);
					GL.TexCoord2(1, 1);
					GL.Vertex3(xxx, center.Y + h / 2, zz);
					h = (float)(h - h / (numSample / 2));
				}
			} else if(direction == "y-") {
				for(int i = 0; i < numSample; i++) {
					float xx = center.X + ((float)Math.Cos(x1) * rad);
					z = center.Z + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(0, 1);
					GL.Vertex3(xx, center.Y, z);
					GL.TexCoord2(0, 0);
					GL.Vertex3(xx, center.Y - h, z);
					x1 -= cAngle;
					float xxx = center.X + ((float)Math.Cos(x1) * rad);
					zz = center.Z + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(1, 0);
					GL.Vertex3(xxx, center.Y - h, zz);
					GL.TexCoord2(1, 1);
					GL.Vertex3(xxx, center.Y, zz);

				}
				h = (float)(h * 2);
				for(int i = 0; i < numSample / 2; i++) {
					// Negating the cosine places the head's first edge at center.X + rad, the
					// band's starting point (x1 = −π). The head then grows away from the band in
					// the opposite sense to "y+".
					float xx = center.X - ((float)Math.Cos(x1) * rad);
					z = center.Z + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(0, 1);
					GL.Vertex3(xx, center.Y + h / 2, z);
					GL.TexCoord2(0, 0);
					GL.Vertex3(xx, center.Y - h * 1, z);
					h = (float)(h - h / (numSample / 2));
					x1 -= cAngle2;
					float xxx = center.X - ((float)Math.Cos(x1) * rad);
					zz = center.Z + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(1, 0);
					GL.Vertex3(xxx, center.Y - h * 1, zz);
					GL.TexCoord2(1, 1);
					GL.Vertex3(xxx, center.Y + h / 2, zz);
					h = (float)(h - h / (numSample / 2));
				}
			} else if(direction == "x+") {
				for(int i = 0; i < numSample; i++) {
					y1 = center.Y + ((float)Math.Sin(x1) * rad);
					z = center.Z - ((float)Math.Cos(x1) * rad);
					GL.TexCoord2(0, 1);
					GL.Vertex3(center.X, y1, z);
					GL.TexCoord2(0, 0);
					GL.Vertex3(center.X - h, y1, z);
					x1 += cAngle;
					y = center.Y + ((float)Math.Sin(x1) * rad);
					zz = center.Z - ((float)Math.Cos(x1) * rad);
					GL.TexCoord2(1, 0);
					GL.Vertex3(center.X - h, y, zz);
					GL.TexCoord2(1, 1);
					GL.Vertex3(center.X, y, zz);

				}
				h = (float)(h * 2);
				for(int i = 0; i < numSample / 2; i++) {
					y1 = center.Y + ((float)Math.Sin(x1) * rad);
					z = center.Z - ((float)Math.Cos(x1) * rad);
					GL.TexCoord2(0, 1);
					GL.Vertex3(center.X + h / 2, y1, z);
					GL.TexCoord2(0, 0);
					GL.Vertex3(center.X - h * 1, y1, z);
					h = (float)(h - h / (numSample / 2));
					x1 += cAngle2;
					y = center.Y + ((float)Math.Sin(x1) * rad);
					zz = center.Z - ((float)Math.Cos(x1) * rad);
					GL.TexCoord2(1, 0);
					GL.Vertex3(center.X - h * 1, y, zz);
					GL.TexCoord2(1, 1);
					GL.Vertex3(center.X + h / 2, y, zz);
					h = (float)(h - h / (numSample / 2));
				}
			} else if(direction == "x-") {
				for(int i = 0; i < numSample; i++) {
					y1 = center.Y + ((float)Math.Sin(x1) * rad);
					z = center.Z - ((float)Math.Cos(x1) * rad);
					GL.TexCoord2(0, 1);
					GL.Vertex3(center.X, y1, z);
					GL.TexCoord2(0, 0);
					GL.Vertex3(center.X - h, y1, z);
					x1 += cAngle;
					y = center.Y + ((float)Math.Sin(x1) * rad);
					zz = center.Z - ((float)Math.Cos(x1) * rad);
					GL.TexCoord2(1, 0);
					GL.Vertex3(center.X - h, y, zz);
					GL.TexCoord2(1, 1);
					GL.Vertex3(center.X, y, zz);

				}
				h = (float)(h * 2);
				for(int i = 0; i < numSample / 2; i++) {
					y1 = center.Y + ((float)Math.Sin(x1) * rad);
					z = center.Z + ((float)Math.Cos(x1) * rad);
					GL.TexCoord2(0, 1);
					GL.Vertex3(center.X + h / 2, y1, z);
					GL.TexCoord2(0, 0);
					GL.Vertex3(center.X - h * 1, y1, z);
					h = (float)(h - h / (numSample / 2));
					x1 += cAngle2;
					y = center.Y + ((float)Math.Sin(x1) * rad);
					zz = center.Z + ((float)Math.Cos(x1) * rad);
					GL.TexCoord2(1, 0);
					GL.Vertex3(center.X - h * 1, y, zz);
					GL.TexCoord2(1, 1);
					GL.Vertex3(center.X + h / 2, y, zz);
					h = (float)(h - h / (numSample / 2));
				}
			} else if(direction == "z+") {
				for(int i = 0; i < numSample; i++) {
					x = center.X + ((float)Math.Cos(x1) * rad);
					y1 = center.Y + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(0, 1);
					GL.Vertex3(x, y1, center.Z);
					GL.TexCoord2(0, 0);
					GL.Vertex3(x, y1, center.Z - h);
					x1 += cAngle;
					float xx = center.X + ((float)Math.Cos(x1) * rad);
					y = center.Y + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(1, 0);
					GL.Vertex3(xx, y, center.Z - h);
					GL.TexCoord2(1, 1);
					GL.Vertex3(xx, y, center.Z);

				}
				h = (float)(h * 2);
				for(int i = 0; i < numSample / 2; i++) {
					x = center.X + ((float)Math.Cos(x1) * rad);
					y1 = center.Y + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(0, 1);
					GL.Vertex3(x, y1, center.Z + h / 2);
					GL.TexCoord2(0, 0);
					GL.Vertex3(x, y1, center.Z - h * 1);
					h = (float)(h - h / (numSample / 2));
					x1 += cAngle2;
					float xx = center.X + ((float)Math.Cos(x1) * rad);
					y = center.Y + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(1, 0);
					GL.Vertex3(xx, y, center.Z - h * 1);
					GL.TexCoord2(1, 1);
					GL.Vertex3(xx, y, center.Z + h / 2);
					h = (float)(h - h / (numSample / 2));
				}
			} else if(direction == "z-") {
				for(int i = 0; i < numSample; i++) {
					x = center.X + ((float)Math.Cos(x1) * rad);
					y1 = center.Y + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(0, 1);
					GL.Vertex3(x, y1, center.Z);
					GL.TexCoord2(0, 0);
					GL.Vertex3(x, y1, center.Z - h);
					x1 += cAngle;
					float xx = center.X + ((float)Math.Cos(x1) * rad);
					y = center.Y + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(1, 0);
					GL.Vertex3(xx, y, center.Z - h);
					GL.TexCoord2(1, 1);
					GL.Vertex3(xx, y, center.Z);

				}
				h = (float)(h * 2);
				for(int i = 0; i < numSample / 2; i++) {
					x = center.X - ((float)Math.Cos(x1) * rad);
					y1 = center.Y + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(0, 1);
					GL.Vertex3(x, y1, center.Z + h / 2);
					GL.TexCoord2(0, 0);
					GL.Vertex3(x, y1, center.Z - h * 1);
					h = (float)(h - h / (numSample / 2));
					x1 += cAngle2;
					float xx = center.X - ((float)Math.Cos(x1) * rad);
					y = center.Y + ((float)Math.Sin(x1) * rad);
					GL.TexCoord2(1, 0);
					GL.Vertex3(xx, y, center.Z - h * 1);
					GL.TexCoord2(1, 1);
					GL.Vertex3(xx, y, center.Z + h / 2);
					h = (float)(h - h / (numSample / 2));
				}
			}
			GL.End();
			GL.BindTexture(TextureTarget.Texture2D, 0);
			GL.Color3(Color.White);
		}



	}
}
