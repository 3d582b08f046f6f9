/*
 * Splits a design shear, held as the two components vsd1d and vsd2d, and a torsion moment mtsdd
 * over the numbered a1…a9 positions of several layouts named by group letter, then turns the
 * results into magnitudes. The ShearTorsionMomentGroup methods turn mtsdd into per-position
 * component pairs: mtvsd1aN/mtvsd2aN for E, F, G, HI and L, or vsd values directly for B, C and D.
 * The ShearLoadInitVarsGroup methods add an even share of vsd1d and vsd2d to those torsion terms,
 * so for G, HI and L the torsion method must run first. The ShearLoadEvaluation methods then
 * compute magnitudes and angles through ShearLoadEvalLoop, or magnitudes of vector sums over
 * subsets of positions. All inputs and results are fields of Base, and no method returns a value.
 */
using System;
using static System.Math;
using TORNEVAN.Data;
using NLog;
using TORNEVAN.Project;

namespace TORNEVAN.Calculate {
    public partial class Base
    {
        /// <summary>
        /// Gives each of the nine positions one ninth of each shear component. Torsion terms are
        /// added only at a1, a3, a7 and a9, which are the only mtvsd values that
        /// ShearTorsionMomentGroupG sets, so that method has to run before this one.
        /// </summary>
        public void ShearLoadInitVarsGroupG()
        {
            // The torsion terms sum to zero in each component, so the nine values still add up to
            // vsd1d (and vsd2d below). For example, with vsd1d = 90 each share is 10, and a1 and
            // a7 become 10 plus their opposite-signed torsion terms.
            vsd1a1 = mtvsd1a1 + vsd1d/9;
            vsd1a2 = vsd1d/9;
            vsd1a3 = mtvsd1a3 + vsd1d/9;
            vsd1a4 = vsd1d/9;
            vsd1a5 = vsd1d/9;
            vsd1a6 = vsd1d/9;
            vsd1a7 = mtvsd1a7 + vsd1d/9;
            vsd1a8 = vsd1d/9;
            vsd1a9 = mtvsd1a9 + vsd1d/9;

            vsd2a1 = mtvsd2a1 + vsd2d/9;
            vsd2a2 = vsd2d/9;
            vsd2a3 = mtvsd2a3 + vsd2d/9;
            vsd2a4 = vsd2d/9;
            vsd2a5 = vsd2d/9;
            vsd2a6 = vsd2d/9;
            vsd2a7 = mtvsd2a7 + vsd2d/9;
            vsd2a8 = vsd2d/9;
            vsd2a9 = mtvsd2a9 + vsd2d/9;
        }

        /// <summary>
        /// Six-position version: every position gets one sixth of each component plus the torsion
        /// term from ShearTorsionMomentGroupHI, which must run first so that all twelve mtvsd
        /// values are current.
        /// </summary>
        public void ShearLoadInitVarsGroupHI()
        {
            vsd1a1 = mtvsd1a1 + vsd1d/6;
            vsd1a2 = mtvsd1a2 + vsd1d/6;
            vsd1a3 = mtvsd1a3 + vsd1d/6;
            vsd1a4 = mtvsd1a4 + vsd1d/6;
            vsd1a5 = mtvsd1a5 + vsd1d/6;
            vsd1a6 = mtvsd1a6 + vsd1d/6;

            vsd2a1 = mtvsd2a1 + vsd2d/6;
            vsd2a2 = mtvsd2a2 + vsd2d/6;
            vsd2a3 = mtvsd2a3 + vsd2d/6;
            vsd2a4 = mtvsd2a4 + vsd2d/6;
            vsd2a5 = mtvsd2a5 + vsd2d/6;
            vsd2a6 = mtvsd2a6 + vsd2d/6;
        }

        /// <summary>
        /// Three-position version, using the torsion terms set by ShearTorsionMomentGroupL. With
        /// vsd1d = 30 each share is 10, and the zero-sum torsion terms keep the total at 30.
        /// </summary>
        public void ShearLoadInitVarsGroupL()
        {
            vsd1a1 = mtvsd1a1 + vsd1d / 3;
            vsd1a2 = mtvsd1a2 + vsd1d / 3;
            vsd1a3 = mtvsd1a3 + vsd1d / 3;

            vsd2a1 = mtvsd2a1 + vsd2d / 3;
            vsd2a2 = mtvsd2a2 + vsd2d / 3;
            vsd2a3 = mtvsd2a3 + vsd2d / 3;
        }

        /// <summary>
        /// Two positions: component 1 is split evenly, and the torsion moment is applied as an
        /// equal and opposite pair in component 2, divided by s1.
        /// </summary>
        public void ShearTorsionMomentGroupB()
        {
            vsd1a1 = vsd1d / 2;
            vsd1a2 = vsd1d / 2;
            // The two branches give the same result when mtsdd is zero, because the torsion term
            // then vanishes.
            if (mtsdd == 0)
            {
                vsd2a1 = vsd2d / 2;
                vsd2a2 = vsd2d / 2;
            }
            if (mtsdd != 0)
            {
                vsd2a1 = vsd2d / 2 - mtsdd / s1;
                vsd2a2 = vsd2d / 2 + mtsdd / s1;
            }
            // ev1 is the ratio -mtsdd/vsd2d. For example, mtsdd = 100 and vsd2d = 20 give ev1 =
            // -5. When vsd2d is zero the ratio is not taken and ev1 stays 0, which avoids the
            // division by zero.
            ev1 = 0;
            if (vsd2d != 0) ev1 = -mtsdd / vsd2d;
        }

        /// <summary>
        /// Four positions with the torsion moment written in directly. Pairs share values by
        /// assignment: a1=a2 and a3=a4 in component 1, and a1=a3 and a2=a4 in component 2.
        /// </summary>
        public void ShearTorsionMomentGroupC()
        {
            if (mtsdd == 0)
            {
                vsd1a1 = vsd1d/4;
                vsd1a2 = vsd1a1;
                vsd1a3 = vsd1d/4;
                vsd1a4 = vsd1a3;
                vsd2a1 = vsd2d/4;
                vsd2a3 = vsd2a1;
                vsd2a2 = vsd2d/4;
                vsd2a4 = vsd2a2;
            }

            if (mtsdd != 0)
            {
                double h;
                double z;
                // h is the distance from the layout centre to a corner, computed from half of s1
                // and half of s2. For example, s1 = 6 and s2 = 8 give h = 5.
                h = Pow(Pow((double)(s1 / 2), 2) + Pow((double)(s2 / 2), 2), 0.5);
                // z is the angle whose cosine is (s1/2)/h. In the example cos z = 0.6 and sin z =
                // 0.8.
                z = Acos((double)0.5 * s1 / h);
                // Each of the four positions carries a quarter of the moment over the lever h.
                // With mtsdd = 200 and h = 5 this gives vsda1 = 10, so vsd1a1 = -8 + vsd1d/4 and
                // vsd2a1 = -6 + vsd2d/4.
                vsda1 = Abs(mtsdd / (4 * h));
                // The sign of mtsdd only decides which positions get the positive term. vsda1 is
                // an absolute value, so the else branch mirrors the signs.
                if (mtsdd > 0)
                {
                    vsd1a1 = (-1)*vsda1 * (double)Sin(z) + vsd1d / 4;
                    vsd1a2 = vsd1a1;
                    vsd1a3 = vsda1 * (double)Sin(z) + vsd1d / 4;
                    vsd1a4 = vsd1a3;
                    vsd2a1 = (-1)*vsda1 * (double)Cos(z) + vsd2d / 4;
                    vsd2a3 = vsd2a1;
                    vsd2a2 = vsda1 * (double)Cos(z) + vsd2d / 4;
                    vsd2a4 = vsd2a2;
                }
                else
                {
                    vsd1a1 = vsda1 * (double)Sin(z) + vsd1d / 4;
                    vsd1a2 = vsd1a1;
                    vsd1a3 = (-1)*vsda1 * (double)Sin(z) + vsd1d / 4;
                    vsd1a4 = vsd1a3;
                    vsd2a1 = vsda1 * (double)Cos(z) + vsd2d / 4;
                    vsd2a3 = vsd2a1;
                    vsd2a2 = (-1)*vsda1 * (double)Cos(z) + vsd2d / 4;
                    vsd2a4 = vsd2a2;
                }
            }
        }

        /// <summary>
        /// Three positions in a row along component 2: the moment becomes ±fm at the outer
        /// positions a1 and a3, and the middle position a2 gets no torsion term.
        /// </summary>
        public void ShearTorsionMomentGroupD()
        {
            if (vsd2d != 0)
            {
                // Worked example: mtsdd = 60 and s1 = 10 give fm = 3. With vsd2d = 30 the result
                // is a1 = 7, a2 = 10 and a3 = 13, which still sums to 30.
                fm = mtsdd / (2*s1);
                vsd2a1 = vsd2d / 3 - fm;
                vsd2a2 = vsd2d / 3;
                vsd2a3 = vsd2d / 3 + fm;
            }

            else
            {
                // When vsd2d is zero, ev1 is cleared and only the torsion couple remains in
                // component 2.
                ev1 = 0;
                vsd2a1 =  - mtsdd / (2*s1);
                vsd2a2 =  0;
                vsd2a3 =  mtsdd / (2*s1);
            }

           // Component 1 is split into three equal parts whatever the torsion moment is.
           vsd1a1 = vsd1d/3;
           vsd1a2 = vsd1a1;
           vsd1a3 = vsd1a1;
        }

        /// <summary>
        /// Torsion-only terms for layout E at positions a1, a3, a4 and a6.
        /// ShearLoadEvaluationGroupE later reads the combined vsd values for positions a1 to a6.
        /// </summary>
        public void ShearTorsionMomentGroupE()
        {
            if (mtsdd != 0)
            {
                double h;
                double z;
                // h combines the full s1 with half of s2. For example, s1 = 3 and s2 = 8 give h =
                // 5, with cos z = 0.6 and sin z = 0.8.
                h = Pow(Pow(s1, 2) + Pow((double)s2 / 2, 2), 0.5);
                z = Acos((double)s1 / h);
                // With mtsdd = 200 the value is vsda1 = 10, so a1 gets (-8, -6), a3 gets (-8, 6),
                // a4 gets (8, -6) and a6 gets (8, 6). Each component sums to zero.
                vsda1 = Abs(mtsdd / (4 * h));

                if (mtsdd > 0)
                {
                    mtvsd1a1 = (-1)*vsda1 * (double)Sin(z);
                    mtvsd1a3 = mtvsd1a1;
                    mtvsd1a4 = vsda1 * (double)Sin(z);
                    mtvsd1a6 = mtvsd1a4;
                    mtvsd2a1 = (-1)*vsda1 * (double)Cos(z);
                    mtvsd2a4 = mtvsd2a1;
                    mtvsd2a3 = vsda1 * (double)Cos(z);
                    mtvsd2a6 = mtvsd2a3;
                }
                else
                {
                    mtvsd1a1 = vsda1 * (double)Sin(z);
                    mtvsd1a3 = mtvsd1a1;
                    mtvsd1a4 = (-1)*vsda1 * (double)Sin(z);
                    mtvsd1a6 = mtvsd1a4;
                    mtvsd2a1 = vsda1 * (double)Cos(z);
                    mtvsd2a4 = mtvsd2a1;
                    mtvsd2a3 = (-1)*vsda1 * (double)Cos(z);
                    mtvsd2a6 = mtvsd2a3;
                }
            }
            else
            {
                // When there is no moment the terms are cleared, so stale values from an earlier
                // run do not reach the share-adding step.
                mtvsd1a1 = 0;
                mtvsd1a3 = 0;
                mtvsd1a4 = 0;
                mtvsd1a5 = 0;
                mtvsd1a6 = 0;
                mtvsd2a1 = 0;
                mtvsd2a3 = 0;
                mtvsd2a4 = 0;
                mtvsd2a5 = 0;
                mtvsd2a6 = 0;
            }
        }

        /// <summary>
        /// Same scheme as group E, but h uses the full s1 and s2, and the loaded corners are a1,
        /// a3, a6 and a8.
        /// </summary>
        public void ShearTorsionMomentGroupF()
        {
            if (mtsdd != 0)
            {
                double h;
                double z;
                // For example, s1 = 3 and s2 = 4 give h = 5, sin z = 0.8 and cos z = 0.6.
                h = Pow(Pow(s1, 2) + Pow((double)s2, 2), 0.5);
                z = Acos((double)s1 / h);
                vsda1 = Abs(mtsdd / (4 * h));
                if (mtsdd > 0)
                {
                    mtvsd1a1 = (-1)*vsda1 * (double)Sin(z);
                    mtvsd1a3 = mtvsd1a1;
                    mtvsd1a6 = vsda1 * (double)Sin(z);
                    mtvsd1a8 = mtvsd1a6;
                    mtvsd2a1 = (-1)*vsda1 * (double)Cos(z);
                    mtvsd2a6 = mtvsd2a1;
                    mtvsd2a3 = vsda1 * (double)Cos(z);
                    mtvsd2a8 = mtvsd2a3;
                }
                else
                {
                    mtvsd1a1 = vsda1 * (double)Sin(z);
                    mtvsd1a3 = mtvsd1a1;
                    mtvsd1a6 = (-1)*vsda1 * (double)Sin(z);
                    mtvsd1a8 = mtvsd1a6;
                    mtvsd2a1 = vsda1 * (double)Cos(z);
                    mtvsd2a6 = mtvsd2a1;
                    mtvsd2a3 = (-1)*vsda1 * (double)Cos(z);
                    mtvsd2a8 = mtvsd2a3;
                }
            }
            else
            {
                mtvsd1a1 = 0;
                mtvsd1a3 = 0;
                mtvsd1a6 = 0;
                mtvsd1a8 = 0;
                mtvsd2a1 = 0;
                mtvsd2a3 = 0;
                mtvsd2a6 = 0;
                mtvsd2a8 = 0;
            }
        }

        /// <summary>
        /// Torsion terms for the nine-position layout. Only the corners a1, a3, a7 and a9 are set,
        /// which matches the positions that ShearLoadInitVarsGroupG adds them to.
        /// </summary>
        public void ShearTorsionMomentGroupG()
        {
            if ( mtsdd != 0)
            {
                double h;
                double z;
                // Uses the same h as group F: the root of s1 squared plus s2 squared.
                h = Pow(Pow(s1, 2) + Pow((double)s2, 2), 0.5);
                z = Acos((double)s1 / h);
                vsda1 = Abs(mtsdd / (4 * h));
                if (mtsdd > 0)
                {
                    mtvsd1a1 = (-1)*vsda1 * (double)Sin(z);
                    mtvsd1a3 = mtvsd1a1;
                    mtvsd1a7 = vsda1 * (double)Sin(z);
                    mtvsd1a9 = mtvsd1a7;
                    mtvsd2a1 = (-1)*vsda1 * (double)Cos(z);
                    mtvsd2a7 = mtvsd2a1;
                    mtvsd2a3 = vsda1 * (double)Cos(z);
                    mtvsd2a9 = mtvsd2a3;
                }
                else
                {
                    mtvsd1a1 = vsda1 * (double)Sin(z);
                    mtvsd1a3 = mtvsd1a1;
                    mtvsd1a7 = (-1)*vsda1 * (double)Sin(z);
                    mtvsd1a9 = mtvsd1a7;
                    mtvsd2a1 = vsda1 * (double)Cos(z);
                    mtvsd2a7 = mtvsd2a1;
                    mtvsd2a3 = (-1)*vsda1 * (double)Cos(z);
                    mtvsd2a9 = mtvsd2a3;
                }
            }
            else
            {
                mtvsd1a1 = 0;
                mtvsd1a3 = 0;
                mtvsd1a7 = 0;
                mtvsd1a9 = 0;
                mtvsd2a1 = 0;
                mtvsd2a3 = 0;
                mtvsd2a7 = 0;
                mtvsd2a9 = 0;
            }
        }

        /// <summary>
        /// Six positions on a circle of radius anchorLayoutR. Each position carries one sixth of
        /// the moment over that radius.
        /// </summary>
        public void ShearTorsionMomentGroupHI()
        {
            if (mtsdd != 0)
            {
                double h;
                double z;
                h = anchorLayoutR;
                // z works out to Acos(0.5), which is 60 degrees, so sin z is about 0.866 and cos z
                // is 0.5, for any nonzero radius.
                z = Acos(anchorLayoutR / 2 / h);

                // Worked example: mtsdd = 600 and anchorLayoutR = 100 give vsda1 = 1. Then a1 gets
                // (-0.866, -0.5), a3 gets (0, -1) and a4 gets (0, 1), and all six terms sum to
                // zero.
                vsda1 = Abs(mtsdd / (6 * h));
                
                if (mtsdd > 0)
                {
                    mtvsd1a1 = (-1) * vsda1 * (double)Sin(z);
                    mtvsd1a2 = mtvsd1a1;
                    mtvsd1a5 = vsda1 * (double)Sin(z);
                    mtvsd1a6 = mtvsd1a5;
                    // a3 and a4 take the full vsda1 in component 2 and nothing in component 1.
                    mtvsd1a3 = 0;
                    mtvsd1a4 = 0;
                    mtvsd2a1 = (-1) * vsda1 * (double)Cos(z);
                    mtvsd2a5 = mtvsd2a1;
                    mtvsd2a2 = vsda1 * (double)Cos(z);
                    mtvsd2a6 = mtvsd2a2;
                    mtvsd2a3 = (-1) * vsda1;
                    mtvsd2a4 = vsda1;
                }
                else
                {
                    mtvsd1a1 = vsda1 * (double)Sin(z);
                    mtvsd1a2 = mtvsd1a1;
                    mtvsd1a5 = (-1) * vsda1 * (double)Sin(z);
                    mtvsd1a6 = mtvsd1a5;
                    mtvsd1a3 = 0;
                    mtvsd1a4 = 0;
                    mtvsd2a1 = vsda1 * (double)Cos(z);
                    mtvsd2a5 = mtvsd2a1;
                    mtvsd2a2 = (-1) * vsda1 * (double)Cos(z);
                    mtvsd2a6 = mtvsd2a2;
                    mtvsd2a3 = vsda1;
                    mtvsd2a4 = (-1) * vsda1;
                }
            }
            else
            {
                mtvsd1a1 = 0;
                mtvsd1a2 = 0;
                mtvsd1a3 = 0;
                mtvsd1a4 = 0;
                mtvsd1a5 = 0;
                mtvsd1a6 = 0;
                mtvsd2a1 = 0;
                mtvsd2a2 = 0;
                mtvsd2a3 = 0;
                mtvsd2a4 = 0;
                mtvsd2a5 = 0;
                mtvsd2a6 = 0;
            }
        }

        /// <summary>
        /// Three positions. Each takes a third of the moment over h, which is two thirds of aint.
        /// </summary>
        public void ShearTorsionMomentGroupL()
        {
            if (mtsdd != 0)
            {
                double h;
                h = 2.0 / 3 * aint;
                // Since 3*h equals 2*aint, vsda1 = |mtsdd|/(2*aint). For example, mtsdd = 300 and
                // aint = 50 give vsda1 = 3.
                vsda1 = Abs(mtsdd / (3*h) );
                if (mtsdd > 0)
                {
                    mtvsd1a1 = (-1) * vsda1;
                    // Sin(PI/6) is 0.5 and Cos(PI/6) is about 0.866. In the example a1 gets (-3,
                    // 0), a2 gets (1.5, -2.598) and a3 gets (1.5, 2.598), which sum to zero.
                    mtvsd1a2 = vsda1 * Sin(PI / 6);
                    mtvsd1a3 = mtvsd1a2;
                    mtvsd2a1 = 0;
                    mtvsd2a2 = (-1) * vsda1 * Cos(PI / 6);
                    mtvsd2a3 = vsda1 * Cos(PI / 6);
                }
                else
                {
                    mtvsd1a1 = vsda1;
                    mtvsd1a2 = (-1) * vsda1 * Sin(PI / 6);
                    mtvsd1a3 = mtvsd1a2;
                    mtvsd2a1 = 0;
                    mtvsd2a2 = vsda1 * Cos(PI / 6);
                    mtvsd2a3 = (-1) * vsda1 * Cos(PI / 6);
                }
            }
            else
            {
                mtvsd1a1 = 0;
                mtvsd1a2 = 0;
                mtvsd1a3 = 0;
                mtvsd2a1 = 0;
                mtvsd2a2 = 0;
                mtvsd2a3 = 0;
            }
        }
        
        /// <summary>
        /// Computes the magnitude of a component pair into vsdX and its direction into alphadX. The
        /// angle is measured from the component-1 axis toward component 2 and lies in [0, 2π).
        /// </summary>
        private void ShearLoadEvalLoop(ref double vsdX, double vsd1X, double vsd2X, ref double alphadX)
        {

            // The angle is reset first, so a zero-magnitude pair returns angle 0 instead of a
            // value left over from before.
            alphadX = 0;
            vsdX = Pow(Pow(vsd1X, 2) + Pow(vsd2X, 2), 0.5);
            // Acos needs a nonzero magnitude to divide by, so the quadrant logic runs only when
            // vsdX is not zero.
            if (vsdX != 0)
            {
                // Each quadrant adds its base angle to an Acos in [0, π/2]. For example, (-1, 1)
                // gives π/2 + π/4, (-1, -1) gives 5π/4 and (1, -1) gives 7π/4. Zero components
                // count toward the non-negative side.
                if (vsd1X >= 0 & vsd2X >= 0)
                    alphadX = Acos(vsd1X/vsdX);
                else if (vsd1X < 0 & vsd2X >= 0)
                    alphadX = PI/2 + Acos(vsd2X/vsdX);
                else if (vsd1X < 0 & vsd2X < 0)
                    alphadX = PI + Acos(-vsd1X/vsdX);
                else
                    alphadX = 3*PI/2 + Acos(-vsd2X/vsdX);
            }
        }

        /// <summary>
        /// vsd2a1 and vsd2a2 must already be set by ShearTorsionMomentGroupB. Component 1 is
        /// recomputed here as half of vsd1d for both positions.
        /// </summary>
        public void ShearLoadEvaluationGroupB()
        {
            double vsd1a12 = vsd1d/2;
            ShearLoadEvalLoop(ref vsdda1, vsd1a12, vsd2a1, ref alphada1);
            ShearLoadEvalLoop(ref vsdda2, vsd1a12, vsd2a2, ref alphada2);
        }

        /// <summary>
        /// Evaluates four position pairs of layout C: 1-2, 2-4, 3-4 and 1-3. Each pair is
        /// recomputed only when its c distance is below 10*heff. Otherwise the evaluation runs on
        /// the values the g-prefixed fields already hold.
        /// </summary>
        public void ShearLoadEvaluationGroupC()
        {
            // Half of each component, with the moment as a couple over s1 in component 2. For
            // example, vsd2d = 10, mtsdd = 50 and s1 = 10 give a1 = 0 and a2 = 10.
            if (c2p < 10*heff)
            {
                g12vsd1a1 = vsd1d/2;
                g12vsd1a2 = vsd1d/2;
                g12vsd2a1 = vsd2d/2 - mtsdd/s1;
                g12vsd2a2 = vsd2d/2 + mtsdd/s1;
            }
            ShearLoadEvalLoop(ref g12vsda1, g12vsd1a1, g12vsd2a1, ref g12alphaa1);
            ShearLoadEvalLoop(ref g12vsda2, g12vsd1a2, g12vsd2a2, ref g12alphaa2);
            
            // For pairs 2-4 and 1-3 the couple acts in component 1 over s2, and component 2 is
            // split evenly.
            if (c1p < 10*heff)
            {
                g24vsd2a4 = vsd2d/2;
                g24vsd2a2 = vsd2d/2;
                g24vsd1a4 = vsd1d/2 + mtsdd/s2;
                g24vsd1a2 = vsd1d/2 - mtsdd/s2;
            }
            ShearLoadEvalLoop(ref g24vsda4, g24vsd1a4, g24vsd2a4, ref g24alphaa4);
            ShearLoadEvalLoop(ref g24vsda2, g24vsd1a2, g24vsd2a2, ref g24alphaa2);

            if (c2n < 10*heff)
            {
                g34vsd1a3 = vsd1d/2;
                g34vsd1a4 = vsd1d/2;
                g34vsd2a3 = vsd2d/2 - mtsdd/s1;
                g34vsd2a4 = vsd2d/2 + mtsdd/s1;
            }
            ShearLoadEvalLoop(ref g34vsda3, g34vsd1a3, g34vsd2a3, ref g34alphaa3);
            ShearLoadEvalLoop(ref g34vsda4, g34vsd1a4, g34vsd2a4, ref g34alphaa4);

            if (c1n < 10*heff)
            {
                g13vsd2a3 = vsd2d/2;
                g13vsd2a1 = vsd2d/2;
                g13vsd1a3 = vsd1d/2 + mtsdd/s2;
                g13vsd1a1 = vsd1d/2 - mtsdd/s2;
            }
            ShearLoadEvalLoop(ref g13vsda3, g13vsd1a3, g13vsd2a3, ref g13alphaa3);
            ShearLoadEvalLoop(ref g13vsda1, g13vsd1a1, g13vsd2a1, ref g13alphaa1);
        }


        /// <summary>
        /// Each vsdg value is the magnitude of the vector sum of the listed positions' shear, with
        /// the digits naming the positions. The values read are the combined vsd values, not the
        /// torsion-only mtvsd terms.
        /// </summary>
        public void ShearLoadEvaluationGroupE()
        {
            vsdg14 = Pow(Pow(vsd1a1 + vsd1a4, 2) + Pow(vsd2a1 + vsd2a4, 2), 0.5);
            vsdg36 = Pow(Pow(vsd1a3 + vsd1a6, 2) + Pow(vsd2a3 + vsd2a6, 2), 0.5);
            vsdg123 = Pow(Pow(vsd1a1 + vsd1a2 + vsd1a3, 2) + Pow(vsd2a1 + vsd2a2 + vsd2a3, 2), 0.5);
            vsdg456 = Pow(Pow(vsd1a4 + vsd1a5 + vsd1a6, 2) + Pow(vsd2a4 + vsd2a5 + vsd2a6, 2), 0.5);
            vsdg1245 = Pow(Pow(vsd1a1 + vsd1a2 + vsd1a4 + vsd1a5, 2) + Pow(vsd2a1 + vsd2a2 + vsd2a4 + vsd2a5, 2), 0.5);
            vsdg2356 = Pow(Pow(vsd1a2 + vsd1a3 + vsd1a5 + vsd1a6, 2) + Pow(vsd2a2 + vsd2a3 + vsd2a5 + vsd2a6, 2), 0.5);
            // vsdgall is taken from vsd1d and vsd2d directly. Because the torsion terms cancel, it
            // equals the resultant of all positions.
            vsdgall = Pow(Pow(vsd1d, 2) + Pow(vsd2d, 2), 0.5);
        }


        /// <summary>
        /// Same vector-sum magnitudes for the eight-position layout, over pairs, triples and
        /// five-position subsets of a1 to a8.
        /// </summary>
        public void ShearLoadEvaluationGroupF()
        {
            vsdg12 = Pow(Pow(vsd1a1 + vsd1a2, 2) + Pow(vsd2a1 + vsd2a2, 2), 0.5);
            vsdg23 = Pow(Pow(vsd1a2 + vsd1a3, 2) + Pow(vsd2a2 + vsd2a3, 2), 0.5);
            vsdg35 = Pow(Pow(vsd1a3 + vsd1a5, 2) + Pow(vsd2a3 + vsd2a5, 2), 0.5);
            vsdg58 = Pow(Pow(vsd1a5 + vsd1a8, 2) + Pow(vsd2a5 + vsd2a8, 2), 0.5);
            vsdg78 = Pow(Pow(vsd1a7 + vsd1a8, 2) + Pow(vsd2a7 + vsd2a8, 2), 0.5);
            vsdg67 = Pow(Pow(vsd1a6 + vsd1a7, 2) + Pow(vsd2a6 + vsd2a7, 2), 0.5);
            vsdg46 = Pow(Pow(vsd1a4 + vsd1a6, 2) + Pow(vsd2a4 + vsd2a6, 2), 0.5);
            vsdg14 = Pow(Pow(vsd1a1 + vsd1a4, 2) + Pow(vsd2a1 + vsd2a4, 2), 0.5);
            vsdg146 = Pow(Pow(vsd1a1 + vsd1a4 + vsd1a6, 2) + Pow(vsd2a1 + vsd2a4 + vsd2a6, 2), 0.5);
            vsdg123 = Pow(Pow(vsd1a1 + vsd1a2 + vsd1a3, 2) + Pow(vsd2a1 + vsd2a2 + vsd2a3, 2), 0.5);
            vsdg358 = Pow(Pow(vsd1a3 + vsd1a5 + vsd1a8, 2) + Pow(vsd2a3 + vsd2a5 + vsd2a8, 2), 0.5);
            vsdg678 = Pow(Pow(vsd1a6 + vsd1a7 + vsd1a8, 2) + Pow(vsd2a6 + vsd2a7 + vsd2a8, 2), 0.5);
            vsdg124 = Pow(Pow(vsd1a1 + vsd1a2 + vsd1a4, 2) + Pow(vsd2a1 + vsd2a2 + vsd2a4, 2), 0.5);
            vsdg235 = Pow(Pow(vsd1a2 + vsd1a3 + vsd1a5, 2) + Pow(vsd2a2 + vsd2a3 + vsd2a5, 2), 0.5);
            vsdg578 = Pow(Pow(vsd1a5 + vsd1a7 + vsd1a8, 2) + Pow(vsd2a5 + vsd2a7 + vsd2a8, 2), 0.5);
            vsdg467 = Pow(Pow(vsd1a4 + vsd1a6 + vsd1a7, 2) + Pow(vsd2a4 + vsd2a6 + vsd2a7, 2), 0.5);
            vsdg12467 = Pow(Pow(vsd1a1 + vsd1a2 + vsd1a4 + vsd1a6 + vsd1a7, 2) + Pow(vsd2a1 + vsd2a2 + vsd2a4 + vsd2a6 + vsd2a7, 2), 0.5);
            vsdg23578 = Pow(Pow(vsd1a2 + vsd1a3 + vsd1a5 + vsd1a7 + vsd1a8, 2) + Pow(vsd2a2 + vsd2a3 + vsd2a5 + vsd2a7 + vsd2a8, 2), 0.5);
            vsdg12345 = Pow(Pow(vsd1a1 + vsd1a2 + vsd1a3 + vsd1a4 + vsd1a5, 2) + Pow(vsd2a1 + vsd2a2 + vsd2a3 + vsd2a4 + vsd2a5, 2), 0.5);
            vsdg45678 = Pow(Pow(vsd1a4 + vsd1a5 + vsd1a6 + vsd1a7 + vsd1a8, 2) + Pow(vsd2a4 + vsd2a5 + vsd2a6 + vsd2a7 + vsd2a8, 2), 0.5);
            vsdgall = Pow(Pow(vsd1d, 2) + Pow(vsd2d, 2), 0.5);

        }

        /// <summary>
        /// Nine-position version: pairs, rows and columns of three, and six-position blocks, built
        /// from the values set by ShearLoadInitVarsGroupG.
        /// </summary>
        public void ShearLoadEvaluationGroupG()
        {
            vsdg12 = Pow(Pow(vsd1a1 + vsd1a2, 2) + Pow(vsd2a1 + vsd2a2, 2), 0.5);
            vsdg23 = Pow(Pow(vsd1a2 + vsd1a3, 2) + Pow(vsd2a2 + vsd2a3, 2), 0.5);
            vsdg36 = Pow(Pow(vsd1a3 + vsd1a6, 2) + Pow(vsd2a3 + vsd2a6, 2), 0.5);
            vsdg69 = Pow(Pow(vsd1a6 + vsd1a9, 2) + Pow(vsd2a6 + vsd2a9, 2), 0.5);
            vsdg89 = Pow(Pow(vsd1a8 + vsd1a9, 2) + Pow(vsd2a8 + vsd2a9, 2), 0.5);
            vsdg78 = Pow(Pow(vsd1a7 + vsd1a8, 2) + Pow(vsd2a7 + vsd2a8, 2), 0.5);
            vsdg47 = Pow(Pow(vsd1a4 + vsd1a7, 2) + Pow(vsd2a4 + vsd2a7, 2), 0.5);
            vsdg14 = Pow(Pow(vsd1a1 + vsd1a4, 2) + Pow(vsd2a1 + vsd2a4, 2), 0.5);
            vsdg123 = Pow(Pow(vsd1a1 + vsd1a2 + vsd1a3, 2) + Pow(vsd2a1 + vsd2a2 + vsd2a3, 2), 0.5);
            vsdg369 = Pow(Pow(vsd1a3 + vsd1a6 + vsd1a9, 2) + Pow(vsd2a3 + vsd2a6 + vsd2a9, 2), 0.5);
            vsdg789 = Pow(Pow(vsd1a7 + vsd1a8 + vsd1a9, 2) + Pow(vsd2a7 + vsd2a8 + vsd2a9, 2), 0.5);
            vsdg147 = Pow(Pow(vsd1a1 + vsd1a4 + vsd1a7, 2) + Pow(vsd2a1 + vsd2a4 + vsd2a7, 2), 0.5);
            // The six-position sums cover two adjacent rows or columns, such as a1 to a6 or a2,
            // a3, a5, a6, a8 and a9.
            vsdg123456 = Pow(Pow(vsd1a1 + vsd1a2 + vsd1a3 + vsd1a4 + vsd1a5 + vsd1a6, 2) + Pow(vsd2a1 + vsd2a2 + vsd2a3 + vsd2a4 + vsd2a5 + vsd2a6, 2), 0.5);
            vsdg235689 = Pow(Pow(vsd1a2 + vsd1a3 + vsd1a5 + vsd1a6 + vsd1a8 + vsd1a9, 2) + Pow(vsd2a2 + vsd2a3 + vsd2a5 + vsd2a6 + vsd2a8 + vsd2a9, 2), 0.5);
            vsdg456789 = Pow(Pow(vsd1a4 + vsd1a5 + vsd1a6 + vsd1a7 + vsd1a8 + vsd1a9, 2) + Pow(vsd2a4 + vsd2a5 + vsd2a6 + vsd2a7 + vsd2a8 + vsd2a9, 2), 0.5);
            vsdg124578 = Pow(Pow(vsd1a1 + vsd1a2 + vsd1a4 + vsd1a5 + vsd1a7 + vsd1a8, 2) + Pow(vsd2a1 + vsd2a2 + vsd2a4 + vsd2a5 + vsd2a7 + vsd2a8, 2), 0.5);
            vsdgall = Pow(Pow(vsd1d, 2) + Pow(vsd2d, 2), 0.5);

        }

        /// <summary>
        /// Six-position version using the values from ShearLoadInitVarsGroupHI. The subsets are
        /// neighbouring pairs, triples and groups of four and five positions.
        /// </summary>
        public void ShearLoadEvaluationGroupHI()
        {
            vsdg12 = Pow(Pow(vsd1a1 + vsd1a2, 2) + Pow(vsd2a1 + vsd2a2, 2), 0.5);
            vsdg24 = Pow(Pow(vsd1a2 + vsd1a4, 2) + Pow(vsd2a2 + vsd2a4, 2), 0.5);
            vsdg46 = Pow(Pow(vsd1a4 + vsd1a6, 2) + Pow(vsd2a4 + vsd2a6, 2), 0.5);
            vsdg56 = Pow(Pow(vsd1a5 + vsd1a6, 2) + Pow(vsd2a5 + vsd2a6, 2), 0.5);
            vsdg35 = Pow(Pow(vsd1a3 + vsd1a5, 2) + Pow(vsd2a3 + vsd2a5, 2), 0.5);
            vsdg13 = Pow(Pow(vsd1a1 + vsd1a3, 2) + Pow(vsd2a1 + vsd2a3, 2), 0.5);
            vsdg246 = Pow(Pow(vsd1a2 + vsd1a4 + vsd1a6, 2) + Pow(vsd2a2 + vsd2a4 + vsd2a6, 2), 0.5);
            vsdg135 = Pow(Pow(vsd1a1 + vsd1a3 + vsd1a5, 2) + Pow(vsd2a1 + vsd2a3 + vsd2a5, 2), 0.5);
            vsdg1234 = Pow(Pow(vsd1a1 + vsd1a2 + vsd1a3 + vsd1a4, 2) + Pow(vsd2a1 + vsd2a2 + vsd2a3 + vsd2a4, 2), 0.5);
            vsdg3456 = Pow(Pow(vsd1a3 + vsd1a4 + vsd1a5 + vsd1a6, 2) + Pow(vsd2a3 + vsd2a4 + vsd2a5 + vsd2a6, 2), 0.5);
            vsdg12456 = Pow(Pow(vsd1a1 + vsd1a2 + vsd1a4 + vsd1a5 + vsd1a6, 2) + Pow(vsd2a1 + vsd2a2 + vsd2a4 + vsd2a5 + vsd2a6, 2), 0.5);
            vsdg12356 = Pow(Pow(vsd1a1 + vsd1a2 + vsd1a3 + vsd1a5 + vsd1a6, 2) + Pow(vsd2a1 + vsd2a2 + vsd2a3 + vsd2a5 + vsd2a6, 2), 0.5);
            vsdgall = Pow(Pow(vsd1d, 2) + Pow(vsd2d, 2), 0.5);

        }
    }
}
