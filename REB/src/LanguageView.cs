/*
 * Pairs an integer ID with a display name for a WPF language list.
 */
namespace REB
{
    public class LanguageView
    {
        //For WPF
        public LanguageView(int id, string n)
        {
            ID = id;
            name = n;
        }

        public int ID { get; set; }
        public string name { get; set; }
    }
}
