/*
 * Runs a fixed series of failure cases for single and combined rock slopes by loading shared Base
 * fields and calling ConcreteEdgeFailure once per case. In each case the code assigns C, cr, cl,
 * sd, ev, alpha2 and alphav, calls ConcreteEdgeFailure, and forms a ratio of a vsda or vgsdd value
 * times gammavrkc over vrkc. It stores that ratio in a field for the case, then passes the ratio,
 * an integer code and the returned ConcreteEdgeFailureValue to GetMaxCefg. ConcreteEdgeFailure
 * takes no arguments, so every case must set all seven fields before the call. The order of the
 * cases fixes the order in which GetMaxCefg receives results. The methods share no locals; they
 * only read and overwrite the same instance fields.
 */
using System;
using NLog;
using TORNEVAN.Data;
using TORNEVAN.Project;

namespace TORNEVAN.Calculate
{
    /// <summary>
    ///     TORNEVAN.Calculate(ACP计算引擎)
    ///     功能：锚杆（索）加固初步设计
    /// </summary>
    public partial class Base
    {
        #region 单一岩石边坡基本情况

        /// <summary>
        ///     单一岩石边坡中第2组边坡的边切割信息和第2组边坡中间切割信息更新
        /// </summary>
        public void SingleConcreteEdgeFailGroupF()
        {
            #region 第二组镜边1破坏

            // C takes one of c1p, c1n, c2p or c2n, and cr and cl take the two values of the other
            // index pair. Here C is c2p, so cr and cl come from c1, and cr is widened by two
            // spacings s1. Every case in this file keeps this pairing.
            C = c2p;
            cr = c1p + 2*s1;
            cl = c1n;
            // sd and ev are shared fields and are zeroed in each case of this method. If they were
            // left set, values from an earlier case or another method would flow into
            // ConcreteEdgeFailure.
            sd = 0;
            ev = 0;
            // The offset subtracted from the angle follows C: none for c1p, PI/2 for c2p, PI for
            // c1n and 3PI/2 for c2n. Every case in this file keeps this rule.
            alpha2 = alphaa1 - PI/2;
            // Folds the shifted angle into a magnitude. For alphaa1 = 0.3, alpha2 = -1.27 and
            // alphav = 1.27. For alphaa1 = 5.0, alpha2 = 3.43, which is not below PI, so alphav =
            // 2PI - 3.43 = 2.85.
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            // The fields set above are the only inputs this case gives ConcreteEdgeFailure, and
            // its return value is kept in obj for GetMaxCefg.
            ConcreteEdgeFailureValue obj = ConcreteEdgeFailure();
            // vrkc is read after ConcreteEdgeFailure returns, so the ratio uses whatever vrkc
            // holds at that point. The result is also kept in a field of its own for this case.
            fscefa12p = vsda1*gammavrkc/vrkc;
            // Hands this case's ratio, its code and obj to GetMaxCefg. Each case in this method
            // uses a different code.
            GetMaxCefg(fscefa12p, 32769, obj);

            #endregion

            #region 第二组镜边2破坏

            // C is c1n here, so cr and cl come from the c2 pair, and cl rather than cr gets the
            // widening of 2*s2.
            C = c1n;
            cr = c2p;
            cl = c2n + 2*s2;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI;
            // With the PI offset the angle is only made absolute, not folded. For example, alphaa1
            // = 0.5 gives alpha2 = -2.64 and alphav = 2.64.
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            fscefa11n = vsda1*gammavrkc/vrkc;
            GetMaxCefg(fscefa11n, 24577, obj);

            #endregion

            #region 下镜边1

            C = c2p;
            // cr and cl each grow by one s1, a symmetric widening, unlike the two-spacing widening
            // on one side in the first two cases.
            cr = c1p + s1;
            cl = c1n + s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa2 - PI/2;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            // This case divides vsda2, while the two cases before it use vsda1, so each case picks
            // its own numerator.
            fscefa22p = vsda2*gammavrkc/vrkc;
            GetMaxCefg(fscefa22p, 32770, obj);

            #endregion

            #region 下镜边2

            C = c1p;
            cr = c2n + 2*s2;
            cl = c2p;
            sd = 0;
            ev = 0;
            // C is c1p, so no offset applies and alphaa3 is folded directly.
            alpha2 = alphaa3;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            fscefa31p = vsda3*gammavrkc/vrkc;
            GetMaxCefg(fscefa31p, 40964, obj);

            #endregion

            #region 第三次破坏图1

            C = c2p;
            cr = c1p;
            cl = c1n + 2*s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa3 - PI/2;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            fscefa32p = vsda3*gammavrkc/vrkc;
            GetMaxCefg(fscefa32p, 32772, obj);

            #endregion

            #region 第三次破坏图2

            // The c2 pair is widened by one s2 on each side, the c2 counterpart of the symmetric
            // s1 case above.
            C = c1n;
            cr = c2p + s2;
            cl = c2n + s2;
            sd = 0;
            ev = 0;
            alpha2 = alphaa4 - PI;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            // The angle comes from alphaa4 but the numerator is vsda1 while neighbouring cases use
            // vsda3, so angle field and numerator are not tied together.
            fscefa41n = vsda1*gammavrkc/vrkc;
            GetMaxCefg(fscefa41n, 24584, obj);

            #endregion

            #region 第三次破坏图3

            C = c1p;
            cr = c2n + s2;
            cl = c2p + s2;
            sd = 0;
            ev = 0;
            alpha2 = alphaa5;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            fscefa51p = vsda3*gammavrkc/vrkc;
            GetMaxCefg(fscefa51p, 40976, obj);

            #endregion

            #region 第三次破坏图4

            C = c1n;
            cr = c2p + 2*s2;
            cl = c2n;
            sd = 0;
            ev = 0;
            alpha2 = alphaa6 - PI;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            fscefa61n = vsda1*gammavrkc/vrkc;
            GetMaxCefg(fscefa61n, 24608, obj);

            #endregion

            #region 第三次破坏图5

            C = c2n;
            cr = c1n;
            cl = c1p + 2*s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa6 - PI*3/2;
            // With the 3PI/2 offset the fold adds 2PI instead of subtracting. For alphaa6 = 1.0,
            // alpha2 = 1.0 - 4.71 = -3.71, which is beyond -PI, so alphav = 2PI - 3.71 = 2.57.
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI + alpha2;
            obj = ConcreteEdgeFailure();
            fscefa62n = vsda3*gammavrkc/vrkc;
            GetMaxCefg(fscefa62n, 16416, obj);

            #endregion

            #region 第三次破坏图6

            C = c2n;
            cr = c1n + s1;
            cl = c1p + s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa7 - PI*3/2;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI + alpha2;
            obj = ConcreteEdgeFailure();
            fscefa72n = vsda3*gammavrkc/vrkc;
            GetMaxCefg(fscefa72n, 16448, obj);

            #endregion

            #region 第三次破坏图7

            C = c2n;
            cr = c1n + 2*s1;
            cl = c1p;
            sd = 0;
            ev = 0;
            alpha2 = alphaa8 - PI*3/2;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI + alpha2;
            obj = ConcreteEdgeFailure();
            fscefa82n = vsda3*gammavrkc/vrkc;
            GetMaxCefg(fscefa82n, 16512, obj);

            #endregion

            #region 第三次破坏图8

            C = c1p;
            cr = c2n;
            cl = c2p + 2*s2;
            sd = 0;
            ev = 0;
            alpha2 = alphaa8;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            fscefa81p = vsda3*gammavrkc/vrkc;
            // Last case of this method, so its result is the final one GetMaxCefg receives from
            // SingleConcreteEdgeFailGroupF.
            GetMaxCefg(fscefa81p, 41088, obj);

            #endregion
        }

        /// <summary>
        ///     单一岩石边坡中第2组边坡的边切割信息和第2组边坡中间切割信息更新
        /// </summary>
        public void SingleConcreteEdgeFailGroupG()
        {
            #region 第二组镜边1破坏

            // The first six cases repeat SingleConcreteEdgeFailGroupF with the same inputs and
            // codes. From the seventh case on, the angles move to alphaa6 through alphaa9, the
            // codes change with them, and every result goes to a gscefa field.
            C = c2p;
            cr = c1p + 2*s1;
            cl = c1n;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI/2;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            ConcreteEdgeFailureValue obj = ConcreteEdgeFailure();
            gscefa12p = vsda1*gammavrkc/vrkc;
            GetMaxCefg(gscefa12p, 32769, obj);

            #endregion

            #region 第二组镜边2破坏一

            C = c1n;
            cr = c2p;
            cl = c2n + 2*s2;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            gscefa11n = vsda1*gammavrkc/vrkc;
            GetMaxCefg(gscefa11n, 24577, obj);

            #endregion

            #region 下镜边1

            C = c2p;
            cr = c1p + s1;
            cl = c1n + s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa2 - PI/2;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            gscefa22p = vsda2*gammavrkc/vrkc;
            GetMaxCefg(gscefa22p, 32770, obj);

            #endregion

            #region 下镜边2

            C = c1p;
            cr = c2n + 2*s2;
            cl = c2p;
            sd = 0;
            ev = 0;
            alpha2 = alphaa3;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            gscefa31p = vsda3*gammavrkc/vrkc;
            GetMaxCefg(gscefa31p, 40964, obj);

            #endregion

            #region 第三次破坏图1

            C = c2p;
            cr = c1p;
            cl = c1n + 2*s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa3 - PI/2;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            gscefa32p = vsda3*gammavrkc/vrkc;
            GetMaxCefg(gscefa32p, 32772, obj);

            #endregion

            #region 第三次破坏图2

            C = c1n;
            cr = c2p + s2;
            cl = c2n + s2;
            sd = 0;
            ev = 0;
            alpha2 = alphaa4 - PI;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            gscefa41n = vsda1*gammavrkc/vrkc;
            GetMaxCefg(gscefa41n, 24584, obj);

            #endregion

            #region 第三次破坏图3

            // C, cr and cl match the third-breach case 3 of SingleConcreteEdgeFailGroupF, but the
            // angle is alphaa6 and the code is 40992.
            C = c1p;
            cr = c2n + s2;
            cl = c2p + s2;
            sd = 0;
            ev = 0;
            alpha2 = alphaa6;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            gscefa61p = vsda3*gammavrkc/vrkc;
            GetMaxCefg(gscefa61p, 40992, obj);

            #endregion

            #region 第三次破坏图4

            C = c1n;
            cr = c2p + 2*s2;
            cl = c2n;
            sd = 0;
            ev = 0;
            alpha2 = alphaa7 - PI;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            gscefa71n = vsda1*gammavrkc/vrkc;
            GetMaxCefg(gscefa71n, 24640, obj);

            #endregion

            #region 第三次破坏图5

            C = c2n;
            cr = c1n;
            cl = c1p + 2*s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa7 - PI*3/2;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI + alpha2;
            obj = ConcreteEdgeFailure();
            gscefa72n = vsda3*gammavrkc/vrkc;
            GetMaxCefg(gscefa72n, 16448, obj);

            #endregion

            #region 第三次破坏图6

            C = c2n;
            cr = c1n + s1;
            cl = c1p + s1;
            sd = 0;
            ev = 0;
            alpha2 = alphaa8 - PI*3/2;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI + alpha2;
            obj = ConcreteEdgeFailure();
            gscefa82n = vsda3*gammavrkc/vrkc;
            GetMaxCefg(gscefa82n, 16512, obj);

            #endregion

            #region 第三次破坏图7

            C = c2n;
            cr = c1n + 2*s1;
            cl = c1p;
            sd = 0;
            ev = 0;
            // alphaa9 feeds both this case and the next. They pair it with C = c2n and C = c1p, so
            // the offsets are 3PI/2 and 0.
            alpha2 = alphaa9 - PI*3/2;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI + alpha2;
            obj = ConcreteEdgeFailure();
            gscefa92n = vsda3*gammavrkc/vrkc;
            GetMaxCefg(gscefa92n, 16640, obj);

            #endregion

            #region 第三次破坏图8

            C = c1p;
            cr = c2n;
            cl = c2p + 2*s2;
            sd = 0;
            ev = 0;
            alpha2 = alphaa9;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            gscefa91p = vsda3*gammavrkc/vrkc;
            GetMaxCefg(gscefa91p, 41216, obj);

            #endregion
        }

        /// <summary>
        ///     单一岩石边坡中第3组和第4组的边切割信息和中间切割信息更新
        /// </summary>
        public void SingleConcreteEdgeFailGroupHI()
        {
            #region 第三组镜边1破坏

            // Widening here uses ap instead of s1 or s2, and in other cases of this method it uses
            // multiples of anchorLayoutR.
            C = c1n;
            cr = c2p;
            cl = c2n + 2*ap;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI;
            alphav = Math.Abs(alpha2);
            ConcreteEdgeFailureValue obj = ConcreteEdgeFailure();
            hscefa11n = vsda1*gammavrkc/vrkc;
            GetMaxCefg(hscefa11n, 24577, obj);

            #endregion

            #region 第三组镜边2破坏

            C = c2p;
            // cr gets c1p plus 1.5 anchorLayoutR and cl gets c1n plus 0.5 anchorLayoutR. With
            // anchorLayoutR = 2.0 this adds 3.0 to cr and 1.0 to cl.
            cr = c1p + anchorLayoutR + anchorLayoutR/2.0;
            cl = c1n + anchorLayoutR/2.0;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI/2;
            // Every case in this method derives alpha2 from alphaa1, takes only its absolute value
            // without folding, and divides vsda1. So alphaa1 = 5.0 gives alphav = 3.43 here, where
            // the F and G methods would fold it to 2.85.
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            hscefa12p = vsda1*gammavrkc/vrkc;
            GetMaxCefg(hscefa12p, 32769, obj);

            #endregion

            #region 第四组破坏镜边1

            C = c2p;
            cr = c1p + ap;
            // Same C as the previous case, with the widths swapped: cr now gets ap and cl gets 1.5
            // anchorLayoutR.
            cl = c1n + anchorLayoutR + anchorLayoutR/2.0;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI/2;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            hscefa22p = vsda1*gammavrkc/vrkc;
            GetMaxCefg(hscefa22p, 32770, obj);

            #endregion

            #region 第四组破坏镜边2

            C = c1p;
            cr = c2n + 2*ap;
            cl = c2p;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            hscefa21p = vsda1*gammavrkc/vrkc;
            GetMaxCefg(hscefa21p, 40962, obj);

            #endregion

            #region 第四组下镜边1

            C = c1n;
            cr = c2p + ap;
            cl = c2n + ap;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            hscefa31n = vsda1*gammavrkc/vrkc;
            GetMaxCefg(hscefa31n, 24580, obj);

            #endregion

            #region 第四组下镜边2

            C = c1p;
            cr = c2n + ap;
            cl = c2p + ap;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            hscefa41p = vsda1*gammavrkc/vrkc;
            GetMaxCefg(hscefa41p, 40968, obj);

            #endregion

            #region 第四组左右边1

            C = c1n;
            cr = c2p + 2*ap;
            cl = c2n;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            hscefa51n = vsda1*gammavrkc/vrkc;
            GetMaxCefg(hscefa51n, 24592, obj);

            #endregion

            #region 第四组左右边2

            C = c2n;
            cr = c1n;
            cl = c1p + anchorLayoutR + anchorLayoutR/2.0;
            sd = 0;
            ev = 0;
            // PI/2*3 evaluates left to right as (PI/2)*3, the same 3PI/2 offset written as PI*3/2
            // elsewhere.
            alpha2 = alphaa1 - PI/2*3;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            hscefa52n = vsda1*gammavrkc/vrkc;
            GetMaxCefg(hscefa52n, 16400, obj);

            #endregion

            #region 第四组左右边3

            C = c2n;
            cr = c1n + anchorLayoutR + anchorLayoutR/2.0;
            cl = c1p + ap;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI/2*3;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            hscefa62n = vsda1*gammavrkc/vrkc;
            GetMaxCefg(hscefa62n, 16416, obj);

            #endregion

            #region 第四组左右边4

            C = c1p;
            cr = c2n;
            cl = c2p + 2*ap;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            hscefa61p = vsda1*gammavrkc/vrkc;
            GetMaxCefg(hscefa61p, 40992, obj);

            #endregion
        }

        /// <summary>
        ///     单一岩石边坡中第5组边坡的边切割信息和第5组边坡中间切割信息更新
        /// </summary>
        public void SingleConcreteEdgeFailGroupL()
        {
            #region 左右边镜边1

            C = c2p;
            // The first case adds half of li to each side. Later cases in this method add the full
            // li or aint to one side only.
            cr = c1p + li/2.0;
            cl = c1n + li/2.0;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI/2;
            // Like the HI method, every case here uses alphaa1 with a plain absolute value and
            // vsda1 as numerator.
            alphav = Math.Abs(alpha2);
            ConcreteEdgeFailureValue obj = ConcreteEdgeFailure();
            lscefa12p = vsda1*gammavrkc/vrkc;
            GetMaxCefg(lscefa12p, 32769, obj);

            #endregion

            #region 左右边镜边2

            C = c2n;
            cr = c1n;
            cl = c1p + li;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI/2*3;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            lscefa22n = vsda1*gammavrkc/vrkc;
            GetMaxCefg(lscefa22n, 16386, obj);

            #endregion

            #region 中间段边镜边1

            C = c1n;
            cr = c2p + aint;
            cl = c2n;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            lscefa21n = vsda1*gammavrkc/vrkc;
            GetMaxCefg(lscefa21n, 24578, obj);

            #endregion

            #region 中间段边镜边1

            C = c1p;
            cr = c2n;
            // Mirrors the previous case: C switches from c1n to c1p, aint moves from cr to cl, and
            // the offset drops from PI to 0.
            cl = c2p + aint;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            lscefa31p = vsda1*gammavrkc/vrkc;
            GetMaxCefg(lscefa31p, 40964, obj);

            #endregion

            #region 中间段边镜边2

            C = c2n;
            cr = c1n + li;
            cl = c1p;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI/2*3;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            lscefa32n = vsda1*gammavrkc/vrkc;
            GetMaxCefg(lscefa32n, 16388, obj);

            #endregion
        }

        #endregion

        #region 组合岩石边坡上层

        /// <summary>
        ///     组合岩石边坡上层第1组边坡的边切割信息和第1组边坡中间切割信息更新
        /// </summary>
        public void GroupConcreteEdgeFailGroupB()
        {
            #region 边坡镜边第1次破坏

            C = c2p;
            cr = c1p;
            cl = c1n;
            // Unlike the single-slope methods, sd is set to s1 and ev to the magnitude of ev1, so
            // both reach ConcreteEdgeFailure as non-zero inputs.
            sd = s1;
            ev = Math.Abs(ev1);
            //岩石镜面错距对抗滑动稳定性影响计算公式
            alpha2 = alpha1 - 0.5*PI;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            // The ratio after this call uses vgsdd instead of a vsda value, as do all
            // combined-slope cases except the last one in this method.
            ConcreteEdgeFailureValue obj = ConcreteEdgeFailure();
            //岩石边坡第1组边坡倾角滑动抗剪力值
            bscefg2p = vgsdd*gammavrkc/vrkc;
            GetMaxCefg(bscefg2p, 32768, obj);

            C = c2n;
            cr = c1n;
            cl = c1p;
            sd = s1;
            ev = Math.Abs(ev1);
            alpha2 = alpha1 - 1.5*PI;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI + alpha2;
            obj = ConcreteEdgeFailure();
            bscefg2n = vgsdd*gammavrkc/vrkc;
            GetMaxCefg(bscefg2n, 16384, obj);

            // The third case goes back to alphaa1 and vsda1 with sd and ev zeroed, the same form
            // as the single-slope cases.
            C = c2p;
            cr = c1p + s1;
            cl = c1n;
            sd = 0;
            ev = 0;
            alpha2 = alphaa1 - PI/2;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            bscefa12p = vsda1*gammavrkc/vrkc;
            GetMaxCefg(bscefa12p, 32769, obj);

            #endregion
        }

        /// <summary>
        ///     组合岩石边坡上层第2组边坡的边切割信息和第2组边坡中间切割信息更新
        /// </summary>
        public void GroupConcreteEdgeFailGroupC()
        {
            // obj starts as a default-constructed value, so GetMaxCefg still gets an object when
            // the first case is skipped.
            ConcreteEdgeFailureValue obj = new ConcreteEdgeFailureValue();
            // The non-short-circuit | evaluates both comparisons and gives the same result as ||.
            // The case runs when either value is non-zero; for example, g12vsda1 = 0 with g12vsda2
            // = 3.5 runs it.
            if (g12vsda1 != 0.0 | g12vsda2 != 0.0)
            {
                C = c2p;
                cr = c1p;
                cl = c1n;
                // The following ev is |mtsdd / vsd2d|, and a zero divisor gives ev = 0 instead of
                // an infinity or NaN. For mtsdd = 12 and vsd2d = 40, ev = 0.3.
                sd = s1;
                //岩石镜面错距对抗滑动稳定性影响计算公式
                if (vsd2d != 0)
                    ev = Math.Abs(mtsdd/vsd2d);
                else
                    ev = 0;
                alpha2 = alpha1 - PI/2;
                alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
                obj = ConcreteEdgeFailure();
                //岩石边坡第2组边坡倾角滑动抗剪力值
                cscefg122p = vgsdd*gammavrkc/vrkc;
            }
            else
                cscefg122p = 0;
            // GetMaxCefg is called whether or not the case ran. When the case is skipped, it
            // receives 0 and the obj left by the last case that did run, or the default from
            // construction.
            GetMaxCefg(cscefg122p, 32771, obj);
            if (g24vsda2 != 0.0 | g24vsda4 != 0.0)
            {
                C = c1p;
                cr = c2n;
                cl = c2p;
                sd = s2;
                // In this method and GroupConcreteEdgeFailGroupE, cases with C from the c1 pair
                // take sd = s2 and divide by vsd1d. Cases with C from the c2 pair take sd = s1 and
                // divide by vsd2d.
                if (vsd1d != 0)
                    ev = Math.Abs(mtsdd/vsd1d);
                else
                    ev = 0;
                //岩石镜面错距对抗滑动稳定性影响计算公式
                alpha2 = alpha1;
                alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
                obj = ConcreteEdgeFailure();
                //岩石边坡第4组边坡倾角滑动抗剪力 
                cscefg241p = vgsdd*gammavrkc/vrkc;
            }
            else
                cscefg241p = 0;
            // The codes differ across the four guarded cases, so each guarded result reaches
            // GetMaxCefg under its own code even when it is 0.
            GetMaxCefg(cscefg241p, 40970, obj);
            if (g34vsda3 != 0.0 | g34vsda4 != 0.0)
            {
                C = c2n;
                cr = c1n;
                cl = c1p;
                sd = s1;
                if (vsd2d != 0)
                    ev = Math.Abs(mtsdd/vsd2d);
                else
                    ev = 0;
                //岩石镜面错距对抗滑动稳定性影响计算公式 
                alpha2 = alpha1 - PI/2*3;
                alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI + alpha2;
                obj = ConcreteEdgeFailure();
                //岩石边坡第3组边坡倾角滑动抗剪力
                cscefg342n = vgsdd*gammavrkc/vrkc;
            }
            else
                cscefg342n = 0;
            GetMaxCefg(cscefg342n, 16396, obj);
            // This guard tests g13vsda3 and g13vsda1, and its case divides by vsd1d because C here
            // is c1n.
            if (g13vsda3 != 0.0 | g13vsda1 != 0.0)
            {
                //岩石边坡第1组边坡倾角滑动抗剪力
                C = c1n;
                cr = c2p;
                cl = c2n;
                sd = s2;
                if (vsd1d != 0)
                    ev = Math.Abs(mtsdd/vsd1d);
                else
                    ev = 0;
                alpha2 = alpha1 - PI;
                alphav = Math.Abs(alpha2);
                obj = ConcreteEdgeFailure();
                cscefg131n = vgsdd*gammavrkc/vrkc;
            }
            else
                cscefg131n = 0;
            GetMaxCefg(cscefg131n, 24581, obj);
        }

        /// <summary>
        ///     组合岩石边坡上层第3组边坡的边切割信息和第3组边坡中间切割信息更新
        /// </summary>
        public void GroupConcreteEdgeFailGroupD()
        {
            // The constructed value is replaced by the first ConcreteEdgeFailure call before any
            // GetMaxCefg call reads it.
            ConcreteEdgeFailureValue obj = new ConcreteEdgeFailureValue();
            #region 第三组边第三次破坏

            C = c2p;
            cr = c1p + s1;
            cl = c1n;
            sd = s1;
            // ev shifts the quotient by half of s1, adding it here and subtracting it in the
            // paired case. For mtsdd = 12, vsd2d = 40 and s1 = 0.4 that gives |0.3 + 0.2| = 0.5
            // here and |0.3 - 0.2| = 0.1 next. A zero vsd2d drops the s1/2 term too and leaves ev
            // = 0.
            if (vsd2d != 0)
                ev = Math.Abs(mtsdd/vsd2d + s1/2);
            else
                ev = 0;
            alpha2 = alpha1 - PI/2;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            dscefg122p = vgsdd*gammavrkc/vrkc;
            GetMaxCefg(dscefg122p, 32771, obj);

            // Paired with the case above: the s1 widening moves from cr to cl, and the
            // half-spacing sign flips.
            C = c2p;
            cr = c1p;
            cl = c1n + s1;
            sd = s1;
            if (vsd2d != 0)
                ev = Math.Abs(mtsdd/vsd2d - s1/2);
            else
                ev = 0;
            alpha2 = alpha1 - PI/2;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            dscefg232p = vgsdd*gammavrkc/vrkc;
            GetMaxCefg(dscefg232p, 32774, obj);

            // The c2n pair repeats the c2p pair with the 3PI/2 offset. cl carries s1 here with the
            // plus sign, and cr carries it in the next case with the minus sign.
            C = c2n;
            cr = c1n;
            cl = c1p + s1;
            sd = s1;
            if (vsd2d != 0)
                ev = Math.Abs(mtsdd/vsd2d + s1/2);
            else
                ev = 0;
            alpha2 = alpha1 - PI/2*3;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI + alpha2;
            obj = ConcreteEdgeFailure();
            dscefg122n = vgsdd*gammavrkc/vrkc;
            GetMaxCefg(dscefg122n, 16387, obj);

            C = c2n;
            cr = c1n + s1;
            cl = c1p;
            sd = s1;
            if (vsd2d != 0)
                ev = Math.Abs(mtsdd/vsd2d - s1/2);
            else
                ev = 0;
            alpha2 = alpha1 - PI/2*3;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI + alpha2;
            obj = ConcreteEdgeFailure();
            dscefg232n = vgsdd*gammavrkc/vrkc;
            GetMaxCefg(dscefg232n, 16390, obj);
            #endregion

            #region  第三组镜边1破坏


            // The last two cases zero sd and ev but still use alpha1 and vgsdd, unlike the
            // single-slope methods, which use alphaa angles and vsda values.
            C = c1n;
            cr = c2p;
            cl = c2n;
            sd = 0;
            ev = 0;
            alpha2 = alpha1 - PI;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            dscefa11n = vgsdd*gammavrkc/vrkc;
            GetMaxCefg(dscefa11n, 24577, obj);
            #endregion

            #region 第三组镜边2破坏

            C = c1p;
            cr = c2n;
            cl = c2p;
            sd = 0;
            ev = 0;
            alpha2 = alpha1;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            dscefa31p = vgsdd*gammavrkc/vrkc;
            GetMaxCefg(dscefa31p, 40964, obj);
            #endregion
            

        }

        /// <summary>
        ///     组合岩石边坡上层第4组边坡的边切割信息和第4组边坡中间切割信息更新
        /// </summary>
        public void GroupConcreteEdgeFailGroupE()
        {
            // As in GroupConcreteEdgeFailGroupD, this default value is overwritten by the first
            // ConcreteEdgeFailure call before GetMaxCefg reads obj.
            ConcreteEdgeFailureValue obj = new ConcreteEdgeFailureValue();
            C = c2p;
            cr = c1p + s1;
            cl = c1n;
            sd = s1;
            if (vsd2d != 0.0)
                ev = Math.Abs(mtsdd/vsd2d + s1/2);
            else
                ev = 0;
            alpha2 = alpha1 - PI/2;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            escefg122p = vgsdd*gammavrkc/vrkc;
            GetMaxCefg(escefg122p, 32771, obj);

            C = c2p;
            cr = c1p;
            cl = c1n + s1;
            sd = s1;
            if (vsd2d != 0.0)
                ev = Math.Abs(mtsdd/vsd2d - s1/2);
            else
                ev = 0;
            alpha2 = alpha1 - PI/2;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            escefg232p = vgsdd*gammavrkc/vrkc;
            GetMaxCefg(escefg232p, 32774, obj);

            // Between the s1-widened c2p and c2n pairs, this case uses C = c1n with sd = s2 and ev
            // from vsd1d, with no half-spacing shift.
            C = c1n;
            cr = c2p;
            cl = c2n;
            sd = s2;
            if (vsd1d != 0)
                ev = Math.Abs(mtsdd/vsd1d);
            else
                ev = 0;
            alpha2 = alpha1 - PI;
            alphav = Math.Abs(alpha2);
            obj = ConcreteEdgeFailure();
            escefg141n = vgsdd*gammavrkc/vrkc;
            GetMaxCefg(escefg141n, 24585, obj);

            // The c2n pair repeats the two c2p cases above with the 3PI/2 offset and the fold that
            // adds 2PI.
            C = c2n;
            cr = c1n;
            cl = c1p + s1;
            sd = s1;
            if (vsd2d != 0.0)
                ev = Math.Abs(mtsdd/vsd2d + s1/2);
            else
                ev = 0;
            alpha2 = alpha1 - PI/2*3;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI + alpha2;
            obj = ConcreteEdgeFailure();
            escefg452n = vgsdd*gammavrkc/vrkc;
            GetMaxCefg(escefg452n, 16408, obj);

            C = c2n;
            cr = c1n + s1;
            cl = c1p;
            sd = s1;
            if (vsd2d != 0.0)
                ev = Math.Abs(mtsdd/vsd2d - s1/2);
            else
                ev = 0;
            alpha2 = alpha1 - PI/2*3;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI + alpha2;
            obj = ConcreteEdgeFailure();
            escefg562n = vgsdd*gammavrkc/vrkc;
            GetMaxCefg(escefg562n, 16432, obj);

            // The c1p case mirrors the c1n case above with no angle offset, and it is the last
            // input set ConcreteEdgeFailure receives in this method.
            C = c1p;
            cr = c2n;
            cl = c2p;
            sd = s2;
            if (vsd1d != 0.0)
                ev = Math.Abs(mtsdd/vsd1d);
            else
                ev = 0;
            alpha2 = alpha1;
            alphav = Math.Abs(alpha2) < PI ? Math.Abs(alpha2) : 2*PI - alpha2;
            obj = ConcreteEdgeFailure();
            escefg361p = vgsdd*gammavrkc/vrkc;
            // GetMaxCefg receives this result last, after the five earlier cases of
            // GroupConcreteEdgeFailGroupE.
            GetMaxCefg(escefg361p, 40996, obj);
        }

        #endregion
    }
}
