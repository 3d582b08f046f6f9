/*
 * A plain container of public string fields, each holding one piece of report text: labels,
 * titles, notices and messages. There is no constructor or method, so every field is null until
 * something assigns it. Each field stands alone and no value is derived from another. A new piece
 * of text therefore needs a new field here plus an assignment wherever instances are filled.
 */
using Helper;

namespace TORNEVAN.Pdf {
    public class PdfTranslations {
        /// <summary>
        /// anchor, anchors and Anchor are three separate fields, because C# names are
        /// case-sensitive. Each needs its own assignment.
        /// </summary>
        public string anchor;
        public string anchors;
        public string Anchor;
        public string Anchor_data;
        public string Anchor_thread_diameter;
        public string Anchors_Positions;
        public string Anchor_plate;
        public string Anchor_name;
        public string Approval;
        public string Article_code;
        public string Assumed_rigid_plate;
        public string Base_material;
        public string Bending;
        public string Bonded_setting_depth;
        public string Case;
        public string closeEdgeDisclaimer;
        public string Combined_failure;
        public string CombinedConcreteConeFailure;
        public string Combined_tension_and_shear;
        public string Concrete;
        public string ConcreteType;
        public string ConcreteConeFailure;
        public string ConcreteEdgeFailure;
        public string ConcretePryoutFailure;
        public string concrete_strengthC;
        public string Condition;
        public string Construction_office;
        public string Cracked;
        public string Depth_of_drilled_hole;
        public string Design_office;
        public string Diameter;
        public string Diameter_of_clearance;
        public string Dimension;
        public string Distance_rebars;
        public string Distance_stirrups;
        public string Drill_hole_diameter;
        public string Eccentricity;
        public string Edge;
        public string Edge_reinforcement;
        public string Edge_distance;
        public string Effective_anchorage_depth;
        public string Failure_line;
        public string Fire_Design;
        public string Fire_duration;
        public string Fire_exposure;
        public string Fire_exposure_text;
        public string Flooded_text;
        /// <summary>
        /// group, groups and group_of_anchors are distinct fields, so the singular and plural texts
        /// are each set separately.
        /// </summary>
        public string group;
        public string groups;
        public string group_of_anchors;
        public string Group_No;
        public string Input_data;
        public string Installation;
        public string Installation_text;
        public string Lever_arm;
        public string Long_term_temp;
        public string Max_setting_torque;
        public string Max_long_term_temp;
        public string Max_short_term_temp;
        public string Minimum_stud_lenght;
        public string Mirrored;
        public string Outside_diameter_of_anchor;
        public string Person_in_charge;
        public string Plate_shape;
        public string Plate_vertex;
        public string PlateOverhanging;
        public string Profile;
        public string Profile_Rotation;
        /// <summary>
        /// Shares its name with the Project field of PdfProjectData but is a separate field in a
        /// separate class. Nothing shown copies one into the other.
        /// </summary>
        public string Project;
        public string Pryout_failure;
        public string Radius;
        public string Reference_code;
        public string Reinforcement;
        public string Required_minimum_thickness;
        public string Resultant_compression_force;
        public string Resultant_shear_force;
        public string Resultant_tension_force;
        public string Rotational_restraint;
        public string Seismic_category_text;
        public string Seismic_capacity_design_text;
        public string Seismic_Design;
        public string Seismic_design_option;
        public string Seismic_performance_category;
        public string Selected_Products;
        public string Selected_Profile;
        public string Shear;
        public string Short_term_temp;
        public string Side_lenght;
        public string Size;
        public string Slotted;
        public string Steel;
        public string Spacing;
        public string SpacingPrecheckWarning;
        public string Spanner;
        public string splittingGroupsOmitted;
        public string Status;
        public string SteelFailure;
        public string Strenght_class;
        public string Tension;
        public string Tension_force;
        public string Tension_noPullout;
        public string The_anchors_are_divided_into;
        public string Thickness;
        public string Thickness_of_fixture;
        public string Thickness_of_base_material;
        public string Thickness_of_the_plate;
        public string Torsion;
        public string Shear_force;
        public string Uncracked;
        public string Use_category_concrete;
        public string Utilisation;
        public string Vertex;
        public string With_considerations;
        public string With_considerations_and;
        public string Without_considerations;
        public string EdgeDistances;
        public string CoatingMaterial;        
        public string CalcofUtilTensionloads;        
        public string CalcofUtilShearloads;        
        public string TensionPullOut;        
        public string TensionSplittingFailure;        
        public string TensionSteelFailure;
        public string TensionCombinedPullOut;        
        public string TensionConcreteConeFailure;        
        public string SteelFailureWithLeverArm;        
        public string SteelFailureWithoutLeverArm;        
        public string ShearSteelFailureWithLeverArm;        
        public string ShearSteelFailureWithoutLeverArm;
        public string The_identified_most_stressed_anchor;        
        public string NoVerificationForMostStressedAnchorDisclaimer;        
        public string NoCloseEdge;        
        public string NoProfilehasbeenapplied;        
        public string Noleverarmhasbeenapplied;        
        public string eurocodeSpecialCasehasbeenapplied;        
        public string Automaticevaluationofalphasusisselected;        
        public string approvedproduct_text;        
        public string notensionapplied_text;        
        public string noshearapplied_text;        
        public string nosplitting_text;        
        public string calculated_text;        
        public string beta_text;        
        public string verificationPerformed_text;        
        public string compressionapplied_text;        
        /// <summary>
        /// A _title field and the _text field with the same prefix, such as IMPORTANTNOTICE or
        /// REMARKS, are separate strings. A heading and its body must each be assigned.
        /// </summary>
        public string IMPORTANTNOTICE_title; 
        public string REMARKS_title;     
        public string RESULT_title;   
        public string UTILISATIONS_title;
        public string Note_title;
        public string IMPORTANTNOTICE_text; 
        public string REMARKS_text;
        public string requiredRotation;
        public string stretchLength;
        public string designStandard;
        /// <summary>
        /// The fields starting with lch_ or lc_ form one group by prefix. lc_Yes and lc_No sit
        /// beside lc_YesNo as three independent strings.
        /// </summary>
        public string lch_headerName;
        public string lc_headerSeis;
        public string lc_headerFire;
        public string lc_headerUtil;
        public string lc_YesNo;
        public string lc_Yes;
        public string lc_No;
        public string lc_selected_info;
        public string lc_decisive_info;
        public string lc_selected_info1;
        public string lc_NaN_info;
        /// <summary>
        /// Like every other field, these hold only whatever text is assigned; their names carry no
        /// value of their own.
        /// </summary>
        public string eq7_35;
        public string eq7_36;
        public string EN1992_4_2018_7_2_23_warning;
        public string RatioAlphasus;
        public string CrackReinforcement;
        public string nosplitting_reinforcement_text;
        public string CalculationofUtilaccordingto;
        /// <summary>
        /// These PO_ fields share a prefix with the PO_Active, PO_Option1 and PO_Option2 flags of
        /// PdfProjectData, but here PO_option1 and PO_option2 use a lowercase o. They are plain
        /// strings with no link to those flags in the code shown.
        /// </summary>
        public string PO_title;
        public string PO_option1;
        public string PO_option2;
        public string PO_description;
        /// <summary>
        /// The five Check fields are independent strings. The Std and Nostd variants are separate
        /// values, each needing its own assignment.
        /// </summary>
        public string CheckA;
        public string CheckStdB;
        public string CheckNostdB;
        public string CheckStdAB;
        public string CheckNostdAB;
    }
}
