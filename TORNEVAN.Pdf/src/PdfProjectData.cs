/*
 * Gathers the project and layout values a PDF report needs into one object of public fields. The
 * two-argument constructor copies geometry from the Layout and settings from the Base project. It
 * then calls setPlateData and setProfileData, which fill the plate and profile fields from the
 * anchor group code and from the profile's family and name. An instance made with the
 * parameterless constructor holds only default values until its fields are set.
 */
using TORNEVAN.Project;
using Helper;
using System.Collections.Generic;

namespace TORNEVAN.Pdf {
    public class PdfProjectData {
        /// <summary>
        /// Set from the layout radius. It is separate from plateRadius, which setPlateData fills
        /// only for some anchor group codes.
        /// </summary>
        public decimal radius;
        public List<CornerLayout> plateCorners;
        public List<AnchorLayout> anchorPositions;
        public ProfileLayout profileLayout;

        /// <summary>
        /// Built by the PdfEdge constructor from inputProject.Edge.
        /// </summary>
        public PdfEdge edge;

        /// <summary>
        /// The plate dimension and anchor spacing fields below are filled by setPlateData. For most
        /// anchor group codes, only some of them get non-zero values and the rest are set to 0.
        /// </summary>
        public decimal plateLenght;
        public decimal plateHeight;
        public decimal plateDepth;
        public decimal plateRadius;
        public decimal plateTriSide;
        public decimal anchorSpacingX;
        public decimal anchorSpacingY;
        public decimal anchorSpacingRadius;
        public decimal anchorSpacingTri;
        public string plateName;

        public string profileName;
        public bool mirroredProfile;

        public bool eurocodeEnabled;
        public bool fireEnabled;
        public bool seismicEnabled;        
        public bool advancedSeismic;
        public bool isConcreteCracked;

        public bool alphasusAuto;
        public double alphasus;
        public double shortTemp;
        public double longTemp;
        
        public double fireDuration;
        public int fireExposure;
        public int concreteHeight;
        
        public double ductileStretch;
        public double ductileRotation;
        public double minimumStudLenght;

        public string concreteClass;

        public string Project;  //Name of the project
        public string Project2; //Second field for info, reference code is expected
        public string ReferenceCode;
        public string DesignOffice;
        public string DesignOfficePersonInCharge;
        public string ConstructionOffice;
        public string ConstructionOfficePersonInCharge;
        public string Note;
        public bool standardCase;  //True for all except "Z" anchorGroup

        public bool PO_Active;
        public bool PO_Option1;
        public bool PO_Option2;

        /// <summary>
        /// True only when the anchor group code is "W". The constructor resets it to false before
        /// that check.
        /// </summary>
        public bool noPlate;

        /// <summary>
        /// Leaves every field at its default: null for lists, strings and edge, zero for numbers
        /// and false for flags.
        /// </summary>
        public PdfProjectData(){}

        public PdfProjectData(Base inputProject, TORNEVAN.Project.Layout inputLayout) {
            radius = inputLayout.radius;
            anchorPositions = inputLayout.anchorPositions;
            plateCorners = inputLayout.plateCorners;
            // Reads the anchor group code from inputProject. For code "Z" it also reads the corner
            // count and radius from inputLayout.
            setPlateData(inputProject, inputLayout);
            profileLayout = inputLayout.profileLayout;
            setProfileData(inputProject);
            shortTemp = inputProject.Bonded.ShortTermTemp;
            longTemp = inputProject.Bonded.LongTermTemp;
            concreteHeight = inputProject.Concrete.Height;
            concreteClass = inputProject.Concrete.Quality;

            isConcreteCracked = inputProject.Concrete.Cracked;

            fireEnabled = inputProject.Fire.enabled;
            fireDuration = inputProject.Fire.duration;
            fireExposure = inputProject.Fire.nSideExposed;

            seismicEnabled = inputProject.Seismic.Enabled;

            eurocodeEnabled = inputProject.Eurocode.enabled;
            alphasusAuto = inputProject.Eurocode.autoCalculatedAlphasus;
            // Explicit cast to double, as for the two seismic values further down.
            alphasus = (double) inputProject.Eurocode.alphasus;

            PO_Active = inputProject.PlateOptimization.Active;
            PO_Option1 = inputProject.PlateOptimization.Option1;
            PO_Option2 = inputProject.PlateOptimization.Option2;

            Project = inputProject.ProjectData.Project;
            Project2 = inputProject.ProjectData.Project2;
            ReferenceCode = inputProject.ProjectData.ReferenceCode;
            DesignOffice = inputProject.ProjectData.DesignOffice;
            DesignOfficePersonInCharge = inputProject.ProjectData.DesignOfficePersonInCharge;
            ConstructionOffice = inputProject.ProjectData.ConstructionOffice;
            ConstructionOfficePersonInCharge = inputProject.ProjectData.ConstructionOfficePersonInCharge;
            Note = inputProject.ProjectData.Note;

            // Only the value "b" sets advancedSeismic to true. A null CapacityDesign skips the
            // comparison and leaves the field at its default false.
            if (inputProject.Seismic.CapacityDesign != null) {
                advancedSeismic = inputProject.Seismic.CapacityDesign.Equals("b") ? true : false;
            }

            ductileStretch = (double) inputProject.Seismic.strLenght;
            ductileRotation = (double) inputProject.Seismic.requiredRotation;
            edge = new PdfEdge(inputProject.Edge);
            noPlate = false;

            //Special report for connection without plate
            if (inputProject.Anchorgroup == "W") {
                noPlate = true;
            }
        }

        /// <summary>
        /// Sets plateDepth and standardCase first for every code, then picks the plate name and
        /// dimensions from the anchor group code. Names come from Helper.Helper.getWords with a
        /// numeric key. Cases "H" and "I" differ only in that key, and both take their radius
        /// values from Anchorplate.
        /// </summary>
        public void setPlateData(Base inputProject, Layout inputLayout) {
            plateDepth = (decimal) inputProject.Anchorplate.tfix;

            standardCase = true;
            switch (inputProject.Anchorgroup) {
                case "H":
                    plateName = Helper.Helper.getWords("0498");

                    plateLenght = plateHeight = 0.0m;
                    anchorSpacingX = anchorSpacingY = 0.0m;
                    plateRadius = (decimal) inputProject.Anchorplate.basePlateR;
                    anchorSpacingRadius = (decimal) inputProject.Anchorplate.anchorLayoutR;
                    plateTriSide = anchorSpacingTri = 0.0m;

                    break;
                case "I":
                    plateName = Helper.Helper.getWords("0632");

                    plateLenght = plateHeight = 0.0m;
                    anchorSpacingX = anchorSpacingY = 0.0m;
                    plateRadius = (decimal) inputProject.Anchorplate.basePlateR;
                    anchorSpacingRadius = (decimal) inputProject.Anchorplate.anchorLayoutR;
                    plateTriSide = anchorSpacingTri = 0.0m;

                    break;
                case "L":
                    plateName = Helper.Helper.getWords("0499");

                    plateLenght = plateHeight = 0.0m;
                    anchorSpacingX = anchorSpacingY = 0.0m;
                    plateRadius = anchorSpacingRadius = 0.0m;
                    // This group uses only the two side values: le goes into plateTriSide and li
                    // into anchorSpacingTri, and every other dimension is 0.
                    plateTriSide = (decimal) inputProject.Anchorplate.le;
                    anchorSpacingTri = (decimal) inputProject.Anchorplate.li;

                    break;
                case "Z":
                    standardCase = false;
                    plateName = Helper.Helper.getWords("0573");
                    // With exactly one plate corner, the plate radius comes from the layout
                    // instead of Anchorplate; for example, inputLayout.radius 150 gives
                    // plateRadius 150 and plateLenght 0. With any other count, every dimension is
                    // 0 and the name stays the one from key 0573.
                    if(inputLayout.plateCorners.Count == 1) {
                        //Iregular circle
                        plateName = Helper.Helper.getWords("0498");
                        plateLenght = plateHeight = 0.0m;
                        anchorSpacingX = anchorSpacingY = 0.0m;
                        plateRadius = inputLayout.radius;
                        anchorSpacingRadius = (decimal) inputProject.Anchorplate.anchorLayoutR;
                        plateTriSide = anchorSpacingTri = 0.0m;
                    } else {
                        plateLenght = plateHeight = anchorSpacingX = anchorSpacingY = plateRadius = anchorSpacingRadius = plateTriSide = anchorSpacingTri = 0.0m;
                    }
                    break;
                // Only the name is set here, so the dimension fields keep whatever values they
                // already held, which is zero on a new instance.
                case "W":
                    plateName = Helper.Helper.getWords("1269");
                    break;

                // Any other code, including null, uses bfix1 and bfix2 for the plate size and S1
                // and S2 for the spacing, with the radius and side fields zeroed.
                default:
                    plateName = Helper.Helper.getWords("0633");

                    plateLenght = (decimal) inputProject.Anchorplate.bfix1;
                    plateHeight = (decimal) inputProject.Anchorplate.bfix2;
                    anchorSpacingX = (decimal) inputProject.Anchorplate.S1;
                    anchorSpacingY = (decimal) inputProject.Anchorplate.S2;
                    plateRadius = anchorSpacingRadius = 0.0m;
                    plateTriSide = anchorSpacingTri = 0.0m;
                    break;

            }
        }

        /// <summary>
        /// Builds profileName so that the family is not written twice when the name already holds
        /// it. Every string contains the empty string, so a null or empty Family with a non-null
        /// Name always yields the Name alone.
        /// </summary>
        public void setProfileData (Base inputProject) {
            string family = inputProject.Profile.Family != null ? inputProject.Profile.Family : "";

            // Example: Family "P" with Name "P 200" gives "P 200", and Name "200" gives "P 200". A
            // null Name falls to the else branch, where the null concatenates as empty, giving "P
            // ".
            if(inputProject.Profile.Name != null && inputProject.Profile.Name.Contains(family)) {
                profileName = inputProject.Profile.Name;
            } else {
                profileName = inputProject.Profile.Family + " " + inputProject.Profile.Name;
            }
            
            mirroredProfile = inputProject.Profile.mirrored;
        }
    }   
}
