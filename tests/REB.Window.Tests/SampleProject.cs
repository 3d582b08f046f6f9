using REB;
using REB.Project;
using Xunit;

// One GL context at a time, and DoCalc keeps the last calculation in static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace REB.Window.Tests
{
    static class SampleProject
    {
        /// <summary>
        /// A slab joined to a slab over a 1200 x 400 support, as the window fills it after
        /// StartApplication and the product's data: rebar grade B500B for both structures, the
        /// bond strength of 12 mm bars in C20/25 (2.3 N/mm²), the product's maximum embedment
        /// depth (1200 mm); four new bars against five existing ones per layer, 30 kNm and 40 kN
        /// at the joint. DoCalc has calculated it: its lap lengths are in DoCalc.calculate and
        /// its result lines in OutputManager.
        /// </summary>
        internal static Base Calculated()
        {
            Base project = new Base(ApplicationType.slabSlabSupport);
            project.existingStructure.rebarType = new REB.Project.Rebar(1, "B500B", 500, 540, 5);
            project.newStructure.rebarType = new REB.Project.Rebar(1, "B500B", 500, 540, 5);
            project.existingStructure.dimensions.supportWidth = 1200;
            project.existingStructure.dimensions.supportHeight = 400;
            project.selectedProduct.anchorTempShortTerm = 80;
            project.selectedProduct.anchorTempLongTerm = 50;
            foreach (NewLayer layer in new[] { project.newStructure.upper, project.newStructure.bottom })
            {
                layer.longitudinal.n = 4;
                layer.longitudinal.fbd = 2.3;
                layer.lvmax = 1200;
            }
            project.newStructure.shearReinforcement.enabled = true;
            project.loads.moment = 30;
            project.loads.shearForce = 40;

            OutputManager.OutputManager.Reset();
            Assert.Equal(0, DoCalc.DoCalculation(project));
            return project;
        }
    }
}
