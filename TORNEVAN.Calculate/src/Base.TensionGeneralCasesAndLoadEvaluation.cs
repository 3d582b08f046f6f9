/*
 * Turns two linear strain fields, one per direction, into a tensile force for each anchor of a
 * fixed layout, then sums the forces of anchors that are in tension together. StrainDir1 and
 * StrainDir2 evaluate each field at a distance along its axis. The sign of msd1d or msd2d picks
 * which end of the layout counts as the first row or column. Each TensionGeneralCase method adds a
 * row strain to a column strain for every anchor and writes the clamped result into nsd1, nsd2 and
 * onward. LoadEvaluation then reads those fields by group letter, so the tension method for that
 * group has to run before it.
 */
using System.Security.Policy;
using System.Xml.Serialization;

namespace TORNEVAN.Calculate
{
	public partial class Base
	{
    /// <summary>
    /// Strain along direction 1 is linear in distance: slope epsilonl1, shifted down by epsilonc1.
    /// For example, slope 0.00001, distance 250 and shift 0.001 give 0.0025 - 0.001 = 0.0015.
    /// </summary>
    private double StrainDir1(double distance)
    {
      return epsilonl1 * distance - epsilonc1;
    }

    /// <summary>
    /// Same linear form for direction 2, using epsilonl2 and epsilonc2.
    /// </summary>
    private double StrainDir2(double distance)
    {
      return epsilonl2 * distance - epsilonc2;
    }

    /// <summary>
    /// Scales strain by as0 and the fixed factor 210000, and clamps negative results to zero. For
    /// example, as0 = 100 with strain 0.001 gives 21000, and strain -0.001 gives 0. The load
    /// evaluations below depend on this clamp: an anchor counts as out of tension exactly when its
    /// value equals zero.
    /// </summary>
    private double AnchorTension(double strain)
    {
      double force = as0 * strain * 210000;
      return force < 0 ? 0 : force;
    }

    /// <summary>
    /// Fills nsd1 to nsd4 for group c (two rows by two columns), or nsd1 to nsd6 for any other
    /// group (two rows by three columns). For group c, nsd5 and nsd6 are left untouched.
    /// </summary>
    public void TensionGeneralCaseGroupCE()//互相垂直的两个方向
    {
      double rowNear, rowFar;
      // When msd1d is positive, the row at the larger distance is taken as near; otherwise the two
      // positions swap, so nsd1 always sits on the row chosen here. For example, bfix2 = 300 and
      // s2 = 200 put the rows at 250 and 50.
      if (msd1d > 0)
      {
        rowNear = StrainDir1((bfix2 + s2) / 2);
        rowFar = StrainDir1((bfix2 - s2) / 2);
      }
      else
      {
        rowNear = StrainDir1((bfix2 - s2) / 2);
        rowFar = StrainDir1((bfix2 + s2) / 2);
      }

      double colFirst, colSecond, colThird;
      // Group c uses two columns placed symmetrically at half of bfix1 plus or minus half of s1.
      // Other groups use three columns s1 apart, centred on half of bfix1.
      if (group == "c")
      {
        colThird = 0;
        if (msd2d > 0)
        {
          colFirst = StrainDir2((bfix1 + s1) / 2);
          colSecond = StrainDir2((bfix1 - s1) / 2);
        }
        else
        {
          colFirst = StrainDir2((bfix1 - s1) / 2);
          colSecond = StrainDir2((bfix1 + s1) / 2);
        }
      }
      else if (msd2d > 0)
      {
        colFirst = StrainDir2(bfix1 / 2 + s1);
        colSecond = StrainDir2(bfix1 / 2);
        colThird = StrainDir2(bfix1 / 2 - s1);
      }
      else
      {
        colFirst = StrainDir2(bfix1 / 2 - s1);
        colSecond = StrainDir2(bfix1 / 2);
        colThird = StrainDir2(bfix1 / 2 + s1);
      }

      // Each anchor's strain is its row strain plus its column strain, and numbering runs along
      // the near row first, then the far row.
      nsd1 = AnchorTension(rowNear + colFirst);
      nsd2 = AnchorTension(rowNear + colSecond);
      if (group == "c")
      {
        nsd3 = AnchorTension(rowFar + colFirst);
        nsd4 = AnchorTension(rowFar + colSecond);
      }
      else
      {
        nsd3 = AnchorTension(rowNear + colThird);
        nsd4 = AnchorTension(rowFar + colFirst);
        nsd5 = AnchorTension(rowFar + colSecond);
        nsd6 = AnchorTension(rowFar + colThird);
      }
    }

    /// <summary>
    /// Eight anchors on a three-by-three grid with the centre left out. Rows and columns sit at
    /// half the plate width and one spacing to either side, and the signs of msd1d and msd2d pick
    /// which end counts as first.
    /// </summary>
    public void TensionGeneralCaseGroupF()
    {
      double rowNear, rowMid, rowFar;
      if (msd1d > 0)
      {
        rowNear = StrainDir1(bfix2 / 2 + s2);
        rowMid = StrainDir1(bfix2 / 2);
        rowFar = StrainDir1(bfix2 / 2 - s2);
      }
      else
      {
        rowNear = StrainDir1(bfix2 / 2 - s2);
        rowMid = StrainDir1(bfix2 / 2);
        rowFar = StrainDir1(bfix2 / 2 + s2);
      }

      double colFirst, colMid, colLast;
      if (msd2d > 0)
      {
        colFirst = StrainDir2(bfix1 / 2 + s1);
        colMid = StrainDir2(bfix1 / 2);
        colLast = StrainDir2(bfix1 / 2 - s1);
      }
      else
      {
        colFirst = StrainDir2(bfix1 / 2 - s1);
        colMid = StrainDir2(bfix1 / 2);
        colLast = StrainDir2(bfix1 / 2 + s1);
      }

      // Numbering goes row by row and skips the centre, so nsd4 and nsd5 are the two middle-row
      // anchors. Going around the ring, the order is 1, 2, 3, 5, 8, 7, 6, 4, which
      // LoadEvaluationGroupF uses for its neighbouring pairs.
      nsd1 = AnchorTension(rowNear + colFirst);
      nsd2 = AnchorTension(rowNear + colMid);
      nsd3 = AnchorTension(rowNear + colLast);
      nsd4 = AnchorTension(rowMid + colFirst);
      nsd5 = AnchorTension(rowMid + colLast);
      nsd6 = AnchorTension(rowFar + colFirst);
      nsd7 = AnchorTension(rowFar + colMid);
      nsd8 = AnchorTension(rowFar + colLast);
    }

    /// <summary>
    /// Same three rows and three columns as group F, but the centre anchor is kept, giving nine
    /// tensions numbered row by row from nsd1 to nsd9.
    /// </summary>
    public void TensionGeneralCaseGroupG()
    {
      double rowNear, rowMid, rowFar;
      if (msd1d > 0)
      {
        rowNear = StrainDir1(bfix2 / 2 + s2);
        rowMid = StrainDir1(bfix2 / 2);
        rowFar = StrainDir1(bfix2 / 2 - s2);
      }
      else
      {
        rowNear = StrainDir1(bfix2 / 2 - s2);
        rowMid = StrainDir1(bfix2 / 2);
        rowFar = StrainDir1(bfix2 / 2 + s2);
      }

      double colFirst, colMid, colLast;
      if (msd2d > 0)
      {
        colFirst = StrainDir2(bfix1 / 2 + s1);
        colMid = StrainDir2(bfix1 / 2);
        colLast = StrainDir2(bfix1 / 2 - s1);
      }
      else
      {
        colFirst = StrainDir2(bfix1 / 2 - s1);
        colMid = StrainDir2(bfix1 / 2);
        colLast = StrainDir2(bfix1 / 2 + s1);
      }

      nsd1 = AnchorTension(rowNear + colFirst);
      nsd2 = AnchorTension(rowNear + colMid);
      nsd3 = AnchorTension(rowNear + colLast);
      nsd4 = AnchorTension(rowMid + colFirst);
      nsd5 = AnchorTension(rowMid + colMid);
      nsd6 = AnchorTension(rowMid + colLast);
      nsd7 = AnchorTension(rowFar + colFirst);
      nsd8 = AnchorTension(rowFar + colMid);
      nsd9 = AnchorTension(rowFar + colLast);
    }

    /// <summary>
    /// Six anchors around basePlateR in both directions. The near and far rows, ap from the middle,
    /// each hold the two inner columns at half of anchorLayoutR. The middle row holds the two outer
    /// columns at the full anchorLayoutR.
    /// </summary>
    public void TensionGeneralCaseGroupHI()
    {
      double rowNear, rowMid, rowFar;
      if (msd1d > 0)
      {
        rowNear = StrainDir1(basePlateR + ap);
        rowMid = StrainDir1(basePlateR);
        rowFar = StrainDir1(basePlateR - ap);
      }
      else
      {
        rowNear = StrainDir1(basePlateR - ap);
        rowMid = StrainDir1(basePlateR);
        rowFar = StrainDir1(basePlateR + ap);
      }

      double colOuterNear, colInnerNear, colInnerFar, colOuterFar;
      if (msd2d > 0)
      {
        colOuterNear = StrainDir2(basePlateR + anchorLayoutR);
        colInnerNear = StrainDir2(basePlateR + anchorLayoutR / 2);
        colInnerFar = StrainDir2(basePlateR - anchorLayoutR / 2);
        colOuterFar = StrainDir2(basePlateR - anchorLayoutR);
      }
      else
      {
        colOuterNear = StrainDir2(basePlateR - anchorLayoutR);
        colInnerNear = StrainDir2(basePlateR - anchorLayoutR / 2);
        colInnerFar = StrainDir2(basePlateR + anchorLayoutR / 2);
        colOuterFar = StrainDir2(basePlateR + anchorLayoutR);
      }

      nsd1 = AnchorTension(rowNear + colInnerNear);
      nsd2 = AnchorTension(rowNear + colInnerFar);
      nsd3 = AnchorTension(rowMid + colOuterNear);
      nsd4 = AnchorTension(rowMid + colOuterFar);
      nsd5 = AnchorTension(rowFar + colInnerNear);
      nsd6 = AnchorTension(rowFar + colInnerFar);
    }

    /// <summary>
    /// Chooses the summation rules by group letter. Letters h and i share one routine, a returns
    /// with nothing summed, and any unlisted letter also leaves every sum unchanged.
    /// </summary>
    private void LoadEvaluation()
    {
      switch (group)
      {
        case "b":
          {
            LoadEvaluationGroupB();
            break;
          }
        case "c":
          {
            LoadEvaluationGroupC();
            break;
          }
        case "d":
          {
            LoadEvaluationGroupD();
            break;
          }
        case "e":
          {
            LoadEvaluationGroupE();
            break;
          }
        case "f":
          {
            LoadEvaluationGroupF();
            break;
          }
        case "g":
          {
            LoadEvaluationGroupG();
            break;
          }
        case "h":
          {
            LoadEvaluationGroupHI();
            break;
          }
        case "i":
          {
            LoadEvaluationGroupHI();
            break;
          }
        case "l":
          {
            LoadEvaluationGroupL();
            break;
          }
        case "a":
          {
            return;
          }
      }
    }


    /// <summary>
    /// Sets nsdg12 only when both anchors are in tension. Otherwise the field keeps whatever value
    /// it already held, because nothing here resets it.
    /// </summary>
    public void LoadEvaluationGroupB()
    {
      if (nsd1 > 0 & nsd2 > 0)
      {
        nsdg12 = nsd1 + nsd2;
      }
    }

    /// <summary>
    /// Every condition fixes the state of all four anchors, so a given tension pattern matches at
    /// most one branch. With the group c numbering, 12 and 34 are the near and far rows, and 13 and
    /// 24 are the columns. Two diagonal anchors, or a single anchor, set nothing. For example,
    /// tensions 5, 0, 3, 0 give nsdg13 = 8.
    /// </summary>
    public void LoadEvaluationGroupC()
    {
      if (nsd1 > 0 & nsd2 > 0 & nsd3 == 0 & nsd4 == 0)
      {
        nsdg12 = nsd1 + nsd2;
      }
      if (nsd1 > 0 & nsd2 == 0 & nsd3 > 0 & nsd4 == 0)
      {
        nsdg13 = nsd1 + nsd3;
      }
      if (nsd1 == 0 & nsd2 > 0 & nsd3 == 0 & nsd4 > 0)
      {
        nsdg24 = nsd2 + nsd4;
      }
      if (nsd1 == 0 & nsd2 == 0 & nsd3 > 0 & nsd4 > 0)
      {
        nsdg34 = nsd3 + nsd4;
      }
      // Three or four anchors in tension are all summed as one group of four.
      if ((nsd1 == 0 & nsd2 > 0 & nsd3 > 0 & nsd4 > 0) | (nsd1 > 0 & nsd2 == 0 & nsd3 > 0 & nsd4 > 0) | (nsd1 > 0 & nsd2 > 0 & nsd3 == 0 & nsd4 > 0) | (nsd1 > 0 & nsd2 > 0 & nsd3 > 0 & nsd4 == 0) | (nsd1 > 0 & nsd2 > 0 & nsd3 > 0 & nsd4 > 0))
      {
        nsdg1234 = nsd1 + nsd2 + nsd3 + nsd4;
      }
    }

    /// <summary>
    /// With three anchors, only the neighbouring pairs 1-2 and 2-3 or all three are summed. Anchors
    /// 1 and 3 alone, or a single anchor, set nothing.
    /// </summary>
    public void LoadEvaluationGroupD()
    {
      if (nsd1 > 0 & nsd2 > 0 & nsd3 == 0)
      {
        nsdg12 = nsd1 + nsd2;
      }
      if (nsd1 == 0 & nsd2 > 0 & nsd3 > 0)
      {
        nsdg23 = nsd2 + nsd3;
      }
      if (nsd1 > 0 & nsd2 > 0 & nsd3 > 0)
      {
        nsdg123 = nsd1 + nsd2 + nsd3;
      }
    }

    /// <summary>
    /// Six anchors in the two-by-three layout: 1, 2, 3 on the near row and 4, 5, 6 on the far row.
    /// Pairs are neighbours along a row or an end column, and the triples are whole rows. Each
    /// condition names all six anchors, so at most one sum is written per call.
    /// </summary>
    public void LoadEvaluationGroupE()
    {
      if (nsd1 > 0 & nsd2 > 0 & nsd3 == 0 & nsd4 == 0 & nsd5 == 0 & nsd6 == 0)
      {
        nsdg12 = nsd1 + nsd2;
      }
      if (nsd1 == 0 & nsd2 > 0 & nsd3 > 0 & nsd4 == 0 & nsd5 == 0 & nsd6 == 0)
      {
        nsdg23 = nsd2 + nsd3;
      }
      if (nsd1 == 0 & nsd2 == 0 & nsd3 > 0 & nsd4 == 0 & nsd5 == 0 & nsd6 > 0)
      {
        nsdg36 = nsd3 + nsd6;
      }
      if (nsd1 == 0 & nsd2 == 0 & nsd3 == 0 & nsd4 == 0 & nsd5 > 0 & nsd6 > 0)
      {
        nsdg56 = nsd5 + nsd6;
      }
      if (nsd1 == 0 & nsd2 == 0 & nsd3 == 0 & nsd4 > 0 & nsd5 > 0 & nsd6 == 0)
      {
        nsdg45 = nsd4 + nsd5;
      }
      if (nsd1 > 0 & nsd2 == 0 & nsd3 == 0 & nsd4 > 0 & nsd5 == 0 & nsd6 == 0)
      {
        nsdg14 = nsd1 + nsd4;
      }
      if (nsd1 > 0 & nsd2 > 0 & nsd3 > 0 & nsd4 == 0 & nsd5 == 0 & nsd6 == 0)
      {
        nsdg123 = nsd1 + nsd2 + nsd3;
      }
      if (nsd1 == 0 & nsd2 == 0 & nsd3 == 0 & nsd4 > 0 & nsd5 > 0 & nsd6 > 0)
      {
        nsdg456 = nsd4 + nsd5 + nsd6;
      }
      // Three or four tensioned anchors confined to the first two columns (1, 2, 4, 5) are summed
      // as that block, including the case where all four are in tension.
      if ((nsd1 > 0 & nsd2 > 0 & nsd3 == 0 & nsd4 > 0 & nsd5 == 0 & nsd6 == 0) | (nsd1 == 0 & nsd2 > 0 & nsd3 == 0 & nsd4 > 0 & nsd5 > 0 & nsd6 == 0) | (nsd1 > 0 & nsd2 == 0 & nsd3 == 0 & nsd4 > 0 & nsd5 > 0 & nsd6 == 0) | (nsd1 > 0 & nsd2 > 0 & nsd3 == 0 & nsd4 == 0 & nsd5 > 0 & nsd6 == 0) | (nsd1 > 0 & nsd2 > 0 & nsd3 == 0 & nsd4 > 0 & nsd5 > 0 & nsd6 == 0))
      {
        nsdg1245 = nsd1 + nsd2 + nsd4 + nsd5;
      }
      // Same rule for the last two columns (2, 3, 5, 6).
      if ((nsd1 == 0 & nsd2 == 0 & nsd3 > 0 & nsd4 == 0 & nsd5 > 0 & nsd6 > 0) | (nsd1 == 0 & nsd2 > 0 & nsd3 == 0 & nsd4 == 0 & nsd5 > 0 & nsd6 > 0) | (nsd1 == 0 & nsd2 > 0 & nsd3 > 0 & nsd4 == 0 & nsd5 == 0 & nsd6 > 0) | (nsd1 == 0 & nsd2 > 0 & nsd3 > 0 & nsd4 == 0 & nsd5 > 0 & nsd6 == 0) | (nsd1 == 0 & nsd2 > 0 & nsd3 > 0 & nsd4 == 0 & nsd5 > 0 & nsd6 > 0))
      {
        nsdg2356 = nsd2 + nsd3 + nsd5 + nsd6;
      }
      // With five or six in tension, all six are summed when the missing anchor is a corner (1, 3,
      // 4 or 6) or none is missing. Five with anchor 2 or 5 missing set nothing.
      if ((nsd1 > 0 & nsd2 > 0 & nsd3 > 0 & nsd4 > 0 & nsd5 > 0 & nsd6 > 0) | (nsd1 == 0 & nsd2 > 0 & nsd3 > 0 & nsd4 > 0 & nsd5 > 0 & nsd6 > 0) | (nsd1 > 0 & nsd2 > 0 & nsd3 == 0 & nsd4 > 0 & nsd5 > 0 & nsd6 > 0) | (nsd1 > 0 & nsd2 > 0 & nsd3 > 0 & nsd4 == 0 & nsd5 > 0 & nsd6 > 0) | (nsd1 > 0 & nsd2 > 0 & nsd3 > 0 & nsd4 > 0 & nsd5 > 0 & nsd6 == 0))
      {
        nsdgall = nsd1 + nsd2 + nsd3 + nsd4 + nsd5 + nsd6;
      }
    }

    /// <summary>
    /// Eight anchors in a ring, following the group F numbering. As in the other groups, each
    /// condition fixes all eight states, so at most one sum is written.
    /// </summary>
    public void LoadEvaluationGroupF()
    {
      // Two tensioned neighbours around the ring (1-2, 2-3, 3-5, 5-8, 7-8, 6-7, 4-6, 1-4) are
      // summed as a pair.
      if (nsd1 > 0 & nsd2 > 0 & nsd3 == 0 & nsd4 == 0 & nsd5 == 0 & nsd6 == 0 & nsd7 == 0 & nsd8 == 0)
      {
        nsdg12 = nsd1 + nsd2;
      }
      if (nsd1 == 0 & nsd2 > 0 & nsd3 > 0 & nsd4 == 0 & nsd5 == 0 & nsd6 == 0 & nsd7 == 0 & nsd8 == 0)
      {
        nsdg23 = nsd2 + nsd3;
      }
      if (nsd1 == 0 & nsd2 == 0 & nsd3 > 0 & nsd4 == 0 & nsd5 > 0 & nsd6 == 0 & nsd7 == 0 & nsd8 == 0)
      {
        nsdg35 = nsd3 + nsd5;
      }
      if (nsd1 == 0 & nsd2 == 0 & nsd3 == 0 & nsd4 == 0 & nsd5 > 0 & nsd6 == 0 & nsd7 == 0 & nsd8 > 0)
      {
        nsdg58 = nsd5 + nsd8;
      }
      if (nsd1 == 0 & nsd2 == 0 & nsd3 == 0 & nsd4 == 0 & nsd5 == 0 & nsd6 == 0 & nsd7 > 0 & nsd8 > 0)
      {
        nsdg78 = nsd7 + nsd8;
      }
      if (nsd1 == 0 & nsd2 == 0 & nsd3 == 0 & nsd4 == 0 & nsd5 == 0 & nsd6 > 0 & nsd7 > 0 & nsd8 == 0)
      {
        nsdg67 = nsd6 + nsd7;
      }
      if (nsd1 == 0 & nsd2 == 0 & nsd3 == 0 & nsd4 > 0 & nsd5 == 0 & nsd6 > 0 & nsd7 == 0 & nsd8 == 0)
      {
        nsdg46 = nsd4 + nsd6;
      }
      if (nsd1 > 0 & nsd2 == 0 & nsd3 == 0 & nsd4 > 0 & nsd5 == 0 & nsd6 == 0 & nsd7 == 0 & nsd8 == 0)
      {
        nsdg14 = nsd1 + nsd4;
      }
      // Three anchors along one whole side of the ring: 123, 358, 678 and 146.
      if (nsd1 > 0 & nsd2 > 0 & nsd3 > 0 & nsd4 == 0 & nsd5 == 0 & nsd6 == 0 & nsd7 == 0 & nsd8 == 0)
      {
        nsdg123 = nsd1 + nsd2 + nsd3;
      }
      if (nsd1 == 0 & nsd2 == 0 & nsd3 > 0 & nsd4 == 0 & nsd5 > 0 & nsd6 == 0 & nsd7 == 0 & nsd8 > 0)
      {
        nsdg358 = nsd3 + nsd5 + nsd8;
      }
      if (nsd1 == 0 & nsd2 == 0 & nsd3 == 0 & nsd4 == 0 & nsd5 == 0 & nsd6 > 0 & nsd7 > 0 & nsd8 > 0)
      {
        nsdg678 = nsd6 + nsd7 + nsd8;
      }
      if (nsd1 > 0 & nsd2 == 0 & nsd3 == 0 & nsd4 > 0 & nsd5 == 0 & nsd6 > 0 & nsd7 == 0 & nsd8 == 0)
      {
        nsdg146 = nsd1 + nsd4 + nsd6;
      }
      // A corner anchor together with both of its neighbours: 124, 235, 578 and 467.
      if (nsd1 > 0 & nsd2 > 0 & nsd3 == 0 & nsd4 > 0 & nsd5 == 0 & nsd6 == 0 & nsd7 == 0 & nsd8 == 0)
      {
        nsdg124 = nsd1 + nsd2 + nsd4;
      }
      if (nsd1 == 0 & nsd2 > 0 & nsd3 > 0 & nsd4 == 0 & nsd5 > 0 & nsd6 == 0 & nsd7 == 0 & nsd8 == 0)
      {
        nsdg235 = nsd2 + nsd3 + nsd5;
      }
      if (nsd1 == 0 & nsd2 == 0 & nsd3 == 0 & nsd4 == 0 & nsd5 > 0 & nsd6 == 0 & nsd7 > 0 & nsd8 > 0)
      {
        nsdg578 = nsd5 + nsd7 + nsd8;
      }
      if (nsd1 == 0 & nsd2 == 0 & nsd3 == 0 & nsd4 > 0 & nsd5 == 0 & nsd6 > 0 & nsd7 > 0 & nsd8 == 0)
      {
        nsdg467 = nsd4 + nsd6 + nsd7;

      }
      // The first column (1, 4, 6) plus one or both of the middle-column anchors 2 and 7 is summed
      // as the five-anchor group.
      if ((nsd1 > 0 & nsd2 > 0 & nsd3 == 0 & nsd4 > 0 & nsd5 == 0 & nsd6 > 0 & nsd7 == 0 & nsd8 == 0) | (nsd1 > 0 & nsd2 == 0 & nsd3 == 0 & nsd4 > 0 & nsd5 == 0 & nsd6 > 0 & nsd7 > 0 & nsd8 == 0) | (nsd1 > 0 & nsd2 > 0 & nsd3 == 0 & nsd4 > 0 & nsd5 == 0 & nsd6 > 0 & nsd7 > 0 & nsd8 == 0))
      {
        nsdg12467 = nsd1 + nsd2 + nsd4 + nsd6 + nsd7;
      }
      // Mirror rule for the last column (3, 5, 8) with anchor 2, anchor 7, or both.
      if ((nsd1 == 0 & nsd2 > 0 & nsd3 > 0 & nsd4 == 0 & nsd5 > 0 & nsd6 == 0 & nsd7 == 0 & nsd8 > 0) | (nsd1 == 0 & nsd2 == 0 & nsd3 > 0 & nsd4 == 0 & nsd5 > 0 & nsd6 == 0 & nsd7 > 0 & nsd8 > 0) | (nsd1 == 0 & nsd2 > 0 & nsd3 > 0 & nsd4 == 0 & nsd5 > 0 & nsd6 == 0 & nsd7 > 0 & nsd8 > 0))
      {
        nsdg23578 = nsd2 + nsd3 + nsd5 + nsd7 + nsd8;
      }
      // Near row plus middle row (anchors 1 to 5), with the far row slack. The next check is its
      // mirror for the middle and far rows.
      if (nsd1 > 0 & nsd2 > 0 & nsd3 > 0 & nsd4 > 0 & nsd5 > 0 & nsd6 == 0 & nsd7 == 0 & nsd8 == 0)
      {
        nsdg12345 = nsd1 + nsd2 + nsd3 + nsd4 + nsd5;
      }
      if (nsd1 == 0 & nsd2 == 0 & nsd3 == 0 & nsd4 > 0 & nsd5 > 0 & nsd6 > 0 & nsd7 > 0 & nsd8 > 0)
      {
        nsdg45678 = nsd4 + nsd5 + nsd6 + nsd7 + nsd8;
      }
      // With seven or eight in tension, the whole ring is summed when the missing anchor is a
      // corner (1, 3, 6 or 8) or none is missing. Seven with anchor 2, 4, 5 or 7 missing set
      // nothing.
      if ((nsd1 > 0 & nsd2 > 0 & nsd3 > 0 & nsd4 > 0 & nsd5 > 0 & nsd6 == 0 & nsd7 > 0 & nsd8 > 0) | (nsd1 > 0 & nsd2 > 0 & nsd3 > 0 & nsd4 > 0 & nsd5 > 0 & nsd6 > 0 & nsd7 > 0 & nsd8 == 0) | (nsd1 == 0 & nsd2 > 0 & nsd3 > 0 & nsd4 > 0 & nsd5 > 0 & nsd6 > 0 & nsd7 > 0 & nsd8 > 0) | (nsd1 > 0 & nsd2 > 0 & nsd3 == 0 & nsd4 > 0 & nsd5 > 0 & nsd6 > 0 & nsd7 > 0 & nsd8 > 0) | (nsd1 > 0 & nsd2 > 0 & nsd3 > 0 & nsd4 > 0 & nsd5 > 0 & nsd6 > 0 & nsd7 > 0 & nsd8 > 0))
      {
        nsdgall = nsd1 + nsd2 + nsd3 + nsd4 + nsd5 + nsd6 + nsd7 + nsd8;
      }
    }


	}
}
