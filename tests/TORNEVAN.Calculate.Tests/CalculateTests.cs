/*
 * Runs the anchor calculation on a sample project and checks its results. Each test builds a Base
 * with Sample.Project, changes loads, edges, plate, slot matrix, fire or seismic settings, and
 * wraps it with Sample.Calculation. The per-anchor tension and shear shares in finalData can
 * already be read after PreCheck, before any family is given. Tests that need resistances pass a
 * family from Sample.ShippedFamily to StartCalc. The tests expect StartCalc to return 1 for an
 * approved design, 0 for a rejected one and -1 for an unsuitable family, whose reason codes go to
 * unsuitableReasonList.
 */
using System.Linq;
using TORNEVAN.Project;
using Xunit;

namespace TORNEVAN.Calculate.Tests
{
    public class CalculateTests
    {
        [Fact]
        public void SampleDesignIsApprovedWithItsUtilisations()
        {
            Base project = Sample.Project();
            Calculate calc = Sample.Calculation(project);

            // Both checks return collections of codes, so an empty result means the sample raises
            // no warning and no error.
            Assert.Empty(calc.SoftPreCheck());
            Assert.Empty(calc.PreCheck());
            // Pure axial tension shares out equally over the four anchors.
            Assert.All(calc.finalData.tensionLoadOnAnchor, n => Assert.Equal(2500, n, 6));

            var family = Sample.ShippedFamily();
            Assert.Equal(1, calc.StartCalc(family));

            var total = calc.finalData.totalCombined;
            Assert.True(total.approved);
            // Steel failure: N per anchor over NRk,s / gammaMs.
            double steel = 2.5 / ((double)family.Anchor.Nrks / (double)family.Anchor.Gammanrks);
            Assert.Equal(steel, total.betaTensionSteelMaxPDF, 4);
            // The governing tension utilisation cannot be below the steel one, and it stays at or
            // under 1 for an approved design.
            Assert.InRange(total.betaTensionMaxPDF, steel, 1);
            Assert.InRange(total.betaShearMaxPDF, 0.001, 1);
        }

        [Fact]
        public void OverloadedDesignIsNotApproved()
        {
            Base project = Sample.Project();
            // 120 kN is twelve times the sample's 10 kN of tension (4 × 2500 N), enough to push
            // the tension utilisation above 1 so StartCalc returns 0.
            project.DesignLoads = new DesignLoads { Nsd = 120, Vsd1 = 5, Vsd2 = 3 };
            Calculate calc = Sample.Calculation(project);
            Assert.Empty(calc.PreCheck());

            Assert.Equal(0, calc.StartCalc(Sample.ShippedFamily()));
            Assert.False(calc.finalData.totalCombined.approved);
            Assert.True(calc.finalData.totalCombined.betaTensionMaxPDF > 1);
        }

        [Fact]
        public void BendingOnAFullyTensionedGroupSharesOutLinearly()
        {
            Base project = Sample.Project();
            // 40 kN becomes 10000 N per anchor and 1 kNm becomes 1e6 Nmm, so the 2500 N bending
            // share never exceeds the axial share and all four anchors stay in tension.
            project.DesignLoads = new DesignLoads { Nsd = 40, Msd1 = 1 };
            Calculate calc = Sample.Calculation(project);
            Assert.Empty(calc.PreCheck());

            // N/4 +- M*y/sum(y^2) = 10000 +- 1e6*100/40000; the anchors at y = +100 come first.
            var tension = calc.finalData.tensionLoadOnAnchor;
            // Rounding to three decimals lets the exact array comparison ignore floating-point
            // residue.
            Assert.Equal(new[] { 12500.0, 12500.0, 7500.0, 7500.0 }, tension.Select(n => System.Math.Round(n, 3)));
        }

        [Fact]
        public void ShearSkipsSlottedAnchorsAndBalancesTorsion()
        {
            Base project = Sample.Project();
            // C1 slots the left column in X (slot type 1).
            project.Matrix = new Matrix { slottedgroup = "C1" };
            project.DesignLoads = new DesignLoads { Nsd = 10, Vsd1 = 6, Vsd2 = 4, Mtsd = 1 };
            Calculate calc = Sample.Calculation(project);
            Assert.Empty(calc.PreCheck());

            // The coordinates are read in layout order, which is the order of the per-anchor shear
            // lists.
            var x = project.Layout.anchorPositions.Select(a => (double)a.X).ToList();
            var y = project.Layout.anchorPositions.Select(a => (double)a.Y).ToList();
            var vx = calc.finalData.ShearLoadX;
            var vy = calc.finalData.ShearLoadY;
            for (int i = 0; i < x.Count; i++)
            {
                // Anchors at negative x form the slotted left column and take no shear in X.
                if (x[i] < 0) Assert.Equal(0, vx[i]);
            }
            // The remaining anchors still carry the full 6 kN and 4 kN, as 6000 N and 4000 N.
            Assert.Equal(6000, vx.Sum(), 6);
            Assert.Equal(4000, vy.Sum(), 6);
            // The moment of the anchor forces about the origin must equal Mtsd, 1 kNm = 1e6 Nmm,
            // even with the slotted anchors left out in X.
            double torsion = Enumerable.Range(0, x.Count).Sum(i => x[i] * vy[i] - y[i] * vx[i]);
            Assert.Equal(1e6, torsion, 3);
            // Each anchor's resulting shear is the vector length of its X and Y parts.
            Assert.Equal(Enumerable.Range(0, x.Count).Select(i => System.Math.Sqrt(vx[i] * vx[i] + vy[i] * vy[i])), calc.finalData.ShearOnAnchor);
        }

        [Fact]
        public void SplittingHeightFactorIsLimitedByTheEdgeDistance()
        {
            // Uncracked concrete 1000 thick with one edge at 100: splitting governs, and the
            // height ratio (1000 / hmin)^(2/3) is limited by ((heff + 1.5 c) / hmin)^(2/3).
            Base project = Sample.Project();
            project.Edge.C1n = 100;
            project.Concrete.Height = 1000;
            project.Concrete.Cracked = false;
            Calculate calc = Sample.Calculation(project);
            Assert.Empty(calc.PreCheck());
            var family = Sample.ShippedFamily();
            Assert.Equal(1, calc.StartCalc(family));

            // With c = 100 the edge bound is smaller than the plain (1000 / hmin)^(2/3) for this
            // family, so every splitting group must report the bound itself.
            double edgeBound = System.Math.Pow(((double)family.Anchor.Heff + 1.5 * 100) / (double)family.Anchor.Hmin, 2.0 / 3);
            Assert.All(calc.finalData.tensionsplittingFailure.splittingFailureGroup, g => Assert.Equal(edgeBound, g.TensSplFailVal.psihsp, 6));
        }

        [Theory]
        [InlineData("no loads", 3)]
        [InlineData("no plate thickness", 5)]
        [InlineData("plate narrower than the spacing", 81)]
        [InlineData("fire without crack reinforcement", 24)]
        public void PreCheckRejectsInvalidInput(string fault, int errorCode)
        {
            Base project = Sample.Project();
            // Each case breaks a single input, and PreCheck must return only that code, so no
            // other check fires on the otherwise valid sample.
            switch (fault)
            {
                case "no loads": project.DesignLoads = new DesignLoads(); break;
                case "no plate thickness": project.Anchorplate = new Anchorplate { bfix1 = 300, bfix2 = 300, S1 = 200, S2 = 200 }; break;
                case "plate narrower than the spacing": project.Anchorplate = new Anchorplate { bfix1 = 210, bfix2 = 300, tfix = 15, S1 = 200, S2 = 200 }; break;
                case "fire without crack reinforcement": project.Fire.enabled = true; break;
            }
            Calculate calc = Sample.Calculation(project);

            Assert.Equal(new[] { errorCode }, calc.PreCheck());
        }

        [Fact]
        public void AnchorsCloserThanTheMinimumSpacingAreUnsuitable()
        {
            // A 40 mm spacing passes PreCheck; the family's minimum spacing is only applied in
            // StartCalc, which reports it as reason 622.
            Base project = Sample.Project(spacing: 40);
            Calculate calc = Sample.Calculation(project);
            Assert.Empty(calc.PreCheck());

            Assert.Equal(-1, calc.StartCalc(Sample.ShippedFamily()));
            Assert.Contains(622, calc.finalData.unsuitableReasonList);
        }

        [Fact]
        public void MethodCNeedsTheCriticalSpacingOfTheConcreteState()
        {
            // Cracked concrete, spacing 200: below the cracked scr (300), above the uncracked one (100).
            Calculate calc = Sample.Calculation(Sample.Project());
            Assert.Empty(calc.PreCheck());
            var family = Sample.ShippedFamily();
            family.Option = 5;
            // These values place the sample's 200 spacing between the two critical spacings; the
            // -1 with reason 622 can only come from comparing against the cracked value.
            family.Anchor.Scr = 100;
            family.Anchor.Sccr = 300;

            Assert.Equal(-1, calc.StartCalc(family));
            Assert.Contains(622, calc.finalData.unsuitableReasonList);
        }

        [Fact]
        public void SeismicCapacityDesignOfABondedAnchorRunsWithoutACrackedTemperatureAndWithUnloadedAnchors()
        {
            // Compression and bending: anchors 3 and 4 carry no tension and belong to no cone group.
            Base project = Sample.Project();
            // 50 kN of compression with 10 kNm of bending leaves only one row of anchors in
            // tension.
            project.DesignLoads = new DesignLoads { Nsd = -50, Msd1 = 10 };
            project.Seismic = new Seismic { Enabled = true, Category = "c1", CapacityDesign = "b", strLenght = 500 };
            Calculate calc = Sample.Calculation(project);
            Assert.Empty(calc.PreCheck());
            var family = Sample.ShippedFamily();
            family.Divation = 29;
            family.Option = 1;
            family.Seis_Approval = family.Anchor.Seis_Approved = family.Anchor.Seis_C1 = family.Anchor.MethodB_seis = true;

            // No cracked bond strength selected: unsuitable (620), as without seismic design.
            Assert.Equal(-1, calc.StartCalc(family));
            Assert.Contains(620, calc.finalData.unsuitableReasonList);

            // A cracked temperature holding only a seismic C1 bond strength lets StartCalc get
            // past reason 620; its return value is not checked here.
            family.Anchor.SelectedCrackedTemperature = new TORNEVAN.Data.AnchorTemperature { Nmm2_seism_C1 = 10 };
            calc.StartCalc(family);
            Assert.Equal(new[] { 0.0, 0.0 }, calc.finalData.tensionLoadOnAnchor.Skip(2));
            // nrkkc holds two entries after this run.
            Assert.Equal(2, calc.nrkkc.Count);
        }

        [Fact]
        public void CombinedFailureSpacingIsTheMeanSideOfTheAnchorHull()
        {
            // Nine anchors on a 100 grid: the hull keeps the eight outer ones and drops the centre.
            Calculate calc = Sample.Calculation(Sample.Project("G", 100));

            // The eight outer anchors form a 200 × 200 square with eight hull sides of 100 each,
            // so their mean is 100.
            Assert.Equal(100, calc.CalcConvexHull(Enumerable.Range(0, 9).ToList()), 9);
        }
    }
}
