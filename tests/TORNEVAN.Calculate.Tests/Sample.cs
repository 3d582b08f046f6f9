using System;
using System.IO;
using TORNEVAN.Data;
using TORNEVAN.Project;

namespace TORNEVAN.Calculate.Tests
{
    /// <summary>
    /// A sample design case (four anchors on a 300 x 300 plate in C25/30 cracked concrete, far from
    /// every edge) and the shipped family with its first anchor chosen, as the calculator's
    /// steps leave them before a calculation.
    /// </summary>
    internal static class Sample
    {
        public static readonly string AcpDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ACP") + Path.DirectorySeparatorChar;

        public static Base Project(string anchorgroup = "C", decimal spacing = 200)
        {
            var project = new Base();
            project.Version = "2.0.1";
            project.Anchorgroup = anchorgroup;
            project.Anchorplate = new Anchorplate { bfix1 = 300, bfix2 = 300, tfix = 15, S1 = spacing, S2 = spacing };
            project.Edge = new Edge { C1p = 1000, C1n = 1000, C2p = 1000, C2n = 1000 };
            project.Concrete = new Concrete { Cracked = true, Quality = "C25/30", Height = 300 };
            project.DesignLoads = new DesignLoads { Nsd = 10, Vsd1 = 5, Vsd2 = 3 };
            project.Eurocode = new Eurocode { enabled = true, alphasus = 0.6m };
            project.Matrix = new Matrix { slottedgroup = "" };
            return project;
        }

        public static Calculate Calculation(Base project)
        {
            project.Layout.Populate(project);
            return new Calculate(project.Layout, project);
        }

        public static Family ShippedFamily()
        {
            var datafile = new Datafile(AcpDirectory + "datafile.sqlite");
            datafile.Load();
            Family family = datafile.families[0];
            family.Anchor = family.anchors[0];
            family.Anchor.Assortment = family.Anchor.assortments[0];
            return family;
        }
    }
}
