/*
 * Tests two REB persistence paths. A Base project is saved to a temporary .reb file and loaded
 * into a new Base. The shipped rebar datafile is opened from the build output. The round trip sets
 * one value in each nested part: design method, both structures, loads, product installation data
 * and project note, and asserts each of them after loading. The datafile test checks known rows of
 * the shipped data and expects a plain text file to be refused with FileFormatException.
 */
using System;
using System.IO;
using REB.Data;
using REB.Project;
using Xunit;

namespace REB.Tests
{
    public class ProjectAndDataTests
    {
        [Fact]
        public void AProjectSavesAndLoadsBack()
        {
            // A GUID name keeps runs apart; the finally block removes the file even when an
            // assertion fails, and File.Delete does not throw if Save never created it.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".reb");
            try
            {
                Base project = new Base(ApplicationType.wallExtension);
                project.designMethod = DesignMethod.WKD;
                project.existingStructure.strengthClass = "C30/37";
                project.newStructure.upper.longitudinal.diameter = 16;
                project.newStructure.bottom.bondCondition = BondCondition.poor;
                project.loads.shearForce = 12.5;
                project.selectedProduct.instData.Add(new InstallationData { Rebar_diam = 16, Max_embed_depth = 1600 });
                project.projectNote.projectName = "Wall";
                Assert.True(project.Save(path));

                // Loaded into a separate parameterless Base, so every asserted value must come
                // from the file and not from the saved instance.
                Base loaded = new Base();
                Assert.True(loaded.Load(path));
                Assert.Equal(ApplicationType.wallExtension, loaded.applicationType);
                Assert.Equal(DesignMethod.WKD, loaded.designMethod);
                Assert.Equal("C30/37", loaded.existingStructure.strengthClass);
                Assert.Equal(16, loaded.newStructure.upper.longitudinal.diameter);
                Assert.Equal(BondCondition.poor, loaded.newStructure.bottom.bondCondition);
                Assert.Equal(12.5, loaded.loads.shearForce);
                // Assert.Single also requires the installation data to come back as exactly one
                // entry.
                Assert.Equal(1600, Assert.Single(loaded.selectedProduct.instData).Max_embed_depth);
                Assert.Equal("Wall", loaded.projectNote.projectName);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TheShippedDatafileLoads()
        {
            // The datafile is read from Data/REB in the build output, where the build places it.
            Datafile datafile = new Datafile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "REB", "rebardatafile.sqlite"));
            datafile.Load();

            // The shipped data holds exactly one family with two drilling methods.
            Family family = Assert.Single(datafile.families);
            Assert.Equal(2, family.drilling_methods.Count);
            Family_drilling_method hammer = family.family_drilling_methods.Find(x => x.Drilling_method_ID == 1);
            Assert.Contains(hammer.drilling_method_diam, x => x.diameter == 12);
            // For 12 mm bars these are 1200 mm embedment and 2.3 N/mm² bond in C20/25, the same
            // figures CalculationTests puts into its sample project.
            Assert.Equal(1200, hammer.installation_data.Find(x => x.Rebar_diam == 12).Max_embed_depth);
            Assert.Equal(2.3m, hammer.ult_bond_resistances.Find(x => x.Rebar_diam == 12).C20_25);
            Assert.Equal(1.0m, hammer.amplification_factors.Find(x => x.Rebar_diam == 12).C20_25);
            Assert.Equal(0.06m, family.drilling_methods.Find(x => x.ID == 1).cmin_b_without_dmin);
            Assert.Contains(datafile.rebarTypes, x => x.Name == "B500B" && x.Fyk == 500);

            // GetTempFileName creates an empty file, which is then filled with plain text so Load
            // meets a file that is not SQLite.
            string notADatabase = Path.GetTempFileName();
            try
            {
                File.WriteAllText(notADatabase, "not a database");
                Assert.Throws<FileFormatException>(() => new Datafile(notADatabase).Load());
            }
            finally
            {
                File.Delete(notADatabase);
            }
        }
    }
}
