using System;
using System.Linq;
using OutputManager;
using REB;
using REB.Calculate;
using REB.Project;
using Xunit;

namespace REB.Tests
{
    /// <summary>
    /// DoCalc.DoCalculation as the window's StartCalculation runs it: reset the messages,
    /// calculate, read the messages. With no words loaded, getWords gives back the word key.
    /// </summary>
    public class CalculationTests
    {
        /// <summary>
        /// A project as the window fills it after StartApplication: rebar grade B500B for both
        /// structures, the product's bond strength for C20/25 and 12 mm (2.3 N/mm²), its maximum
        /// embedment depth (1200 mm) and temperature limits; four new bars against five existing
        /// ones per layer; 30 kNm of bending.
        /// </summary>
        private static Base Sample(ApplicationType type)
        {
            Base project = new Base(type);
            project.existingStructure.rebarType = new REB.Project.Rebar(1, "B500B", 500, 540, 5);
            project.newStructure.rebarType = new REB.Project.Rebar(1, "B500B", 500, 540, 5);
            project.selectedProduct.anchorTempShortTerm = 80;
            project.selectedProduct.anchorTempLongTerm = 50;
            foreach (NewLayer layer in new[] { project.newStructure.upper, project.newStructure.bottom })
            {
                layer.longitudinal.n = 4;
                layer.longitudinal.fbd = 2.3;
                layer.lvmax = 1200;
            }
            project.loads.moment = 30;
            return project;
        }

        private static int Run(Base project)
        {
            OutputManager.OutputManager.Reset();
            return DoCalc.DoCalculation(project);
        }

        private static string[] Texts(Level level)
        {
            return OutputManager.OutputManager.GetAllOfLevel(level, false).Select(x => x.GetMessage()).ToArray();
        }

        /// <summary>
        /// Cases of the window's application combo, one for each verification and the support case
        /// (names as text: the enums hold other names for the same values).
        /// </summary>
        [Theory]
        [InlineData("slabSlab", "Splice")]
        [InlineData("slabSlabSupport", "Splice")]
        [InlineData("slabWall", "Anchorage")]
        public void EachApplicationCaseIsVerified(string application, string verification)
        {
            ApplicationType type = (ApplicationType)Enum.Parse(typeof(ApplicationType), application);
            VerificationType expected = (VerificationType)Enum.Parse(typeof(VerificationType), verification);
            Base project = Sample(type);
            switch (type)
            {
                case ApplicationType.slabSlabSupport:
                    project.existingStructure.dimensions.supportWidth = 1200;
                    project.existingStructure.dimensions.supportHeight = 400;
                    break;
                case ApplicationType.slabWall:
                    // A balcony slab anchored in a wall: no lap with the wall's bars.
                    project.existingStructure.verificationRequired = false;
                    project.existingStructure.dimensions.thickness = 250;
                    project.existingStructure.dimensions.length = 3000;
                    project.newStructure.dimensions.thickness = 200;
                    break;
            }

            Assert.Equal(0, Run(project));

            Assert.Empty(Texts(Level.Error));
            EvaluationData data = DoCalc.calculate.evaluationData;
            Assert.Contains(expected, new[] { data.verificationTypeUpper, data.verificationTypeBottom });
            string[] results = Texts(Level.Data);
            Assert.Contains(results, x => x.StartsWith("\t\tLᵢₙₛₜ : ") && x.EndsWith(" mm"));
            Assert.Contains(results, x => x.StartsWith("\t\tβₐₛ : "));
            Assert.Equal("1136", results.First());
        }

        [Fact]
        public void AGeometryPrecheckFailureStopsTheCalculation()
        {
            Base project = Sample(ApplicationType.slabSlab);
            project.newStructure.dimensions.width = 1200;

            Assert.Equal(-1, Run(project));

            // Precheck writes Level.error; the window reads Level.Error.
            Assert.Contains("1044", Texts(Level.Error));
            Assert.Empty(Texts(Level.Data));

            // The spacing of an inactive bar group is not checked.
            project = Sample(ApplicationType.slabSlab);
            project.existingStructure.upper.transverse.active = false;
            project.existingStructure.upper.transverse.ss = 10;
            Assert.Equal(0, Run(project));
        }

        /// <summary>
        /// Bars of 16 mm, B450C, at their design yield force (WKD) anchored in C20/25:
        /// lb,rqd = 16/4 · 391.3/2.3 = 680.5 mm; the 30 mm covers give cd = 30 and
        /// alpha2 = 1 - 0.15·14/16 = 0.869, so lbd = 591.2 mm, above lb,min = max(0.3·680.5, 160,
        /// 100) = 204.2 mm. The bars are fully used (100 %) and still hold.
        /// </summary>
        [Fact]
        public void AnchorageLengthHoldsOnlyWithinTheInstallationAndEmbedmentLengths()
        {
            Base project = Sample(ApplicationType.slabWall);
            project.existingStructure.verificationRequired = false;
            project.designMethod = DesignMethod.WKD;
            project.loads.moment = 0;
            project.newStructure.rebarType = new REB.Project.Rebar(2, "B450C", 450, 540, 7.5);
            project.newStructure.upper.longitudinal.diameter = project.newStructure.bottom.longitudinal.diameter = 16;

            Assert.Equal(0, Run(project));
            NSLayer upper = DoCalc.calculate.evaluationData.newStructure.upperLayer;
            Assert.Equal(680.5, upper.anchorageVerification.lbrqd, 1);
            Assert.Equal(0.869, upper.anchorageVerification.alpha2, 3);
            Assert.Equal(591.2, upper.anchorageVerification.lbd, 1);
            Assert.Equal(204.2, upper.anchorageVerification.lbmin, 1);
            Assert.Equal(591.2, upper.anchorageVerification.linst, 1);
            Assert.Equal(100, upper.betaValues.betas, 6);
            Assert.Equal("1136", Texts(Level.Data).First());

            project.newStructure.upper.installationLengthActive = true;
            project.newStructure.upper.installationLength = 400;
            Assert.Equal(0, Run(project));
            Assert.Equal(147.8, DoCalc.calculate.evaluationData.newStructure.upperLayer.betaValues.betalinst, 1);
            Assert.Contains(Texts(Level.Data), x => x.StartsWith("\t\tβₗᵢₙₛₜ : "));
            Assert.Equal("1135", Texts(Level.Data).First());

            project.newStructure.upper.installationLength = 1500;
            Assert.Equal(0, Run(project));
            Assert.Single(Texts(Level.Warning));
            Assert.Equal("1135", Texts(Level.Data).First());
        }

        /// <summary>
        /// 60 kN of shear across a 1000 × 300 joint crossed by 8 bars of 12 mm (905 mm²), C20/25,
        /// no axial force: vRdi = 0.2·1.03 + 905/300000·434.8·0.6 = 0.993 N/mm²; vEdi = 60000 /
        /// (0.9·264·1000) = 0.253 N/mm².
        /// </summary>
        [Fact]
        public void JointShearIsCheckedAgainstItsResistance()
        {
            Base project = Sample(ApplicationType.slabSlab);
            project.newStructure.shearReinforcement.enabled = true;
            project.loads.shearForce = 60;

            Assert.Equal(0, Run(project));
            AdditionalShearVerification shear = DoCalc.calculate.evaluationData.newStructure.additionalShearVerification;
            Assert.Equal(904.8, shear.astot, 1);
            Assert.Equal(0.993, shear.vrd, 3);
            Assert.Equal(25.4, shear.betavs, 1);

            project.loads.shearForce = 300;
            Assert.Equal(0, Run(project));
            Assert.True(DoCalc.calculate.evaluationData.newStructure.additionalShearVerification.betavs > 100);
            Assert.Equal("1135", Texts(Level.Data).First());
        }
    }
}
