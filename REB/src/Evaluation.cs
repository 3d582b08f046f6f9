/*
 * Runs the evaluation of a concrete section with upper and bottom layers of longitudinal bars, for
 * a new structure placed over an existing one. StartEvaluation calls four stages in a fixed order:
 * concrete data, vertex and bar coordinates, per-bar forces for the new structure, and the
 * transfer of those forces onto the existing bars. The force stage finds a linear field (a
 * constant term plus a slope along each axis) that balances the axial force and moment on the
 * compressed part of the polygon plus the bars. That part is found by clipping the polygon over
 * and over until the field settles. Shear is spread evenly over the bars, and a verification type
 * is chosen for each layer. The private methods pass nearly all intermediate values through static
 * fields, so TORNEVANVerifySLE must set them before the geometry, centroid and force helpers read
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using REB.Calculate;
using REB.Project;
using Rebar = REB.Calculate.Rebar;

using OutputManager;

namespace REB
{
    public static class Evaluation
    {
        #region Private fields

        /// <summary>
        /// Holds the design loads (n, mx, my). The general branch of CalcDefVector reads it, and
        /// TORNEVANVerifySLE replaces it on every run.
        /// </summary>
        private static ExternalSolicitation sollec = new ExternalSolicitation();
        /// <summary>
        /// Passed to TruncateToSignificantDigits, which multiplies by 10 * digits. A value of 20
        /// therefore truncates toward zero to multiples of 1/200.
        /// </summary>
        private static readonly int significantDigits = 20;
        /// <summary>
        /// Set inside the clipping loop when any vertex has a field value of zero or more. Both
        /// CalcDefVector variants read it to pick a branch, so it must be current before each
        /// solve.
        /// </summary>
        private static bool atLeastOneCompressedVertex;
        /// <summary>
        /// The "da" values are the loads moved to the bar centroid (xga, yga) by AnchorsCentroid.
        /// nsdd, msd1d and msd2d are the scaled loads, and xg, yg are the reference point for
        /// polygon and bar offsets.
        /// </summary>
        private static double msd1da, msd2da, nsdda, nsdd, msd1d, msd2d, xg, yg, xga, yga;
        private static PolygonSection poli;
        /// <summary>
        /// True when the bars alone cannot balance the anchor-shifted loads. While it is set, the
        /// loop pushes the field until at least one vertex is compressed.
        /// </summary>
        private static bool compressionFlag;
        private static double afUpper, afBottom;
        /// <summary>
        /// Ratio of the steel modulus to the concrete modulus, set by CalculateOmogarm. Each bar
        /// counts as omogarm * bar area in the geometry and the bar forces.
        /// </summary>
        private static double omogarm;
        /// <summary>
        /// References to the project data and the calculated data of the new structure's
        /// longitudinal layers. TORNEVANVerifySLE assigns them only for active layers, so the
        /// helpers read a layer only when its active count is non-zero.
        /// </summary>
        private static ReinforcementData projectReinforceUpper,
                                         projectReinforceBottom;

        private static Reinforcement    calcReinforceUpper,
                                        calcReinforceBottom;
        #endregion

        #region Private methods
        //metodo che verifica una sezione poligonale generica rettangolare in c.a.
        private static bool TORNEVANVerifySLE(REB.Calculate.Calculate calculate, bool upperActive, bool bottomActive)
        {
            // Starts as the previous norm of the field vector. At the top of each pass it is
            // copied into err, so convergence compares the norms of two passes in a row.
            double toll_betaM = 1;
            int i;
            double toll = 0.001;

            // These flags are static and carry over from earlier calls, so they are reset here.
            compressionFlag = false;
            atLeastOneCompressedVertex = false;

            // With neither layer active there are no bars to evaluate. The exception is caught and
            // logged by EvaluateNsdAndMsd.
            if (!upperActive && !bottomActive)
                throw new Exception(Helper.Helper.getWords("1176"));

            if (upperActive)
            {
                projectReinforceUpper = calculate.projectData.newStructure.upper.longitudinal;
                calcReinforceUpper = calculate.evaluationData.newStructure.upperLayer.longitudinal;
                // Area of one bar from its diameter. For example, a diameter of 16 gives π·256/4 ≈
                // 201.06. Every bar in the layer gets this same area.
                afUpper = Math.PI * Math.Pow(projectReinforceUpper.diameter, 2) / 4.0;
                calcReinforceUpper.af = afUpper;
            }

            if (bottomActive)
            {
                projectReinforceBottom = calculate.projectData.newStructure.bottom.longitudinal;
                calcReinforceBottom = calculate.evaluationData.newStructure.bottomLayer.longitudinal;
                afBottom = Math.PI * Math.Pow(projectReinforceBottom.diameter, 2) / 4.0;
                calcReinforceBottom.af = afBottom;
            }

            #region dichiarazioni

            // The polygon of the new structure. It is clipped on each pass and later supplies omog
            // and vertices to ElasticCalculation.
            poli = new PolygonSection(calculate.evaluationData.newStructure);

            // The axial force and moment change sign and are scaled by 1000 and 10^6 before use.
            // The second moment component is always zero here.
            nsdd = -calculate.projectData.loads.normalForce * 1000;

            msd1d = -calculate.projectData.loads.moment * Math.Pow(10, 6);
            msd2d = 0;
            sollec = new ExternalSolicitation(nsdd, msd1d, msd2d);

            // omogarm must be set before any geometry is built, because every bar term in
            // Calc_geometric_characteristics scales by it.
            CalculateOmogarm(calculate.projectData.existingStructure.strengthClass);

            // ciclo iterativo per aggiustare il vettore di deformazione (per ogni step va costruita una sezione virtuale)

            #endregion

            PolygonSection fakePoli = new PolygonSection();
            // The empty polygon and the zero vector feed the bars-only first solve. Its result
            // decides only compressionFlag and is otherwise discarded.
            double[] fakeDefVect = { 0.0, 0.0, 0.0 };

            //inizializzo il vettore di defofrmazione con innanzi tutto il comportamento considerando i fili paralleli alle barre di armatura
            fakePoli.numv = 0;

            // This first call computes the bar centroid and the shifted loads that the bars-only
            // solve below reads. yg and xg still hold whatever values they had before this run.
            AnchorsCentroid(upperActive, bottomActive);

            // The second argument is ignored, and the call always returns bars-only geometry about
            // the bar centroid.
            GeometrySection geo = Calc_geometric_characteristicsLA(fakePoli, false, upperActive, bottomActive);
            // A false result means the bars-only geometry cannot carry some moment component. The
            // loop then has to make sure part of the polygon is compressed.
            compressionFlag = !CalcDefVectorLA(geo, geo, fakeDefVect);

            GeometrySection geocm = new GeometrySection();

            PolygonSection polyOldi = new PolygonSection();
            polyOldi.x = new List<double>();
            polyOldi.y = new List<double>();

            double err;

            //realizzo il ciclo iterativo vero e proprio andando a ricercare tutto nuovamente nuovamente

            //utilizzabile dalla forza piu compressa finale
            double[] defNew = { 1, 0, 0 };
            // With all loads zero the starting field is all zeros. Otherwise it starts as a
            // uniform value of 1, so every vertex begins compressed.
            if (sollec.n == 0 && sollec.mx == 0 && sollec.my == 0)
            {
                defNew[0] = 0;
                defNew[1] = 0;
                defNew[2] = 0;
            }

            //simile in entrambe le armature
            if (!ElasticCalculation(poli))
                return false;

            //calcolo nuove caratteristiche geometriche basandomi sulle coordinate anchor	    
            AnchorsCentroid(upperActive, bottomActive);

            // Before the loop, ElasticCalculation sets xg and yg to zero and AnchorsCentroid runs
            // again. The shifted moments then use the centroid that the loop's offsets are
            // measured from.
            int loopCount = 0;
            do
            {
                //evito che il calcolo vada in tilt
                if (loopCount > 1000)
                    throw new TimeoutException("Stuck in geometry loop");

                // valVect first gets the field value at the last vertex, so the first edge (last
                // vertex to vertex 0) has a "previous" value to compare against.
                List<double> valVect = new List<double>();

                err = toll_betaM;

                //Se non sono parzializzato passo la sezione originale con vertici aggiornati
                if (poli.traz == true)
                    polyOldi = poli;

                //Altrimenti valto il primo spigolo compresso a distanza zero dall'asse neutro
                valVect.Add(defNew[0] + ((poli.y[poli.numv - 1] - yg) * defNew[1]) + ((poli.x[poli.numv - 1] - xg) * defNew[2]));

                // polyOldi is rebuilt on each pass as the clipped, compressed part of poli:
                // vertices with a positive value, plus points where an edge crosses zero.
                polyOldi = new PolygonSection();   //Creo una nuova poligonale vuota
                polyOldi.x = new List<double>();
                polyOldi.y = new List<double>();

                //creo la nuova sezione virtuale che evidenzia la zona compressa
                polyOldi.numv = polyOldi.x.Count;   //assegno il numeri di vertici alla nuova sezione
                polyOldi.omog = poli.omog;       //assegno l'omogeneizzazione alla nuova sezione

                // val is the index of the previous vertex and wraps to the last vertex when i is
                // 0. The edge poli[val] to poli[i] is tested for a sign change.
                for (i = 0; i <= poli.numv - 1; i++)
                {
                    int val = i - 1;
                    if (i == 0)
                        val = poli.numv - 1;
                    
                    //aggiungo il nuovo vettore di deformazione
                    valVect.Add(defNew[0] + ((poli.y[i] - yg) * defNew[1]) + ((poli.x[i] - xg) * defNew[2]));
                    
                    // A product of zero or less means the field changes sign along the edge, or
                    // touches zero at one end. A crossing point is then added before the vertex
                    // itself.
                    if (valVect[valVect.Count - 2] * valVect[valVect.Count - 1] <= 0)
                    {
                        // Linear interpolation to where the field is zero. For values 2 at the
                        // previous vertex and -2 at this one, the new point lies halfway along the
                        // edge.
                        polyOldi.x.Insert(polyOldi.numv, poli.x[i] - valVect[valVect.Count - 1] * (poli.x[i] - poli.x[val]) / (valVect[valVect.Count - 1] - valVect[valVect.Count - 2]));
                        polyOldi.y.Insert(polyOldi.numv, poli.y[i] - valVect[valVect.Count - 1] * (poli.y[i] - poli.y[val]) / (valVect[valVect.Count - 1] - valVect[valVect.Count - 2]));
                        polyOldi.numv = polyOldi.numv + 1;
                    }

                    // Only vertices with a strictly positive value are kept. A vertex at exactly
                    // zero enters only through the crossing point above.
                    if (valVect[valVect.Count - 1] > 0)
                    {
                        polyOldi.x.Insert(polyOldi.numv, poli.x[i]);
                        polyOldi.y.Insert(polyOldi.numv, poli.y[i]);
                        polyOldi.numv = polyOldi.numv + 1;
                    }
                }

                // Dropping the last entry leaves one value per vertex, starting with the last
                // vertex. The list is rotated by one place against poli but covers every vertex
                // once.
                atLeastOneCompressedVertex = false;
                if (valVect.Count > 0)
                    valVect.RemoveAt(valVect.Count - 1);

                // A value of zero also counts as compressed here, while clipping kept only
                // strictly positive vertices.
                for (i = 0; i < valVect.Count; i++)
                {
                    if (valVect[i] >= 0)
                    {
                        atLeastOneCompressedVertex = true;
                        break;
                    }
                }

                bool skipDefVector = false;
                // When compression is required and nothing is compressed, the constant term is
                // raised so the highest vertex goes just above zero, and that pass skips the
                // solve.
                if (compressionFlag)
                {
                    if (polyOldi.numv == 0 || !atLeastOneCompressedVertex)
                    {
                        int maxIndex = -1;

                        // The neighbours of the maximum are read with wrap-around. For example,
                        // with valVect = [-5, -3, -8, -6] the maximum is -3 at index 1, diff1 = -5
                        // - (-3) = -2 and diff2 = -8 - (-3) = -5.
                        maxIndex = valVect.IndexOf(valVect.Max<double>());

                        double diff1;
                        if (maxIndex == 0)
                            diff1 = valVect[valVect.Count - 1] - valVect[maxIndex];
                        else
                            diff1 = valVect[(maxIndex - 1) % valVect.Count] - valVect[maxIndex];

                        double diff2 = valVect[(maxIndex + 1) % valVect.Count] - valVect[maxIndex];

                        double absMin, absMax;
                        if (Math.Abs(diff1) < Math.Abs(diff2))
                        {
                            absMin = Math.Abs(diff1);
                            absMax = Math.Abs(diff2);
                        }
                        else
                        {
                            absMin = Math.Abs(diff2);
                            absMax = Math.Abs(diff1);
                        }

                        // If both neighbours equal the maximum, the smaller step falls back to the
                        // larger one, and then to the size of the maximum itself, so the step is
                        // not zero unless the whole field is zero.
                        if (absMin == 0)
                            absMin = absMax;

                        if (absMin == 0)
                            absMin = Math.Abs(valVect[maxIndex]);

                        // In the example, absMin = 2 becomes 0.002.
                        absMin /= 1000.0;

                        // Adding |max| + 0.002 lifts -3 to +0.002, so on the next pass the vertex
                        // at index 1 is compressed and polyOldi is no longer empty.
                        defNew[0] += absMin + Math.Abs(valVect[maxIndex]);

                        // err is set well above the new norm, so the exit test usually fails and
                        // one more pass runs with the shifted field.
                        err = Math.Sqrt(Math.Pow(defNew[0], 2) + Math.Pow(defNew[1], 2) + Math.Pow(defNew[2], 2)) + 1000;

                        skipDefVector = true;
                    }
                }

                if (!skipDefVector)
                {
                    // geocm is the bars-only geometry about the bar centroid. CalcDefVector uses
                    // it only to choose a branch, while the solve uses the compressed polygon plus
                    // bars about (xg, yg).
                    geocm = Calc_geometric_characteristics(polyOldi, true, upperActive, bottomActive);

                    // defNew is overwritten in place and becomes the starting field for the next
                    // clipping pass.
                    if (!CalcDefVector(Calc_geometric_characteristics(polyOldi, false, upperActive, bottomActive), geocm, defNew))
                        return false;
                }

                loopCount++;

                // The new norm is compared with err (the previous norm). The tolerance from
                // GetExitCondition grows with the size of the smaller norm and with the pass
                // count, so long runs loosen it.
                toll_betaM = Math.Sqrt(Math.Pow(defNew[0], 2) + Math.Pow(defNew[1], 2) + Math.Pow(defNew[2], 2));

                //trovo con questa funzione il valore limite con cui terminare il ciclo non è un valore di default ma un valore raggiunto perchè con dati asettici contraddistinti
                // dalla medesima sigla pdf, ottenevo valori iniziali del loop diversi causando il fallimento del calcolo uscendo dai limiti
                toll = GetExitCondition(err, toll_betaM, loopCount);

            }
            while (Math.Abs(toll_betaM - err) > toll);

            // The converged field is turned into a force for each bar. xg, yg, omogarm and the bar
            // areas must still hold this run's values.
            SectionsTensions(defNew, calculate, upperActive, bottomActive);

            return true;
        }
        /// <summary>
        /// Sets omogarm from the strength class: the concrete modulus is 9500 · (fck + 8)^(1/3),
        /// and the steel modulus is fixed at 210000. For example, fck = 25 gives 33^(1/3) ≈ 3.208,
        /// a concrete modulus of ≈ 30 475 and omogarm ≈ 6.89.
        /// </summary>
        private static void CalculateOmogarm(string strengthClass)
        {
            double fck = Helper.Helper.GetCylindricalResistanceFccyl(strengthClass);
            double Es = 210000;
            // The exponent 1/3f is a float literal, so the cube root uses the float value of one
            // third.
            double Ecm = 9500 * Math.Pow((fck + 8), 1 / 3f);

            omogarm = Es / Ecm;
        }
        /// <summary>
        /// Builds the loop's exit tolerance. It starts from a base that grows with the pass count,
        /// multiplies it by ten until it exceeds the smaller of the two norms, and returns it
        /// divided by 10^6. For example, at pass 5 with a smaller norm of 12 345 the steps go 100,
        /// 1000, 10 000, 100 000, giving 0.1.
        /// </summary>
        private static double GetExitCondition(double n0, double n1, int loopCount)
        {
            int i = 0;
            int maxStepNum = 100;
            double num;

		    // From pass 21 onward the starting base rises in stages up to 10^7. This makes the
		    // tolerance larger and lets the loop stop.
		    if(loopCount <= 20)
			    maxStepNum = 100;
		    else if(loopCount > 20 && loopCount <= 30)
			    maxStepNum = 1000;
		    else if(loopCount > 30 && loopCount <= 35)
			    maxStepNum = 10000;
		    else if(loopCount > 35 && loopCount <= 40)
			    maxStepNum = 100000;
		    else
			    maxStepNum = 10000000;

		    // Uses the smaller of the two norms, so a sudden jump in one of them does not widen
		    // the tolerance.
		    if(n0 < n1)
			    num = n0;
		    else
			    num = n1;

		    do
		    {
			    i++;
			    // A norm below 100 in the first 20 passes returns 0.0001. After 1001
			    // multiplications without success, the method throws.
			    if((num - maxStepNum) < 0)
				    return (double)maxStepNum / 1000000;

                maxStepNum *= 10;

            } while (i <= 1000);

            throw new Exception("Exit condition not met, can't continue with calc");
        }
        //metodo che trova le caratteristiche geometriche della sezione
        private static bool CalcDefVector(GeometrySection geo, GeometrySection geoA, double[] def)
        {
            // Solves for the field vector def (constant, slope along y, slope along x) so that
            // A·d0 + scx·d1 + scy·d2 = N, scx·d0 + ix·d1 + ixy·d2 = Mx and scy·d0 + ixy·d1 + iy·d2
            // = My. The branches use geoA, and the values used come from geo. Befta_1 is computed
            // here but only the LA variant uses its counterpart.
            double befta = (geo.ix * geo.area) - Math.Pow(geo.scx, 2);

            double Befta_1 = (geoA.ix * geoA.area) - Math.Pow(geoA.scx, 2);

            // i calcoli dipendono da alcune caratteristiche geometriche quali IX momento di inerzia baricentrico

            if (geoA.ix == 0 && geoA.iy != 0 && !atLeastOneCompressedVertex)
            {
                // With no spread along y in the bar geometry and no compressed vertex, d1 is held
                // at zero and only the x slope and the constant are solved.
                def[2] = (msd2d - (geo.scy * nsdd / geo.area)) / (geo.iy - (Math.Pow(geo.scy, 2) / geo.area));
                def[1] = 0;
                def[0] = (nsdd - (geo.scy * def[2])) / geo.area;
            }

            else if (geoA.ix != 0 && geoA.iy == 0 && !atLeastOneCompressedVertex)
            {
                def[2] = 0;
                def[1] = (msd1d - (geo.scx * nsdd / geo.area)) / (geo.ix - (Math.Pow(geo.scx, 2) / geo.area));
                def[0] = (nsdd - (geo.scx * def[1])) / geo.area;
            }
            else if (geoA.ix == 0 && geoA.iy == 0 && !atLeastOneCompressedVertex)
            {
                def[2] = 0;
                def[1] = 0;
                def[0] = (nsdd / geo.area);
            }
            else if (geoA.ix != 0 && geoA.iy != 0 && CompareCloseNumbers(Math.Pow(geoA.ixy, 2), (geoA.ix * geoA.iy), 0.1f) && !atLeastOneCompressedVertex)
            {
                // When ixy² is within 0.1% of ix·iy, the 3×3 system is near singular. d1 is tied
                // to d2 through ixy/iy and a reduced system is solved.
                def[2] = (msd1d - (nsdd * geo.scx / geo.area)) / ((geo.ixy / geo.iy * geo.ix) + geo.ixy - ((geo.scx * geo.scx) * (geo.ixy / geo.iy) / geo.area) - (geo.scx * geo.scy / geo.area));
                def[1] = geo.ixy / geo.iy * def[2];
                def[0] = (nsdd - (geo.ixy / geo.iy * geo.scx * def[2]) - (geo.scy * def[2])) / geo.area;
            }
            else
            {
                // The general case solves the full 3×3 system by elimination. befta and the
                // denominator are its 2×2 minors, and d0 is recovered last from the axial
                // equation.
                def[2] = ((((sollec.my * geo.area) - (sollec.n * geo.scy)) * befta) - (((sollec.mx * geo.area) - (sollec.n * geo.scx)) * ((geo.ixy * geo.area) - (geo.scy * geo.scx)))) / ((((geo.iy * geo.area) - (geo.scy * geo.scy)) * befta) - Math.Pow((geo.ixy * geo.area) - (geo.scy * geo.scx), 2));
                def[1] = (((sollec.mx * geo.area) - (sollec.n * geo.scx)) - (((geo.ixy * geo.area) - (geo.scx * geo.scy)) * def[2])) / befta;
                def[0] = (sollec.n / geo.area) - ((def[1] * geo.scx) / geo.area) - ((def[2] * geo.scy) / geo.area);
            }

            return true;
        }
        //metodo che trova le caratteristiche geometriche della sezione
        private static bool CalcDefVectorLA(GeometrySection geo, GeometrySection geoA, double[] def)
        {
            // Same solve as CalcDefVector but wholly on geoA, with the loads moved to the bar
            // centroid. It returns false, without touching def, when the bar geometry gives no
            // stiffness against a moment component that is non-zero.
            double Befta = (geo.ix * geo.area) - Math.Pow(geo.scx, 2);
            double Befta_1 = (geoA.ix * geoA.area) - Math.Pow(geoA.scx, 2);

            // i calcoli dipendono da alcune caratteristiche geometriche quali IX momento di inerzia baricentrico

            if (geoA.ix == 0 && geoA.iy != 0 && !atLeastOneCompressedVertex)
            {
                // Bars that lie on one horizontal line cannot resist the moment about that line,
                // so the case is reported as needing concrete.
                if (msd1da != 0)
                    return false;

                def[2] = (msd2da - (geoA.scy * nsdda / geoA.area)) / (geoA.iy - (Math.Pow(geoA.scy, 2) / geoA.area));
                def[1] = 0;
                def[0] = (nsdda - (geoA.scy * def[2])) / geoA.area;
            }

            else if (geoA.ix != 0 && geoA.iy == 0 && !atLeastOneCompressedVertex)
            {
                if (msd2da != 0)
                    return false;

                def[2] = 0;
                def[1] = (msd1da - (geoA.scx * nsdda / geoA.area)) / (geoA.ix - (Math.Pow(geoA.scx, 2) / geoA.area));
                def[0] = (nsdda - (geoA.scx * def[1])) / geoA.area;
            }
            else if (geoA.ix == 0 && geoA.iy == 0 && !atLeastOneCompressedVertex)
            {
                // With no spread in either direction, only a pure axial load can be balanced.
                if(msd1da != 0 || msd2da != 0)
                    return false;

                def[2] = 0;
                def[1] = 0;
                def[0] = (nsdda / geoA.area);
            }
            else if (geoA.ix != 0 && geoA.iy != 0 && CompareCloseNumbers(Math.Pow(geoA.ixy, 2), (geoA.ix * geoA.iy), 0.1f) && !atLeastOneCompressedVertex)
            {
                if (msd2da != 0)
                {
                    // In the near-singular case the moment components must be in the same ratio as
                    // ixy/iy. The doubles are compared for exact equality.
                    if ((msd1da / msd2da) != (geoA.ixy / geoA.iy))
                        return false;
                }
                else if (msd2da == 0 && msd1da != 0)
                    return false;
                   


                def[2] = (msd1da - (nsdda * geoA.scx / geoA.area)) / ((geoA.ixy / geoA.iy * geoA.ix) + geoA.ixy - ((geoA.scx * geoA.scx) * (geoA.ixy / geoA.iy) / geoA.area) - (geoA.scx * geoA.scy / geoA.area));
                def[1] = geoA.ixy / geoA.iy * def[2];
                def[0] = (nsdda - (geoA.ixy / geoA.iy * geoA.scx * def[2]) - (geoA.scy * def[2])) / geoA.area;
            }
            else
            {
                // Full 3×3 elimination as in the general case of CalcDefVector, using the
                // anchor-shifted loads nsdda, msd1da and msd2da.
                def[2] = ((((msd2da * geoA.area) - (nsdda * geoA.scy)) * Befta_1) - (((msd1da * geoA.area) - (nsdda * geoA.scx)) * ((geoA.ixy * geoA.area) - (geoA.scy * geoA.scx)))) / ((((geoA.iy * geoA.area) - (geoA.scy * geoA.scy)) * Befta_1) - Math.Pow((geoA.ixy * geoA.area) - (geoA.scy * geoA.scx), 2));
                def[1] = (((msd1da * geoA.area) - (nsdda * geoA.scx)) - (((geoA.ixy * geoA.area) - (geoA.scx * geoA.scy)) * def[2])) / Befta_1;
                def[0] = (nsdda / geoA.area) - ((def[1] * geoA.scx) / geoA.area) - ((def[2] * geoA.scy) / geoA.area);
            }
            return true;
        }
        //Metodo che realizza l'effettivo calcolo della poligonale
        private static bool ElasticCalculation(PolygonSection inputPoligon)
        {
            // Adds up the area and first moments of the polygon edge by edge, using the
            // closed-polygon formulas, each scaled by omog. The sign of the area follows the
            // direction in which the vertices run.
            int i, i1;
            double xi, yi, xi1, yi1;
            GeometrySection geoGlob = new GeometrySection();

            geoGlob.area = geoGlob.scx = geoGlob.scy = geoGlob.ix = geoGlob.iy = geoGlob.ixy = 0;

            for (i = 0; i <= inputPoligon.numv - 1; i++)
            {
                if (i == inputPoligon.numv - 1)
                    i1 = 0;
                else
                    i1 = i + 1;

                xi = inputPoligon.x[i1] - inputPoligon.x[i];
                yi = inputPoligon.y[i1] - inputPoligon.y[i];
                yi1 = inputPoligon.y[i];
                xi1 = inputPoligon.x[i];

                // Edge lengths and running totals are truncated to multiples of 1/200, so very
                // small polygons can sum to zero area.
                xi = TruncateToSignificantDigits(xi, significantDigits);
                yi = TruncateToSignificantDigits(yi, significantDigits);

                //Calcolo delle proprietà geometriche della sezione
                geoGlob.area += (inputPoligon.omog * xi * (yi1 + (yi / 2)));
                geoGlob.scx += (inputPoligon.omog * xi / 2 * (yi1 * yi1 + yi * yi / 3 + yi * yi1));
                geoGlob.scy -= (inputPoligon.omog * yi / 2 * (xi1 * xi1 + xi * xi / 3 + xi * xi1));

                geoGlob.area = TruncateToSignificantDigits(geoGlob.area, significantDigits);
                geoGlob.scx = TruncateToSignificantDigits(geoGlob.scx, significantDigits);
                geoGlob.scy = TruncateToSignificantDigits(geoGlob.scy, significantDigits);
            }

            // A non-zero area allows the iteration. xg and yg are then set to zero, so all later
            // offsets are measured from the polygon's coordinate origin, not from the centroid
            // just summed.
            if (geoGlob.area != 0)
            {
                xg = 0;
                yg = 0;
                return true;
            }

            return false;
        }
        //metodo che calcola il centroide degli ancoraggi
        private static void AnchorsCentroid(bool upperActive, bool bottomActive)
        {
            // Averages the coordinates of the active bars, mapping each bar's Y coordinate to x
            // and its Z coordinate to y. It then moves the loads to that point.
            int i;
            int nactiveTot = 0;
            double xSomma = 0,
                   ySomma = 0;

            if (upperActive)
            {
                int nactive = projectReinforceUpper.n;

                // Only the first n bars of each layer (n from the project data) are counted. The
                // layer's rebars array must hold at least that many.
                for (i = 0; i <= nactive - 1; i++)
                {
                    xSomma += calcReinforceUpper.rebars[i].coordinates.Y;
                    ySomma += calcReinforceUpper.rebars[i].coordinates.Z;
                }

                nactiveTot += nactive;
            }

            if (bottomActive)
            {
                int nactive = projectReinforceBottom.n;

                for (i = 0; i <= nactive - 1; i++)
                {
                    xSomma += calcReinforceBottom.rebars[i].coordinates.Y;
                    ySomma += calcReinforceBottom.rebars[i].coordinates.Z;
                }

                nactiveTot += nactive;
            }

            // If no bars are counted, the double division gives NaN or infinity instead of
            // throwing.
            xga = TruncateToSignificantDigits(xSomma, significantDigits) / nactiveTot;
            yga = TruncateToSignificantDigits(ySomma, significantDigits) / nactiveTot;

            nsdda = nsdd;
            // Moving the axial force from (xg, yg) to the bar centroid adds N times the offset.
            // For example, N = -1000 with yg - yga = -50 adds +50 000 to the first moment.
            msd1da = msd1d + (nsdd * (yg - yga));
            msd2da = msd2d + (nsdd * (xg - xga));
        }
        //Metodo che calcola le caratteristiche geometriche nella poligonale sulla quale effettuare il ciclo iterativo
        private static GeometrySection Calc_geometric_characteristics(PolygonSection inputPoligon, bool forzato, bool upperActive, bool bottomActive)
        {
            // When forzato is true, only the bars are summed, about the bar centroid (xga, yga).
            // When it is false, the polygon (scaled by omog) and the bars are summed about (xg,
            // yg). Either way each bar counts as omogarm · bar area at its Y (x) and Z (y)
            // position.
            int i, i1;
            double xi, yi, xic, yic;
            GeometrySection geo = new GeometrySection();

            geo.area = geo.scx = geo.scy = geo.ix = geo.iy = geo.ixy = 0;

            int nactiveUpper = upperActive ? projectReinforceUpper.n : 0;
            int nactiveBottom = bottomActive ? projectReinforceBottom.n : 0;


            // The bars-only geometry decides which CalcDefVector branch applies, for example
            // whether ix is zero because every bar lies at the same height.
            if (forzato)
            {
                for (i = 0; i <= nactiveUpper - 1; i++)
                {
                    //ARMATURA SUPERIORE
                    if (afUpper != 0)
                    {
                        geo.area += (omogarm * afUpper);
                        geo.scx += (omogarm * afUpper * ((calcReinforceUpper.rebars[i].coordinates.Z) - yga));
                        geo.scy += (omogarm * afUpper * ((calcReinforceUpper.rebars[i].coordinates.Y) - xga));
                        geo.ix += (omogarm * afUpper * (Math.Pow((calcReinforceUpper.rebars[i].coordinates.Z) - yga, 2)));
                        geo.iy += (omogarm * afUpper * (Math.Pow((calcReinforceUpper.rebars[i].coordinates.Y) - xga, 2)));
                        geo.ixy += (omogarm * afUpper * ((calcReinforceUpper.rebars[i].coordinates.Y) - xga) * ((calcReinforceUpper.rebars[i].coordinates.Z) - yga));
                    }
                }

                for (i = 0; i <= nactiveBottom - 1; i++)
                {
                    //ARMATURA INFERIORE
                    if (afBottom != 0)
                    {
                        geo.area += (omogarm * afBottom);
                        geo.scx += (omogarm * afBottom * ((calcReinforceBottom.rebars[i].coordinates.Z) - yga));
                        geo.scy += (omogarm * afBottom * ((calcReinforceBottom.rebars[i].coordinates.Y) - xga));
                        geo.ix += (omogarm * afBottom * (Math.Pow((calcReinforceBottom.rebars[i].coordinates.Z) - yga, 2)));
                        geo.iy += (omogarm * afBottom * (Math.Pow((calcReinforceBottom.rebars[i].coordinates.Y) - xga, 2)));
                        geo.ixy += (omogarm * afBottom * ((calcReinforceBottom.rebars[i].coordinates.Y) - xga) * ((calcReinforceBottom.rebars[i].coordinates.Z) - yga));
                    }
                }

            }
            else
            {
                // Each edge adds its share of area, first moments, second moments and product
                // moment by Green's theorem, with coordinates taken relative to (xg, yg).
                for (i = 0; i <= inputPoligon.numv - 1; i++)
                {
                    //Parametri geometrici della sezione**********************************

                    if (i == inputPoligon.numv - 1)
                        i1 = 0;
                    else
                        i1 = i + 1;

                    xi = inputPoligon.x[i1] - inputPoligon.x[i];
                    yi = inputPoligon.y[i1] - inputPoligon.y[i];
                    yic = inputPoligon.y[i] - yg;
                    xic = inputPoligon.x[i] - xg;

                    geo.area += (inputPoligon.omog * xi * (yic + (yi / 2)));
                    geo.scx += (inputPoligon.omog * xi / 2 * (yic * yic + yi * yi / 3 + yi * yic));
                    geo.scy -= (inputPoligon.omog * yi / 2 * (xic * xic + xi * xi / 3 + xi * xic));

                    geo.ix += (inputPoligon.omog * xi / 3 * (Math.Pow(yic, 3) + (yic * yi * yi) + (3 * yic * yic * yi / 2) + (Math.Pow(yi, 3) / 4)));
                    geo.iy -= (inputPoligon.omog * yi / 3 * (Math.Pow(xic, 3) + (xic * xi * xi) + (3 * xic * xic * xi / 2) + (Math.Pow(xi, 3) / 4)));
                    geo.ixy += (inputPoligon.omog * xi * ((xic / 2) * (yic * yic + yi * yi / 3 + yi * yic) + (xi / 2) * (yic * yic / 2 + yi * yi / 4 + 2 * yi * yic / 3)));
                }

                for (i = 0; i <= nactiveUpper - 1; i++)
                {
                    if (afUpper != 0)
                    {
                        geo.area += (omogarm * afUpper);
                        geo.scx += (omogarm * afUpper * ((calcReinforceUpper.rebars[i].coordinates.Z) - yg));
                        geo.scy += (omogarm * afUpper * ((calcReinforceUpper.rebars[i].coordinates.Y) - xg));
                        geo.ix += (omogarm * afUpper * (Math.Pow((calcReinforceUpper.rebars[i].coordinates.Z) - yg, 2)));
                        geo.iy += (omogarm * afUpper * (Math.Pow((calcReinforceUpper.rebars[i].coordinates.Y) - xg, 2)));
                        geo.ixy += (omogarm * afUpper * ((calcReinforceUpper.rebars[i].coordinates.Y) - xg) * ((calcReinforceUpper.rebars[i].coordinates.Z) - yg));
                    }
                }

                for (i = 0; i <= nactiveBottom - 1; i++)
                {
                    if (afBottom != 0)
                    {
                        geo.area += (omogarm * afBottom);
                        geo.scx += (omogarm * afBottom * ((calcReinforceBottom.rebars[i].coordinates.Z) - yg));
                        geo.scy += (omogarm * afBottom * ((calcReinforceBottom.rebars[i].coordinates.Y) - xg));
                        geo.ix += (omogarm * afBottom * (Math.Pow((calcReinforceBottom.rebars[i].coordinates.Z) - yg, 2)));
                        geo.iy += (omogarm * afBottom * (Math.Pow((calcReinforceBottom.rebars[i].coordinates.Y) - xg, 2)));
                        geo.ixy += (omogarm * afBottom * ((calcReinforceBottom.rebars[i].coordinates.Y) - xg) * ((calcReinforceBottom.rebars[i].coordinates.Z) - yg));
                    }
                }
            }

            geo.area =      TruncateToSignificantDigits(geo.area, significantDigits);
            geo.scx =       TruncateToSignificantDigits(geo.scx, significantDigits);
            geo.scy =       TruncateToSignificantDigits(geo.scy, significantDigits);
            geo.ix =        TruncateToSignificantDigits(geo.ix, significantDigits);
            geo.iy =        TruncateToSignificantDigits(geo.iy, significantDigits);
            geo.ixy =       TruncateToSignificantDigits(geo.ixy, significantDigits);

            // Principal axis angle from tan 2α = -2·ixy / (ix - iy). When ix equals iy the angle
            // is taken as zero.
            if (geo.ix - geo.iy != 0)
                geo.alfa = Math.Atan(-2.0 * geo.ixy / (geo.ix - geo.iy)) / 2.0;
            else
                geo.alfa = 0.0;

            // The π/2 is cast to float before it is added.
            if (geo.ix < geo.iy)
                geo.alfa += (float)(Math.PI / 2d);

            geo.ia = ((geo.ix + geo.iy) / 2.0) + Math.Sqrt(Math.Pow(geo.ix - geo.iy, 2)) + 4.0 * Math.Pow(geo.ixy, 2) / 2.0;
            geo.ib = ((geo.ix + geo.iy) / 2.0) - Math.Sqrt(Math.Pow(geo.ix - geo.iy, 2)) + 4.0 * Math.Pow(geo.ixy, 2) / 2.0;

            geo.ia = TruncateToSignificantDigits(geo.ia, significantDigits);
            geo.ib = TruncateToSignificantDigits(geo.ib, significantDigits);

            return geo;
        }
        //Metodo che calcola le caratteristiche geometriche nella poligonale sulla quale effettuare il ciclo LA
        private static GeometrySection Calc_geometric_characteristicsLA(PolygonSection fakePoli, bool forzato, bool upperActive, bool bottomActive)
        {
            // The forzato argument is not passed on, so this always returns bars-only geometry
            // about the bar centroid.
            return Calc_geometric_characteristics(fakePoli, true, upperActive, bottomActive);
        }
        //Metodo che calcola le tensioni nelle sole barre che partecipando al conglomerato delle armature
        private static void SectionsTensions(double[] def, REB.Calculate.Calculate calculate, bool upperActive, bool bottomActive)
        {
            // Bar force = omogarm · field value at the bar · (-bar area). The sign is reversed, so
            // a positive (compressed) field value gives a negative bar force.
            double absPolyomog =        Math.Abs(poli.omog);

            int i;
            int nactiveUpper = upperActive ? projectReinforceUpper.n : 0;
            int nactiveBottom = bottomActive ? projectReinforceBottom.n : 0;

            double tens;
            for (i = 0; i <= nactiveUpper - 1; i++)
            {
                // Bar offsets are measured from (xg, yg), the same point CalcDefVector solved
                // about, so the field is read in the frame it was built in.
                tens = omogarm * (def[0] + (def[1] * (calcReinforceUpper.rebars[i].coordinates.Z - yg)) + (def[2] * (calcReinforceUpper.rebars[i].coordinates.Y - xg)));
                tens = tens * (-afUpper);

                // A field that failed to converge into finite numbers gives a force of 0 instead
                // of NaN or infinity.
                if (Double.IsNaN(tens) || Double.IsInfinity(tens))
                    tens = 0d;

                calcReinforceUpper.rebars[i].tensacp = tens;
            }

            for (i = 0; i <= nactiveBottom - 1; i++)
            {
                tens = omogarm * (def[0] + (def[1] * (calcReinforceBottom.rebars[i].coordinates.Z - yg)) + (def[2] * (calcReinforceBottom.rebars[i].coordinates.Y - xg)));
                tens = tens * (-afBottom);

                if (Double.IsNaN(tens) || Double.IsInfinity(tens))
                    tens = 0d;

                calcReinforceBottom.rebars[i].tensacp = tens;
            }
        }
        /// <summary>
        /// Multiplies by 10 * digits (200 for 20), truncates toward zero and divides back. For
        /// example, 1.2345 → 246.9 → 246 → 1.23. Negative values also move toward zero.
        /// </summary>
        private static double TruncateToSignificantDigits(double d, int digits)
        {
            return Math.Truncate(d * 10 * digits) / (10 * digits);
        }

        /// <summary>
        /// maxVariance is a percentage. With 0.1 the band is ±0.1% of the larger number: 1000 and
        /// 999.5 match, while 1000 and 998 do not.
        /// </summary>
        private static bool CompareCloseNumbers(double num1, double num2, double maxVariance)
        {
            maxVariance /= 100;

            double plusVariance,
                   max, min;

            if (num1 > num2)
            {
                max = num1;
                min = num2;
            }
            else
            {
                max = num2;
                min = num1;
            }

            plusVariance = max + (max * maxVariance);

            if (((max - (max * maxVariance)) <= min) && (plusVariance >= min))
                return true;
            
            return false;
        }

        /// <summary>
        /// Delegates to the existing structure's own concrete evaluation, which must run before the
        /// coordinate stage.
        /// </summary>
        private static void EvaluateConcreteData(REB.Project.Base projectData, REB.Calculate.Calculate calculate)
        {
            calculate.evaluationData.existingStructure.EvaluateConcreteData(projectData.existingStructure);
        }
        /// <summary>
        /// Vertices come first, then bar coordinates, then cover. TORNEVANVerifySLE later reads the
        /// vertices (through PolygonSection) and each bar's Y and Z.
        /// </summary>
        private static void EvaluateCoordinates(REB.Project.Base projectData, REB.Calculate.Calculate calculate)
        {
            OutputManager.OutputManager.AddMessage(Level.INFO, "Start vertex evaluation");
            EvaluateVertex(projectData, calculate);

            OutputManager.OutputManager.AddMessage(Level.INFO, "Start rebars coordinates evaluation");
            EvaluateRebarsCoordinates(projectData, calculate);

            OutputManager.OutputManager.AddMessage(Level.INFO, "Start concrete cover evaluation");
            EvaluateConcreteCover(projectData, calculate);
        }
        /// <summary>
        /// The new and existing structures each get their vertices from their own width and
        /// thickness.
        /// </summary>
        private static void EvaluateVertex(REB.Project.Base projectData, REB.Calculate.Calculate calculate)
        {
            calculate.evaluationData.newStructure.EvaluateVertex
                (
                    projectData.newStructure.dimensions.width, 
                    projectData.newStructure.dimensions.thickness
                );

            calculate.evaluationData.existingStructure.EvaluateVertex
                (
                    projectData.existingStructure.dimensions.width, 
                    projectData.existingStructure.dimensions.thickness
                );
        }
        private static void EvaluateRebarsCoordinates(REB.Project.Base projectData, REB.Calculate.Calculate calculate)
        {
            calculate.evaluationData.newStructure.EvaluateCoordinates(projectData);
            calculate.evaluationData.existingStructure.EvaluateCoordinates(projectData);
        }
        private static void EvaluateConcreteCover(REB.Project.Base projectData, REB.Calculate.Calculate calculate)
        {
            calculate.evaluationData.newStructure.EvaluateConcreteCover(projectData);
            calculate.evaluationData.existingStructure.EvaluateConcreteCover(projectData);
        }
        /// <summary>
        /// Decides how many existing bars share the new structure's forces, then picks a
        /// distribution routine from which loads are non-zero. Both layer types start as CASE11,
        /// and a routine may keep that value.
        /// </summary>
        private static void EvaluateTensionDistribution(REB.Project.Base projectData, REB.Calculate.Calculate calculate)
        {
            // calcolo numero di barre dei calcoli attive

            // sopra
            double projectbarSpacingUpper = projectData.existingStructure.upper.longitudinal.ss,
                   projectWidth = projectData.newStructure.dimensions.width;

            // Count = ceil(new width / existing spacing), capped at the number of existing bars.
            // For example, a width of 1000 with spacing 150 gives 6.67 → 7, and with only 5
            // existing bars it stays 5.
            int existinNactiveUpper = (int)(Math.Ceiling(projectWidth / projectbarSpacingUpper));
            if (existinNactiveUpper > calculate.evaluationData.existingStructure.upperLayer.longitudinal.rebars.Length)
                existinNactiveUpper = calculate.evaluationData.existingStructure.upperLayer.longitudinal.rebars.Length;

            calculate.evaluationData.existingStructure.upperLayer.nactive = existinNactiveUpper;

            // sotto
            // valoreCalcoli = min(rebarSignificativo, rebarReale)
            double projectbarSpacingBottom = projectData.existingStructure.bottom.longitudinal.ss;

            int existinNactiveBottom = (int)Math.Ceiling(projectWidth / projectbarSpacingBottom);
            if (existinNactiveBottom > calculate.evaluationData.existingStructure.bottomLayer.longitudinal.rebars.Length)
                existinNactiveBottom = calculate.evaluationData.existingStructure.bottomLayer.longitudinal.rebars.Length;

            calculate.evaluationData.existingStructure.bottomLayer.nactive = existinNactiveBottom;

            calculate.evaluationData.verificationTypeUpper = 
                calculate.evaluationData.verificationTypeBottom = VerificationType.CASE11;

            double tsdValue = projectData.loads.shearForce,
                msdValue = projectData.loads.moment,
                nsdValue = projectData.loads.normalForce;

            OutputManager.OutputManager.AddMessage(Level.INFO, "Start Tension distribution evaluation");

            // Shear alone, axial or moment alone, or both. When all three loads are zero, WKD goes
            // down the axial/moment path and any other method becomes the special case.
            if (tsdValue != 0 && msdValue == 0 && nsdValue == 0)
            {
                OutputManager.OutputManager.AddMessage(Level.INFO, "Start Shear only tension distribution evaluation");
                EvaluateShearOnlyTension(projectData, calculate);
            }
            else if (((msdValue != 0) || (nsdValue != 0)) && tsdValue == 0)
            {
                OutputManager.OutputManager.AddMessage(Level.INFO, "Start Normal only tension distribution evaluation");
                EvaluateNormalOnlyTension(projectData, calculate);
            }
            else if ((msdValue != 0 || nsdValue != 0)
                      && tsdValue != 0)
            {
                OutputManager.OutputManager.AddMessage(Level.INFO, "Start all tension distribution evaluation");
                EvaluateAllTension(projectData, calculate);
            }
            else if (projectData.designMethod == DesignMethod.WKD)
            {
                OutputManager.OutputManager.AddMessage(Level.INFO, "Start Normal only tension distribution evaluation");
                EvaluateNormalOnlyTension(projectData, calculate);
            }
            else
            {
                OutputManager.OutputManager.AddMessage(Level.INFO, "Start special case tension distribution evaluation");
                EvaluateSpecialCaseTension(projectData, calculate);
            }
        }

        #region Evaluate tension
        /// <summary>
        /// Acts only when both new layers are active. Otherwise both layer types stay CASE11. For
        /// each layer, the new bars' shear is spread over the existing bars when the existing layer
        /// is active.
        /// </summary>
        private static void EvaluateShearOnlyTension(REB.Project.Base projectData, REB.Calculate.Calculate calculate)
        {
            if (projectData.newStructure.upper.active &&
                projectData.newStructure.bottom.active)
            {
                Rebar[] rebarsES, rebarsNS;

                int nactive;

                // ***upper
                nactive = calculate.evaluationData.existingStructure.upperLayer.nactive;
                rebarsES = calculate.evaluationData.existingStructure.upperLayer.longitudinal.rebars;
                rebarsNS = calculate.evaluationData.newStructure.upperLayer.longitudinal.rebars;

                if (projectData.existingStructure.upper.active)
                {
                    EvaluateTensionTransmission(true, false, rebarsES, rebarsNS, nactive);

                    // Outside STATIC_TEST, a required verification gives ANKERAGE. Otherwise the
                    // layer becomes CASE12.
                    if (!projectData.applicationType.Equals(ApplicationType.STATIC_TEST)
                        && projectData.existingStructure.verificationRequired)
                    {
                        calculate.evaluationData.verificationTypeUpper = VerificationType.ANKERAGE;
                    }
                    else
                        calculate.evaluationData.verificationTypeUpper = VerificationType.CASE12;
                }
                else {
                    calculate.evaluationData.verificationTypeUpper = VerificationType.CASE12;
                }

                // ***bottom
                nactive = calculate.evaluationData.existingStructure.bottomLayer.nactive;
                rebarsES = calculate.evaluationData.existingStructure.bottomLayer.longitudinal.rebars;
                rebarsNS = calculate.evaluationData.newStructure.bottomLayer.longitudinal.rebars;

                if (projectData.existingStructure.bottom.active)
                {
                    EvaluateTensionTransmission(true, false, rebarsES, rebarsNS, nactive);
                    if (!projectData.applicationType.Equals(ApplicationType.STATIC_TEST)
                        && projectData.existingStructure.verificationRequired)
                    {
                        calculate.evaluationData.verificationTypeBottom = VerificationType.ANKERAGE;
                    }
                    else
                        calculate.evaluationData.verificationTypeBottom = VerificationType.CASE12;
                }
                else
                {
                    calculate.evaluationData.verificationTypeBottom = VerificationType.CASE12;
                }
            }
        }
        /// <summary>
        /// Moves the axial/moment force of each active new layer onto its existing bars. For
        /// STATIC_TEST with a required verification, the layer type is left as it was and one
        /// combined message 1035 is logged at the end.
        /// </summary>
        private static void EvaluateNormalOnlyTension(REB.Project.Base projectData, REB.Calculate.Calculate calculate)
        {
            Rebar[] rebarsES, rebarsNS;
            
            bool warning = false;
            if (projectData.newStructure.upper.active)
            {
                int nactive = calculate.evaluationData.existingStructure.upperLayer.nactive;
                rebarsES = calculate.evaluationData.existingStructure.upperLayer.longitudinal.rebars;
                rebarsNS = calculate.evaluationData.newStructure.upperLayer.longitudinal.rebars;
               
                if (projectData.existingStructure.upper.active)
                {
                    EvaluateTensionTransmission(false, true, rebarsES, rebarsNS, nactive);

                    if (!projectData.applicationType.Equals(ApplicationType.STATIC_TEST)
                        && projectData.existingStructure.verificationRequired)
                    {
                        calculate.evaluationData.verificationTypeUpper = VerificationType.ANKERAGE;
                    }
                    else if (projectData.applicationType.Equals(ApplicationType.STATIC_TEST)
                             && projectData.existingStructure.verificationRequired)
                    {
                        warning = true;
                    }
                    else
                        calculate.evaluationData.verificationTypeUpper = VerificationType.CASE12;
                }
                // se non ci sono armature esistenti cambio il caso in 1/2
                else
                {
                    // Without existing bars, a positive force on the first new bar together with a
                    // required verification is logged as error 1034, or as the STATIC_TEST
                    // warning. This reads element 0, so the new layer must have at least one bar.
                    if (rebarsNS[0].tensacp > 0 && projectData.existingStructure.verificationRequired)
                    {
                        if (!projectData.applicationType.Equals(ApplicationType.STATIC_TEST))
                            OutputManager.OutputManager.AddMessage(Level.ERROR, Helper.Helper.getWords("1034"));
                        else
                            warning = true;
                    }
                    else // se il cls esistente è co tens nulle procedo con il caso 1/2
                    {
                        calculate.evaluationData.verificationTypeUpper = VerificationType.CASE12;
                    }
                }
            }

            if (projectData.newStructure.bottom.active)
            {
                int nactive = calculate.evaluationData.existingStructure.bottomLayer.nactive;
                rebarsES = calculate.evaluationData.existingStructure.bottomLayer.longitudinal.rebars;
                rebarsNS = calculate.evaluationData.newStructure.bottomLayer.longitudinal.rebars;

                if (projectData.existingStructure.bottom.active)
                {
                    EvaluateTensionTransmission(false, true, rebarsES, rebarsNS, nactive);

                    if (!projectData.applicationType.Equals(ApplicationType.STATIC_TEST)
                        && projectData.existingStructure.verificationRequired)
                    {
                        calculate.evaluationData.verificationTypeBottom = VerificationType.ANKERAGE;
                    }
                    else if (projectData.applicationType.Equals(ApplicationType.STATIC_TEST)
                             && projectData.existingStructure.verificationRequired)
                    {
                        warning = true;
                    }
                    else
                        calculate.evaluationData.verificationTypeBottom = VerificationType.CASE12;
                }
                else
                {
                    if (rebarsNS[0].tensacp > 0 && projectData.existingStructure.verificationRequired)
                    {
                        if (!projectData.applicationType.Equals(ApplicationType.STATIC_TEST))
                            OutputManager.OutputManager.AddMessage(Level.ERROR, Helper.Helper.getWords("1034"));
                        else
                            warning = true;
                    }
                    else
                    {
                        calculate.evaluationData.verificationTypeBottom = VerificationType.CASE12;
                    }
                }
            }

            // The warning is collected from both layers and logged once, at ERROR level, which
            // makes StartEvaluation return false.
            if (warning)
                OutputManager.OutputManager.AddMessage(Level.ERROR, Helper.Helper.getWords("1035"));
        }
        /// <summary>
        /// Like the axial-only routine but moves both shear and axial/moment. It does not check
        /// whether the new layers are active, and when there are no existing bars it judges by the
        /// first new bar's total force.
        /// </summary>
        private static void EvaluateAllTension(REB.Project.Base projectData, REB.Calculate.Calculate calculate)
        {
            Rebar[] rebarsES, rebarsNS;
            bool warning = false;

            // ***UPPER
            int nactive = calculate.evaluationData.existingStructure.upperLayer.nactive;
            rebarsES = calculate.evaluationData.existingStructure.upperLayer.longitudinal.rebars;
            rebarsNS = calculate.evaluationData.newStructure.upperLayer.longitudinal.rebars;

            if (projectData.existingStructure.upper.active)
            {
                EvaluateTensionTransmission(true, true, rebarsES, rebarsNS, nactive);

                if (!projectData.applicationType.Equals(ApplicationType.STATIC_TEST)
                    && projectData.existingStructure.verificationRequired)
                {
                    calculate.evaluationData.verificationTypeUpper = VerificationType.ANKERAGE;
                }
                else if (projectData.applicationType.Equals(ApplicationType.STATIC_TEST) 
                    && projectData.existingStructure.verificationRequired)
                {
                    warning = true;
                }
                else
                    calculate.evaluationData.verificationTypeUpper = VerificationType.CASE12;
            }
            else
            {
                // tenstot here is the total set by EvaluateTotalTension, so EvaluateTensionForces
                // must run before the distribution.
                if (rebarsNS[0].tenstot > 0 && projectData.existingStructure.verificationRequired)
                {
                    if (!projectData.applicationType.Equals(ApplicationType.STATIC_TEST))
                        OutputManager.OutputManager.AddMessage(Level.ERROR, Helper.Helper.getWords("1034"));
                    else
                        warning = true;
                }
                else
                {
                    calculate.evaluationData.verificationTypeUpper = VerificationType.CASE12;
                }
            }


            // ***BOTTOM
            nactive = calculate.evaluationData.existingStructure.bottomLayer.nactive;
            rebarsES = calculate.evaluationData.existingStructure.bottomLayer.longitudinal.rebars;
            rebarsNS = calculate.evaluationData.newStructure.bottomLayer.longitudinal.rebars;

            if (projectData.existingStructure.bottom.active)
            {
                EvaluateTensionTransmission(true, true, rebarsES, rebarsNS, nactive);

                if (!projectData.applicationType.Equals(ApplicationType.STATIC_TEST)
                    && projectData.existingStructure.verificationRequired)
                {
                    calculate.evaluationData.verificationTypeBottom = VerificationType.ANKERAGE;
                }
                else if (projectData.applicationType.Equals(ApplicationType.STATIC_TEST)
                         && projectData.existingStructure.verificationRequired)
                {
                    warning = true;
                }
                else
                    calculate.evaluationData.verificationTypeBottom = VerificationType.CASE12;
            }
            else
            {
                if (rebarsNS[0].tenstot > 0 && projectData.existingStructure.verificationRequired)
                {
                    if (!projectData.applicationType.Equals(ApplicationType.STATIC_TEST))
                        OutputManager.OutputManager.AddMessage(Level.ERROR, Helper.Helper.getWords("1034"));
                    else
                        warning = true;
                }
                else
                {
                    calculate.evaluationData.verificationTypeBottom = VerificationType.CASE12;
                }
            }

            if (warning)
                OutputManager.OutputManager.AddMessage(Level.ERROR, Helper.Helper.getWords("1035"));
        }
        /// <summary>
        /// With no loads and a method other than WKD, each active new layer gets CASE12 and each
        /// inactive one CASE11. No force is moved.
        /// </summary>
        private static void EvaluateSpecialCaseTension(REB.Project.Base projectData, REB.Calculate.Calculate calculate)
        {
            // upper
            if (projectData.newStructure.upper.active)
            {
                calculate.evaluationData.verificationTypeUpper = VerificationType.CASE12;
            }
            else
                calculate.evaluationData.verificationTypeUpper = VerificationType.CASE11;


            // bottom
            if (projectData.newStructure.bottom.active)
            {
                calculate.evaluationData.verificationTypeBottom = VerificationType.CASE12;
            }
            else calculate.evaluationData.verificationTypeBottom = VerificationType.CASE11;
        }
        /// <summary>
        /// Averages the new bars' force over nActive and writes that average to every existing bar
        /// in the array, not only the first nActive. The average is also added to the bar's running
        /// tenstot. For example, 3 new bars at 2000 each with nActive = 4 give 1500 per existing
        /// bar.
        /// </summary>
        private static void EvaluateTensionTransmission(bool vsd, bool msdOrNsd, Rebar[] rebarsES, Rebar[] rebarsNS, double nActive)
        {
            if (vsd)
            {
                double vsdValue = rebarsNS.Sum(x => x.tensvsd) / nActive;

                // tenstot accumulates, so when both shear and axial/moment are moved, each
                // existing bar's total gains both averages on top of its earlier value.
                foreach (Rebar rebar in rebarsES)
                {
                    rebar.tensvsd = vsdValue;
                    rebar.tenstot = rebar.tenstot + vsdValue;
                }
            }

            if (msdOrNsd)
            {
                double msdOrNsdValue = rebarsNS.Sum(x => x.tensacp) / nActive;

                foreach (Rebar rebar in rebarsES)
                {
                    rebar.tensacp = msdOrNsdValue;
                    rebar.tenstot = rebar.tenstot + msdOrNsdValue;
                }
            }
        }

        #endregion

        /// <summary>
        /// The order matters: EvaluateTotalTension adds up the tensacp and tensvsd values that the
        /// two earlier steps write.
        /// </summary>
        private static void EvaluateTensionForces(REB.Project.Base projectData, REB.Calculate.Calculate calculate)
        {
            OutputManager.OutputManager.AddMessage(Level.INFO, "Start Nsd and Msd evaluation");
            EvaluateNsdAndMsd(calculate);

            OutputManager.OutputManager.AddMessage(Level.INFO, "Start Vsd evaluation");
            EvaluateVsd(projectData, calculate);

            OutputManager.OutputManager.AddMessage(Level.INFO, "Start Total Tension evaluation");
            EvaluateTotalTension(projectData, calculate);
        }

        #region Evaluate tensions
        /// <summary>
        /// Runs the iterative section solve only when there is an axial force or moment. A layer
        /// counts as active only if both the layer and its longitudinal bars are active.
        /// </summary>
        private static void EvaluateNsdAndMsd(REB.Calculate.Calculate calculate)
        {
            try
            {
                bool upperActive = calculate.projectData.newStructure.upper.active &&
                                   calculate.projectData.newStructure.upper.longitudinal.active,
                    bottomActive = calculate.projectData.newStructure.bottom.active &&
                                   calculate.projectData.newStructure.bottom.longitudinal.active;
                // With no axial force and no moment, every new bar keeps whatever tensacp value it
                // already had.
                if (calculate.projectData.loads.normalForce != 0 || calculate.projectData.loads.moment != 0)
                {
                    if (!TORNEVANVerifySLE(calculate, upperActive, bottomActive))
                        OutputManager.OutputManager.AddMessage(Level.ERROR, Helper.Helper.getWords("1036"));
                }
            }
            catch (Exception e)
            {
                // Any exception from the solve, such as no active layer, the 1000-pass limit or a
                // failed exit condition, becomes an ERROR message. The later stages still run.
                OutputManager.OutputManager.AddMessage(Level.ERROR, e.Message);
            }
        }
        /// <summary>
        /// Gives each bar of an active new layer an equal share of the shear: 0.5 · |V| · 1000 ·
        /// cot(strut angle) / n. For example, V = 100 at 45° with n = 10 gives 5000 per bar.
        /// </summary>
        private static void EvaluateVsd(REB.Project.Base projectData, REB.Calculate.Calculate calculate)
        {
            bool vsdWarning = false;
            ReinforcementData rebarProjectData;
            double rebarVsd;
            if (projectData.newStructure.upper.active && projectData.newStructure.upper.longitudinal.active)
            {
                rebarProjectData = projectData.newStructure.upper.longitudinal;
                Reinforcement upperRebar = 
                    calculate.evaluationData.newStructure.upperLayer.longitudinal;

                // For the three listed application types, positive shear puts nothing on the upper
                // layer. For the bottom layer the same holds with negative shear.
                if (projectData.loads.shearForce > 0 &&
                        (projectData.applicationType.Equals(ApplicationType.CABLE_STAYED_TEXT)
                        || projectData.applicationType.Equals(ApplicationType.STATIC_TEST)
                        || projectData.applicationType.Equals(ApplicationType.UNSTAYED_CANTILEVER)))
                   rebarVsd = 0;
                
                else
                {
                    // The share is divided by the project bar count n but written to every bar in
                    // the rebars array.
                    rebarVsd = 0.5 * Math.Abs(projectData.loads.shearForce) * 1000 *
                          (1 / Math.Tan(Helper.Helper.DegreeToRadian(projectData.newStructure.shearReinforcement.strutAngle))) /
                          rebarProjectData.n;
                }

                // calculate
                foreach (Rebar calcRebar in upperRebar.rebars)
                {
                    calcRebar.tensvsd = rebarVsd;
                }
            }
            else {
                // Shear with an inactive layer cannot be placed, so one combined error 1037 is
                // logged after both layers are checked.
                if (projectData.loads.shearForce != 0)
                    vsdWarning = true;
            }
            if (projectData.newStructure.bottom.active && projectData.newStructure.bottom.longitudinal.active)
            {
                rebarProjectData = projectData.newStructure.bottom.longitudinal;
                Reinforcement bottomRebar =
                    calculate.evaluationData.newStructure.bottomLayer.longitudinal;

                if (projectData.loads.shearForce < 0 &&
                    (projectData.applicationType.Equals(ApplicationType.CABLE_STAYED_TEXT)
                     || projectData.applicationType.Equals(ApplicationType.STATIC_TEST)
                     || projectData.applicationType.Equals(ApplicationType.UNSTAYED_CANTILEVER)))
                    rebarVsd = 0;

                else
                {
                    rebarVsd = 0.5 * Math.Abs(projectData.loads.shearForce) * 1000 *
                            (1 / Math.Tan(Helper.Helper.DegreeToRadian(projectData.newStructure.shearReinforcement.strutAngle))) /
                            rebarProjectData.n;
                }

                // calculate
                foreach (Rebar calcRebar in bottomRebar.rebars)
                {
                    calcRebar.tensvsd = rebarVsd;
                }
            }
            else {
                if (projectData.loads.shearForce != 0)
                    vsdWarning = true;
            }

            if (vsdWarning)
                OutputManager.OutputManager.AddMessage(Level.ERROR, Helper.Helper.getWords("1037"));

        }
        /// <summary>
        /// Sets every new bar's total force according to the design method. This must follow
        /// EvaluateNsdAndMsd and EvaluateVsd.
        /// </summary>
        private static void EvaluateTotalTension(REB.Project.Base projectData, REB.Calculate.Calculate calculate)
        {
            if (projectData.newStructure.upper.active && projectData.newStructure.upper.longitudinal.active)
            {
                foreach (Rebar rebar in calculate.evaluationData.newStructure.upperLayer.longitudinal.rebars)
                {
                    rebar.tenstot = EvaluateTenstot
                                        (
                                            projectData.designMethod,
                                            projectData.newStructure.upper.longitudinal,
                                            rebar,
                                            projectData.newStructure.rebarType.fyk
                                        );
                }
            }

            if (projectData.newStructure.bottom.active && projectData.newStructure.bottom.longitudinal.active)
            {
                foreach (Rebar rebar in calculate.evaluationData.newStructure.bottomLayer.longitudinal.rebars)
                {
                    rebar.tenstot = EvaluateTenstot
                                        (
                                            projectData.designMethod,
                                            projectData.newStructure.bottom.longitudinal,
                                            rebar,
                                            projectData.newStructure.rebarType.fyk
                                        );
                }
            }
        }
        /// <summary>
        /// Exceptions thrown here are not caught anywhere in this class, so WKE or an unknown
        /// method ends StartEvaluation with an exception instead of a false result.
        /// </summary>
        private static double EvaluateTenstot
            (
                REB.Project.DesignMethod designMethod, 
                ReinforcementData reinforcementData, 
                Rebar rebar, 
                double fyk
            )
        {
            switch (designMethod)
            {
                case DesignMethod.ALL:
                    // ALL adds up the force from axial/moment and the force from shear.
                    return rebar.tensacp + rebar.tensvsd;
                case DesignMethod.WKD:
                    // WKD uses the design yield force fyk / 1.15 times the bar area. For example,
                    // fyk = 450 and diameter 16 give 391.3 · 201.06 ≈ 78 677.
                    double val = ((fyk / 1.15) * Math.PI * Math.Pow(reinforcementData.diameter, 2) / 4.0);
                    // The chained assignment also overwrites tensacp and tensvsd with this value,
                    // so the later transfer onto existing bars uses it.
                    return rebar.tensacp = rebar.tensvsd = val;
                case DesignMethod.WKE:
                    throw new NotSupportedException();
                default:
                    throw new ArgumentException();
            }
        }
        #endregion

        #endregion
        #region Public methods
        /// <summary>
        /// Runs the four stages in order and reports success only when no ERROR-level message has
        /// been recorded. Several stages log problems instead of throwing, so the return value is
        /// how those failures show up.
        /// </summary>
        public static bool StartEvaluation(REB.Project.Base projectData, REB.Calculate.Calculate calculate)
        {
            OutputManager.OutputManager.AddMessage(Level.INFO, "Starting evaluation...");

            // Each stage reads results of the one before: coordinates need the concrete data,
            // forces need the coordinates, and the distribution needs the forces.
            EvaluateConcreteData(projectData, calculate);
            EvaluateCoordinates(projectData, calculate);
            EvaluateTensionForces(projectData, calculate);
            EvaluateTensionDistribution(projectData, calculate);

            OutputManager.OutputManager.AddMessage(Level.INFO, "Evaluation finished.");

            // Messages logged as errors in any stage, including the STATIC_TEST warnings, make
            // this false.
            return OutputManager.OutputManager.GetAllOfLevel(Level.ERROR, false).Count == 0;
        }
        #endregion
    }

}
