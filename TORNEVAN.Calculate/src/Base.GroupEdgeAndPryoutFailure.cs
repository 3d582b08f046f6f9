/*
 * Evaluates anchor-group load cases for concrete edge failure and concrete pryout failure by
 * setting shared fields of the partial class Base, calling a shared solver, and turning its result
 * into a ratio. The edge-failure methods set C, cr, cl, sd, ev and alphav, call
 * ConcreteEdgeFailure, compute vgsdd times gammavrkc over vrkc, and pass that ratio, a numeric id
 * and the returned value to GetMaxCefg. The pryout methods set sd1, sd2, en1, en2 and the four cd
 * distances, call ConcreteConeFailure, may lower nrkc through CombinedConcreteConeFailure, and
 * feed the ratio to GetMaxGcpf, which keeps the largest. Every case overwrites the same fields, so
 * each assignment block must run just before its own solver call.
 */
using System;

namespace TORNEVAN.Calculate
{
    /// <summary>
    /// 锚固承载力的计算
    /// </summary>
    public partial class Base
    {
        /// <summary>
        /// 混凝土边缘部开裂破坏计算F组
        /// </summary>
        public void GroupConcreteEdgeFailGroupF()
        {
            // SValue is reassigned by every ConcreteEdgeFailure call and handed on to GetMaxCefg
            // together with that case's ratio.
            TORNEVAN.Data.ConcreteEdgeFailureValue SValue = new TORNEVAN.Data.ConcreteEdgeFailureValue();

            // First case of a mirrored pair for edge c2p: s1 is added to cr while cl stays at c1n;
            // the next case adds s1 to cl instead.
            C = c2p;
            cr = c1p + s1;
            cl = c1n;
            sd = s1;
            // The eccentricity is the torsion-to-shear ratio shifted by half a spacing, e.g. mtsdd
            // = 10, vsd2d = 5, s1 = 100 gives |2 + 50| = 52; when vsd2d is 0 the division is
            // skipped and ev is 0.
            if (vsd2d != 0) ev = Math.Abs(mtsdd / vsd2d + s1 / 2);
            else ev = 0;
            // alphav folds alpha2 into a non-negative angle: alpha1 = 0 gives alpha2 = -PI/2 and
            // alphav = PI/2; alpha1 = 3PI/2 + 0.1 gives alpha2 = PI + 0.1, which fails the test,
            // so alphav = 2PI - alpha2 = PI - 0.1.
            alpha2 = alpha1 - PI / 2;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI - alpha2;
            // The ratio below reads vrkc after this call, so the call must come first; vgsdd = 12,
            // gammavrkc = 1.5 and vrkc = 36 give 0.5.
            SValue = ConcreteEdgeFailure();
            fscefg122p = vgsdd * gammavrkc / vrkc;
            // The ratio is also kept in its own field, so each case's value stays available after
            // later cases overwrite the shared inputs.
            GetMaxCefg(fscefg122p, 32771, SValue);
            // Mirror of the previous case: s1 now extends cl instead of cr and half the spacing is
            // subtracted in ev, so the numbers above give |2 - 50| = 48.
            C = c2p;
            cr = c1p;
            cl = c1n + s1;
            sd = s1;
            if (vsd2d != 0) ev = Math.Abs(mtsdd / vsd2d - s1 / 2);
            else ev = 0;
            alpha2 = alpha1 - PI / 2;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI - alpha2;
            SValue = ConcreteEdgeFailure();
            fscefg232p = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(fscefg232p, 32774, SValue);
            // Cases on edge c1n use s2 as the spacing and vsd1d as the divisor of mtsdd, in place
            // of s1 and vsd2d.
            C = c1n;
            cr = c2p;
            cl = c2n + s2;
            sd = s2;
            if (vsd1d != 0) ev = Math.Abs(mtsdd / vsd1d + s2 / 2);
            else ev = 0;
            // Here alphav is |alpha1 - PI| with no wrap-around branch, unlike the other edges;
            // alpha1 = 0 gives PI.
            alpha2 = alpha1 - PI;
            alphav = Math.Abs(alpha2);
            SValue = ConcreteEdgeFailure();
            fscefg141n = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(fscefg141n, 24585, SValue);
            C = c1n;
            cr = c2p + s2;
            cl = c2n;
            sd = s2;
            if (vsd1d != 0) ev = Math.Abs(mtsdd / vsd1d - s2 / 2);
            else ev = 0;
            alpha2 = alpha1 - PI;
            alphav = Math.Abs(alpha2);
            SValue = ConcreteEdgeFailure();
            fscefg461n = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(fscefg461n, 24616, SValue);
            // Edge c1p pair: alpha2 equals alpha1 with no offset, so alpha1 = 0.3 gives alphav =
            // 0.3.
            C = c1p;
            cr = c2n + s2;
            cl = c2p;
            sd = s2;
            if (vsd1d != 0) ev = Math.Abs(mtsdd / vsd1d + s2 / 2);
            else ev = 0;
            alpha2 = alpha1;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI - alpha2;
            SValue = ConcreteEdgeFailure();
            fscefg351p = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(fscefg351p, 40980, SValue);
            C = c1p;
            cr = c2n;
            cl = c2p + s2;
            sd = s2;
            if (vsd1d != 0) ev = Math.Abs(mtsdd / vsd1d - s2 / 2);
            else ev = 0;
            alpha2 = alpha1;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI - alpha2;
            SValue = ConcreteEdgeFailure();
            fscefg581p = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(fscefg581p, 41104, SValue);
            // Edge c2n pair: the offset is 3PI/2 and the else branch adds 2PI, so alpha1 = 0 gives
            // alpha2 = -3PI/2 and alphav = 2PI - 3PI/2 = PI/2, while alpha1 = 2 gives |2 - 4.712|
            // = 2.712 through the first branch.
            C = c2n;
            cr = c1n;
            cl = c1p + s1;
            sd = s1;
            if (vsd2d != 0) ev = Math.Abs(mtsdd / vsd2d + s1 / 2);
            else ev = 0;
            alpha2 = alpha1 - 3 * PI / 2;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI + alpha2;
            SValue = ConcreteEdgeFailure();
            fscefg672n = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(fscefg672n, 16480, SValue);
            // Mirror of the c2n case: s1 moves to cr and half the spacing is subtracted in ev.
            C = c2n;
            cr = c1n + s1;
            cl = c1p;
            sd = s1;
            if (vsd2d != 0) ev = Math.Abs(mtsdd / vsd2d - s1 / 2);
            else ev = 0;
            alpha2 = alpha1 - 3 * PI / 2;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI + alpha2;
            SValue = ConcreteEdgeFailure();
            fscefg782n = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(fscefg782n, 16576, SValue);
        }
        /// <summary>
        /// 混凝土边缘部开裂破坏计算G组
        /// </summary>
        public void GroupConcreteEdgeFailGroupG()
        {
            // Runs the same eight geometry cases as GroupConcreteEdgeFailGroupF with identical
            // inputs; only the result fields and some of the ids passed to GetMaxCefg differ.
            TORNEVAN.Data.ConcreteEdgeFailureValue SValue = new TORNEVAN.Data.ConcreteEdgeFailureValue();

            C = c2p;
            cr = c1p + s1;
            cl = c1n;
            sd = s1;
            if (vsd2d != 0) ev = Math.Abs(mtsdd / vsd2d + s1 / 2);
            else ev = 0;
            alpha2 = alpha1 - PI / 2;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI - alpha2;
            SValue = ConcreteEdgeFailure();
            gscefg122p = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(gscefg122p, 32771, SValue);
            C = c2p;
            cr = c1p;
            cl = c1n + s1;
            sd = s1;
            if (vsd2d != 0) ev = Math.Abs(mtsdd / vsd2d - s1 / 2);
            else ev = 0;
            alpha2 = alpha1 - PI / 2;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI - alpha2;
            SValue = ConcreteEdgeFailure();
            gscefg232p = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(gscefg232p, 32774, SValue);
            C = c1n;
            cr = c2p;
            cl = c2n + s2;
            sd = s2;
            if (vsd1d != 0) ev = Math.Abs(mtsdd / vsd1d + s2 / 2);
            else ev = 0;
            alpha2 = alpha1 - PI;
            alphav = Math.Abs(alpha2);
            SValue = ConcreteEdgeFailure();
            gscefg141n = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(gscefg141n, 24585, SValue);
            C = c1n;
            cr = c2p + s2;
            cl = c2n;
            sd = s2;
            if (vsd1d != 0) ev = Math.Abs(mtsdd / vsd1d - s2 / 2);
            else ev = 0;
            alpha2 = alpha1 - PI;
            alphav = Math.Abs(alpha2);
            SValue = ConcreteEdgeFailure();
            // Same geometry as the fourth case of group F, but the ratio is stored in gscefg471n
            // and passed with a different id.
            gscefg471n = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(gscefg471n, 24648, SValue);
            C = c1p;
            cr = c2n + s2;
            cl = c2p;
            sd = s2;
            if (vsd1d != 0) ev = Math.Abs(mtsdd / vsd1d + s2 / 2);
            else ev = 0;
            alpha2 = alpha1;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI - alpha2;
            SValue = ConcreteEdgeFailure();
            gscefg361p = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(gscefg361p, 40996, SValue);
            C = c1p;
            cr = c2n;
            cl = c2p + s2;
            sd = s2;
            if (vsd1d != 0) ev = Math.Abs(mtsdd / vsd1d - s2 / 2);
            else ev = 0;
            alpha2 = alpha1;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI - alpha2;
            SValue = ConcreteEdgeFailure();
            gscefg691p = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(gscefg691p, 41248, SValue);
            C = c2n;
            cr = c1n;
            cl = c1p + s1;
            sd = s1;
            if (vsd2d != 0) ev = Math.Abs(mtsdd / vsd2d + s1 / 2);
            else ev = 0;
            alpha2 = alpha1 - 3 * PI / 2;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI + alpha2;
            SValue = ConcreteEdgeFailure();
            gscefg782n = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(gscefg782n, 16576, SValue);
            C = c2n;
            cr = c1n + s1;
            cl = c1p;
            sd = s1;
            if (vsd2d != 0) ev = Math.Abs(mtsdd / vsd2d - s1 / 2);
            else ev = 0;
            alpha2 = alpha1 - 3 * PI / 2;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI + alpha2;
            SValue = ConcreteEdgeFailure();
            gscefg892n = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(gscefg892n, 16768, SValue);
        }
        /// <summary>
        /// 混凝土边缘部开裂破坏计算HI组
        /// </summary>
        public void GroupConcreteEdgeFailGroupHI()
        {
            // Group HI uses no spacing and widens both side distances by ap, so each edge gets one
            // case instead of a mirrored pair.
            TORNEVAN.Data.ConcreteEdgeFailureValue SValue = new TORNEVAN.Data.ConcreteEdgeFailureValue();

            C = c2p;
            cr = c1p + ap;
            cl = c1n + ap;
            sd = 0;
            // Without a spacing term ev is just |mtsdd / vsd2d|, e.g. 30 / 6 gives 5; a zero vsd2d
            // gives 0.
            if (vsd2d != 0) ev = Math.Abs(mtsdd / vsd2d);
            else ev = 0;
            alpha2 = alpha1 - PI / 2;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI - alpha2;
            SValue = ConcreteEdgeFailure();
            hscefg122p = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(hscefg122p, 32771, SValue);
            // The c2n case uses the same 3PI/2 offset and + 2PI branch as in groups F and G.
            C = c2n;
            cr = c1n + ap;
            cl = c1p + ap;
            sd = 0;
            if (vsd2d != 0) ev = Math.Abs(mtsdd / vsd2d);
            else ev = 0;
            alpha2 = alpha1 - 3 * PI / 2;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI + alpha2;
            SValue = ConcreteEdgeFailure();
            hscefg562n = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(hscefg562n, 16432, SValue);
            C = c1n;
            cr = c2p + ap;
            cl = c2n + ap;
            sd = 0;
            // For the c1n and c1p edges of this group ev is fixed at 0 whatever mtsdd holds.
            ev = 0;
            alpha2 = alpha1 - PI;
            // Unlike groups F and G, this c1n case keeps the wrap-around branch when folding
            // alpha2.
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI - alpha2;
            SValue = ConcreteEdgeFailure();
            hscefg31n = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(hscefg31n, 24580, SValue);
            C = c1p;
            cr = c2n + ap;
            cl = c2p + ap;
            sd = 0;
            ev = 0;
            alpha2 = alpha1;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI - alpha2;
            SValue = ConcreteEdgeFailure();
            hscefg41p = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(hscefg41p, 40968, SValue);
        }
        /// <summary>
        /// 混凝土边缘部开裂破坏计算L组
        /// </summary>
        public void GroupConcreteEdgeFailGroupL()
        {
            // Group L uses the raw distances in its first case, adds li / 2 to both sides in the
            // second, and adds aint to one side in the last two.
            TORNEVAN.Data.ConcreteEdgeFailureValue SValue = new TORNEVAN.Data.ConcreteEdgeFailureValue();

            C = c2n;
            cr = c1n;
            cl = c1p;
            sd = 0;
            // Only this first case derives ev from mtsdd; the other three cases in this group set
            // it to 0.
            if (vsd2d != 0) ev = Math.Abs(mtsdd / vsd2d);
            else ev = 0;
            alpha2 = alpha1 - 3 * PI / 2;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI + alpha2;
            SValue = ConcreteEdgeFailure();
            lscefg232n = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(lscefg232n, 16390, SValue);
            C = c2p;
            // Half of li goes to each side, so li = 200 with c1p = 150 and c1n = 80 gives cr = 250
            // and cl = 180.
            cr = c1p + li / 2;
            cl = c1n + li / 2;
            sd = 0;
            ev = 0;
            alpha2 = alpha1 - PI / 2;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI - alpha2;
            SValue = ConcreteEdgeFailure();
            lscefg12p = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(lscefg12p, 32769, SValue);
            C = c1n;
            // In both this case and the c1p case, aint is added to the distance taken from c2p,
            // whichever of cr or cl holds it, and the opposite side is left unchanged.
            cr = c2p + aint;
            cl = c2n;
            sd = 0;
            ev = 0;
            alpha2 = alpha1 - PI;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI - alpha2;
            SValue = ConcreteEdgeFailure();
            lscefg21n = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(lscefg21n, 24578, SValue);
            C = c1p;
            cr = c2n;
            cl = c2p + aint;
            sd = 0;
            ev = 0;
            alpha2 = alpha1;
            if (Math.Abs(alpha2) < PI) alphav = Math.Abs(alpha2);
            else alphav = 2 * PI - alpha2;
            SValue = ConcreteEdgeFailure();
            lscefg31p = vgsdd * gammavrkc / vrkc;
            GetMaxCefg(lscefg31p, 40964, SValue);
        }
        /// <summary>
        /// 计算最大的CPF承载力
        /// </summary>
        /// <param name="Anchors">对应靠边的群组</param>
        private void GetMaxGcpf(double scpfX, ushort Anchors)
        {
            // Keeps the largest pryout ratio; the strict comparison means a tie leaves the earlier
            // case and its id in place. maxVrkcp is taken from k and nrkc at the moment of the
            // call, so this must run before nrkc is recomputed for another case; maxScpf = 0.4 and
            // scpfX = 0.6 with k = 2 and nrkc = 30 set maxVrkcp = 60. A ratio of 0 replaces the
            // maximum only if maxScpf is below 0.
            if (maxScpf < scpfX)
            {
                maxScpf = scpfX;
                maxVrkcp = k * nrkc;
                maxScpfid = Anchors;
            }
        }
        /// <summary>
        /// 混凝土楔体破坏计算B组
        /// </summary>
        public void GroupConcretePryoutFailGroupB()
        {
            // Group B treats the anchors as one group with spacing s1 in the first direction, no
            // second-direction spacing, zero eccentricities and the raw edge distances.
            sd1 = s1;
            sd2 = 0;
            en1 = 0;
            en2 = 0;
            cd1p = c1p;
            cd1n = c1n;
            cd2p = c2p;
            cd2n = c2n;
            // The ratio below divides by k times nrkc as it stands after this call and the
            // optional reduction.
            ConcreteConeFailure();
            // When Diviation is 29, CombinedConcreteConeFailure also runs and nrkc drops to nrkpb
            // if that is smaller, so the ratio uses the lower value; nrkc = 40 and nrkpb = 32
            // leave nrkc = 32.
            if (Diviation == 29)
            {
                CombinedConcreteConeFailure();
                if (nrkpb < nrkc)
                    nrkc = nrkpb;
            }
            // Example: vgsdd = 12, gammavrkcp = 1.5, k = 2 and nrkc = 30 give 18 / 60 = 0.3.
            bscpfg = (vgsdd * gammavrkcp) / (k * nrkc);
            GetMaxGcpf(bscpfg, (ushort)0x1FFF);
        }
        /// <summary>
        /// 混凝土楔体破坏计算C组
        /// </summary>
        public void GroupConcretePryoutFailGroupC()
        {
            // Each subgroup is evaluated only when one of its two load terms is nonzero; otherwise
            // its ratio is 0 and is still passed to GetMaxGcpf.
            if (g12vsda1 != 0 | g12vsda2 != 0)
            {
                sd1 = s1;
                en1 = 0;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p;
                cd1n = c1n;
                cd2p = c2p;
                // This pair gets spacing s1 and its c2n distance grows by s2; each of the other
                // subgroups in this method moves a different edge distance by the spacing it
                // leaves out.
                cd2n = c2n + s2;
                ConcreteConeFailure();
                if (Diviation == 29)
                {
                    CombinedConcreteConeFailure();
                    if (nrkpb < nrkc)
                        nrkc = nrkpb;
                }
                cscpfg12 = (vgsdd * gammavrkcp) / (k * nrkc);
            }
            else
                cscpfg12 = 0;
            // The number given here is stored unchanged in maxScpfid when this ratio becomes the
            // largest.
            GetMaxGcpf(cscpfg12, 3);

            if (g24vsda2 != 0 | g24vsda4 != 0)
            {
                sd1 = 0;
                en1 = 0;
                sd2 = s2;
                en2 = 0;
                cd1p = c1p;
                cd1n = c1n + s1;
                cd2p = c2p;
                cd2n = c2n;
                ConcreteConeFailure();
                if (Diviation == 29)
                {
                    CombinedConcreteConeFailure();
                    if (nrkpb < nrkc)
                        nrkc = nrkpb;
                }
                cscpfg24 = (vgsdd * gammavrkcp) / (k * nrkc);
            }
            else
                cscpfg24 = 0;
            GetMaxGcpf(cscpfg24, 10);

            if (g34vsda3 != 0 | g34vsda4 != 0)
            {
                sd1 = s1;
                en1 = 0;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p;
                cd1n = c1n;
                cd2p = c2p + s2;
                cd2n = c2n;
                ConcreteConeFailure();
                if (Diviation == 29)
                {
                    CombinedConcreteConeFailure();
                    if (nrkpb < nrkc)
                        nrkc = nrkpb;
                }
                cscpfg34 = (vgsdd * gammavrkcp) / (k * nrkc);
            }
            else
                cscpfg34 = 0;
            GetMaxGcpf(cscpfg34, 12);

            if (g13vsda1 != 0 | g13vsda3 != 0)
            {
                sd1 = 0;
                en1 = 0;
                sd2 = s2;
                en2 = 0;
                cd1p = c1p + s1;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n;
                ConcreteConeFailure();
                if (Diviation == 29)
                {
                    CombinedConcreteConeFailure();
                    if (nrkpb < nrkc) nrkc = nrkpb;
                }
                cscpfg13 = (vgsdd * gammavrkcp) / (k * nrkc);
            }
            else
                cscpfg13 = 0;
            GetMaxGcpf(cscpfg13, 5);

            // The full-group case needs vsd1 or vsda2 nonzero and uses both spacings with
            // unchanged edge distances.
            if (vsd1 != 0 | vsda2 != 0)
            {
                sd1 = s1;
                en1 = 0;
                sd2 = s2;
                en2 = 0;
                cd1p = c1p;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n;
                ConcreteConeFailure();
                if (Diviation == 29)
                {
                    CombinedConcreteConeFailure();
                    if (nrkpb < nrkc)
                        nrkc = nrkpb;
                }
                cscpfg1234 = (vgsdd * gammavrkcp) / (k * nrkc);
            }
            else
                cscpfg1234 = 0;
            GetMaxGcpf(cscpfg1234, (ushort)0x1FFF);
        }
        /// <summary>
        /// 混凝土楔体破坏计算D组
        /// </summary>
        public void GroupConcretePryoutFailGroupD()
        {
            // The first pair case applies when the second components of anchors 1 and 3 differ in
            // sign or one is zero while those of anchors 1 and 2 share a sign; vsd2a1 = 2, vsd2a2
            // = 3 and vsd2a3 = -1 qualify.
            if (vsd2a1 * vsd2a3 <= 0 & vsd2a1 * vsd2a2 > 0)
            {
                double ax1 = vsd1a1 + vsd1a2;
                double ax2 = vsd2a1 + vsd2a2;
                // The numerator is the length of the summed load of anchors 1 and 2, because
                // Math.Pow with 0.5 is a square root: summed components 3 and 4 give ax = 5. The
                // same line also starts the cone geometry with sd1 = s1.
                double ax = Math.Pow(Math.Pow(ax1, 2) + Math.Pow(ax2, 2), 0.5); sd1 = s1;
                en1 = 0;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p + s1;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n;
                ConcreteConeFailure();
                if (Diviation == 29)
                {
                    CombinedConcreteConeFailure();
                    if (nrkpb < nrkc)
                        nrkc = nrkpb;
                }
                // Unlike most cases, this ratio uses ax in the numerator rather than vgsdd.
                dscpfg12 = (ax) * gammavrkcp / (k * nrkc);
            }
            else
                dscpfg12 = 0;
            GetMaxGcpf(dscpfg12, 3);

            // The second pair uses anchors 2 and 3: their second components must share a sign
            // while those of anchors 1 and 3 still differ in sign or include a zero.
            if (vsd2a1 * vsd2a3 <= 0 & vsd2a2 * vsd2a3 > 0)
            {
                double ay1 = vsd1a2 + vsd1a3;
                double ay2 = vsd2a2 + vsd2a3;
                double ay = Math.Pow(Math.Pow(ay1, 2) + Math.Pow(ay2, 2), 0.5); sd1 = s1;
                en1 = 0;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p;
                cd1n = c1n + s1;
                cd2p = c2p;
                cd2n = c2n;
                ConcreteConeFailure();
                if (Diviation == 29)
                {
                    CombinedConcreteConeFailure();
                    if (nrkpb < nrkc)
                        nrkc = nrkpb;
                }
                dscpfg23 = ay * gammavrkcp / (k * nrkc);
            }
            else
                dscpfg23 = 0;
            GetMaxGcpf(dscpfg23, 6);

            // The three-anchor case needs vsda1, vsda2 and vsda3 all nonzero and uses spacing 2 *
            // s1, so s1 = 100 gives sd1 = 200.
            if (vsda1 != 0 & vsda2 != 0 & vsda3 != 0)
            {
                sd1 = 2 * s1;
                en1 = 0;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n;
                ConcreteConeFailure();
                if (Diviation == 29)
                {
                    CombinedConcreteConeFailure();
                    if (nrkpb < nrkc)
                        nrkc = nrkpb;
                }
                dscpfg123 = (vgsdd * gammavrkcp) / (k * nrkc);
            }
            else
                dscpfg123 = 0;
            GetMaxGcpf(dscpfg123, (ushort)0x1FFF);
        }
        /// <summary>
        /// 混凝土楔体破坏计算E组
        /// </summary>
        public void GroupConcretePryoutFailGroupE()
        {
            // Group E runs seven subgroups unconditionally, each with its own load term such as
            // vsdg14 or vsdg36 in the numerator instead of vgsdd.
            sd1 = 0;
            en1 = 0;
            sd2 = s2;
            en2 = 0;
            // Two s1 spacings are added to c1p for this subgroup, so c1p = 150 and s1 = 100 give
            // cd1p = 350.
            cd1p = c1p + 2 * s1;
            cd1n = c1n;
            cd2p = c2p;
            cd2n = c2n;
            ConcreteConeFailure();
            if (Diviation == 29)
            {
                CombinedConcreteConeFailure();
                if (nrkpb < nrkc)
                    nrkc = nrkpb;
            }
            // Example: vsdg14 = 8, gammavrkcp = 1.5, k = 2 and nrkc = 24 give 12 / 48 = 0.25.
            escpfg14 = vsdg14 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(escpfg14, 9);

            sd1 = 0;
            en1 = 0;
            sd2 = s2;
            en2 = 0;
            cd1p = c1p;
            cd1n = c1n + 2 * s1;
            cd2p = c2p;
            cd2n = c2n;
            ConcreteConeFailure();
            if (Diviation == 29)
            {
                CombinedConcreteConeFailure();
                if (nrkpb < nrkc)
                    nrkc = nrkpb;
            }
            escpfg36 = vsdg36 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(escpfg36, 36);

            // Subgroups of three along the first direction use sd1 = 2 * s1 and add s2 to c2n or
            // c2p instead.
            sd1 = 2 * s1;
            en1 = 0;
            sd2 = 0;
            en2 = 0;
            cd1p = c1p;
            cd1n = c1n;
            cd2p = c2p;
            cd2n = c2n + s2;
            ConcreteConeFailure();
            if (Diviation == 29)
            {
                CombinedConcreteConeFailure();
                if (nrkpb < nrkc)
                    nrkc = nrkpb;
            }
            escpfg123 = vsdg123 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(escpfg123, 7);

            sd1 = 2 * s1;
            en1 = 0;
            sd2 = 0;
            en2 = 0;
            cd1p = c1p;
            cd1n = c1n;
            cd2p = c2p + s2;
            cd2n = c2n;
            ConcreteConeFailure();
            if (Diviation == 29)
            {
                CombinedConcreteConeFailure();
                if (nrkpb < nrkc)
                    nrkc = nrkpb;
            }
            escpfg456 = vsdg456 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(escpfg456, 56);

            // Four-anchor subgroups use both spacings and add one s1 to c1p or c1n.
            sd1 = s1;
            en1 = 0;
            sd2 = s2;
            en2 = 0;
            cd1p = c1p + s1;
            cd1n = c1n;
            cd2p = c2p;
            cd2n = c2n;
            ConcreteConeFailure();
            if (Diviation == 29)
            {
                CombinedConcreteConeFailure();
                if (nrkpb < nrkc)
                    nrkc = nrkpb;
            }
            escpfg1245 = vsdg1245 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(escpfg1245, 27);

            sd1 = s1;
            en1 = 0;
            sd2 = s2;
            en2 = 0;
            cd1p = c1p;
            cd1n = c1n + s1;
            cd2p = c2p;
            cd2n = c2n;
            ConcreteConeFailure();
            if (Diviation == 29)
            {
                CombinedConcreteConeFailure();
                if (nrkpb < nrkc)
                    nrkc = nrkpb;
            }
            escpfg2356 = vsdg2356 * gammavrkcp / (k * nrkc);
            GetMaxGcpf(escpfg2356, 54);

            // The whole group uses 2 * s1 and s2 with unchanged edge distances and is passed the
            // same number as the full-group cases of groups B, C and D.
            sd1 = 2 * s1;
            en1 = 0;
            sd2 = s2;
            en2 = 0;
            cd1p = c1p;
            cd1n = c1n;
            cd2p = c2p;
            cd2n = c2n;
            ConcreteConeFailure();
            if (Diviation == 29)
            {
                CombinedConcreteConeFailure();
                if (nrkpb < nrkc)
                    nrkc = nrkpb;
            }
            escpfgall = vsdgall * gammavrkcp / (k * nrkc);
            GetMaxGcpf(escpfgall, (ushort)0x1FFF);
        }
    }
}
