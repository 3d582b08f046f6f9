/*
 * Value type of eight free-text strings for project and office details. Base writes it to the JSON
 * file, and a default instance leaves every string null.
 */
namespace TORNEVAN.Project
{
    public struct ProjectData
    {
        public string Project { get; set; }
        public string Project2 { get; set; }
        public string ReferenceCode { get; set; }
        public string DesignOffice { get; set; }
        public string DesignOfficePersonInCharge { get; set; }
        public string ConstructionOffice { get; set; }
        public string ConstructionOfficePersonInCharge { get; set; }
        public string Note { get; set; }
    }
}
