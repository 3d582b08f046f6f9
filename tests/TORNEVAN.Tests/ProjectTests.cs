/*
 * Saves projects to JSON and loads them back, and checks what Layout.Populate builds for each
 * plate layout code. ProjectTests write to a temp file whose name is a per-instance GUID, and
 * Dispose deletes it. NewProject gives the four-anchor project that LayoutTests also start from.
 * Load fails on a missing file or a null version. Only versions above 2.0.0 keep the saved layout,
 * through Load, the copy constructor and Clone alike. LayoutTests call Populate directly and
 * compare corner and anchor coordinates, slot types and the radius.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using TORNEVAN.Project;
using Xunit;

namespace TORNEVAN.Tests
{
    public class ProjectTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), "tornevan-project-" + Guid.NewGuid().ToString("N") + ".json");

        public void Dispose()
        {
            // The check is needed because the first Load in LoadReportsFailure runs before
            // anything is saved, and a failing test may never save.
            if (File.Exists(file)) File.Delete(file);
        }

        /// <summary>A four-anchor project on a 300 x 200 plate, as the program starts a new one.</summary>
        internal static Base NewProject(string version = "2.1.0")
        {
            var project = new Base();
            project.Version = version;
            project.Anchorgroup = "C";
            // The sizes give corners at (±150, ±100), half of 300 and 200, and anchors at (±100,
            // ±50), half of S1 = 200 and S2 = 100, as RectangularPlateAndFourAnchorsForLayoutC
            // checks.
            project.Anchorplate = new Anchorplate { bfix1 = 300m, bfix2 = 200m, tfix = 15m, S1 = 200m, S2 = 100m };
            project.Edge = new Edge { C1p = 1000, C1n = 1000, C2p = 1000, C2n = 1000 };
            project.Concrete = new Concrete { Cracked = true };
            project.DesignLoads = new DesignLoads { Nsd = 10m };
            // Populate fills Layout from Anchorgroup and Anchorplate. Save writes that layout, and
            // the load test compares it point by point.
            project.Layout.Populate(project);
            return project;
        }

        [Fact]
        public void NewProjectIsSavedAndLoadedBack()
        {
            Base project = NewProject();
            Assert.True(project.Save(file));

            var loaded = new Base();
            Assert.True(loaded.Load(file));

            Assert.Equal("2.1.0", loaded.Version);
            Assert.Equal("C", loaded.Anchorgroup);
            Assert.Equal(200m, loaded.Anchorplate.S1);
            Assert.True(loaded.Concrete.Cracked);
            Assert.Equal(10m, loaded.DesignLoads.Nsd);
            Assert.Equal(4, loaded.Layout.plateCorners.Count);
            Assert.Equal(project.Layout.anchorPositions.Select(a => (a.X, a.Y)), loaded.Layout.anchorPositions.Select(a => (a.X, a.Y)));
            // A file without combinations gets the case's own loads as the first one and an empty hidden second.
            Assert.Equal(2, loaded.Combinations.Count);
            Assert.Equal(10m, loaded.Combinations[0].loads.Nsd);
            Assert.False(loaded.Combinations[1].show);
            // With no combination saved, the PDF selection reads -1. The next test saves 0 and
            // gets 0 back.
            Assert.Equal(-1, loaded.SelectedCombinationForPDF);
        }

        [Theory]
        [InlineData("2.0.0", false)]
        [InlineData("2.0.1", true)]
        public void LayoutIsTakenFromFilesAboveVersion200Only(string version, bool layoutTaken)
        {
            NewProject(version).Save(file);

            var loaded = new Base();
            loaded.Load(file);
            // "2.0.0" drops the saved layout and leaves 0 anchors, while "2.0.1" keeps all 4.
            Assert.Equal(layoutTaken ? 4 : 0, loaded.Layout.anchorPositions.Count);
            // The copy constructor and Clone both carry over whatever Load produced, including an
            // empty layout.
            Assert.Equal(layoutTaken ? 4 : 0, new Base(loaded).Layout.anchorPositions.Count);
            Assert.Equal(layoutTaken ? 4 : 0, loaded.Clone().Layout.anchorPositions.Count);
        }

        [Fact]
        public void SavedCombinationsAreKeptAndCloneCopiesThem()
        {
            Base project = NewProject();
            // With one combination saved, Load keeps exactly that one instead of adding the two
            // defaults seen above.
            project.Combinations.Add(new LoadsCombination { ID = 1, name = "ULS", show = true });
            project.SelectedCombinationForPDF = 0;
            project.Save(file);

            var loaded = new Base();
            loaded.Load(file);
            Assert.Equal("ULS", Assert.Single(loaded.Combinations).name);
            Assert.Equal(0, loaded.SelectedCombinationForPDF);

            Base clone = loaded.Clone();
            // Renaming the clone's combination leaves the loaded one as it was, so Clone gives the
            // clone its own LoadsCombination objects.
            clone.Combinations[0].name = "changed";
            Assert.Equal("ULS", loaded.Combinations[0].name);
        }

        [Fact]
        public void LoadReportsFailureForMissingOrUnversionedFiles()
        {
            var loaded = new Base();
            // Nothing is written yet, so Load returns false instead of throwing.
            Assert.False(loaded.Load(file));

            // The project is saved with a null version, and Load rejects the file even though it
            // exists.
            var unversioned = NewProject(null);
            unversioned.Save(file);
            Assert.False(loaded.Load(file));
        }
    }

    public class LayoutTests
    {
        /// <summary>
        /// Starts from NewProject, sets the layout code and applies optional changes. Populate is
        /// left to each test.
        /// </summary>
        private static Base Project(string group, Action<Base> set = null)
        {
            Base project = ProjectTests.NewProject();
            project.Anchorgroup = group;
            set?.Invoke(project);
            return project;
        }

        [Fact]
        public void RectangularPlateAndFourAnchorsForLayoutC()
        {
            var layout = new Layout();
            layout.Populate(ProjectTests.NewProject());

            Assert.Equal(new[] { (-150m, -100m), (-150m, 100m), (150m, 100m), (150m, -100m) }, layout.plateCorners.Select(c => (c.X, c.Y)));
            // The anchors come out with the upper row (y = 50) first, from left to right, then the
            // lower row.
            Assert.Equal(new[] { (-100m, 50m), (100m, 50m), (-100m, -50m), (100m, -50m) }, layout.anchorPositions.Select(a => (a.X, a.Y)));
            Assert.Equal(0m, layout.radius);
        }

        [Fact]
        public void RepeatedPopulateReplacesCornersAnchorsAndRadius()
        {
            var layout = new Layout();
            // Round plate "H": the radius comes from basePlateR, the outline is a single corner
            // entry, and there are six anchors.
            layout.Populate(Project("H", p => p.Anchorplate = new Anchorplate { basePlateR = 150m, anchorLayoutR = 100m }));
            Assert.Equal(150m, layout.radius);
            Assert.Single(layout.plateCorners);
            Assert.Equal(6, layout.anchorPositions.Count);

            // A second Populate on the same Layout replaces the lists: 4 corners and 4 anchors,
            // not 5 and 10, and the radius is back to 0.
            layout.Populate(ProjectTests.NewProject());
            Assert.Equal(0m, layout.radius);
            Assert.Equal(4, layout.plateCorners.Count);
            Assert.Equal(4, layout.anchorPositions.Count);
        }

        /// <summary>
        /// With the anchor order of layout C, C1 and C3 mark the left or the right column with type
        /// 1, and C2 and C4 mark the top or the bottom row with type 2.
        /// </summary>
        [Theory]
        [InlineData("C1", new[] { 1, 0, 1, 0 })]
        [InlineData("C2", new[] { 2, 2, 0, 0 })]
        [InlineData("C3", new[] { 0, 1, 0, 1 })]
        [InlineData("C4", new[] { 0, 0, 2, 2 })]
        public void SlottedGroupSetsSlotTypeOnItsAnchors(string slottedgroup, int[] slotTypes)
        {
            var layout = new Layout();
            layout.Populate(Project("C", p => p.Matrix = new Matrix { slottedgroup = slottedgroup }));
            Assert.Equal(slotTypes, layout.anchorPositions.Select(a => a.slotType));
        }

        [Fact]
        public void AlignOnYMirrorsAnchorsButNotThePlate()
        {
            var layout = new Layout();
            // With the second argument 1, layout D's three anchors lie on x = 0, 200 apart along
            // Y. The first plate corner stays at (-150, -100).
            layout.Populate(Project("D"), 1);

            Assert.Equal(new[] { (0m, -200m), (0m, 0m), (0m, 200m) }, layout.anchorPositions.Select(a => (a.X, a.Y)));
            Assert.Equal((-150m, -100m), (layout.plateCorners[0].X, layout.plateCorners[0].Y));
        }

        [Fact]
        public void TriangularPlateAndAnchorsAreCentredOnTheOrigin()
        {
            var layout = new Layout();
            layout.Populate(Project("L", p => p.Anchorplate = new Anchorplate { le = 300m, li = 150m }));

            Assert.Equal(3, layout.anchorPositions.Count);
            // The Y sum is rounded to 10 decimals, so a tiny leftover from the computed positions
            // still counts as zero.
            Assert.Equal(0m, Math.Round(layout.anchorPositions.Sum(a => a.Y), 10));
            PointF centroid = layout.calcCentroid(layout.plateCorners.Select(c => new PointF((float)c.X, (float)c.Y)).ToList());
            Assert.Equal(0f, centroid.X, 3);
            Assert.Equal(0f, centroid.Y, 3);
        }

        [Fact]
        public void SlotGroupSNeedsALowerCaseCodeAndZHasNoPlate()
        {
            var layout = new Layout();
            // The lower-case code "s3" gives nine anchors, three of them with slotType 2. "S3"
            // below gives no anchors at all.
            layout.Populate(Project("S", p => p.Matrix = new Matrix { slottedgroup = "s3" }));
            Assert.Equal(9, layout.anchorPositions.Count);
            Assert.Equal(3, layout.anchorPositions.Count(a => a.slotType == 2));

            layout.Populate(Project("S", p => p.Matrix = new Matrix { slottedgroup = "S3" }));
            Assert.Empty(layout.anchorPositions);

            layout.Populate(Project("Z"));
            Assert.Empty(layout.plateCorners);
            Assert.Empty(layout.anchorPositions);
        }

        [Fact]
        public void CentroidOfADegenerateOutlineThrows()
        {
            var layout = new Layout();
            Assert.Equal(new PointF(0, 0), layout.calcCentroid(new List<PointF> { new PointF(5, 5) }));
            // Two points enclose no area. Assert.Throws needs the exact type, so calcCentroid
            // throws plain Exception here, while a single point gives (0, 0).
            Assert.Throws<Exception>(() => layout.calcCentroid(new List<PointF> { new PointF(0, 0), new PointF(10, 0) }));
        }
    }
}
