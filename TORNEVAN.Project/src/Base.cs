/*
 * Holds the complete state of one project as value-type structs, a list of load combinations and a
 * class-based Layout. Save writes the whole object as JSON with Newtonsoft.Json. Load reads such a
 * file into a temporary Base and copies its parts onto this instance, adding two default
 * combinations when the file has none. The copy constructor and Clone build a second Base from an
 * existing one; both copy Layout only when Version, with its dots removed, parses to a number
 * above 200.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

namespace TORNEVAN.Project
{
    public class Base
    {
        #region structs
        public Anchorplate Anchorplate;

        public Edge Edge;

        public Leverarm Leverarm;

        public DesignLoads DesignLoads;

        public DesignLoads SustainedLoads;

        public Concrete Concrete;

        public Reinforcement Reinforcement;

        public Temperature Temperature;

        public Bonded Bonded;

        public Profile Profile;

        public Seismic Seismic;

        public Matrix Matrix;

        public Eurocode Eurocode;

        /// <summary>
        /// Filter is a struct field, so its lists start out null until the parameterless
        /// constructor creates them.
        /// </summary>
        public Filter Filter;

        public PlateOptimization PlateOptimization;

        public AnchorPicker AnchorPicker;

        public Fire Fire;

        public double tRk { get; set; }

        public ProjectData ProjectData;

        /// <summary>
        /// Starts empty, so a file without combinations leaves it empty and Load then adds the two
        /// defaults.
        /// </summary>
        public List<LoadsCombination> Combinations = new List<LoadsCombination>();

        public bool optimizedDepth = false;

        public bool LoadsConfiguratorEnabled { get; set; }

        public int SelectedCombinationForPDF { get; set; }

        /// <summary>
        /// Every copy path strips the dots and parses the rest as an integer, so this must not be
        /// null and must contain only digits and dots.
        /// </summary>
        public string Version { get; set; }

        public bool isCustomGeometryStandard = false;

        public string Anchorgroup { get; set; }

        public Layout Layout = new Layout();

        #endregion structs


        public Base()
        {
            // Filter is a field rather than a property, so its lists can be set in place; without
            // these lines they would be null after construction.
            Filter.Size = new List<string>();
            Filter.FamilyID = new List<string>();
            Filter.Steel = new List<string>();
            Filter.Type = new List<string>();
            Filter.Approval = new List<string>();
        }

        /// <summary>
        /// Structs are copied by value, but reference parts are shared with the source: Filter's
        /// lists, Matrix's array, Layout and, because the new list is replaced by the source's
        /// list, Combinations itself, so adding a combination to one Base adds it to both. Fields
        /// not assigned here, such as tRk and Temperature, keep their defaults.
        /// </summary>
        public Base(Base SourceData)
        {
            Anchorgroup = SourceData.Anchorgroup;
            Anchorplate = SourceData.Anchorplate;
            Edge = SourceData.Edge;
            Leverarm = SourceData.Leverarm;
            Combinations = new List<LoadsCombination>();
            Combinations = SourceData.Combinations;
            DesignLoads = SourceData.DesignLoads;
            SustainedLoads = SourceData.SustainedLoads;
            Concrete = SourceData.Concrete;
            Reinforcement = SourceData.Reinforcement;
            ProjectData = SourceData.ProjectData;
            Bonded = SourceData.Bonded;
            Version = SourceData.Version;
            optimizedDepth = SourceData.optimizedDepth;
            Profile = SourceData.Profile;
            Seismic = SourceData.Seismic;
            Eurocode = SourceData.Eurocode;
            Filter = SourceData.Filter;
            PlateOptimization = SourceData.PlateOptimization;
            AnchorPicker = SourceData.AnchorPicker;
            Fire = SourceData.Fire;
            LoadsConfiguratorEnabled = SourceData.LoadsConfiguratorEnabled;
            SelectedCombinationForPDF = SourceData.SelectedCombinationForPDF;
            // Example: "2.0.1" becomes "201", which is above 200, so Layout is copied; "2.0.0"
            // becomes 200, so the new Base keeps its own empty Layout. Any other character makes
            // Convert.ToInt32 throw.
            var VersionNumber = Version.Replace(".", "");
            isCustomGeometryStandard = SourceData.isCustomGeometryStandard;
            Matrix = SourceData.Matrix;
            if(Convert.ToInt32(VersionNumber)>200)
            Layout = SourceData.Layout;
        }

        /// <summary>
        /// Starts from the parameterless constructor, and then Filter is overwritten with this
        /// instance's Filter, so the two share its lists. Unlike the copy constructor, each
        /// combination goes through LoadsCombination's copy constructor into a new list, so the
        /// clone's combinations can be edited without touching this instance.
        /// </summary>
        public Base Clone()
        {
            Base newCombination = new Base();
            newCombination.Anchorgroup = Anchorgroup;
            newCombination.Anchorplate = Anchorplate;
            newCombination.Edge = Edge;
            newCombination.Leverarm = Leverarm;
            newCombination.DesignLoads = DesignLoads;
            newCombination.SustainedLoads = SustainedLoads;
            newCombination.Concrete = Concrete;
            newCombination.Reinforcement = Reinforcement;
            newCombination.ProjectData = ProjectData;
            newCombination.Bonded = Bonded;
            newCombination.Version = Version;
            newCombination.optimizedDepth = optimizedDepth;
            newCombination.Profile = Profile;
            newCombination.Seismic = Seismic;
            newCombination.Eurocode = Eurocode;
            newCombination.Filter = Filter;
            newCombination.PlateOptimization = PlateOptimization;
            newCombination.AnchorPicker = AnchorPicker;
            newCombination.Fire = Fire;
            newCombination.LoadsConfiguratorEnabled = LoadsConfiguratorEnabled;
            newCombination.SelectedCombinationForPDF = SelectedCombinationForPDF;
            var VersionNumber = Version.Replace(".", "");
            newCombination.isCustomGeometryStandard = isCustomGeometryStandard;
            foreach (var item in Combinations)
            {
                newCombination.Combinations.Add(new LoadsCombination(item));
            }
            newCombination.Matrix = Matrix;
            if (Convert.ToInt32(VersionNumber) > 200)
                newCombination.Layout = Layout;
            return newCombination;
        }

        /// <summary>
        /// Serializes every public field and property to a single JSON line and overwrites the
        /// file. The method always returns true, and any I/O or serialization error is thrown to
        /// the caller.
        /// </summary>
        public bool Save(string filename)
        {
            // JSON write

            StreamWriter writer = new StreamWriter(filename);
            string json = JsonConvert.SerializeObject(this);

            writer.WriteLine(json);
            writer.Close();
            return true;
        }

        /// <summary>
        /// Returns true after copying the file's data in, or false after printing the message of
        /// any exception, such as a missing file, invalid JSON or an unparsable Version. Filter,
        /// AnchorPicker, Temperature and tRk are not read from the file and keep their current
        /// values. A failure late in the sequence leaves the fields assigned before it already
        /// changed.
        /// </summary>
        public bool Load(string filename)
        {
            try
            {
                

                //JSON read

                StreamReader reader = new StreamReader(filename);
                string read = reader.ReadToEnd();
                Base BaseFile = new Base();
                // Newtonsoft.Json creates the object through the parameterless constructor, so any
                // member missing from the JSON keeps its constructor default.
                BaseFile = JsonConvert.DeserializeObject<Base>(read);
                Anchorgroup = BaseFile.Anchorgroup;
                Anchorplate = BaseFile.Anchorplate;
                Edge = BaseFile.Edge;
                Leverarm = BaseFile.Leverarm;
                Combinations = BaseFile.Combinations;
                DesignLoads = BaseFile.DesignLoads;
                SustainedLoads = BaseFile.SustainedLoads;
                Concrete = BaseFile.Concrete;
                Reinforcement = BaseFile.Reinforcement;
                ProjectData = BaseFile.ProjectData;
                Bonded = BaseFile.Bonded;
                optimizedDepth = BaseFile.optimizedDepth;
                Version = BaseFile.Version;
                Profile = BaseFile.Profile;
                Seismic = BaseFile.Seismic;
                Eurocode = BaseFile.Eurocode;
                LoadsConfiguratorEnabled = BaseFile.LoadsConfiguratorEnabled;
                SelectedCombinationForPDF = BaseFile.SelectedCombinationForPDF;
                isCustomGeometryStandard = BaseFile.isCustomGeometryStandard;
                Fire = BaseFile.Fire;
                PlateOptimization = BaseFile.PlateOptimization;
                var VersionNumber = Version.Replace(".", "");
                Matrix = BaseFile.Matrix;
                if (Convert.ToInt32(VersionNumber) > 200)
                    Layout = BaseFile.Layout;

                // A file without combinations gets two of them: a shown first one built from the
                // file's design loads, seismic and fire data, and a hidden, empty second one. The
                // configurator is then turned off.
                if (Combinations.Count == 0)
                {
                    LoadsCombination newCombination = new LoadsCombination();
                    newCombination.ID = 1;
                    newCombination.name = "Combination 01";
                    newCombination.show = true;
                    newCombination.loads = BaseFile.DesignLoads;
                    newCombination.seismic = BaseFile.Seismic;
                    newCombination.fire = BaseFile.Fire;
                    Combinations.Add(newCombination);


                    LoadsCombination newCombination2 = new LoadsCombination();
                    newCombination2.ID = 2;
                    newCombination2.name = "Combination 02";
                    newCombination2.show = false;
                    newCombination2.loads = new DesignLoads();
                    newCombination2.seismic = new Seismic();
                    newCombination2.fire = new Fire();
                    Combinations.Add(newCombination2);
                    LoadsConfiguratorEnabled = false;
                    SelectedCombinationForPDF = -1;
                }

                reader.Close();

                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }
    }
}
