/*
 * Combines the per-check shear terms into ushearsf, ushearsfla and ushear for each anchor layout,
 * and runs the tension concrete cone and splitting checks. TensionFailureVerification runs the
 * steel and pullout checks, then picks the layout by the letter in group and runs a single-anchor
 * pass, a group pass and a utilization step in that order. Each single or group case first writes
 * the shared distances cd1p, cd1n, cd2p and cd2n, and for groups also sd1, sd2, en1 and en2. It
 * then calls a shared loop whose ConcreteConeFailure and SplittingFailure calls take no arguments,
 * so these fields are the only per-case input visible here. The loops keep the largest cone and
 * splitting ratios in maxTccf and maxTsp, with their result values and an anchor bitmask.
 */
using System;
using TORNEVAN.Data;

namespace TORNEVAN.Calculate {
  public partial class Base {
    #region ShearUtilFactor
    #region ShearUtilFactorGroupB
    /// <summary>
    /// The two diagonal partial results are taken first and then passed into the final SetMax
    /// together with the edge, side and group terms, so every listed term still reaches ushear. All
    /// three fields are overwritten, so whichever ShearUtilFactorGroup method runs last decides
    /// ushear.
    /// </summary>
    public void ShearUtilFactorGroupB() {
      var maxDiagonalLoop13_24 = Double.SetMax(new double[] { scpf1, bscefa12p, bscefa11n, bscefa12n });
      var maxDiagonalLoop24_13 = Double.SetMax(new double[] { scpf2, bscefa21p, bscefa22p, bscefa22n });

      ushearsf = Double.SetMax(new double[] { ssf1, ssf2 });
      ushearsfla = Double.SetMax(new double[] { ssfla1, ssfla2 });
      ushear = Double.SetMax(new double[] { maxDiagonalLoop13_24, maxDiagonalLoop24_13,
          ushearsf, ushearsfla, bscpfg, bscefg2p, bscefg2n, bscefa11n, bscefa21p });
    }
    #endregion
    #region ShearUtilFactorGroupC
    /// <summary>
    /// Same pattern for the four-anchor layout: the ssf, ssfla and scpf terms of anchors 1 to 4 are
    /// all included, next to the group pair and all-anchor terms.
    /// </summary>
    public void ShearUtilFactorGroupC() {
      ushearsf = Double.SetMax(new double[] { ssf1, ssf2, ssf3, ssf4 });
      ushearsfla = Double.SetMax(new double[] { ssfla1, ssfla2, ssfla3, ssfla4 });
      ushear = Double.SetMax(new double[] { ushearsf, ushearsfla,
        scpf1, scpf2, scpf3, scpf4,
        cscpfg12, cscpfg24, cscpfg34, cscpfg13, cscpfg1234,
        cscefa12p, cscefa11n, cscefa21p, cscefa22p, cscefa31n, cscefa32n, cscefa42n, cscefa41p,
        cscefg122p, cscefg241p, cscefg342n, cscefg131n
      });
    }
    #endregion
    #region ShearUtilFactorGroupD
    /// <summary>
    /// Only anchors 1 and 3 supply ssf, ssfla and scpf terms here. This matches the single-anchor
    /// cone pass for this layout, which also checks only those two anchors.
    /// </summary>
    public void ShearUtilFactorGroupD() {
      ushearsf = Double.SetMax(new double[] { ssf1, ssf3 });
      ushearsfla = Double.SetMax(new double[] { ssfla1, ssfla3 });
      ushear = Double.SetMax(new double[] { ushearsf, ushearsfla,
        scpf1, scpf3,
        dscpfg12, dscpfg23, dscpfg123,
        dscefa12p, dscefa11n, dscefa12n, dscefa22p, dscefa22n, dscefa31p, dscefa32n, dscefa32p,
        dscefg122p, dscefg232p, dscefg122n, dscefg232n
      });
    }
    #endregion
    #region ShearUtilFactorGroupE
    /// <summary>
    /// The corner anchors 1, 3, 4 and 6 supply the per-anchor terms. The remaining entries come
    /// from the pair, row, block and all-anchor group terms.
    /// </summary>
    public void ShearUtilFactorGroupE() {
      ushearsf = Double.SetMax(new double[] { ssf1, ssf3, ssf4, ssf6 });
      ushearsfla = Double.SetMax(new double[] { ssfla1, ssfla3, ssfla4, ssfla6 });
      ushear = Double.SetMax(new double[] { ushearsf, ushearsfla,
        scpf1, scpf3, scpf4, scpf6,
        escpfg14, escpfg36, escpfg123, escpfg456, escpfg1245, escpfg2356, escpfgall,
        escefa12p, escefa11n, escefa22p, escefa31p, escefa32p, escefa41n, escefa42n, escefa52n, escefa62n, escefa61p,
        escefg122p, escefg232p, escefg141n, escefg452n, escefg562n, escefg361p
      });
    }
    #endregion
    #region ShearUtilFactorGroupF
    /// <summary>
    /// The corner anchors 1, 3, 6 and 8 supply the per-anchor terms. The grouped terms cover edge
    /// pairs, rows of three, four-anchor blocks, five-anchor halves and the whole group.
    /// </summary>
    public void ShearUtilFactorGroupF() {
      ushearsf = Double.SetMax(new double[] { ssf1, ssf3, ssf6, ssf8 });
      ushearsfla = Double.SetMax(new double[] { ssfla1, ssfla3, ssfla6, ssfla8 });
      ushear = Double.SetMax(new double[] { ushearsf, ushearsfla,
        scpf1, scpf3, scpf6, scpf8,
        fscpfg12, fscpfg23, fscpfg35, fscpfg58, fscpfg78, fscpfg67, fscpfg46, fscpfg14,
        fscpfg146, fscpfg123, fscpfg358, fscpfg678,
        fscpfg124, fscpfg235, fscpfg578, fscpfg467,
        fscpfg12467, fscpfg23578, fscpfg12345, fscpfg45678, fscpfgall,
        fscefa12p, fscefa11n, fscefa22p, fscefa31p, fscefa32p, fscefa41n, fscefa51p, fscefa61n, fscefa62n, fscefa72n, fscefa82n, fscefa81p,
        fscefg122p, fscefg232p, fscefg141n, fscefg461n, fscefg351p, fscefg581p, fscefg672n, fscefg782n
      });
    }
    #endregion
    #region ShearUtilFactorGroupG
    /// <summary>
    /// The corner anchors 1, 3, 7 and 9 supply the per-anchor terms. The six-anchor entries are the
    /// halves of the three-by-three layout.
    /// </summary>
    public void ShearUtilFactorGroupG() {
      ushearsf = Double.SetMax(new double[] { ssf1, ssf3, ssf7, ssf9 });
      ushearsfla = Double.SetMax(new double[] { ssfla1, ssfla3, ssfla7, ssfla9 });
      ushear = Double.SetMax(new double[] { ushearsf, ushearsfla,
        scpf1, scpf3, scpf7, scpf9,
        gscpfg12, gscpfg23, gscpfg36, gscpfg69, gscpfg89, gscpfg78, gscpfg47, gscpfg14,
        gscpfg147, gscpfg123, gscpfg369, gscpfg789,
        gscpfg124578, gscpfg235689, gscpfg123456, gscpfg456789, gscpfgall,
        gscefa12p, gscefa11n, gscefa22p, gscefa31p, gscefa32p, gscefa41n, gscefa61p, gscefa71n, gscefa72n, gscefa82n, gscefa92n, gscefa91p,
        gscefg122p, gscefg232p, gscefg141n, gscefg471n, gscefg361p, gscefg691p, gscefg782n, gscefg892n
      });
    }
    #endregion
    #region ShearUtilFactorGroupH,I
    /// <summary>
    /// Serves both layout letters h and i, and includes the per-anchor terms of all six anchors.
    /// </summary>
    public void ShearUtilFactorGroupHI() {
      ushearsf = Double.SetMax(new double[] { ssf1, ssf2, ssf3, ssf4, ssf5, ssf6 });
      ushearsfla = Double.SetMax(new double[] { ssfla1, ssfla2, ssfla3, ssfla4, ssfla5, ssfla6 });
      ushear = Double.SetMax(new double[] { ushearsf, ushearsfla,
        scpf1, scpf2, scpf3, scpf4, scpf5, scpf6,
        hscpfg12, hscpfg24, hscpfg46, hscpfg56, hscpfg35, hscpfg13,
        hscpfg124, hscpfg246, hscpfg456, hscpfg356, hscpfg135, hscpfg123,
        hscpfg1234, hscpfg3456, hscpfg1246, hscpfg2456, hscpfg1356, hscpfg1235,
        hscpfg23456, hscpfg13456, hscpfg12346, hscpfg12345, hscpfg12456, hscpfg12356, hscpfgall,
        hscefa11n, hscefa12p, hscefa22p, hscefa21p, hscefa31n, hscefa41p, hscefa51n, hscefa52n, hscefa62n, hscefa61p,
        hscefg122p, hscefg562n, hscefg31n, hscefg41p
      });
    }
    #endregion
    #region ShearUtilFactorGroupL
    /// <summary>
    /// Includes all three anchors and the all-anchor group term.
    /// </summary>
    public void ShearUtilFactorGroupL() {
      ushearsf = Double.SetMax(new double[] { ssf1, ssf2, ssf3 });
      ushearsfla = Double.SetMax(new double[] { ssfla1, ssfla2, ssfla3 });
      ushear = Double.SetMax(new double[] { ushearsf, ushearsfla,
        scpf1, scpf2, scpf3,
        lscpfg12, lscpfg13, lscpfg23, lscpfgall,
        lscefa12p, lscefa22n, lscefa21n, lscefa31p, lscefa32n, lscefg232n, lscefg12p, lscefg21n, lscefg31p
      });
    }
    #endregion
    #endregion
    #region FailureVerification
    /// <summary>
    /// Steel failure always runs first. The cone and splitting work depends on the lowercase layout
    /// letter in group.
    /// </summary>
    private void TensionFailureVerification() {
      TensionFailureModeVerificationSteelFailure();
      // When Diviation is 29, pullout is not checked here. Instead the cone loops take nrkpb from
      // CombinedConcreteConeFailure as the pullout resistance.
      if (Diviation != 29) {
        TensionFailureModeVerificationPulloutFailure();
      }

      // Clearing spacings and eccentricities makes the single-anchor pass run without values left
      // by an earlier group step. Each group case then sets all four fields for its own group.
      sd1 = sd2 = en1 = en2 = 0;
      // Letters h and i run the same three steps. Letter a has no group step. Any other value,
      // including uppercase, skips the cone, splitting and utilization steps entirely.
      switch (group) {
        case "a":
          SingleConcreteConeFailureGroupA();
          UtilizationFactorGroupA();
          break;
        case "b":
          SingleConcreteConeFailureGroupB();
          GroupConcreteConeFailureGroupB();
          UtilizationFactorGroupB();
          break;
        case "c":
          SingleConcreteConeFailureGroupC();
          GroupConcreteConeFailureGroupC();
          UtilizationFactorGroupC();
          break;
        case "d":
          SingleConcreteConeFailureGroupD();
          GroupConcreteConeFailureGroupD();
          UtilizationFactorGroupD();
          break;
        case "e":
          SingleConcreteConeFailureGroupE();
          GroupConcreteConeFailureGroupE();
          UtilizationFactorGroupE();
          break;
        case "f":
          SingleConcreteConeFailureGroupF();
          GroupConcreteConeFailureGroupF();
          UtilizationFactorGroupF();
          break;
        case "g":
          SingleConcreteConeFailureGroupG();
          GroupConcreteConeFailureGroupG();
          UtilizationFactorGroupG();
          break;
        case "h":
          SingleConcreteConeFailureGroupHI();
          GroupConcreteConeFailureGroupHI();
          UtilizationFactorGroupHI();
          break;
        case "i":
          SingleConcreteConeFailureGroupHI();
          GroupConcreteConeFailureGroupHI();
          UtilizationFactorGroupHI();
          break;
        case "l":
          SingleConcreteConeFailureGroupL();
          GroupConcreteConeFailureGroupL();
          UtilizationFactorGroupL();
          break;
      }
    }

    //SingleAnchor
    private void ConcreteConeFailureLoop(ref double local_nrxpX, ref double tccfX, ref double nrkcX, ref double tsfX, double nsdX, ushort anchor) {
      var t = new ConcreteConeFailureValues();
      var tsp = new SplittingFailureValues();
      // nrkpb is read only after CombinedConcreteConeFailure returns, so that call must come
      // first. atccf29max keeps the largest of these ratios across every anchor and group,
      // together with its values in gccfvx.
      if (Diviation == 29) {
        var tx = CombinedConcreteConeFailure();
        local_nrxpX = nrkpb; atccf29 = nsdX * gammanrkc / nrkpb;
        if (atccf29max < atccf29) { atccf29max = atccf29; gccfvx = tx; gccfvx.tccfMaxId = anchor; }
      }
      t = ConcreteConeFailure();
      // The ratio is design load times gammanrkc over the resistance nrkc. For example, load 10,
      // gammanrkc 1.5 and nrkc 30 give 10 * 1.5 / 30 = 0.5.
      tccfX = nsdX * gammanrkc / nrkc; nrkcX = nrkc;
      // maxTccf is not reset here, so it collects the maximum over the single and group passes.
      // The strict comparison keeps the earlier case when two ratios tie.
      if (maxTccf < tccfX) { maxTccf = tccfX; gccfv = t; gccfv.tccfMaxId = anchor; }

      // Splitting is only evaluated for uncracked concrete. If spl equals 1 after
      // SplittingFailure, the ratio stays 0.
      tsfX = 0;
      if (!Input.Concrete.Cracked) {
        tsp = SplittingFailure();
        if (spl != 1) { tsfX = nsdX * gammacrsp / nrksp; }
      }
      // With cracked concrete, tsfX stays 0 and tsp is still the freshly created value, so it only
      // replaces gsfv if maxTsp is below zero.
      if (maxTsp < tsfX) { maxTsp = tsfX; gsfv = tsp; gsfv.tspMaxId = anchor; }
    }

    /// <summary>
    /// A single anchor uses the unchanged edge distances. Its load ngsd is checked once, and the
    /// results land in atccf and atsfh.
    /// </summary>
    private void SingleConcreteConeFailureGroupA() {
      cd1p = c1p; cd1n = c1n; cd2p = c2p; cd2n = c2n;
      ConcreteConeFailureLoop(ref local_nrkp1, ref atccf, ref nrkc1, ref atsfh, ngsd, 1);
    } //A

    /// <summary>
    /// Each anchor's distance is the given value plus the spacing on the side away from it. Anchor
    /// 1 gets s1 added on the positive direction-1 side, and anchor 2 gets it on the negative side.
    /// </summary>
    private void SingleConcreteConeFailureGroupB() {
      //SingleConcreteConeFailure(1)
      cd1p = c1p + s1; cd1n = c1n; cd2p = c2p; cd2n = c2n;
      ConcreteConeFailureLoop(ref local_nrkp1, ref tccf1, ref nrkc1, ref tsf1, nsd1, 1);

      //SingleConcreteConeFailure(2)
      cd1p = c1p; cd1n = c1n + s1; cd2p = c2p; cd2n = c2n;
      ConcreteConeFailureLoop(ref local_nrkp2, ref tccf2, ref nrkc2, ref tsf2, nsd2, 2);
    } //B

    /// <summary>
    /// Two-by-two layout: each anchor gets s1 added on one direction-1 side and s2 on one
    /// direction-2 side. The ids 1, 2, 4 and 8 mark anchors 1 to 4.
    /// </summary>
    private void SingleConcreteConeFailureGroupC() {
      //SingleConcreteConeFailure(1)
      cd1p = c1p + s1; cd1n = c1n; cd2p = c2p; cd2n = c2n + s2;
      ConcreteConeFailureLoop(ref local_nrkp1, ref tccf1, ref nrkc1, ref tsf1, nsd1, 1);

      //SingleConcreteConeFailure(2)
      cd1p = c1p; cd1n = c1n + s1; cd2p = c2p; cd2n = c2n + s2;
      ConcreteConeFailureLoop(ref local_nrkp2, ref tccf2, ref nrkc2, ref tsf2, nsd2, 2);

      //SingleConcreteConeFailure(3)
      cd1p = c1p + s1; cd1n = c1n; cd2p = c2p + s2; cd2n = c2n;
      // Anchor 3 is passed with id 4, its bit value, not its number.
      ConcreteConeFailureLoop(ref local_nrkp3, ref tccf3, ref nrkc3, ref tsf3, nsd3, 4);

      //SingleConcreteConeFailure(4)
      cd1p = c1p; cd1n = c1n + s1; cd2p = c2p + s2; cd2n = c2n;
      ConcreteConeFailureLoop(ref local_nrkp4, ref tccf4, ref nrkc4, ref tsf4, nsd4, 8);
    } //C

    /// <summary>
    /// Only the two end anchors of the three-anchor row are checked. Each is 2 * s1 away from the
    /// opposite end.
    /// </summary>
    private void SingleConcreteConeFailureGroupD() {
      //SingleConcreteConeFailure(1)
      cd1p = c1p + 2 * s1; cd1n = c1n; cd2p = c2p; cd2n = c2n;
      ConcreteConeFailureLoop(ref local_nrkp1, ref tccf1, ref nrkc1, ref tsf1, nsd1, 1);

      //SingleConcreteConeFailure(3)
      cd1p = c1p; cd1n = c1n + 2 * s1;
      // cd2p and cd2n are not reassigned here. This call relies on the anchor 1 step having just
      // set them to c2p and c2n.
      ConcreteConeFailureLoop(ref local_nrkp3, ref tccf3, ref nrkc3, ref tsf3, nsd3, 4);
    } //D

    /// <summary>
    /// Six anchors in rows of three: only the corners 1, 3, 4 and 6 are checked. They use 2 * s1
    /// along direction 1, s2 along direction 2, and ids 1, 4, 8 and 32.
    /// </summary>
    private void SingleConcreteConeFailureGroupE() {
      //SingleConcreteConeFailure(1)
      cd1p = c1p + 2 * s1; cd1n = c1n; cd2p = c2p; cd2n = c2n + s2;
      ConcreteConeFailureLoop(ref local_nrkp1, ref tccf1, ref nrkc1, ref tsf1, nsd1, 1);

      //SingleConcreteConeFailure(3)
      cd1p = c1p; cd1n = c1n + 2 * s1; cd2p = c2p; cd2n = c2n + s2;
      ConcreteConeFailureLoop(ref local_nrkp3, ref tccf3, ref nrkc3, ref tsf3, nsd3, 4);

      //SingleConcreteConeFailure(4)
      cd1p = c1p + 2 * s1; cd1n = c1n; cd2p = c2p + s2; cd2n = c2n;
      ConcreteConeFailureLoop(ref local_nrkp4, ref tccf4, ref nrkc4, ref tsf4, nsd4, 8);

      //SingleConcreteConeFailure(6)
      cd1p = c1p; cd1n = c1n + 2 * s1; cd2p = c2p + s2; cd2n = c2n;
      ConcreteConeFailureLoop(ref local_nrkp6, ref tccf6, ref nrkc6, ref tsf6, nsd6, 32);
    } //E

    /// <summary>
    /// Corner anchors 1, 3, 6 and 8, each widened by 2 * s1 and 2 * s2 on its far sides. The ids
    /// are 1, 4, 32 and 128.
    /// </summary>
    private void SingleConcreteConeFailureGroupF() {
      //SingleConcreteConeFailure(1)
      cd1p = c1p + 2 * s1; cd1n = c1n; cd2p = c2p; cd2n = c2n + 2 * s2;
      ConcreteConeFailureLoop(ref local_nrkp1, ref tccf1, ref nrkc1, ref tsf1, nsd1, 1);

      //SingleConcreteConeFailure(3)
      cd1p = c1p; cd1n = c1n + 2 * s1; cd2p = c2p; cd2n = c2n + 2 * s2;
      ConcreteConeFailureLoop(ref local_nrkp3, ref tccf3, ref nrkc3, ref tsf3, nsd3, 4);

      //SingleConcreteConeFailure(6)
      cd1p = c1p + 2 * s1; cd1n = c1n; cd2p = c2p + 2 * s2; cd2n = c2n;
      ConcreteConeFailureLoop(ref local_nrkp6, ref tccf6, ref nrkc6, ref tsf6, nsd6, 32);

      //SingleConcreteConeFailure(8)
      cd1p = c1p; cd1n = c1n + 2 * s1; cd2p = c2p + 2 * s2; cd2n = c2n;
      ConcreteConeFailureLoop(ref local_nrkp8, ref tccf8, ref nrkc8, ref tsf8, nsd8, 128);
    } //F

    /// <summary>
    /// Corner anchors 1, 3, 7 and 9 of a three-by-three layout, with ids 1, 4, 64 and 256.
    /// </summary>
    private void SingleConcreteConeFailureGroupG() {
      //SingleConcreteConeFailure(1)
      cd1p = c1p + 2 * s1; cd1n = c1n; cd2p = c2p; cd2n = c2n + 2 * s2;
      ConcreteConeFailureLoop(ref local_nrkp1, ref tccf1, ref nrkc1, ref tsf1, nsd1, 1);

      //SingleConcreteConeFailure(3)
      cd1p = c1p; cd1n = c1n + 2 * s1; cd2p = c2p; cd2n = c2n + 2 * s2;
      ConcreteConeFailureLoop(ref local_nrkp3, ref tccf3, ref nrkc3, ref tsf3, nsd3, 4);

      //SingleConcreteConeFailure(7)
      cd1p = c1p + 2 * s1; cd1n = c1n; cd2p = c2p + 2 * s2; cd2n = c2n;
      ConcreteConeFailureLoop(ref local_nrkp7, ref tccf7, ref nrkc7, ref tsf7, nsd7, 64);

      //SingleConcreteConeFailure(9)
      cd1p = c1p; cd1n = c1n + 2 * s1; cd2p = c2p + 2 * s2; cd2n = c2n;
      ConcreteConeFailureLoop(ref local_nrkp9, ref tccf9, ref nrkc9, ref tsf9, nsd9, 256);
    } //G

    /// <summary>
    /// Distances come from anchorLayoutR and ap instead of s1 and s2. For example, with
    /// anchorLayoutR 100, the first anchor gets c1p + 150 and c1n + 50, plus 2 * ap on the negative
    /// direction-2 side.
    /// </summary>
    private void SingleConcreteConeFailureGroupHI() {
      //SingleConcreteConeFailure(1)
      cd1p = c1p + anchorLayoutR + anchorLayoutR / 2; cd1n = c1n + anchorLayoutR / 2; cd2p = c2p; cd2n = c2n + 2 * ap;
      // alphag is set to 1.0 before every single-anchor call, so each check starts from 1.0
      // whatever an earlier step left in the field.
      alphag = 1.0;
      ConcreteConeFailureLoop(ref local_nrkp1, ref tccf1, ref nrkc1, ref tsf1, nsd1, 1);

      //SingleConcreteConeFailure(2)
      cd1p = c1p + anchorLayoutR / 2; cd1n = c1n + anchorLayoutR + anchorLayoutR / 2; cd2p = c2p; cd2n = c2n + 2 * ap;
      alphag = 1.0;
      ConcreteConeFailureLoop(ref local_nrkp2, ref tccf2, ref nrkc2, ref tsf2, nsd2, 2);

      //SingleConcreteConeFailure(4)
      cd1p = c1p + 2 * anchorLayoutR; cd1n = c1n; cd2p = c2p + ap; cd2n = c2n + ap;
      alphag = 1.0;
      // The ref targets keep the anchor's position number 3, while the label above and the id use
      // the bit value 4.
      ConcreteConeFailureLoop(ref local_nrkp3, ref tccf3, ref nrkc3, ref tsf3, nsd3, 4);

      //SingleConcreteConeFailure(8)
      cd1p = c1p; cd1n = c1n + 2 * anchorLayoutR; cd2p = c2p + ap; cd2n = c2n + ap;
      alphag = 1.0;
      ConcreteConeFailureLoop(ref local_nrkp4, ref tccf4, ref nrkc4, ref tsf4, nsd4, 8);

      //SingleConcreteConeFailure(16)
      cd1p = c1p + anchorLayoutR + anchorLayoutR / 2; cd1n = c1n + anchorLayoutR / 2; cd2p = c2p + 2 * ap; cd2n = c2n;
      alphag = 1.0;
      ConcreteConeFailureLoop(ref local_nrkp5, ref tccf5, ref nrkc5, ref tsf5, nsd5, 16);

      //SingleConcreteConeFailure(32)
      cd1p = c1p + anchorLayoutR / 2; cd1n = c1n + anchorLayoutR + anchorLayoutR / 2; cd2p = c2p + 2 * ap; cd2n = c2n;
      alphag = 1.0;
      ConcreteConeFailureLoop(ref local_nrkp6, ref tccf6, ref nrkc6, ref tsf6, nsd6, 32);
    } //H,I

    /// <summary>
    /// Three anchors placed using li and aint: the first is li / 2 from each direction-1 side, and
    /// the other two sit at either end of li.
    /// </summary>
    private void SingleConcreteConeFailureGroupL() {
      //SingleConcreteConeFailure(1)
      cd1p = c1p + li / 2; cd1n = c1n + li / 2; cd2p = c2p; cd2n = c2n + aint;
      alphag = 1.0;
      ConcreteConeFailureLoop(ref local_nrkp1, ref tccf1, ref nrkc1, ref tsf1, nsd1, 1);

      //SingleConcreteConeFailure(2)
      cd1p = c1p + li; cd1n = c1n; cd2p = c2p + aint; cd2n = c2n;
      alphag = 1.0;
      ConcreteConeFailureLoop(ref local_nrkp2, ref tccf2, ref nrkc2, ref tsf2, nsd2, 2);

      //SingleConcreteConeFailure(4)
      cd1p = c1p; cd1n = c1n + li; cd2p = c2p + aint; cd2n = c2n;
      alphag = 1.0;
      ConcreteConeFailureLoop(ref local_nrkp3, ref tccf3, ref nrkc3, ref tsf3, nsd3, 4);
    } //L
    #endregion
    #region Failure
    //GroupAnchor
    private void GroupConcreteConeFailureLoop(ref double ctccfgX, ref double ctsfgX, double nsdgX, ushort anchors) {
      var tccfg = new ConcreteConeFailureValues();
      var tccfgx = new ConcreteConeFailureValues();
      var tsfg = new SplittingFailureValues();
      if (Diviation == 29) {
        tccfgx = CombinedConcreteConeFailure();
        atccf29 = nsdgX * gammanrkc / nrkpb;
        if (atccf29max < atccf29) { atccf29max = atccf29; gccfvx = tccfgx; gccfvx.tccfMaxId = anchors; }
      }
      tccfg = ConcreteConeFailure();
      // nrkc here is the value ConcreteConeFailure has just computed with the group's sd and en
      // fields set by the caller.
      ctccfgX = nsdgX * gammanrkc / nrkc;
      if (maxTccf < ctccfgX) { maxTccf = ctccfgX; gccfv = tccfg; gccfv.tccfMaxId = anchors; }

      ctsfgX = 0;
      if (!Input.Concrete.Cracked) {
        tsfg = SplittingFailure();
        if (spl != 1) { ctsfgX = nsdgX * gammacrsp / nrksp; }
      }
      if (maxTsp < ctsfgX) { maxTsp = ctsfgX; gsfv = tsfg; gsfv.tspMaxId = anchors; }
    }

    /// <summary>
    /// The group ratios start at 0 and remain 0 when the group load is not positive; the check also
    /// avoids dividing by nsdg12. Id 8191 has all thirteen low bits set.
    /// </summary>
    public void GroupConcreteConeFailureGroupB() {
      //Group(12)
      btccfg12 = 0; btsfg12 = 0;
      if (nsdg12 > 0) {
        // en1 is how far the load resultant sits from the group's midpoint. For example, s1 100,
        // nsd1 30, nsd2 10 and nsdg12 40 give 0.5 * 100 * 20 / 40 = 25, matching a resultant at 25
        // from anchor 1 against a midpoint at 50.
        sd1 = s1; en1 = 0.5 * s1 * Math.Abs(nsd1 - nsd2) / nsdg12; sd2 = 0; en2 = 0;
        cd1p = c1p; cd1n = c1n; cd2p = c2p; cd2n = c2n;
        GroupConcreteConeFailureLoop(ref btccfg12, ref btsfg12, nsdg12, 8191);
      }
    }

    /// <summary>
    /// Pairs and the whole two-by-two group. Anchors outside a pair widen the distance on their
    /// side by their spacing, just as in the single-anchor pass.
    /// </summary>
    public void GroupConcreteConeFailureGroupC() {
      //Group(12)
      ctccfg12 = 0; ctsfg12 = 0;
      if (nsdg12 > 0) {
        sd1 = s1; en1 = 0.5 * s1 * Math.Abs(nsd1 - nsd2) / nsdg12; sd2 = 0; en2 = 0;
        cd1p = c1p; cd1n = c1n; cd2p = c2p; cd2n = c2n + s2;
        GroupConcreteConeFailureLoop(ref ctccfg12, ref ctsfg12, nsdg12, 3);
      }
      //Group(24)
      ctccfg24 = 0; ctsfg24 = 0;
      if (nsdg24 > 0) {
        sd1 = 0; en1 = 0; sd2 = s2; en2 = 0.5 * s2 * Math.Abs(nsd2 - nsd4) / nsdg24;
        cd1p = c1p; cd1n = c1n + s1; cd2p = c2p; cd2n = c2n;
        // Id 10 = 2 + 8 marks anchors 2 and 4.
        GroupConcreteConeFailureLoop(ref ctccfg24, ref ctsfg24, nsdg24, 10);
      }
      //Group(34)
      ctccfg34 = 0; ctsfg34 = 0;
      if (nsdg34 > 0) {
        sd1 = s1; en1 = 0.5 * s1 * Math.Abs(nsd3 - nsd4) / nsdg34; sd2 = 0; en2 = 0;
        cd1p = c1p; cd1n = c1n; cd2p = c2p + s2; cd2n = c2n;
        GroupConcreteConeFailureLoop(ref ctccfg34, ref ctsfg34, nsdg34, 12);
      }
      //Group(13)
      ctccfg13 = 0; ctsfg13 = 0;
      if (nsdg13 > 0) {
        sd1 = 0; en1 = 0; sd2 = s2; en2 = 0.5 * s2 * Math.Abs(nsd1 - nsd3) / nsdg13;
        cd1p = c1p + s1; cd1n = c1n; cd2p = c2p; cd2n = c2n;
        GroupConcreteConeFailureLoop(ref ctccfg13, ref ctsfg13, nsdg13, 5);
      }
      //Group(1234)
      ctccfg1234 = 0; ctsfg1234 = 0;
      if (nsdg1234 > 0) {
        // For direction 1, anchors 1 and 3 lie on one side and 2 and 4 on the other. For direction
        // 2, anchors 1 and 2 are on one side and 3 and 4 on the other, so each difference is the
        // load imbalance across that axis.
        sd1 = s1; en1 = 0.5 * s1 * Math.Abs(nsd1 + nsd3 - nsd2 - nsd4) / nsdg1234;
        sd2 = s2; en2 = 0.5 * s2 * Math.Abs(nsd1 + nsd2 - nsd3 - nsd4) / nsdg1234;
        cd1p = c1p; cd1n = c1n; cd2p = c2p; cd2n = c2n;
        GroupConcreteConeFailureLoop(ref ctccfg1234, ref ctsfg1234, nsdg1234, 8191);
      }
    }

    /// <summary>
    /// Three anchors in a row: the two adjacent pairs and the full row.
    /// </summary>
    public void GroupConcreteConeFailureGroupD() {
      //Group(12)
      dtccfg12 = 0; dtsfg12 = 0;

      if (nsdg12 > 0) {
        sd1 = s1; en1 = 0.5 * s1 * Math.Abs(nsd1 - nsd2) / nsdg12; sd2 = 0; en2 = 0;
        cd1p = c1p + s1; cd1n = c1n; cd2p = c2p; cd2n = c2n;
        GroupConcreteConeFailureLoop(ref dtccfg12, ref dtsfg12, nsdg12, 3);
      }
      //Group(23)
      dtccfg23 = 0; dtsfg23 = 0;
      if (nsdg23 > 0) {
        sd1 = s1; en1 = 0.5 * s1 * Math.Abs(nsd2 - nsd3) / nsdg23; sd2 = 0; en2 = 0;
        cd1p = c1p; cd1n = c1n + s1; cd2p = c2p; cd2n = c2n;
        GroupConcreteConeFailureLoop(ref dtccfg23, ref dtsfg23, nsdg23, 6);
      }

      //Group(123)
      dtccfg123 = 0; dtsfg123 = 0;
      if (nsdg123 > 0) {
        // The middle anchor sits on the midpoint, so only the end loads count. With s1 100 and
        // loads 30, 20 and 10 (total 60), en1 = 100 * 20 / 60 ≈ 33.3, the resultant's offset from
        // the middle anchor.
        sd1 = 2 * s1; en1 = s1 * Math.Abs(nsd1 - nsd3) / nsdg123; sd2 = 0; en2 = 0;
        cd1p = c1p; cd1n = c1n; cd2p = c2p; cd2n = c2n;
        GroupConcreteConeFailureLoop(ref dtccfg123, ref dtsfg123, nsdg123, 7);
      }
    }

    /// <summary>
    /// Two rows of three: pairs along each row and across, each row, the two four-anchor blocks,
    /// and all six.
    /// </summary>
    public void GroupConcreteConeFailureGroupE() {
      //Group(12)
      etccfg12 = 0; etsfg12 = 0;
      if (nsdg12 > 0) {
        sd1 = s1; en1 = 0.5 * s1 * Math.Abs(nsd1 - nsd2) / nsdg12; sd2 = 0; en2 = 0;
        cd1p = c1p + s1; cd1n = c1n; cd2p = c2p; cd2n = c2n + s2;
        GroupConcreteConeFailureLoop(ref etccfg12, ref etsfg12, nsdg12, 3);
      }

      //Group(23)
      etccfg23 = 0; etsfg23 = 0;
      if (nsdg23 > 0) {
        sd1 = s1; en1 = 0.5 * s1 * Math.Abs(nsd2 - nsd3) / nsdg23; sd2 = 0; en2 = 0;
        cd1p = c1p; cd1n = c1n + s1; cd2p = c2p; cd2n = c2n + s2;
        GroupConcreteConeFailureLoop(ref etccfg23, ref etsfg23, nsdg23, 6);
      }

      //Group(36)
      etccfg36 = 0; etsfg36 = 0;
      if (nsdg36 > 0) {
        sd1 = 0; en1 = 0; sd2 = s2; en2 = 0.5 * s2 * Math.Abs(nsd3 - nsd6) / nsdg36;
        cd1p = c1p; cd1n = c1n + 2 * s1; cd2p = c2p; cd2n = c2n;
        // Id 36 = 4 + 32 marks anchors 3 and 6. Their pair lies at the negative direction-1 end,
        // so that side keeps c1n + 2 * s1 toward the far column.
        GroupConcreteConeFailureLoop(ref etccfg36, ref etsfg36, nsdg36, 36);
      }

      //Group(56)
      etccfg56 = 0; etsfg56 = 0;
      if (nsdg56 > 0) {
        sd1 = s1; en1 = 0.5 * s1 * Math.Abs(nsd5 - nsd6) / nsdg56; sd2 = 0; en2 = 0;
        cd1p = c1p; cd1n = c1n + s1; cd2p = c2p + s2; cd2n = c2n;
        GroupConcreteConeFailureLoop(ref etccfg56, ref etsfg56, nsdg56, 48);
      }

      //Group(45)
      etccfg45 = 0; etsfg45 = 0;
      if (nsdg45 > 0) {
        sd1 = s1; en1 = 0.5 * s1 * Math.Abs(nsd4 - nsd5) / nsdg45; sd2 = 0; en2 = 0;
        cd1p = c1p + s1; cd1n = c1n; cd2p = c2p + s2; cd2n = c2n;
        GroupConcreteConeFailureLoop(ref etccfg45, ref etsfg45, nsdg45, 24);
      }

      //Group(14)
      etccfg14 = 0; etsfg14 = 0;
      if (nsdg14 > 0) {
        sd1 = 0; en1 = 0; sd2 = s2; en2 = 0.5 * s2 * Math.Abs(nsd1 - nsd4) / nsdg14;
        cd1p = c1p + 2 * s1; cd1n = c1n; cd2p = c2p; cd2n = c2n;
        GroupConcreteConeFailureLoop(ref etccfg14, ref etsfg14, nsdg14, 9);
      }

      //Group(123)
      etccfg123 = 0; etsfg123 = 0;
      if (nsdg123 > 0) {
        sd1 = 2 * s1; en1 = s1 * Math.Abs(nsd1 - nsd3) / nsdg123; sd2 = 0; en2 = 0;
        cd1p = c1p; cd1n = c1n; cd2p = c2p; cd2n = c2n + s2;
        GroupConcreteConeFailureLoop(ref etccfg123, ref etsfg123, nsdg123, 7);
      }

      //Group(456)
      etccfg456 = 0; etsfg456 = 0;
      if (nsdg456 > 0) {
        sd1 = 2 * s1; en1 = s1 * Math.Abs(nsd4 - nsd6) / nsdg456; sd2 = 0; en2 = 0;
        cd1p = c1p; cd1n = c1n; cd2p = c2p + s2; cd2n = c2n;
        GroupConcreteConeFailureLoop(ref etccfg456, ref etsfg456, nsdg456, 56);
      }

      //Group(1245)
      etccfg1245 = 0; etsfg1245 = 0;
      if (nsdg1245 > 0) {
        // Anchors 1 and 4 are on one direction-1 side and 2 and 5 on the other. Anchors 1 and 2
        // are on one direction-2 side and 4 and 5 on the other. Id 27 = 1 + 2 + 8 + 16.
        sd1 = s1; en1 = 0.5 * s1 * Math.Abs(nsd1 + nsd4 - nsd2 - nsd5) / nsdg1245;
        sd2 = s2; en2 = 0.5 * s2 * Math.Abs(nsd1 + nsd2 - nsd4 - nsd5) / nsdg1245;
        cd1p = c1p + s1; cd1n = c1n; cd2p = c2p; cd2n = c2n;
        GroupConcreteConeFailureLoop(ref etccfg1245, ref etsfg1245, nsdg1245, 27);
      }

      //Group(2356)
      etccfg2356 = 0; etsfg2356 = 0;
      if (nsdg2356 > 0) {
        sd1 = s1; en1 = 0.5 * s1 * Math.Abs(nsd2 + nsd5 - nsd3 - nsd6) / nsdg2356;
        sd2 = s2; en2 = 0.5 * s2 * Math.Abs(nsd2 + nsd3 - nsd5 - nsd6) / nsdg2356;
        cd1p = c1p; cd1n = c1n + s1; cd2p = c2p; cd2n = c2n;
        GroupConcreteConeFailureLoop(ref etccfg2356, ref etsfg2356, nsdg2356, 54);
      }

      //Group(All)
      etccfgall = 0; etsfgall = 0;
      if (nsdgall > 0) {
        // Direction 1 spans three columns (2 * s1), so the middle column 2/5 drops out. Direction
        // 2 compares row 1-2-3 against row 4-5-6 at half of s2.
        sd1 = 2 * s1; en1 = s1 * Math.Abs(nsd1 + nsd4 - nsd3 - nsd6) / nsdgall;
        sd2 = s2; en2 = 0.5 * s2 * Math.Abs(nsd1 + nsd2 + nsd3 - nsd4 - nsd5 - nsd6) / nsdgall;
        cd1p = c1p; cd1n = c1n; cd2p = c2p; cd2n = c2n;
        GroupConcreteConeFailureLoop(ref etccfgall, ref etsfgall, nsdgall, 8191);
      }
    }
    #endregion
  }
}
