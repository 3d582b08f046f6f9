using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace REB.Project
{
    /// <summary>
    /// One REB project: the existing structure, the post-installed (new) structure, the loads and
    /// the chosen product. Save and Load round-trip it through a .reb file as JSON.
    /// Lengths in mm, forces in kN, moments in kNm, stresses in N/mm².
    /// </summary>
    public class Base
    {
        public ApplicationType applicationType;
        public DesignMethod designMethod;
        public ExistingStructure existingStructure = new ExistingStructure();
        public NewStructure newStructure = new NewStructure();
        public Loads loads;
        public SelectedProduct selectedProduct = new SelectedProduct();
        public ProjectNote projectNote = new ProjectNote();

        public Base()
        {
        }

        public Base(ApplicationType applicationType)
        {
            this.applicationType = applicationType;
        }

        public bool Save(string filename)
        {
            StreamWriter writer = new StreamWriter(filename);
            writer.WriteLine(JsonConvert.SerializeObject(this));
            writer.Close();
            return true;
        }

        /// <summary>
        /// Returns false and writes the message to the console if the file cannot be read or
        /// parsed; this project is then left as it was.
        /// </summary>
        public bool Load(string filename)
        {
            try
            {
                Base file = JsonConvert.DeserializeObject<Base>(File.ReadAllText(filename));
                applicationType = file.applicationType;
                designMethod = file.designMethod;
                existingStructure = file.existingStructure;
                newStructure = file.newStructure;
                loads = file.loads;
                selectedProduct = file.selectedProduct;
                projectNote = file.projectNote;
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }
    }

    public struct Loads
    {
        public double normalForce;
        public double moment;
        public double shearForce;
        public double transversePressure;
    }

    public struct Dimensions
    {
        public double width;
        public double thickness;
        public double length;
        public double supportWidth;
        public double supportHeight;
    }

    public struct Temperature
    {
        public int shortTerm;
        public int longTerm;
    }

    /// <summary>
    /// Offset of the new structure's centre from the existing structure's centre.
    /// </summary>
    public struct Displacement
    {
        public double yDirection;
        public double zDirection;
    }

    public struct DrillingMethod
    {
        public bool drillingAID;
        public int drillingID;
        public string method;
    }

    public struct ShearReinforcement
    {
        public bool enabled;
        public double strutAngle;
    }

    public struct EnvelopeTensile
    {
        public bool enabled;
        public double envelopeGTensile;
    }

    public class ExistingStructure
    {
        public string strengthClass = "C20/25";
        public Dimensions dimensions = new Dimensions { width = 1000, thickness = 300, length = 1000 };
        public Temperature temp = new Temperature { shortTerm = 40, longTerm = 24 };
        public double coverToFrontFace = 30;
        public bool verificationRequired = true;
        public Rebar rebarType = new Rebar();
        public ExistingLayer upper = new ExistingLayer();
        public ExistingLayer bottom = new ExistingLayer();
    }

    public class NewStructure
    {
        public Dimensions dimensions = new Dimensions { width = 1000, thickness = 300 };
        public Displacement displacement;
        public DrillingMethod drillingMethod;
        public ShearReinforcement shearReinforcement = new ShearReinforcement { strutAngle = 45 };
        public EnvelopeTensile envelopeTensile;
        public Rebar rebarType = new Rebar();
        public NewLayer upper = new NewLayer();
        public NewLayer bottom = new NewLayer();
    }

    public class ExistingLayer
    {
        public bool active = true;
        public BondCondition bondCondition;
        public bool straight = true;
        public ReinforcementData longitudinal = new ReinforcementData(10);
        public ReinforcementData transverse = new ReinforcementData(10);
    }

    /// <summary>
    /// A layer of post-installed bars; lvmax, brushDiameter and drillBitDiam come from the
    /// product's installation data for the bar diameter.
    /// </summary>
    public class NewLayer
    {
        public bool active = true;
        public BondCondition bondCondition;
        public bool installationLengthActive;
        public double installationLength;
        public double lvmax;
        public double brushDiameter;
        public double drillBitDiam;
        public ReinforcementData longitudinal = new ReinforcementData(12);
        public ReinforcementData transverse = new ReinforcementData(10) { active = false };
    }

    /// <summary>
    /// n bars of one diameter at spacing ss; the covers are to the bar surface. fbd is the design
    /// bond strength for good bond conditions and alphalb the amplification factor of the minimum
    /// lengths (the product's values for new bars, EvaluateConcreteData's for existing ones).
    /// </summary>
    public class ReinforcementData
    {
        public bool active = true;
        public double diameter;
        public int n = 5;
        public int ss = 200;
        public double ConcreteCover = 30;
        public double sideConcreteCover = 30;
        public InputType inputType;
        public double fbd;
        public double alphalb = 1;

        public ReinforcementData()
        {
        }

        public ReinforcementData(double diameter)
        {
            this.diameter = diameter;
        }
    }

    /// <summary>
    /// A rebar grade; a grade without a name counts as not selected.
    /// </summary>
    public class Rebar
    {
        public int id;
        public string name;
        public double fyk;
        public double ftk;
        public double euk;

        public Rebar()
        {
        }

        public Rebar(int id, string name, double fyk, double ftk, double euk)
        {
            this.id = id;
            this.name = name;
            this.fyk = fyk;
            this.ftk = ftk;
            this.euk = euk;
        }
    }

    public class SelectedProduct
    {
        public int familyID;
        public string name;
        public string approval;
        public string type;
        public int imgID;
        public int installationDrawingID;
        public string primaryText;
        public int anchorTempShortTerm;
        public int anchorTempLongTerm;
        /// <summary>
        /// Minimum cover of the drilling method, a + b·lv ≥ c·diameter, for small (1) and large (2)
        /// diameters.
        /// </summary>
        public double a1, a2, b1, b2, c1, c2;
        public double dinter;
        public double length;
        public List<InstallationData> instData = new List<InstallationData>();
    }

    public class InstallationData
    {
        public int Rebar_diam;
        public double Max_embed_depth;
        public double Brush_diameter;
        public double Drill_bit_diam;
    }

    public class ProjectNote
    {
        public string projectName;
        public string referenceCode;
        public string designOffice;
        public string designPersonInCharge;
        public string constructionOffice;
        public string constructionPersonInCharge;
        public string projectNoteText;

        public ProjectNote()
        {
        }

        public ProjectNote(ProjectNote note)
        {
            projectName = note.projectName;
            referenceCode = note.referenceCode;
            designOffice = note.designOffice;
            designPersonInCharge = note.designPersonInCharge;
            constructionOffice = note.constructionOffice;
            constructionPersonInCharge = note.constructionPersonInCharge;
            projectNoteText = note.projectNoteText;
        }
    }
}
