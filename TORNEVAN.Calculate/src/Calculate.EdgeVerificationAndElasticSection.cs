/*
 * Computes anchor-group geometry and checks for a base plate: the mean hull side of chosen
 * anchors, a concrete edge shear resistance for one edge case and failure body, and an iterative
 * elastic analysis in which the plate bears only where compressed while the anchors carry the
 * rest. VerifySLE drives the analysis. ElasticCalculation and AnchorsCentroid set the reference
 * points xg, yg, xga and yga, and move the loads to the anchor centroid. Each pass then rebuilds
 * the compressed polygon from the deformation vector def.u, Calc_geometric_characteristics
 * integrates its properties, and CalcDefVector solves for a new def.u. Passes stop when
 * GetExitCondition judges the change in the vector norm small enough, and SectionsTensions then
 * writes vertex loads and anchor forces into finalData, so many class fields are shared state and
 * the call order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TORNEVAN.Data.Enums;
using TORNEVAN.Data;
using TORNEVAN.Project;

namespace TORNEVAN.Calculate
{
    public partial class Calculate : ICloneable
    {
        /// <summary>
        /// Returns the mean hull side of the anchors whose indices are given: each index selects
        /// coordinates from arm.x and arm.y, ConvexHull.convexhull keeps the outer points, and
        /// CalcExternalAnchorsSpacing divides the closed hull perimeter by its vertex count.
        /// </summary>
        public double CalcConvexHull(List<int> anchorsPoints)
        {
            var points = new Point[anchorsPoints.Count];

            for (var i = 0; i < anchorsPoints.Count; i++)
            {
                points[i] = new Point(arm.x[anchorsPoints[i]], arm.y[anchorsPoints[i]]);
            }

            var hull = ConvexHull.convexhull(points);

            return CalcExternalAnchorsSpacing(hull);
        }

        /// <summary>
        /// Funzione che determina il baricentro di un poligono
        /// </summary>
        /// <param name="pts">The points.</param>
        /// <returns>The <see cref="Point" />.</returns>
        public static Point centroid(Point[] pts)
        {
            // Takes the plain mean of the vertices, which for an irregular polygon generally
            // differs from the centroid of its area; with an empty array both sums stay 0 and the
            // division gives NaN.
            var n = pts.Length;
            double cx = 0, cy = 0;
            int i;

            for (i = 0; i < n; ++i)
            {
                cx += pts[i].x;
                cy += pts[i].y;
            }
            return new Point(cx/n, cy/n);
        }

        /// <summary>
        /// Funzione che determina l'area di un poligono
        /// </summary>
        /// <param name="pts">The points.</param>
        /// <returns>The <see cref="decimal" />.</returns>
        public static decimal area(Point[] pts)
        {
            // Splits the polygon into a fan of triangles about the vertex mean c, one per edge,
            // with the modulo closing the last edge back to vertex 0; the halved sum goes through
            // Math.Abs, so the result is nonnegative whatever the vertex order.
            int n = pts.Length;
            double area = 0;
            int i;
            Point c = centroid(pts);

            for (i = 0; i < n; ++i)
            {
                //triangle area from points
                area += Point.Area2(c, pts[i], pts[(i + 1) % n]);
            }

            return (decimal)Math.Abs(area / 2);
        }
        /// <summary>
        /// Calcolo dell'interasse delle personalizzazioni degli ancoranti presenti nel caso edge
        /// </summary>
        /// <param name="anchorspts">The anchors points.</param>
        /// <returns>The <see cref="double" />.</returns>
        private double CalcExternalAnchorsSpacing(Point[] anchorspts)
        {
            // Sums the open chain of consecutive segments, then adds the closing segment from the
            // last point back to the first, and divides that perimeter by the point count.
            // Example: a 100 by 100 square gives 400 / 4 = 100. A single point yields 0, and an
            // empty array fails at the closing index.
            var interasse = 0.0;
            for (var i = 0; i < anchorspts.Length - 1; i++)
            {
                interasse += Math.Sqrt(Math.Pow(Math.Abs(anchorspts[i + 1].x - anchorspts[i].x), 2) + Math.Pow(Math.Abs(anchorspts[i + 1].y - anchorspts[i].y), 2));
            }
            interasse += Math.Sqrt(Math.Pow(Math.Abs(anchorspts[anchorspts.Length - 1].x - anchorspts[0].x), 2) + Math.Pow(Math.Abs(anchorspts[anchorspts.Length - 1].y - anchorspts[0].y), 2));
            return interasse / anchorspts.Length;
        }

        /// <summary>
        /// Verifica allo spigolo da calcestruzzo
        /// </summary>
        /// <param name="edgeCaseCont">Indice del caso di bordo.</param>
        /// <param name="failBodyCont">Indice del corpo di rottura.</param>
        private ConcreteEdgeFailureValue ConcreteEdgeFailureVerification(int edgeCaseCont, int failBodyCont)
        {
            // Every intermediate factor is stored in returnValues alongside the design value,
            // while the utilization betasedge is written back into the failure body itself.
            var returnValues = new ConcreteEdgeFailureValue();
            returnValues.calculated = true;

            // With seismic design on, the reduction is 1 for a single anchor and 0.85 for a group;
            // otherwise alphaseis keeps whatever value the field already holds.
            if (localTornevanProject.Seismic.Enabled)
            {
                alphaseis = arm.numarm == 1 ? 1 : 0.85f;
            }
            returnValues.alphaseis = alphaseis;
            returnValues.alphagap = alphagap;

            // k1 is 2.4 for uncracked concrete and 1.7 for cracked concrete.
            double k1 = 2.4f;
            if (localTornevanProject.Concrete.Cracked)
            {
                k1 = 1.7f;
            }

            returnValues.k1 = k1;


            double temp;

            // Under Eurocode the length lf is capped at 12·dnom when dnom ≤ 24, otherwise at
            // max(8·dnom, 300). Example: dnom 16 with lf 250 gives lf 192. The field itself is
            // overwritten, so later code sees the capped value.
            if (localTornevanProject.Eurocode.enabled)
            {
                if (dnom <= 24 && lf > 12 * dnom)
                {
                    lf = 12 * dnom;
                }

                if (dnom > 24 && lf > Math.Max(8 * dnom, 300))
                {
                    lf = Math.Max(8 * dnom, 300);
                }
            }



            // These are the exponents applied below to dnom and to lf (or heff), and both shrink
            // as the edge distance c1 grows. Example: lf 100 with c1 400 gives alphatemp = 0.1·0.5
            // = 0.05.
            var alphatemp = 0.1f * Math.Pow(lf / finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].c1, 0.5);
            var alphaa = 0.1f * Math.Pow(dnom / finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].c1, 0.2f);

            temp = 1;

            // Fire exposure scales the basic resistance to 0.2 for a 120 minute duration and to
            // 0.25 for any other duration; without fire the factor stays 1.
            if (localTornevanProject.Fire.enabled)
            {
                if (localTornevanProject.Fire.duration == 120)
                {
                    temp = 0.2f;
                }
                else
                {
                    temp = 0.25f;
                }
            }
            double vrkct0;
            // The Eurocode form uses lf and the cylinder strength fck. The other form uses heff
            // and the cube strength fckcube. Both raise c1 to 1.5.
            if (localTornevanProject.Eurocode.enabled)
            {

                vrkct0 = temp * k1 * Math.Pow(dnom, alphatemp) * Math.Pow(lf, alphaa) * Math.Pow(fck, 0.5) *
                         Math.Pow(finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].c1, 1.5);
            }
            else
            {
                vrkct0 = temp * k1 * Math.Pow(dnom, alphatemp) * Math.Pow(heff, alphaa) * Math.Pow(fckcube, 0.5) *
                         Math.Pow(finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].c1, 1.5);
            }

            returnValues.v0rkc = vrkct0;

            var psisv = 1.0;

            // psisv lowers resistance when the side distance c2 is under 1.5·c1, as 0.7 +
            // 0.3·c2/(1.5·c1). Example: c1 100 and c2 75 give 0.7 + 0.3·0.5 = 0.85, and at c2 =
            // 1.5·c1 it reaches 1.
            if (finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].c2 < 1.5 * finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].c1)
            {
                psisv = 0.7f + 0.3f * finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].c2 / (1.5 * finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].c1);
            }

            returnValues.psisv = psisv;

            // psihv is √(1.5·c1 / H), held at a minimum of 1, so only members thinner than 1.5·c1
            // raise it. Example: c1 100 with H 100 gives √1.5 ≈ 1.22.
            var psihv = Math.Pow(1.5 * finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].c1 / H, 0.5);

            double psihva;
            if (psihv > 1)
            {
                psihva = psihv;
            }
            else
            {
                psihva = 1;
            }

            returnValues.psihv = psihva;

            var psialphav = 0.0;

            // For load angles above π/2 the factor stays at its upper value, 2 under Eurocode and
            // 2.5 otherwise. Up to π/2 it is 1/√(cos²α + (sin α / k)²) with that same k, which
            // gives 1 at α = 0 and exactly the upper value at π/2, so the two ranges meet.
            var psialphaVALUE = 2.5;
            if (localTornevanProject.Eurocode.enabled)
            {
                psialphaVALUE = 2;
            }

            if (finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].alphav <= (float)Math.PI / 2)
            {
                var alphav1 = Math.Cos(finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].alphav);
                var alphav2 = Math.Sin(finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].alphav);

                if (localTornevanProject.Eurocode.enabled)
                {
                    psialphav = Math.Pow(alphav1, 2) + Math.Pow(alphav2 / 2, 2);
                }
                else
                {
                    psialphav = Math.Pow(alphav1, 2) + Math.Pow(alphav2 / 2.5, 2);
                }
                psialphaVALUE = Math.Sqrt(1 / psialphav);
            }

            returnValues.psialphav = psialphaVALUE;

            // psiec1v is 1/(1 + 2·ev/(3·c1)), limited to at most 1. Example: ev 150 with c1 100
            // gives 1/(1 + 1) = 0.5, and ev 0 gives 1.
            var psiec1v = 1 / (1 + 2 * (finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].ev) / (3 * finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].c1));

            double psiec1vr;
            if (psiec1v < 1)
            {
                psiec1vr = psiec1v;
            }
            else
            {
                psiec1vr = 1;
            }

            returnValues.psiecv = psiec1vr;

            var psihrev = 1.0;

            // Edge reinforcement only counts in cracked concrete. Under Eurocode it gives 1.4 when
            // the spacing dist_st is at most 100 and at most 2·c1, else 1. Otherwise bars with dia
            // ≥ 12 give 1.4 at spacing up to 100 and 1.2 at wider spacing, while thinner bars
            // leave 1.
            if (localTornevanProject.Concrete.Cracked && localTornevanProject.Reinforcement.EdgeReinforcement)
            {
                if (localTornevanProject.Eurocode.enabled)
                {
                    if (dist_st <= 100 && dist_st <= 2.0 * finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].c1)
                    {
                        psihrev = 1.4f;
                    }
                    else
                    {
                        psihrev = 1;
                    }
                }
                else
                {
                    if (dist_st <= 100 && dia >= 12)
                    {
                        psihrev = 1.4f;
                    }
                    else if (dia >= 12)
                    {
                        psihrev = 1.2f;
                    }
                }
            }
            returnValues.psirev = psihrev;
            // The characteristic resistance is the basic value times the ratio of projected area
            // acv to reference area a0cv and times every factor above.
            var vrkc = vrkct0 * finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].acv * psisv * psihva * psialphaVALUE * psiec1vr * psihrev /
                       finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].a0cv;

            returnValues.vrkc = vrkc;
            returnValues.gammavrkc = gammavrkc;

            // Il calc seismico della snervatura è una verifica SLU (VEd,M)
            if (localTornevanProject.Seismic.Enabled)
            {
                // The seismic design value applies alphaseis and alphagap on top of the partial
                // factor gammavrkc; otherwise gammavrkc alone divides.
                returnValues.vrdc = vrkc / gammavrkc * alphaseis * alphagap;
            }
            else
            {
                returnValues.vrdc = vrkc / gammavrkc;
            }

            // The utilization divides the demand vsdg by vrkc·alphagap·alphaseis/gammavrkc, and it
            // uses both reduction fields whether or not seismic design is on.
            finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].betasedge =
                finalData.edgeCaseList[edgeCaseCont].shearFailBodyList[failBodyCont].vsdg * gammavrkc / (vrkc * alphagap * alphaseis);

            return returnValues;
        }

        /// <summary>
        /// Metodo che richiama tutta la verifica SLE
        /// </summary>
        /// <returns>True se il calcolo è andato a buon fine, altrimenti false.</returns>
        private bool GenericGeometryCalc()
        {
            // Only delegates, so its result is exactly that of VerifySLE.
            return VerifySLE();
        }

        /// <summary>
        /// Iterates toward def.u = [u0, u1, u2], where the value at a point is u0 + u1·(y − yg) +
        /// u2·(x − xg) and positive plate vertices form the compressed polygon. Returns false on a
        /// zero-area plate or a load CalcDefVector can't resolve. Under plate optimization it also
        /// returns false on a NaN norm or after 1000 passes; otherwise the pass limit throws a
        /// TimeoutException.
        /// </summary>
        private bool VerifySLE()
        {
            int i;

            double norma_ris;
            double norma = 1;

            // ReSharper disable RedundantAssignment
            var geo = new geometry_section();
            var geoA = new geometry_section();

            // ReSharper restore RedundantAssignment

            var tart = new polygon_section { x = new List<double>(), y = new List<double>() };
            var def = new deform();

            double exitCondition = 0.001f;

            // The start vector (1, 0, 0) puts every plate vertex on the positive side, so the
            // first pass uses the whole plate.
            def.u = new double[3];
            def.u[0] = 1;
            def.u[1] = 0;
            def.u[2] = 0;

            // With no axial force and no moments the start vector is zero instead.
            if (sollec.n == 0 && sollec.mx == 0 && sollec.my == 0)
            {
                def.u[0] = 0;
                def.u[1] = 0;
                def.u[2] = 0;
            }

            // Calcolo parametri geometrici iniziali GLOBALE con la sola piastra
            if (false == ElasticCalculation(poli)) return false;

            // Calcolo dei centroidi degli ancoranti

            AnchorsCentroid(arm);

            // specialCaseGeo is reset here and set again by Calc_geometric_characteristics in each
            // pass. loopCount feeds both the 1000-pass limit and the tolerance bands of
            // GetExitCondition.
            specialCaseGeo = false;
            loopCount = 0;
            // Inizio cicli di calcolo geometry
            do
            {
                // More than 1000 passes ends the analysis: it returns false under plate
                // optimization and throws a TimeoutException otherwise.
                if (loopCount > 1000)
                {
                    // Special case optimization
                    if (localTornevanProject.PlateOptimization.Active)
                    {
                        return false;
                    }

                    throw new TimeoutException("Stuck in geometry loop");
                }

                if (debugGeoMode)
                {
                    leoDebug = "\r\nID:" + anchorId + " Dim: " + anchorDim + " D: " + d + "\r\n";
                    leoDebug += "[CICLO " + loopCount + "]\r\n";
                }

                var compressedVertexList = new List<double>();
                // norma_ris keeps the previous pass's norm so the loop test can compare the two.
                norma_ris = norma;

                // Calcolo parametri geometrici parziali con la piastra e i distanziali 
                // se non siamo in una configurazione senza distanziali 
                if (localTornevanProject.Leverarm.Installation == 1 || localTornevanProject.Leverarm.Installation == 2)
                {
                    // For Installation 1 or 2 no plate polygon is built, and
                    // Calc_geometric_characteristics then counts only the anchors.
                    tart.numv = 0;
                }
                else
                {
                    // Calcolo della poligonale compressa

                    if (poli.traz)
                    {
                        tart = poli;
                    }

                    // The value at the last vertex is seeded first, so that at i = 0 the previous
                    // entry belongs to vertex j = numv − 1 and the closing edge is checked like
                    // every other edge.
                    compressedVertexList.Add(
                        def.u[0] + (poli.y[poli.numv - 1] - yg) * def.u[1] + (poli.x[poli.numv - 1] - xg) * def.u[2]);

                    tart = new polygon_section { x = new List<double>(), y = new List<double>() };

                    tart.numv = tart.x.Count;
                    tart.omog = poli.omog;
                    for (i = 0; i <= poli.numv - 1; i++)
                    {
                        int j = i - 1;
                        if (i == 0)
                        {
                            j = poli.numv - 1;
                        }

                        compressedVertexList.Add(def.u[0] + (poli.y[i] - yg) * def.u[1] + (poli.x[i] - xg) * def.u[2]);

                        // A sign change or a zero across edge j→i adds the zero point by linear
                        // interpolation, x_i − v_i·(x_i − x_j)/(v_i − v_j). Example: v_j = −1 at x
                        // 0 and v_i = 3 at x 4 give 4 − 3·4/4 = 1, which is where the field is 0.
                        if (compressedVertexList[compressedVertexList.Count - 2] * compressedVertexList[compressedVertexList.Count - 1] <= 0)
                        {
                            tart.x.Insert(tart.numv, poli.x[i] - compressedVertexList[compressedVertexList.Count - 1] * (poli.x[i] - poli.x[j]) / (compressedVertexList[compressedVertexList.Count - 1] - compressedVertexList[compressedVertexList.Count - 2]));
                            tart.y.Insert(tart.numv, poli.y[i] - compressedVertexList[compressedVertexList.Count - 1] * (poli.y[i] - poli.y[j]) / (compressedVertexList[compressedVertexList.Count - 1] - compressedVertexList[compressedVertexList.Count - 2]));
                            tart.numv += 1;
                        }
                        // Vertices with a strictly positive value become corners of the compressed
                        // polygon, kept in plate outline order.
                        if (compressedVertexList[compressedVertexList.Count - 1] > 0)
                        {
                            tart.x.Insert(tart.numv, poli.x[i]);
                            tart.y.Insert(tart.numv, poli.y[i]);
                            tart.numv += 1;
                        }
                    }
                }

                atLeastOneCompressedVertex = false;
                // Dropping the final entry removes the last vertex's second copy, leaving one
                // value per vertex with the seeded one first. Any value ≥ 0 then sets
                // atLeastOneCompressedVertex, which CalcDefVector reads.
                if (compressedVertexList.Count > 0)
                    compressedVertexList.RemoveAt(compressedVertexList.Count - 1);
                for (i = 0; i < compressedVertexList.Count; i++)
                {
                    if (compressedVertexList[i] >= 0)
                    {
                        atLeastOneCompressedVertex = true;
                        break;
                    }
                }


                // individuazione dei soli vertici compressi


                if (debugGeoMode)
                {
                    leoDebug += "Vertici polic = " + tart.numv + "\r\n";
                    for (i = 0; i < compressedVertexList.Count; i++)
                    {
                        leoDebug += "[" + i + "] = " + compressedVertexList[i] + "\r\n";
                    }
                }

                var fadeInApplied = false;
                // When compressionFlag is set and the plate has no compressed part, this pass
                // shifts u0 until some vertex turns positive instead of solving for a new vector.
                if (compressionFlag == true)
                {
                    if (tart.numv == 0 || atLeastOneCompressedVertex == false)
                    {
                        bool exceptionSameCoord = false;
                        tart = new polygon_section { x = new List<double>(), y = new List<double>() };
                        tart.numv = tart.x.Count;
                        tart.omog = poli.omog;

                        int indexMaxCompressedVertex = -1;
                        leoDebug += "***sono dentro al codice modificato dove aggiusto solo il vettore di deformazione [0]***\r\n";
                        // Starts from the largest vertex value and its differences to the two
                        // neighbouring entries, which are adjacent vertices because the list keeps
                        // cyclic order.
                        indexMaxCompressedVertex = compressedVertexList.IndexOf(compressedVertexList.Max());

                        double leftMinDelta = 0;

                        // controllo che il vertice positivo sia il primo della lista
                        // in caso sia così il vertice che lo segue potrebbe essere l'ultimo
                        // della figura
                        if (indexMaxCompressedVertex == 0)
                        {
                            leftMinDelta = compressedVertexList[compressedVertexList.Count - 1] -
                                           compressedVertexList[indexMaxCompressedVertex];
                        }
                        else
                        {
                            leftMinDelta = compressedVertexList[(indexMaxCompressedVertex - 1) % compressedVertexList.Count] - compressedVertexList[indexMaxCompressedVertex];
                        }
                        var rightMinDelta = compressedVertexList[(indexMaxCompressedVertex + 1) % compressedVertexList.Count] - compressedVertexList[indexMaxCompressedVertex];

                        double positiveMinDelta;
                        double negativeMinDelta;

                        // The smaller difference becomes the step. A zero step falls back to the
                        // larger difference, and then to the absolute largest value itself.
                        if (Math.Abs(leftMinDelta) < Math.Abs(rightMinDelta))
                        {
                            positiveMinDelta = Math.Abs(leftMinDelta);
                            negativeMinDelta = Math.Abs(rightMinDelta);
                        }
                        else
                        {
                            positiveMinDelta = Math.Abs(rightMinDelta);
                            negativeMinDelta = Math.Abs(leftMinDelta);
                        }

                        // controllo per evitare il mindelta a 0
                        if (positiveMinDelta == 0)
                            positiveMinDelta = negativeMinDelta;
                        if (positiveMinDelta == 0)
                            positiveMinDelta = Math.Abs(compressedVertexList[indexMaxCompressedVertex]);

                        // Example: neighbour differences −0.5 and −2 give a first step of 0.5 /
                        // 10000 = 0.00005.
                        positiveMinDelta /= 10000;

                        var currentFirstVertex = def.u[0];

                        bool fadeInLoopFoundMinDelta = false;
                        // Makes up to 101 attempts. Raising u0 by the step plus the largest
                        // value's magnitude lifts that vertex to exactly the step above zero when
                        // it was negative, and the polygon is rebuilt only if some vertex is then
                        // positive.
                        for (int fadeIn = 0; fadeIn <= 100; fadeIn++)
                        {
                            def.u[0] += positiveMinDelta + Math.Abs(compressedVertexList[indexMaxCompressedVertex]);

                            var tempCompressedVertexList = new List<double>();
                            var atLeastOnePositiveCompressedVertex = false;

                            for (i = 0; i <= poli.numv - 1; i++)
                            {
                                tempCompressedVertexList.Add(def.u[0] + (poli.y[i] - yg) * def.u[1] + (poli.x[i] - xg) * def.u[2]);
                                if (tempCompressedVertexList[i] > 0)
                                    atLeastOnePositiveCompressedVertex = true;
                            }

                            if (atLeastOnePositiveCompressedVertex)
                            {
                                // Calcolo della poligonale compressa
                                // aggiunto per il fadeIn

                                // tengo traccia dei punti da inserire per verificare se ci sono punti con stesse coordinate x,y
                                var pointsToInsert = new List<Tuple<double, double>>();

                                for (i = 0; i <= poli.numv - 1; i++)
                                {
                                    int j = i - 1;
                                    if (i == 0)
                                    {
                                        j = poli.numv - 1;
                                    }

                                    compressedVertexList.Add(def.u[0] + (poli.y[i] - yg) * def.u[1] + (poli.x[i] - xg) * def.u[2]);

                                    if (compressedVertexList[compressedVertexList.Count - 2] * compressedVertexList[compressedVertexList.Count - 1] <= 0)
                                    {
                                        tart.x.Insert(tart.numv, poli.x[i] - compressedVertexList[compressedVertexList.Count - 1] * (poli.x[i] - poli.x[j]) / (compressedVertexList[compressedVertexList.Count - 1] - compressedVertexList[compressedVertexList.Count - 2]));
                                        tart.y.Insert(tart.numv, poli.y[i] - compressedVertexList[compressedVertexList.Count - 1] * (poli.y[i] - poli.y[j]) / (compressedVertexList[compressedVertexList.Count - 1] - compressedVertexList[compressedVertexList.Count - 2]));
                                        // The zero points and corners added in this attempt are
                                        // also recorded, rounded to 5 decimals, for the duplicate
                                        // check below.
                                        pointsToInsert.Add(new Tuple<double, double>(Math.Round(tart.x[tart.numv], 5), Math.Round(tart.y[tart.numv], 5)));
                                        tart.numv += 1;

                                    }

                                    if (compressedVertexList[compressedVertexList.Count - 1] > 0)
                                    {
                                        tart.x.Insert(tart.numv, poli.x[i]);
                                        tart.y.Insert(tart.numv, poli.y[i]);
                                        pointsToInsert.Add(new Tuple<double, double>(Math.Round(tart.x[tart.numv], 5), Math.Round(tart.y[tart.numv], 5)));
                                        tart.numv += 1;
                                    }
                                }

                                //aggiunto anche condizione su duplicati punti
                                exceptionSameCoord = false;
                                // A repeated rounded pair means two corners coincide at this step,
                                // so the attempt is rejected.
                                var hs = new HashSet<Tuple<double, double>>();
                                foreach (var item in pointsToInsert)
                                {
                                    if (!hs.Add(item))
                                    {
                                        exceptionSameCoord = true;
                                    }
                                }
                                if (exceptionSameCoord == false)
                                {
                                    fadeInLoopFoundMinDelta = true;
                                    break;
                                }
                            }

                            // A rejected attempt restores u0 and tries a step ten times larger;
                            // after 101 failures the analysis throws.
                            positiveMinDelta *= 10;
                            def.u[0] = currentFirstVertex;
                        }

                        if (!fadeInLoopFoundMinDelta)
                        {
                            throw new Exception(
                                "mindelta not found after max iteration, can't continue with calc");
                        }

                        // Adding 1000 to the previous norm makes the end-of-pass difference about
                        // 1000, so the loop normally runs again and builds the polygon from the
                        // shifted vector.
                        norma_ris = Math.Sqrt(Math.Pow(def.u[0], 2) + Math.Pow(def.u[1], 2) + Math.Pow(def.u[2], 2)) + 1000;

                        fadeInApplied = true;
                    }
                }

                // In a normal pass geoA holds the anchors alone about their own centroid, and geo
                // holds the compressed polygon plus anchors about (xg, yg). CalcDefVector then
                // overwrites def.u in place.
                if (!fadeInApplied)
                {
                    // Calcolo parametri geometrici effettivi dell'intera sezione metallica con la piastra e i distanziali 
                    geoA = Calc_geometric_characteristics(tart, true);

                    // Calcolo delle caratteristiche della poligonale compressa 
                    geo = Calc_geometric_characteristics(tart, false);

                    if (!CalcDefVector(geo, geoA, def))
                    {
                        return false;
                    }
                }

                if (debugGeoMode)
                {
                    leoDebug += "\r\nVettore di deformazione:\r\n";
                    leoDebug += "[0] " + def.u[0] + "\r\n";
                    leoDebug += "[1] " + def.u[1] + "\r\n";
                    leoDebug += "[2] " + def.u[2] + "\r\n\r\n";
                }

                loopCount++;

                // Calcolo della norma del vettore deformazione ad ogni ciclo
                norma = Math.Sqrt(Math.Pow(def.u[0], 2) + Math.Pow(def.u[1], 2) + Math.Pow(def.u[2], 2));

                if (localTornevanProject.PlateOptimization.Active)
                {
                    // Without plate optimization a NaN norm makes the while test false, so the
                    // loop exits instead.
                    if (double.IsNaN(norma) || double.IsNaN(norma_ris))
                    {
                        return false;
                    }
                }

                // The first pass always continues, because GetExitCondition returns
                // double.MinValue when loopCount is 1.
                exitCondition = GetExitCondition(norma_ris, norma, loopCount);

                if (debugGeoMode)
                {
                    leoDebug += "|norma1-norma0| = " + Math.Abs(norma - norma_ris) + " <= " + exitCondition + "\r\n\r\n";
                    File.AppendAllText(geoTxtPath, leoDebug);
                }
            } while (Math.Abs(norma - norma_ris) > exitCondition);

            // Plate vertex loads and anchor forces are written to finalData only after
            // convergence.
            SectionsTensions(def);

            leoDebug = "";
            if (debugGeoMode)
            {
                for (i = 0; i < finalData.tensionLoadOnAnchor.Count; i++)
                {
                    leoDebug += "Tension on anchor [" + i + "] = " + finalData.tensionLoadOnAnchor[i] + "\r\n";
                }
                leoDebug += "********************************************************************************";

                File.AppendAllText(geoTxtPath, leoDebug);
            }
            return true;
        }

        /// <summary>
        /// Trova la condizione di uscita dal ciclo dello stato limite
        /// </summary>
        /// <param name="norma0">The norma0.</param>
        /// <param name="norma1">The norma1.</param>
        /// <param name="loopCount">The loop count.</param>
        /// <returns>The <see cref="double" />.</returns>
        double GetExitCondition(double norma0, double norma1, int loopCount)
        {
            // The tolerance grows with the pass count and with the size of the norms. c starts at
            // 100 up to pass 20, 1000 up to 30, 10000 up to 35, 100000 up to 40, and 10000000
            // beyond. It is then multiplied by 10 until it exceeds the smaller norm, and c/1000000
            // is returned.
            var i = 0;

            if (loopCount == 1)
            {
                // Any difference is larger than double.MinValue, which forces a second pass.
                return double.MinValue;
            }


            double minNorm;
            int c;

            if (loopCount <= 20)
            {
                c = 100;
            }
            else if (loopCount > 20 && loopCount <= 30)
            {
                c = 1000;
            }
            else if (loopCount > 30 && loopCount <= 35)
            {
                c = 10000;
            }
            else if (loopCount > 35 && loopCount <= 40)
            {
                c = 100000;
            }
            else
            {
                c = 10000000;
            }


            if (norma0 < norma1)
            {
                minNorm = norma0;
            }
            else
            {
                minNorm = norma1;
            }

            if (debugGeoMode)
            {
                leoDebug += "Norma minore: " + minNorm + "\n\r";
            }

            // Example: pass 5 with a smaller norm of 250. c = 100 is not above 250, so c becomes
            // 1000 and the tolerance is 0.001. A NaN norm never passes the test and runs out all
            // 1001 tries.
            do
            {
                i++;

                // Test on exit condition reached
                if (minNorm - c < 0)
                {
                    return c / 1000000.0;
                }

                c *= 10;
            }
            while (i <= 1000);

            // If no tolerance is found the analysis throws, except under plate optimization, which
            // gets a tolerance of 1.
            if (!localTornevanProject.PlateOptimization.Active)
            {
                throw new Exception("Exit condition not met, can't continue with calc");
            }

            Console.WriteLine("Get Exit condition: Exeption count overflow");
            return 1;
        }

        /// <summary>
        /// Solves the equilibrium system A·u0 + Sx·u1 + Sy·u2 = N, Sx·u0 + Ix·u1 + Ixy·u2 = Mx,
        /// Sy·u0 + Ixy·u1 + Iy·u2 = My, writing def.u in place. For Installation 1 or 2 it uses
        /// geoA with the loads moved to the anchor centroid (nsdda, msd1da, msd2da); otherwise it
        /// uses geo. Returns false when a degenerate section can't carry the applied moment.
        /// </summary>
        bool CalcDefVector(geometry_section geo, geometry_section geoA, deform def)
        {
            var det = geo.ix * geo.area - Math.Pow(geo.scx, 2);
            var det_a = geoA.ix * geoA.area - Math.Pow(geoA.scx, 2);

            // The degenerate cases are picked from geoA, the anchors alone, and only when no plate
            // vertex is compressed. Here ix = 0 with af nonzero means every anchor lies at y =
            // yga, so u1 is fixed at 0 and the 2×2 system in u0 and u2 is solved; a moment msd1da
            // about that line returns false.
            if (geoA.ix == 0 && geoA.iy != 0 && !atLeastOneCompressedVertex)
            {
                if (true == (localTornevanProject.Leverarm.Installation == 1 || localTornevanProject.Leverarm.Installation == 2))
                {
                    if (msd1da != 0)
                    {
                        return false;
                    }

                    def.u[2] = (msd2da - geoA.scy * nsdda / geoA.area) /
                               (geoA.iy - Math.Pow(geoA.scy, 2) / geoA.area);
                    def.u[1] = 0;
                    def.u[0] = (nsdda - geoA.scy * def.u[2]) / geoA.area;
                }
                else
                {
                    def.u[2] = (msd2d - geo.scy * nsdd / geo.area) / (geo.iy - Math.Pow(geo.scy, 2) / geo.area);
                    def.u[1] = 0;
                    def.u[0] = (nsdd - geo.scy * def.u[2]) / geo.area;
                }
            }
            else if (geoA.ix != 0 && geoA.iy == 0 && !atLeastOneCompressedVertex)
            {
                if (localTornevanProject.Leverarm.Installation == 1 || localTornevanProject.Leverarm.Installation == 2)
                {
                    if (msd2da != 0)
                    {
                        return false;
                    }

                    def.u[2] = 0;
                    def.u[1] = (msd1da - geoA.scx * nsdda / geoA.area) /
                               (geoA.ix - Math.Pow(geoA.scx, 2) / geoA.area);
                    def.u[0] = (nsdda - geoA.scx * def.u[1]) / geoA.area;
                }
                else
                {
                    def.u[2] = 0;
                    def.u[1] = (msd1d - geo.scx * nsdd / geo.area) / (geo.ix - Math.Pow(geo.scx, 2) / geo.area);
                    def.u[0] = (nsdd - geo.scx * def.u[1]) / geo.area;
                }
            }
            else if (geoA.ix == 0 && geoA.iy == 0 && !atLeastOneCompressedVertex)
            {
                // Tutti i vertici della poligonale sono compressi 

                if (localTornevanProject.Leverarm.Installation == 1 || localTornevanProject.Leverarm.Installation == 2)
                {
                    if (msd1da != 0 || msd2da != 0)
                    {
                        return false;
                    }

                    def.u[2] = 0;
                    def.u[1] = 0;
                    def.u[0] = nsdda / geoA.area;
                }
                else
                {
                    def.u[2] = 0;
                    def.u[1] = 0;
                    def.u[0] = nsdd / geo.area;
                }
            }
            else if (geoA.ix != 0 && geoA.iy != 0 && CompareCloseNumbers(Math.Pow(geoA.ixy, 2), geoA.ix * geoA.iy, 0.1f) && !atLeastOneCompressedVertex)
            {
                if (localTornevanProject.Leverarm.Installation == 1 || localTornevanProject.Leverarm.Installation == 2)
                {
                    if (msd2da != 0)
                    {
                        if (msd1da / msd2da != geoA.ixy / geoA.iy)
                        {
                            return false;
                        }
                    }
                    else if (msd2da == 0 && msd1da != 0)
                    {
                        return false;
                    }

                    def.u[2] = (msd1da - nsdda * geoA.scx / geoA.area) / ((geoA.ixy / geoA.iy) * geoA.ix + geoA.ixy -
                                                                          geoA.scx * geoA.scx * geoA.ixy / geoA.iy / geoA.area -
                                                                          geoA.scx * geoA.scy / geoA.area);
                    def.u[1] = geoA.ixy / geoA.iy * def.u[2];
                    def.u[0] = (nsdda - geoA.ixy / geoA.iy * geoA.scx * def.u[2] -
                                geoA.scy * def.u[2]) / geoA.area;
                }
                else
                {
                    def.u[2] = (msd1d - nsdd * geo.scx / geo.area) / ((geo.ixy / geo.iy) * geo.ix + geo.ixy -
                                                                      geo.scx * geo.scx * geo.ixy / geo.iy / geo.area -
                                                                      geo.scx * geo.scy / geo.area);
                    def.u[1] = geo.ixy / geo.iy * def.u[2];
                    def.u[0] = (nsdd - geo.ixy / geo.iy * geo.scx * def.u[2] -
                                geo.scy * def.u[2]) / geo.area;
                }
            }
            else
            {
                // General case by elimination: det_a and det are Ix·A − Sx², u2 is solved first,
                // then u1 from the second equation and u0 from the first. The plate branch reads
                // sollec.n, sollec.mx and sollec.my rather than nsdd, msd1d and msd2d.
                if (localTornevanProject.Leverarm.Installation == 1 || localTornevanProject.Leverarm.Installation == 2)
                {
                    def.u[2] = ((msd2da * geoA.area - nsdda * geoA.scy) * det_a -
                                (msd1da * geoA.area - nsdda * geoA.scx) * (geoA.ixy * geoA.area - geoA.scy * geoA.scx)) /
                               ((geoA.iy * geoA.area - geoA.scy * geoA.scy) * det_a - Math.Pow(geoA.ixy * geoA.area - geoA.scy * geoA.scx, 2));
                    def.u[1] =
                        ((msd1da * geoA.area - nsdda * geoA.scx) -
                         (geoA.ixy * geoA.area - geoA.scx * geoA.scy) *
                         def.u[2]) /
                        det_a;
                    def.u[0] = nsdda / geoA.area - def.u[1] * geoA.scx / geoA.area - def.u[2] * geoA.scy / geoA.area;
                }
                else
                {
                    def.u[2] = ((sollec.my * geo.area - sollec.n * geo.scy) * det -
                                (sollec.mx * geo.area - sollec.n * geo.scx) * (geo.ixy * geo.area - geo.scy * geo.scx)) /
                               ((geo.iy * geo.area - geo.scy * geo.scy) * det - Math.Pow(geo.ixy * geo.area - geo.scy * geo.scx, 2));
                    def.u[1] =
                        ((sollec.mx * geo.area - sollec.n * geo.scx) -
                         (geo.ixy * geo.area - geo.scx * geo.scy) *
                         def.u[2]) /
                        det;
                    def.u[0] = sollec.n / geo.area - def.u[1] * geo.scx / geo.area - def.u[2] * geo.scy / geo.area;
                }
            }

            return true;
        }

        /// <summary>
        /// Integrates the plate outline edge by edge, with each edge's differences truncated to
        /// significantDigits, to get its area times omog; resPoli stays local. A nonzero area sets
        /// the reference point xg, yg to the origin and returns true, while a zero area, including
        /// an empty outline, returns false.
        /// </summary>
        private bool ElasticCalculation(polygon_section inputPoligon)
        {
            int i;
            double Xrig, Yrig, C1, C2;
            var resPoli = new geometry_section { area = 0, scx = 0, scy = 0, ix = 0, iy = 0, ixy = 0 };

            for (i = 0; i <= inputPoligon.numv - 1; i++)
            {
                int j;
                if (i == inputPoligon.numv - 1)
                {
                    j = 0;
                }
                else
                {
                    j = i + 1;
                }

                Xrig = inputPoligon.x[j] - inputPoligon.x[i];
                Yrig = inputPoligon.y[j] - inputPoligon.y[i];
                C1 = inputPoligon.y[i];
                C2 = inputPoligon.x[i];

                Xrig = TruncateToSignificantDigits(Xrig, significantDigits);
                Yrig = TruncateToSignificantDigits(Yrig, significantDigits);

                // The edge term Xrig·(y_i + Yrig/2) is the trapezoid under that edge, and around a
                // closed outline the terms sum to the area, signed by vertex order. Example: the
                // unit square (0,0), (1,0), (1,1), (0,1) gives 0 + 0 − 1 + 0 = −1.
                resPoli.area += inputPoligon.omog * Xrig * (C1 + Yrig / 2);
                resPoli.scx += inputPoligon.omog * Xrig / 2 * (C1 * C1 + Yrig * Yrig / 3 + Yrig * C1);
                resPoli.scy -= inputPoligon.omog * Yrig / 2 * (C2 * C2 + Xrig * Xrig / 3 + Xrig * C2);

                resPoli.area = TruncateToSignificantDigits(resPoli.area, significantDigits);
                resPoli.scx = TruncateToSignificantDigits(resPoli.scx, significantDigits);
                resPoli.scy = TruncateToSignificantDigits(resPoli.scy, significantDigits);
            }

            if (resPoli.area != 0)
            {
                xg = 0;
                yg = 0;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets xga and yga to the mean anchor position rounded to 12 decimals and moves the loads
        /// there: the axial force is copied and each moment gains N times the offset between the
        /// two reference points. Example: nsdd 10, yg 0 and yga 50 give msd1da = msd1d − 500. With
        /// numarm 0 the means are NaN.
        /// </summary>
        private void AnchorsCentroid(armor_section arm)
        {
            int i;

            double sx, sy;
            sx = sy = 0;
            for (i = 0; i <= arm.numarm - 1; i++)
            {
                sx += arm.x[i];
                sy += arm.y[i];
            }

            var xg0 = sx / arm.numarm;
            var yg0 = sy / arm.numarm;

            xga = Math.Round(xg0, 12);
            yga = Math.Round(yg0, 12);

            nsdda = nsdd;
            msd1da = msd1d + nsdd * (yg - yga);
            msd2da = msd2d + nsdd * (xg - xga);
        }

        /// <summary>
        /// Returns area, first moments scx and scy, second moments ix, iy and ixy, the principal
        /// angle alfa and principal moments ia and ib. The forced call, and every call for
        /// Installation 1 or 2, counts only the anchors as point areas omogarm·af about (xga, yga),
        /// and a non-forced call there sets specialCaseGeo. Otherwise the polygon and the anchors
        /// are both taken about (xg, yg), and specialCaseGeo is cleared.
        /// </summary>
        private geometry_section Calc_geometric_characteristics(polygon_section inputPoligon, bool forzato)
        {
            int i;
            geometry_section ris_geo;

            ris_geo = new geometry_section { area = 0, scx = 0, scy = 0, ix = 0, iy = 0, ixy = 0 };

            // The non-short-circuit | still evaluates both bool operands and gives the same result
            // as ||.
            if ((localTornevanProject.Leverarm.Installation == 1 || localTornevanProject.Leverarm.Installation == 2) | forzato)
            {
                for (i = 0; i <= arm.numarm - 1; i++)
                {
                    // With af equal to 0 no anchor contributes, so the anchor-only model yields
                    // all zeros.
                    if (arm.af != 0)
                    {
                        ris_geo.area += arm.omogarm * arm.af;
                        ris_geo.scx += arm.omogarm * arm.af * (arm.y[i] - yga);
                        ris_geo.scy += arm.omogarm * arm.af * (arm.x[i] - xga);
                        ris_geo.ix += arm.omogarm * arm.af * Math.Pow(arm.y[i] - yga, 2);
                        ris_geo.iy += arm.omogarm * arm.af * Math.Pow(arm.x[i] - xga, 2);
                        ris_geo.ixy += arm.omogarm * arm.af * (arm.x[i] - xga) * (arm.y[i] - yga);
                    }
                }

                if (!forzato)
                {
                    specialCaseGeo = true;
                }
            }
            else
            {
                for (i = 0; i <= inputPoligon.numv - 1; i++)
                {
                    int j;
                    if (i == inputPoligon.numv - 1)
                    {
                        j = 0;
                    }
                    else
                    {
                        j = i + 1;
                    }

                    var Xrig = inputPoligon.x[j] - inputPoligon.x[i];
                    var Yrig = inputPoligon.y[j] - inputPoligon.y[i];
                    // Coordinates are taken relative to (xg, yg), and the area and first moment
                    // terms follow the edge-trapezoid scheme of ElasticCalculation, extended to
                    // ix, iy and ixy.
                    var C1 = inputPoligon.y[i] - yg;
                    var C2 = inputPoligon.x[i] - xg;

                    ris_geo.area += inputPoligon.omog * Xrig * (C1 + Yrig / 2);
                    ris_geo.scx += inputPoligon.omog * Xrig / 2 * (C1 * C1 + Yrig * Yrig / 3 + Yrig * C1);
                    ris_geo.scy -= inputPoligon.omog * Yrig / 2 * (C2 * C2 + Xrig * Xrig / 3 + Xrig * C2);
                    ris_geo.ix += inputPoligon.omog * Xrig / 3 * (Math.Pow(C1, 3) + C1 * Yrig * Yrig + 3 * C1 * C1 * Yrig / 2 + Math.Pow(Yrig, 3) / 4);
                    ris_geo.iy -= inputPoligon.omog * Yrig / 3 * (Math.Pow(C2, 3) + C2 * Xrig * Xrig + 3 * C2 * C2 * Xrig / 2 + Math.Pow(Xrig, 3) / 4);
                    ris_geo.ixy += inputPoligon.omog * Xrig * (C2 / 2 * (C1 * C1 + Yrig * Yrig / 3 + Yrig * C1) + Xrig / 2 * (C1 * C1 / 2 + Yrig * Yrig / 4 + 2 * Yrig * C1 / 3));
                }

                for (i = 0; i <= arm.numarm - 1; i++)
                {
                    if (arm.af != 0)
                    {
                        ris_geo.area += arm.omogarm * arm.af;
                        ris_geo.scx += arm.omogarm * arm.af * (arm.y[i] - yg);
                        ris_geo.scy += arm.omogarm * arm.af * (arm.x[i] - xg);
                        ris_geo.ix += arm.omogarm * arm.af * Math.Pow(arm.y[i] - yg, 2);
                        ris_geo.iy += arm.omogarm * arm.af * Math.Pow(arm.x[i] - xg, 2);
                        ris_geo.ixy += arm.omogarm * arm.af * (arm.x[i] - xg) * (arm.y[i] - yg);
                    }
                }

                specialCaseGeo = false;
            }

            // Truncating to significantDigits feeds the exact tests ix == 0 and iy == 0 in
            // CalcDefVector.
            ris_geo.area = TruncateToSignificantDigits(ris_geo.area, significantDigits);
            ris_geo.scx = TruncateToSignificantDigits(ris_geo.scx, significantDigits);
            ris_geo.scy = TruncateToSignificantDigits(ris_geo.scy, significantDigits);
            ris_geo.ix = TruncateToSignificantDigits(ris_geo.ix, significantDigits);
            ris_geo.iy = TruncateToSignificantDigits(ris_geo.iy, significantDigits);
            ris_geo.ixy = TruncateToSignificantDigits(ris_geo.ixy, significantDigits);
            // Calcolo dell'angolo sezione rispetto alla sua condizione di antisimmetria
            if (ris_geo.ix - ris_geo.iy != 0)
            {
                // alfa is ½·atan(−2·ixy/(ix − iy)); equal ix and iy give 0, and π/2 is added below
                // when ix < iy.
                ris_geo.alfa = Math.Atan(-2 * ris_geo.ixy / (ris_geo.ix - ris_geo.iy)) / 2;
            }
            else
            {
                ris_geo.alfa = 0;
            }

            if (ris_geo.ix < ris_geo.iy)
            {
                ris_geo.alfa += (float)Math.PI / 2;
            }

            // Calcolo dei momenti rispetto agli assi antisimmetrici
            ris_geo.ia = (ris_geo.ix + ris_geo.iy) / 2 +
                         Math.Sqrt(Math.Pow(ris_geo.ix - ris_geo.iy, 2) +
                         4 * Math.Pow(ris_geo.ixy, 2)) / 2;
            // ia and ib are (ix + iy)/2 ± √((ix − iy)² + 4·ixy²)/2, the larger and smaller
            // principal moments. Example: ix 300, iy 100 and ixy 0 give 300 and 100.
            ris_geo.ib = (ris_geo.ix + ris_geo.iy) / 2 - Math.Sqrt(Math.Pow(ris_geo.ix - ris_geo.iy, 2) +
                         4 * Math.Pow(ris_geo.ixy, 2)) / 2;

            ris_geo.ia = TruncateToSignificantDigits(ris_geo.ia, significantDigits);
            ris_geo.ib = TruncateToSignificantDigits(ris_geo.ib, significantDigits);

            return ris_geo;
        }

        /// <summary>
        /// Writes the converged results into finalData, appending to its lists and totals without
        /// clearing them here.
        /// </summary>
        private void SectionsTensions(deform def)
        {
            var omogtot = Math.Abs(poli.omog);

            for (var i = 0; i <= poli.numv - 1; i++)
            {
                // Each vertex value is the linear field times |omog|. It is stored when
                // nonnegative, or for every vertex when poli.traz is set.
                var tensionVertex = omogtot * (def.u[0] + def.u[1] * (poli.y[i] - yg) + def.u[2] * (poli.x[i] - xg));
                if (!(tensionVertex < 0) || poli.traz)
                {
                    finalData.loadOnPoliVertex.Add(tensionVertex);
                }
            }

            var isStandOf = InstallationUtility.IsStandOffWithOrWithoutClamping(localTornevanProject.Leverarm.Installation);

            // For stand-off installations the anchor forces are evaluated about the anchor
            // centroid (xga, yga), otherwise about (xg, yg).
            var xEval = isStandOf ? xga : xg;
            var yEval = isStandOf ? yga : yg;
            for (var i = 0; i <= arm.numarm - 1; i++)
            {
                var tension = CalculateTension(arm, def, xEval, yEval, i);
                // Positive tension goes to tensionLoadOnAnchor and ngsdtot. tensionForceOnAnchor
                // keeps the signed value for stand-off and the clipped one otherwise. Negative
                // values count as compression only for stand-off, where their magnitudes sum into
                // ngsd2tot.
                var anchorTension = tension > 0 ? tension : 0;
                var anchorCompre = isStandOf && tension < 0 ? tension : 0;  // Se aderente le verifiche sono in un dominio di compressione non ho trazione e non modifico le variabili delle forze
                finalData.tensionLoadOnAnchor.Add(anchorTension);
                finalData.tensionForceOnAnchor.Add(isStandOf ? tension : anchorTension);
                finalData.ngsdtot += anchorTension;

                if (isStandOf)
                {
                    finalData.ngsd2tot += Math.Abs(anchorCompre);
                }
            }

            // hasCompression is true only for a stand-off installation with at least one anchor in
            // compression.
            finalData.hasCompression = isStandOf && finalData.ngsd2tot > 0;
        }
    }
}
