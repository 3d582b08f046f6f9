/*
 * Defines the numbered program modules and a plain container for one program's identity, image
 * data and languages.
 */
using System.Collections.Generic;

namespace CommonData
{
    public enum ProgramType
    {
        TORNEVAN = 1,
        MUF = 2,
        ZALDETIX = 3,
        REB = 4,
        ETICS = 5,
        MI = 6,
        RAILING = 7,
        Launcher = 8,
        Updater = 9
    }

    /// <summary>
    /// Holds only data; the constructor sets nothing, so languages stays null until a caller
    /// assigns it.
    /// </summary>
    public class ProgramData
    {
        public ProgramType Module { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public byte[] ButtonLogo { get; set; }
        public byte[] Logo { get; set; }
        public byte[] Splash { get; set; }
        public byte[] Intro { get; set; }
        public byte[] Icon { get; set; }
        public byte[] PrintLogo { get; set; }
        public List<Language> languages;
    
        public ProgramData()
        {
        }
    }

}
