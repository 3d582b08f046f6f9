namespace REB.Graphics3D
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using CommonData;
    using OpenTK;
    using OpenTK.Graphics.OpenGL;
    using Base = REB.Project.Base;
    using EvaluationData = REB.Calculate.EvaluationData;
    using VerificationType = REB.Calculate.VerificationType;

    #endregion Using Directives

    /// <summary>
    /// REB's 3D scene in the joint's coordinates (X along the bars with the joint at X = 0 and the
    /// existing structure on the negative side, Y across the width, Z up the thickness): the two
    /// structures as translucent blocks, their bars, and the dimensions and loads as labels that
    /// the user clicks to change (the names MainWindow.UpdateDataFromLabel reads).
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// Millimetres to scene units: 1 m is 4 units.
        /// </summary>
        private const double scale = 1 / 250.0;
        /// <summary>
        /// Extra length of the load arrows beyond the new structure's end (mm).
        /// </summary>
        private const double arrowLength = 300;

        /// <summary>
        /// The camera distance that shows the whole scene, from the last frame.
        /// </summary>
        internal static double Zfit
        {
            get;
            set;
        }

        internal bool NPOT;
        private readonly Geometry geometry = new Geometry();
        private readonly List<Label> orderedLabels = new List<Label>();
        private List<Label> pickingLabels;
        private const float labelDistance = 0.6f;

        // The frame being drawn: the camera, the structures' lengths along X and the middle of the
        // scene along X, around which the camera turns.
        private Camera camera;
        private double existingLength, newLength, offsetX;

        public void UpdateScene(Base data, ref Camera camera, EvaluationData evaluationData, bool calculationDone)
        {
            Zfit = SetZoomFit(data);
            DrawScene(data, camera, evaluationData, calculationDone);
        }

        /// <summary>
        /// The camera distance at which the scene's largest size fills the view, never below 8.
        /// </summary>
        internal double SetZoomFit(Base data)
        {
            SetLengths(data);
            Project.Dimensions es = data.existingStructure.dimensions;
            Project.Dimensions ns = data.newStructure.dimensions;
            double size = Math.Max(Math.Max(existingLength + newLength, es.width), Math.Max(ns.width, Math.Max(es.thickness, ns.thickness) + es.supportHeight));
            return Math.Max(size * scale * 2.2, 8);
        }

        /// <summary>
        /// The existing structure is drawn over its length (its width where no length is given),
        /// the new one over half of that.
        /// </summary>
        private void SetLengths(Base data)
        {
            existingLength = data.existingStructure.dimensions.length > 0 ? data.existingStructure.dimensions.length : data.existingStructure.dimensions.width;
            newLength = existingLength / 2;
            offsetX = (newLength - existingLength) / 2;
        }

        private Vector3 P(double x, double y, double z)
        {
            return new Vector3((float)((x - offsetX) * scale), (float)(z * scale), (float)(-y * scale));
        }

        private void DrawScene(Base data, Camera camera, EvaluationData evaluationData, bool calculationDone)
        {
            this.camera = camera;
            orderedLabels.Clear();
            pickingLabels = new List<Label>();
            GL.Enable(EnableCap.Blend);

            Project.ExistingStructure es = data.existingStructure;
            Project.NewStructure ns = data.newStructure;
            double cy = -ns.displacement.yDirection;
            double cz = -ns.displacement.zDirection;
            double W = es.dimensions.width, T = es.dimensions.thickness;
            double w = ns.dimensions.width, t = ns.dimensions.thickness;

            if (evaluationData != null)
            {
                DrawBars(data, evaluationData, calculationDone);
            }

            // Dimensions on the sides the standard view looks at (smallest Y, smallest X).
            double yFront = cy - W / 2;
            double top = cz + T / 2;
            Quote(P(-existingLength, yFront, top), P(0, yFront, top), 0, "ESlength", es.dimensions.length);
            Quote(P(-existingLength, cy - W / 2, top), P(-existingLength, cy + W / 2, top), 270, "ESwidth", W);
            Quote(P(-existingLength, yFront, cz - T / 2), P(-existingLength, yFront, top), 0, "ESdepth", T);
            Quote(P(newLength, -w / 2, t / 2), P(newLength, w / 2, t / 2), 90, "NSwidth", w);
            Quote(P(newLength, -w / 2, -t / 2), P(newLength, -w / 2, t / 2), 0, "NSdepth", t);

            List<Vector3[]> blocks = new List<Vector3[]>();
            blocks.Add(Block(-existingLength, 0, cy - W / 2, cy + W / 2, cz - T / 2, top));
            blocks.Add(Block(0, newLength, -w / 2, w / 2, -t / 2, t / 2));
            if (data.applicationType == Project.ApplicationType.slabSlabSupport)
            {
                // The support under the joint.
                double sw = es.dimensions.supportWidth, sh = es.dimensions.supportHeight;
                double bottom = Math.Min(cz - T / 2, -t / 2);
                blocks.Add(Block(-sw / 2, sw / 2, cy - W / 2, cy + W / 2, bottom - sh, bottom));
                Quote(P(-sw / 2, yFront, bottom - sh), P(sw / 2, yFront, bottom - sh), 0, "supportWidth", sw);
                Quote(P(sw / 2, yFront, bottom - sh), P(sw / 2, yFront, bottom), 0, "supportHeight", sh);
            }

            if (data.designMethod == Project.DesignMethod.ALL)
            {
                DrawLoads(data, t);
            }

            // The translucent faces go last, without writing depth, so the bars inside show.
            GL.DepthMask(false);
            DrawFaces(blocks[0], Color.FromArgb(90, 150, 150, 150));
            DrawFaces(blocks[1], Color.FromArgb(90, 120, 170, 220));
            for (int i = 2; i < blocks.Count; i++)
            {
                DrawFaces(blocks[i], Color.FromArgb(90, 150, 150, 150));
            }
            GL.DepthMask(true);
            GL.Color3(Color.White);

            orderedLabels.Sort((x, y) => x.distFromCamera.CompareTo(y.distFromCamera));
            foreach (Label label in orderedLabels)
            {
                label.DrawLabel(NPOT);
            }
            foreach (Label label in orderedLabels)
            {
                GL.DeleteTexture(label.id);
            }
        }

        /// <summary>
        /// The bars that Evaluation placed: the new ones from their embedment in the existing
        /// structure (the installation length of the verification once calculated, the user's
        /// installation length before) to the new structure's end; the existing longitudinal bars
        /// up to the cover at the joint face and the transverse bars across the width.
        /// </summary>
        private void DrawBars(Base data, EvaluationData evaluationData, bool calculationDone)
        {
            Project.ExistingStructure es = data.existingStructure;
            Project.NewStructure ns = data.newStructure;
            GL.LineWidth(3);
            GL.Begin(BeginMode.Lines);
            GL.Color3(Color.FromArgb(200, 30, 30));
            if (ns.upper.active && ns.upper.longitudinal.active)
            {
                DrawLongitudinal(evaluationData.newStructure.upperLayer.longitudinal.rebars, -Embedment(ns.upper, evaluationData.verificationTypeUpper, evaluationData.newStructure.upperLayer, calculationDone), newLength);
            }
            if (ns.bottom.active && ns.bottom.longitudinal.active)
            {
                DrawLongitudinal(evaluationData.newStructure.bottomLayer.longitudinal.rebars, -Embedment(ns.bottom, evaluationData.verificationTypeBottom, evaluationData.newStructure.bottomLayer, calculationDone), newLength);
            }
            GL.Color3(Color.FromArgb(30, 60, 150));
            if (es.verificationRequired)
            {
                DrawExistingLayer(es, es.upper, evaluationData.existingStructure.upperLayer, -ns.displacement.yDirection);
                DrawExistingLayer(es, es.bottom, evaluationData.existingStructure.bottomLayer, -ns.displacement.yDirection);
            }
            GL.End();
            GL.LineWidth(1);
            GL.Color3(Color.White);
        }

        private static double Embedment(Project.NewLayer layer, VerificationType type, REB.Calculate.NSLayer nsLayer, bool calculationDone)
        {
            if (!calculationDone)
            {
                return layer.installationLengthActive ? layer.installationLength : 0;
            }
            if (type == VerificationType.Splice)
            {
                return nsLayer.spliceVerification.linst;
            }
            return type == VerificationType.Anchorage ? nsLayer.anchorageVerification.linst : 0;
        }

        private void DrawExistingLayer(Project.ExistingStructure es, Project.ExistingLayer layer, REB.Calculate.ESLayer esLayer, double cy)
        {
            if (!layer.active)
            {
                return;
            }
            if (layer.longitudinal.active)
            {
                DrawLongitudinal(esLayer.longitudinal.rebars, -existingLength, -es.coverToFrontFace);
            }
            if (layer.transverse.active)
            {
                double side = es.dimensions.width / 2 - layer.longitudinal.sideConcreteCover;
                foreach (REB.Calculate.Rebar rebar in esLayer.transverse.rebars)
                {
                    GL.Vertex3(P(rebar.coordinates.X, cy - side, rebar.coordinates.Z));
                    GL.Vertex3(P(rebar.coordinates.X, cy + side, rebar.coordinates.Z));
                }
            }
        }

        private void DrawLongitudinal(REB.Calculate.Rebar[] rebars, double fromX, double toX)
        {
            foreach (REB.Calculate.Rebar rebar in rebars)
            {
                GL.Vertex3(P(fromX, rebar.coordinates.Y, rebar.coordinates.Z));
                GL.Vertex3(P(toX, rebar.coordinates.Y, rebar.coordinates.Z));
            }
        }

        /// <summary>
        /// The loads at the new structure's end: the normal force along the bars, the shear force
        /// down onto the top face, the moment beside them (kN, kNm).
        /// </summary>
        private void DrawLoads(Base data, double t)
        {
            Vector3 end = P(newLength, 0, 0);
            Vector3 normalTip = P(newLength + arrowLength, 0, 0);
            Vector3 shearStart = P(newLength, 0, t / 2 + arrowLength);
            Vector3 shearTip = P(newLength, 0, t / 2);
            GL.LineWidth(2);
            GL.Color3(Color.FromArgb(25, 25, 225));
            GL.Begin(BeginMode.Lines);
            GL.Vertex3(end);
            GL.Vertex3(normalTip);
            GL.Vertex3(shearStart);
            GL.Vertex3(shearTip);
            GL.End();
            GL.LineWidth(1);
            GL.Color3(Color.White);

            AddLabel(new Label((decimal)data.loads.normalForce, "normalForce") { type = 1 }, normalTip, labelDistance, 90);
            AddLabel(new Label((decimal)data.loads.shearForce, "shearForce") { type = 1 }, shearStart, labelDistance, 0);
            AddLabel(new Label((decimal)data.loads.moment, "moment") { type = 1 }, P(newLength + arrowLength, 0, t / 2 + arrowLength), labelDistance, 90);
        }

        /// <summary>
        /// A dimension line from start to end, set off by labelDistance towards angle (degrees,
        /// in the horizontal plane), with its value as a label that can be clicked.
        /// </summary>
        private void Quote(Vector3 start, Vector3 end, int angle, string name, double value)
        {
            geometry.DrawQuote(start, end, labelDistance, "xz", angle);
            AddLabel(new Label((decimal)Math.Round(value), name), (start + end) / 2, labelDistance * 1.6f, angle);
        }

        private void AddLabel(Label label, Vector3 at, float distance, double angle)
        {
            label.SetLabelParameters(at.X, at.Y, at.Z, distance, camera.GetRadius(), angle, camera.GetTheta(), camera.GetPhi());
            orderedLabels.Add(label);
            pickingLabels.Add(label);
        }

        /// <summary>
        /// The eight corners of a block: the four of its bottom, then the four of its top.
        /// </summary>
        private Vector3[] Block(double x0, double x1, double y0, double y1, double z0, double z1)
        {
            Vector3[] corners = new Vector3[]
            {
                P(x0, y0, z0), P(x1, y0, z0), P(x1, y1, z0), P(x0, y1, z0),
                P(x0, y0, z1), P(x1, y0, z1), P(x1, y1, z1), P(x0, y1, z1)
            };
            geometry.DrawBorder(new List<Vector3> { corners[4], corners[5], corners[6], corners[7] }, new List<Vector3> { corners[0], corners[1], corners[2], corners[3] }, 0);
            return corners;
        }

        private static void DrawFaces(Vector3[] c, Color color)
        {
            int[][] faces = new int[][]
            {
                new[] { 0, 1, 2, 3 }, new[] { 4, 5, 6, 7 }, new[] { 0, 1, 5, 4 },
                new[] { 1, 2, 6, 5 }, new[] { 2, 3, 7, 6 }, new[] { 3, 0, 4, 7 }
            };
            GL.Color4(color);
            GL.Begin(BeginMode.Quads);
            foreach (int[] face in faces)
            {
                foreach (int i in face)
                {
                    GL.Vertex3(c[i]);
                }
            }
            GL.End();
        }

        /// <summary>
        /// The label of the last drawn frame under the mouse (mouseY from the bottom), or null.
        /// </summary>
        public Label clickOnLabel(int mouseX, int mouseY, Matrix4 viewMatrix, Matrix4 projectionMatrix, int screenWidth, int screenHeight)
        {
            if (pickingLabels == null)
            {
                return null;
            }
            foreach (Label label in pickingLabels)
            {
                Vector2 lt = label.Convert(label.topLeftPoint, viewMatrix, projectionMatrix, screenWidth, screenHeight);
                Vector2 br = label.Convert(label.btmRightPoint, viewMatrix, projectionMatrix, screenWidth, screenHeight);
                if (mouseX > Math.Min(lt.X, br.X) && mouseX < Math.Max(lt.X, br.X) && mouseY > Math.Min(lt.Y, br.Y) && mouseY < Math.Max(lt.Y, br.Y))
                {
                    return label;
                }
            }
            return null;
        }
    }
}
