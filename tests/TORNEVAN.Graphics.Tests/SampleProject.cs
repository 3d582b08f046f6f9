using TORNEVAN.Project;

namespace TORNEVAN.Graphics.Tests
{
    /// <summary>
    /// A project as the program holds it: a 30 x 30 cm plate 2 cm thick on four anchors 20 cm apart
    /// (layout "C"), an HEB profile, 2 cm of grout under the plate, 30 cm of concrete with every edge
    /// 20 cm away, and one shown load combination.
    /// </summary>
    static class SampleProject
    {
        internal static Base Create(decimal profileSize = 20)
        {
            Base project = new Base();
            project.Version = "2.0.1";
            project.Anchorgroup = "C";
            project.Anchorplate = new Anchorplate { bfix1 = 30, bfix2 = 30, tfix = 2, S1 = 20, S2 = 20 };
            project.Matrix = new Matrix { AnchorgroupConfiguration = new[] { new[] { 1, 0, 1 }, new[] { 0, 0, 0 }, new[] { 1, 0, 1 } } };
            project.Edge = new Edge { C1p = 20, C1n = 20, C2p = 20, C2n = 20 };
            project.Concrete = new Concrete { Height = 30, Quality = "C20/25" };
            project.Leverarm = new Leverarm { Installation = 3, Distance = 2 };
            project.Profile = new Profile { Prof_ID = 4, h = profileSize, b = profileSize, tw = 1, tf = 1.5m };
            DesignLoads loads = new DesignLoads { Nsd = 10, Vsd1 = 5, Vsd2 = -3, Msd1 = 2, Msd2 = 1, Mtsd = 0.5m };
            project.DesignLoads = loads;
            project.Combinations.Add(new LoadsCombination { ID = 1, name = "Combination 01", show = true, loads = loads });
            project.Layout.Populate(project);
            return project;
        }
    }
}
