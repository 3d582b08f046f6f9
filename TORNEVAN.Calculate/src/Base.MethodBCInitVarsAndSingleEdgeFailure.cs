/*
 * Prepares the per-anchor loads for grouped concrete edge-failure checks and runs the shear
 * verification chain. Each MethodBC_InitVarsGroup method copies chosen anchors' tension and shear
 * into the shared slots nsd11–44, vsd11–44 and alpham11–44. It then forms each slot's resultant
 * fsd and the governing value fhsd, and sets the spacings sd1, sd2 and the count no. ShearFailure
 * runs the steel, lever-arm and single-anchor pryout checks, then calls the pryout, edge and
 * utilisation methods for the current group letter. The SingleConcreteEdgeFailGroup methods set
 * the shared fields C, cr, cl, sd, ev and alphav for one anchor and edge at a time, call
 * ConcreteEdgeFailure, form a ratio and pass it to GetMaxCefg, which keeps the largest in maxScef
 * and gcefv.
 */
using System;
using Calculate;
using TORNEVAN.Data;
using Double = Calculate.Double;

namespace TORNEVAN.Calculate
{
    public partial class Base
    {
        //====================分组计算====================

        /// <summary>
        /// 初始化变量，分组C
        /// </summary>
        private void MethodBC_InitVarsGroupC()
        {
            //混凝土边缘失效分组有关参数
            nsd11 = nsd1;
            nsd22 = nsd2;
            nsd33 = nsd3;
            nsd44 = nsd4;

            // When vsd1d, vsd2d and mtsd are all zero there is no shear to place on the slots, so
            // every slot shear and every alpham factor is set to 0 and each fsd below reduces to
            // the absolute tension of its slot.
            if (vsd1d == 0 & vsd2d == 0 & mtsd == 0)
            {
                vsd11 = 0;
                vsd22 = 0;
                vsd33 = 0;
                vsd44 = 0;

                alpham11 = 0;
                alpham22 = 0;
                alpham33 = 0;
                alpham44 = 0;
            }
            else
            {
                // Each slot takes Double.SetMax of its anchor's own shear and two g-prefixed
                // shears carrying that anchor's number; slot 1 reads g12 and g13, slot 2 g12 and
                // g24, slot 3 g34 and g13, slot 4 g24 and g34.
                vsd11 = Double.SetMax(vsda1, g12vsda1, g13vsda1);
                vsd22 = Double.SetMax(vsda2, g12vsda2, g24vsda2);
                vsd33 = Double.SetMax(vsda3, g34vsda3, g13vsda3);
                vsd44 = Double.SetMax(vsda4, g24vsda4, g34vsda4);

                // Whenever shear is present, alpham is fixed at 2 for all four slots here, whereas
                // group D derives it from each anchor's shear angle.
                alpham11 = 2;
                alpham22 = 2;
                alpham33 = 2;
                alpham44 = 2;
            }

            // Each fsd is the resultant sqrt(n² + v²) of a slot's tension and shear; for example
            // nsd11 = 3 and vsd11 = 4 give fsd1 = 5.
            fsd1 = Math.Pow(Math.Pow(nsd11, 2) + Math.Pow(vsd11, 2), 0.5);
            fsd2 = Math.Pow(Math.Pow(nsd22, 2) + Math.Pow(vsd22, 2), 0.5);
            fsd3 = Math.Pow(Math.Pow(nsd33, 2) + Math.Pow(vsd33, 2), 0.5);
            fsd4 = Math.Pow(Math.Pow(nsd44, 2) + Math.Pow(vsd44, 2), 0.5);
            //group:c
            fhsd = Double.SetMax(fsd1, fsd2, fsd3, fsd4);

            int s;
            // A spacing below scr counts the direction as grouped: s becomes 2 and sd1 keeps s1;
            // otherwise s is 1 and sd1 is zeroed so the spacing is ignored.
            if (s1 < scr)
            {
                s = 2; sd1 = s1;
            }
            else 
            { 
                s = 1; sd1 = 0; 
            }

            int t;
            // Example: s1 = 100, s2 = 400, scr = 300 gives s = 2, t = 1, sd1 = 100, sd2 = 0, so no
            // = 2.
            if (s2 < scr) 
            { 
                t = 2; sd2 = s2; 
            }
            else 
            { 
                t = 1; sd2 = 0; 
            }
            // no is the product of the two direction counts, so group C yields 1, 2 or 4.
            no = s * t;
        }

        /// <summary>
        /// 初始化变量，分组D
        /// </summary>
        private void MethodBC_InitVarsGroupD()
        {
            // Group D fills only slots 1 and 3, from anchors 1 and 3; slots 2 and 4 get zero
            // tension, shear and alpham so any later reader of them sees zeros.
            nsd11 = nsd1;
            nsd22 = 0;
            vsd22 = 0;
            alpham22 = 0;
            nsd33 = nsd3;
            nsd44 = 0;
            vsd44 = 0;
            alpham44 = 0;

            // Same no-shear test as the other groups, written with short-circuit &&; the outcome
            // is the same.
            if (vsd1d == 0 && vsd2d == 0 && mtsd == 0)
            {
                vsd11 = 0;
                vsd33 = 0;
                alpham11 = 0;
                alpham33 = 0;
            }
            else
            {
                // Slots 1 and 3 take the shear of anchors 1 and 3 directly, without the
                // Double.SetMax combination used in group C.
                vsd11 = vsda1;
                vsd33 = vsda3;
                // alpham = sqrt((2·cos a)² + sin² a) for the anchor's shear angle a: a = 0 gives
                // 2, a = PI/2 gives 1, so the factor lies between 1 and 2.
                alpham11 = Math.Pow(Math.Pow(Math.Cos(alphaa1) * 2, 2) + Math.Pow(Math.Sin(alphaa1), 2), 0.5);
                alpham33 = Math.Pow(Math.Pow(Math.Cos(alphaa3) * 2, 2) + Math.Pow(Math.Sin(alphaa3), 2), 0.5);
            }

            fsd1 = Math.Pow(Math.Pow(nsd11, 2) + Math.Pow(vsd11, 2), 0.5); //锚栓1受力(T)
            fsd2 = Math.Pow(Math.Pow(nsd2, 2) + Math.Pow(vsd2, 2), 0.5);
            // fhsd just below compares only fsd1 and fsd3.
            fsd3 = Math.Pow(Math.Pow(nsd33, 2) + Math.Pow(vsd33, 2), 0.5); //锚栓3受力(T)
            //group:d
            fhsd = Double.SetMax(fsd1, fsd3);

            // With s1 below scr the count is 3 and sd1 doubles the spacing, e.g. s1 = 150 gives
            // sd1 = 300; otherwise no = 1 and sd1 = 0. sd2 is zero in both branches of this group.
            if (s1 < scr)
            {
                no = 3; sd1 = 2 * s1; sd2 = 0;
            }
            else 
            { 
                no = 1; sd1 = 0; sd2 = 0;
            }
        }

        /// <summary>
        /// 初始化变量，分组E
        /// </summary>
        private void MethodBC_InitVarsGroupE()
        {
            // Group E places anchors 1, 3, 4 and 6 into slots 1 to 4.
            nsd11 = nsd1;
            nsd22 = nsd3;
            nsd33 = nsd4;
            nsd44 = nsd6;

            if (vsd1d == 0 & vsd2d == 0 & mtsd == 0)
            {
                vsd11 = 0;
                vsd22 = 0;
                vsd33 = 0;
                vsd44 = 0;

                alpham11 = 0;
                alpham22 = 0;
                alpham33 = 0;
                alpham44 = 0;
            }
            else
            {
                vsd11 = vsda1;
                vsd22 = vsda3; 
                vsd33 = vsda4;
                vsd44 = vsda6;
                alpham11 = 2;
                alpham22 = 2;
                alpham33 = 2;
                alpham44 = 2;
            }

            fsd1 = Math.Pow(Math.Pow(nsd11, 2) + Math.Pow(vsd11, 2), 0.5);
            fsd2 = Math.Pow(Math.Pow(nsd22, 2) + Math.Pow(vsd22, 2), 0.5);
            fsd3 = Math.Pow(Math.Pow(nsd33, 2) + Math.Pow(vsd33, 2), 0.5);
            fsd4 = Math.Pow(Math.Pow(nsd44, 2) + Math.Pow(vsd44, 2), 0.5);
            //group:e
            fhsd = Double.SetMax(fsd1, fsd2, fsd3, fsd4);

            int s;
            // Direction 1 counts up to 3 with a doubled spacing sd1 = 2·s1, direction 2 counts up
            // to 2 with sd2 = s2.
            if (s1 < scr) 
            { 
                s = 3; sd1 = 2 * s1;
            } 
            else 
            { 
                s = 1; sd1 = 0; 
            }

            int t;
            if (s2 < scr) 
            { 
                t = 2; sd2 = s2;
            } 
            else 
            { 
                t = 1; sd2 = 0; 
            }

            // no is 1, 2, 3 or 6; e.g. s1 = 100 < scr and s2 ≥ scr give no = 3, sd1 = 200, sd2 =
            // 0.
            no = s * t;
        }


        /// <summary>
        /// 初始化变量，分组F
        /// </summary>
        private void MethodBC_InitVarsGroupF()
        {
            // Group F places anchors 1, 3, 6 and 8 into slots 1 to 4.
            nsd11 = nsd1;
            nsd22 = nsd3;
            nsd33 = nsd6;
            nsd44 = nsd8;

            if (vsd1d == 0 & vsd2d == 0 & mtsd == 0)
            {
                vsd11 = 0;
                vsd22 = 0;
                vsd33 = 0;
                vsd44 = 0;

                alpham11 = 0;
                alpham22 = 0;
                alpham33 = 0;
                alpham44 = 0;
            }
            else
            {
                vsd11 = vsda1;
                vsd22 = vsda3;
                vsd33 = vsda6;
                vsd44 = vsda8;
                alpham11 = 2;
                alpham22 = 2;
                alpham33 = 2;
                alpham44 = 2;
            }
            fsd1 = Math.Pow(Math.Pow(nsd11, 2) + Math.Pow(vsd11, 2), 0.5);
            fsd2 = Math.Pow(Math.Pow(nsd22, 2) + Math.Pow(vsd22, 2), 0.5);
            fsd3 = Math.Pow(Math.Pow(nsd33, 2) + Math.Pow(vsd33, 2), 0.5);
            fsd4 = Math.Pow(Math.Pow(nsd44, 2) + Math.Pow(vsd44, 2), 0.5);
            //group:f
            fhsd = Double.SetMax(fsd1, fsd2, fsd3, fsd4);

            int s;
            // Both directions here count up to 3 with doubled spacing, so no is 1, 3 or 9; s1 =
            // 100 and s2 = 120, both below scr, give sd1 = 200, sd2 = 240, no = 9.
            if (s1 < scr) 
            { 
                s = 3; sd1 = 2 * s1; 
            } 
            else 
            { 
                s = 1; sd1 = 0; 
            }  
            int t;
            if (s2 < scr) 
            { 
                t = 3; sd2 = 2 * s2; 
            }
            else 
            { 
                t = 1; sd2 = 0; 
            }

            no = s * t;
        }

        /// <summary>
        /// 初始化变量，分组g
        /// </summary>
        private void MethodBC_InitVarsGroupG()
        {
            // Group G places anchors 1, 3, 7 and 9 into slots 1 to 4, with the same count and
            // spacing rules as group F.
            nsd11 = nsd1;
            nsd22 = nsd3;
            nsd33 = nsd7;
            nsd44 = nsd9;

            if (vsd1d == 0 & vsd2d == 0 & mtsd == 0)
            {
                vsd11 = 0;
                vsd22 = 0;
                vsd33 = 0;
                vsd44 = 0;

                alpham11 = 0;
                alpham22 = 0;
                alpham33 = 0; 
                alpham44 = 0;
            }
            else
            {
                vsd11 = vsda1;
                vsd22 = vsda3;
                vsd33 = vsda7;
                vsd44 = vsda9;
                alpham11 = 2;
                alpham22 = 2;
                alpham33 = 2;
                alpham44 = 2;
            }

            fsd1 = Math.Pow(Math.Pow(nsd11, 2) + Math.Pow(vsd11, 2), 0.5);
            fsd2 = Math.Pow(Math.Pow(nsd22, 2) + Math.Pow(vsd22, 2), 0.5);
            fsd3 = Math.Pow(Math.Pow(nsd33, 2) + Math.Pow(vsd33, 2), 0.5);
            fsd4 = Math.Pow(Math.Pow(nsd44, 2) + Math.Pow(vsd44, 2), 0.5);
            //group:g
            fhsd = Double.SetMax(fsd1, fsd2, fsd3, fsd4);

            int s;
            if (s1 < scr)
            {
                s = 3; sd1 = 2 * s1; 
            }
            else 
            { 
                s = 1; sd1 = 0; 
            }
            int t;
            if (s2 < scr)
            { 
                t = 3; sd2 = 2 * s2; 
            }
            else 
            { 
                t = 1; sd2 = 0; 
            }
            // no is 1, 3 or 9, as in group F.
            no = s * t;
        }

        /// <summary>
        /// 剪力破坏
        /// </summary>
        private bool ShearFailure()
        {
            // The steel check's outcome is not tested here; only the lever-arm check below can
            // stop the chain.
            ShearFailureModeVerificationSteelFailure();
            // A false lever-arm result makes ShearFailure return false at once, so no pryout, edge
            // or utilisation method runs for that call.
            if (ShearFailureModeVerificationSteelFailureLevelArm() == false)
            {
                return false;
            }
            // Single-anchor pryout runs for every group before the group-specific methods.
            ShearFailureModeVerificationSingleConcretePryoutFailure();
            // group is matched as a one-letter lowercase string; any other value, null included,
            // falls to default, runs nothing further and still returns true.
            switch (group)
            {
                // Group a has no group pryout or group edge step; it runs only the single-anchor
                // edge search and its utilisation factor.
                case "a":                    
                    SingleConcreteEdgeFailGroupA();                  
                    ShearUtilFactorGroupA();
                    break;
                case "b":
                    // Group b runs the single-anchor edge search before group pryout, while groups
                    // c to l run group pryout first; every group finishes with its
                    // utilisation-factor method.
                    SingleConcreteEdgeFailGroupB();
                    GroupConcretePryoutFailGroupB();
                    GroupConcreteEdgeFailGroupB();
                    ShearUtilFactorGroupB();
                    break;
                case "c":
                    GroupConcretePryoutFailGroupC();
                    SingleConcreteEdgeFailGroupC();
                    GroupConcreteEdgeFailGroupC();
                    ShearUtilFactorGroupC();
                    break;
                case "d":
                    GroupConcretePryoutFailGroupD();
                    SingleConcreteEdgeFailGroupD();
                    GroupConcreteEdgeFailGroupD();
                    ShearUtilFactorGroupD();
                    break;
                case "e":
                    GroupConcretePryoutFailGroupE();
                    SingleConcreteEdgeFailGroupE();
                    GroupConcreteEdgeFailGroupE();
                    ShearUtilFactorGroupE();
                    break;
                case "f":
                    GroupConcretePryoutFailGroupF();
                    SingleConcreteEdgeFailGroupF();
                    GroupConcreteEdgeFailGroupF();
                    ShearUtilFactorGroupF();
                    break;
                case "g":
                    GroupConcretePryoutFailGroupG();
                    SingleConcreteEdgeFailGroupG();
                    GroupConcreteEdgeFailGroupG();
                    ShearUtilFactorGroupG();
                    break;
                // Groups h and i run the same four HI methods.
                case "h":
                    GroupConcretePryoutFailGroupHI();
                    SingleConcreteEdgeFailGroupHI();
                    GroupConcreteEdgeFailGroupHI();
                    ShearUtilFactorGroupHI();
                    break;
                case "i":
                    GroupConcretePryoutFailGroupHI();
                    SingleConcreteEdgeFailGroupHI();
                    GroupConcreteEdgeFailGroupHI();
                    ShearUtilFactorGroupHI();
                    break;
                case "l":
                    GroupConcretePryoutFailGroupL();
                    SingleConcreteEdgeFailGroupL();
                    GroupConcreteEdgeFailGroupL();
                    ShearUtilFactorGroupL();
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// 混凝土边缘搜索
        /// </summary>
        private void GetMaxCefg(double ascefX, ushort Edge, ConcreteEdgeFailureValue CefvData)
        {
            // A candidate replaces the stored maximum only when its ratio is strictly larger than
            // maxScef and its vrkc differs from 9999999999; on a tie the earlier candidate stays,
            // so the call order within a group decides between equal ratios.
            if (maxScef < ascefX && CefvData.vrkc != 9999999999)
            {
                // maxScef is compared as it stands, so the search continues from whatever maximum
                // earlier calls left in it.
                maxScef = ascefX;
                gcefv = CefvData;
                // The edge code passed by the caller is written into scefMaxId of the kept result;
                // the code is not interpreted here.
                gcefv.scefMaxId = Edge;
            }
        }

        //分组混凝土边缘失效获取三种情况的最大值
        public void SingleConcreteEdgeFailGroupA()
        {
            // Each of the four blocks sets the edge distance C, the side distances cr and cl and
            // the angle alphav, calls ConcreteEdgeFailure, forms a ratio and offers it to
            // GetMaxCefg.
            C = c1p;
            cr = c2n;
            cl = c2p;
            // alphav folds alpha1 into 0..PI: below PI it is kept, otherwise 2PI − alpha1, e.g.
            // alpha1 = 1.5PI gives alphav = 0.5PI.
            alphav = 2 * PI - alpha1;
            if (alpha1 < PI)
            {
                alphav = alpha1;
            }
            //计算混凝土边缘混凝土强度
            ConcreteEdgeFailureValue Cefv = ConcreteEdgeFailure();

            // The ratio reads the field vrkc as it stands after ConcreteEdgeFailure, not
            // Cefv.vrkc, and multiplies by 1000 unlike the later group methods.
            ascef1p = vgsd * gammavrkc * 1000 / vrkc;
            // Beyond PI/2 the ratio is scaled by cos(alphav − PI/2): alphav = 2PI/3 gives about
            // 0.866, alphav = PI gives 0.
            if (alphav > PI / 2)
            {
                ascef1p = vgsd * Math.Cos(alphav - PI / 2) * gammavrkc * 1000 / vrkc;
            }
            GetMaxCefg(ascef1p, 0xa000, Cefv);


            C = c2p;
            cr = c1p;
            cl = c1n;
            // Example: alpha1 = 0 gives alpha2 = −PI/2 and, since |alpha2| < PI, alphav = PI/2, so
            // the full ratio applies.
            alpha2 = alpha1 - 0.5 * PI;
            // The alpha2 = alpha1 - PI/2 rotation puts the c2p edge on the reference axis. This
            // branch uses 2PI - |alpha2|, as does the c2n case below.
            alphav = 2 * PI - Math.Abs(alpha2);
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            Cefv = ConcreteEdgeFailure();
            ascef2p = vgsd * gammavrkc * 1000 / vrkc;
            if (alphav > PI / 2)
            {
                ascef2p = vgsd * Math.Cos(alphav - PI / 2) * gammavrkc * 1000 / vrkc;
            }
            GetMaxCefg(ascef2p, 0x8000, Cefv);



            C = c1n;
            cr = c2p;
            cl = c2n;
            // This edge has no fold: alpha1 = 0 gives alphav = PI, so the cosine factor cos(PI/2)
            // = 0 reduces the ratio to 0.
            alpha2 = alpha1 - PI;
            alphav = Math.Abs(alpha2);
            Cefv = ConcreteEdgeFailure();
            ascef1n = vgsd * gammavrkc * 1000 / vrkc;
            if (alphav > PI / 2)
            {
                ascef1n = vgsd * Math.Cos(alphav - PI / 2) * gammavrkc * 1000 / vrkc;
            }
            GetMaxCefg(ascef1n, 0x6000, Cefv);



            C = c2n;
            cr = c1n;
            cl = c1p;
            // Example: alpha1 = 0 gives alpha2 = −1.5PI; |alpha2| is not below PI, so alphav = 2PI
            // − 1.5PI = 0.5PI.
            alpha2 = alpha1 - 1.5 * PI;
            alphav = 2 * PI - Math.Abs(alpha2);
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }

            Cefv = ConcreteEdgeFailure();
            ascef2n = vgsd * gammavrkc * 1000 / vrkc;
            if (alphav > PI / 2)
            {
                ascef2n = vgsd * Math.Cos(alphav - PI / 2) * gammavrkc * 1000 / vrkc;
            }
            GetMaxCefg(ascef2n, 0x4000, Cefv);
        }

        public void SingleConcreteEdgeFailGroupB()
        {
            // Group B checks anchor 1 toward edges c1n and c2n and anchor 2 toward c1p, c2p and
            // c2n; each ratio is the anchor's own shear times gammavrkc over vrkc, with no cosine
            // reduction.
            C = c1n;
            cr = c2p;
            cl = c2n;
            // sd and ev are zeroed before each ConcreteEdgeFailure call so every case starts from
            // the same spacing and eccentricity.
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI;
            // alphav here is |alphaa1 − PI| with no fold into 0..PI.
            alphav = Math.Abs(alpha2);

            ConcreteEdgeFailureValue CefvB11n = ConcreteEdgeFailure();
            bscefa11n = vsda1 * gammavrkc / vrkc;
            GetMaxCefg(bscefa11n, 0x6001, CefvB11n);


            C = c2n;
            cr = c1n;
            // The side distance toward c1p is widened by s1 for this anchor.
            cl = c1p + s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - 1.5 * PI;
            // Negative angles beyond −PI fold as 2PI + alpha2: alphaa1 = 0 gives alpha2 = −1.5PI
            // and alphav = 0.5PI.
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI + alpha2;
            }


            ConcreteEdgeFailureValue CefvB12n = ConcreteEdgeFailure();
            bscefa12n = vsda1 * gammavrkc / vrkc;
            GetMaxCefg(bscefa12n, 0x4001, CefvB12n);


            C = c1p;
            cr = c2n;
            cl = c2p;
            sd = 0;
            ev = 0;
            // alphaa2 below PI is used as is; otherwise 2PI − alphaa2, e.g. 1.25PI gives 0.75PI.
            if (alphaa2 < PI)
            {
                alphav = alphaa2;
            }
            else
            {
                alphav = 2 * PI - alphaa2;
            }


            ConcreteEdgeFailureValue CefvB21p = ConcreteEdgeFailure();
            bscefa21p = vsda2 * gammavrkc / vrkc;
            GetMaxCefg(bscefa21p, 0xa002, CefvB21p);


            C = c2p;
            cr = c1p;
            cl = c1n + s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa2 - 0.5 * PI;
            // For |alpha2| ≥ PI this case uses 2PI − alpha2: alphaa2 = 1.75PI gives alpha2 =
            // 1.25PI and alphav = 0.75PI.
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI - alpha2;
            }


            ConcreteEdgeFailureValue CefvB22p = ConcreteEdgeFailure();
            bscefa22p = vsda2 * gammavrkc / vrkc;
            GetMaxCefg(bscefa22p, 0x8002, CefvB22p);

            C = c2n;
            // For anchor 2 toward c2n it is cr, not cl, that is widened by s1.
            cr = c1n + s1;
            cl = c1p;
            sd = 0;
            ev = 0;
            alpha2 = alphaa2 - 1.5 * PI;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI + alpha2;
            }


            ConcreteEdgeFailureValue CefvB22n = ConcreteEdgeFailure();
            bscefa22n = vsda2 * gammavrkc / vrkc;
            GetMaxCefg(bscefa22n, 0x4002, CefvB22n);
        }

        public void SingleConcreteEdgeFailGroupC()
        {
            // Group C runs eight cases, two per anchor: anchor 1 toward c2p and c1n, anchor 2
            // toward c2p and c1p, anchor 3 toward c1n and c2n, anchor 4 toward c2n and c1p.
            C = c2p;
            // One side distance per case is widened by s1 for a c2 edge or by s2 for a c1 edge,
            // chosen per anchor as shown.
            cr = c1p + s1;
            cl = c1n;
            sd = 0;
            ev = 0;
            // Example: alphaa1 = PI gives alpha2 = PI/2 and alphav = PI/2.
            alpha2 = alphaa1 - PI / 2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI - alpha2;
            }

            ConcreteEdgeFailureValue Cvefc12p = ConcreteEdgeFailure();
            cscefa12p = vsda1 * gammavrkc / vrkc;
            GetMaxCefg(cscefa12p, 0x8001, Cvefc12p);


            C = c1n;
            cr = c2p;
            cl = c2n + s2;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI;
            alphav = Math.Abs(alpha2);

            ConcreteEdgeFailureValue Cvefc11n = ConcreteEdgeFailure();
            cscefa11n = vsda1 * gammavrkc / vrkc;
            GetMaxCefg(cscefa11n, 0x6001, Cvefc11n);


            C = c2p;
            cr = c1p;
            cl = c1n + s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa2 - PI / 2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI - alpha2;
            }

            ConcreteEdgeFailureValue Cefvc22p = ConcreteEdgeFailure();
            cscefa22p = vsda2 * gammavrkc / vrkc;
            GetMaxCefg(cscefa22p, 0x8002, Cefvc22p);


            C = c1p;
            cr = c2n + s2;
            cl = c2p;
            sd = 0;
            ev = 0;
            // The c1p cases take the anchor angle unshifted, so alphaa2 below PI is used directly.
            alpha2 = alphaa2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI - alpha2;
            }

            ConcreteEdgeFailureValue Cefvc21p = ConcreteEdgeFailure();
            cscefa21p = vsda2 * gammavrkc / vrkc;
            GetMaxCefg(cscefa21p, 0xa002, Cefvc21p);


            C = c1n;
            cr = c2p + s2;
            cl = c2n;
            sd = 0;
            ev = 0;
            alpha2 = alphaa3 - PI;
            alphav = Math.Abs(alpha2);

            ConcreteEdgeFailureValue Cefvc31n = ConcreteEdgeFailure();
            cscefa31n = vsda3 * gammavrkc / vrkc;
            GetMaxCefg(cscefa31n, 0x6004, Cefvc31n);

            C = c2n;
            cr = c1n;
            cl = c1p + s1;
            sd = 0;
            ev = 0;
            // Example: alphaa3 = PI gives alpha2 = −PI/2 and alphav = PI/2.
            alpha2 = alphaa3 - 3 * PI / 2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI + alpha2;
            }

            ConcreteEdgeFailureValue Cefvc32n = ConcreteEdgeFailure();
            cscefa32n = vsda3 * gammavrkc / vrkc;
            GetMaxCefg(cscefa32n, 0x4004, Cefvc32n);


            C = c2n;
            cr = c1n + s1;
            cl = c1p;
            sd = 0;
            ev = 0;
            alpha2 = alphaa4 - 3 * PI / 2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI + alpha2;
            }

            ConcreteEdgeFailureValue Cefvc42n = ConcreteEdgeFailure();
            cscefa42n = vsda4 * gammavrkc / vrkc;
            // Anchor 4 offers its ratio under its own edge codes, as anchors 1 to 3 do.
            GetMaxCefg(cscefa42n, 0x4008, Cefvc42n);


            C = c1p;
            cr = c2n;
            cl = c2p + s2;
            sd = 0;
            ev = 0;
            alpha2 = alphaa4;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI - alpha2;
            }

            ConcreteEdgeFailureValue Cefvc41p = ConcreteEdgeFailure();
            cscefa41p = vsda4 * gammavrkc / vrkc;
            GetMaxCefg(cscefa41p, 0xa008, Cefvc41p);

        }

        public void SingleConcreteEdgeFailGroupD()
        {
            // Group D runs eight cases over anchors 1 to 3; anchors 1 and 3 widen one side
            // distance by 2·s1, anchor 2 widens both sides by s1.
            C = c2p;
            // Example: c1p = 200 and s1 = 150 give cr = 500.
            cr = c1p + 2 * s1;
            cl = c1n;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI / 2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI - alpha2;
            }

            ConcreteEdgeFailureValue Cefvd12p = ConcreteEdgeFailure();
            dscefa12p = vsda1 * gammavrkc / vrkc;
            GetMaxCefg(dscefa12p, 0x8001, Cefvd12p);


            C = c1n;
            cr = c2p;
            cl = c2n;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI;
            // As in group B, the c1n case takes |alphaa1 − PI| without folding.
            alphav = Math.Abs(alpha2);

            ConcreteEdgeFailureValue Cefvd11n = ConcreteEdgeFailure();
            dscefa11n = vsda1 * gammavrkc / vrkc;
            GetMaxCefg(dscefa11n, 0x6001, Cefvd11n);


            C = c2n;
            cr = c1n;
            cl = c1p + 2 * s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - 1.5 * PI;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                // This fold uses 2PI − |alpha2|; for alpha2 ≤ −PI that equals 2PI + alpha2, e.g.
                // alphaa1 = 0 gives alphav = 0.5PI.
                alphav = 2 * PI - Math.Abs(alpha2);
            }

            ConcreteEdgeFailureValue Cefvd12n = ConcreteEdgeFailure();
            dscefa12n = vsda1 * gammavrkc / vrkc;
            GetMaxCefg(dscefa12n, 0x4001, Cefvd12n);


            C = c2p;
            // Anchor 2 widens both side distances by s1.
            cr = c1p + s1;
            cl = c1n + s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa2 - PI / 2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI - alpha2;
            }

            ConcreteEdgeFailureValue Cefvd22p = ConcreteEdgeFailure();
            dscefa22p = vsda2 * gammavrkc / vrkc;
            GetMaxCefg(dscefa22p, 0x8002, Cefvd22p);


            C = c2n;
            cr = c1n + s1;
            cl = c1p + s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa2 - 3 * PI / 2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI + alpha2;
            }

            ConcreteEdgeFailureValue Cefvd22n = ConcreteEdgeFailure();
            dscefa22n = vsda2 * gammavrkc / vrkc;
            GetMaxCefg(dscefa22n, 0x4002, Cefvd22n);


            C = c1p;
            cr = c2n;
            cl = c2p;
            sd = 0;
            ev = 0;
            // Anchor 3 is checked toward c1p, c2n and c2p.
            alpha2 = alphaa3;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI - alpha2;
            }


            ConcreteEdgeFailureValue Cefvd31p = ConcreteEdgeFailure();
            dscefa31p = vsda3 * gammavrkc / vrkc;
            GetMaxCefg(dscefa31p, 0xa004, Cefvd31p);

            C = c2n;
            cr = c1n + 2 * s1;
            cl = c1p;
            sd = 0;
            ev = 0;
            alpha2 = alphaa3 - 3 * PI / 2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI + alpha2;
            }

            ConcreteEdgeFailureValue Cefvd32n = ConcreteEdgeFailure();
            dscefa32n = vsda3 * gammavrkc / vrkc;
            GetMaxCefg(dscefa32n, 0x4004, Cefvd32n);


            C = c2p;
            cr = c1p;
            cl = c1n + 2 * s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa3 - PI / 2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI - alpha2;
            }


            ConcreteEdgeFailureValue Cefvd32p = ConcreteEdgeFailure();
            dscefa32p = vsda3 * gammavrkc / vrkc;
            GetMaxCefg(dscefa32p, 0x8004, Cefvd32p);
        }

        public void SingleConcreteEdgeFailGroupE()
        {
            // Group E runs ten cases over anchors 1 to 6; anchor 5 is checked only toward c2n,
            // anchors 2 and 5 widen both sides by s1, and the other anchors widen one side by 2·s1
            // or s2.
            C = c2p;
            cr = c1p + 2 * s1;
            cl = c1n;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI / 2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI - alpha2;
            }

            ConcreteEdgeFailureValue Cefvd12p = ConcreteEdgeFailure();
            escefa12p = vsda1 * gammavrkc / vrkc;
            GetMaxCefg(escefa12p, 0x8001, Cefvd12p);

            C = c1n;
            cr = c2p;
            // Toward c1n, anchor 1's side distance on the c2n side grows by s2.
            cl = c2n + s2;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI;
            alphav = Math.Abs(alpha2);

            ConcreteEdgeFailureValue Cefvd11n = ConcreteEdgeFailure();
            escefa11n = vsda1 * gammavrkc / vrkc;
            GetMaxCefg(escefa11n, 0x6001, Cefvd11n);


            C = c2p;
            cr = c1p + s1;
            cl = c1n + s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa2 - PI / 2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI - alpha2;
            }

            ConcreteEdgeFailureValue Cefve22p = ConcreteEdgeFailure();
            escefa22p = vsda2 * gammavrkc / vrkc;
            GetMaxCefg(escefa22p, 0x8002, Cefve22p);


            C = c1p;
            // Anchor 3 toward c1p widens cr by s2.
            cr = c2n + s2;
            cl = c2p;
            sd = 0;
            ev = 0;
            alpha2 = alphaa3;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI - alpha2;
            }

            ConcreteEdgeFailureValue Cefve31p = ConcreteEdgeFailure();
            escefa31p = vsda3 * gammavrkc / vrkc;
            GetMaxCefg(escefa31p, 0xa004, Cefve31p);


            C = c2p;
            cr = c1p;
            cl = c1n + 2 * s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa3 - PI / 2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI - alpha2;
            }

            ConcreteEdgeFailureValue Cefve32p = ConcreteEdgeFailure();
            escefa32p = vsda3 * gammavrkc / vrkc;
            GetMaxCefg(escefa32p, 0x8004, Cefve32p);


            C = c1n;
            cr = c2p + s2;
            cl = c2n;
            sd = 0;
            ev = 0;
            alpha2 = alphaa4 - PI;
            // Unlike the other c1n cases, this one folds: |alpha2| ≥ PI gives 2PI − alpha2.
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI - alpha2;
            }


            ConcreteEdgeFailureValue Cefve41n = ConcreteEdgeFailure();
            // This result and the following ones up to anchor 6 take the shear value of their own
            // anchor, vsda4, vsda5 or vsda6.
            escefa41n = vsda4 * gammavrkc / vrkc;
            GetMaxCefg(escefa41n, 0x6008, Cefve41n);

            C = c2n;
            cr = c1n;
            cl = c1p + 2 * s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa4 - 3 * PI / 2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI + alpha2;
            }

            ConcreteEdgeFailureValue Cefve42n = ConcreteEdgeFailure();
            escefa42n = vsda4 * gammavrkc / vrkc;
            GetMaxCefg(escefa42n, 0x4008, Cefve42n);


            C = c2n;
            cr = c1n + s1;
            cl = c1p + s1;
            sd = 0;
            ev = 0;
            // Example: alphaa5 = 0 gives alpha2 = −1.5PI and alphav = 0.5PI.
            alpha2 = alphaa5 - 3 * PI / 2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI + alpha2;
            }

            ConcreteEdgeFailureValue Cefve52n = ConcreteEdgeFailure();
            escefa52n = vsda5 * gammavrkc / vrkc;
            GetMaxCefg(escefa52n, 0x4010, Cefve52n);

            C = c2n;
            cr = c1n + 2 * s1;
            cl = c1p;
            sd = 0;
            ev = 0;
            alpha2 = alphaa6 - 3 * PI / 2;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI + alpha2;
            }


            ConcreteEdgeFailureValue Cefve62n = ConcreteEdgeFailure();
            escefa62n = vsda6 * gammavrkc / vrkc;
            GetMaxCefg(escefa62n, 0x4020, Cefve62n);


            C = c1p;
            cr = c2n;
            cl = c2p + s2;
            sd = 0;
            ev = 0;
            // Anchor 6 toward c1p uses alphaa6 unshifted, with cl widened by s2.
            alpha2 = alphaa6;
            if (Math.Abs(alpha2) < PI)
            {
                alphav = Math.Abs(alpha2);
            }
            else
            {
                alphav = 2 * PI - alpha2;
            }


            ConcreteEdgeFailureValue Cefve61p = ConcreteEdgeFailure();
            escefa61p = vsda6 * gammavrkc / vrkc;
            GetMaxCefg(escefa61p, 0xa020, Cefve61p);
        }
    }
}
