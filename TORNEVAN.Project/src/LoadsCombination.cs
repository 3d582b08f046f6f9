/*
 * One named load case with an ID, a show flag, and its own value-type load, sustained-load,
 * seismic and fire data.
 */
namespace TORNEVAN.Project
{
    public class LoadsCombination
    {
        public int ID;
        public string name;
        public bool show;
        public DesignLoads loads;
        public DesignLoads sustainedLoads;
        public Seismic seismic;
        public Fire fire;

        /// <summary>
        /// Sets each struct field to its default value, which matches what the fields would hold if
        /// left unset.
        /// </summary>
        public LoadsCombination()
        {
            loads = new DesignLoads();
            sustainedLoads = new DesignLoads();
            seismic = new Seismic();
            fire = new Fire();
        }
        /// <summary>
        /// Copies every field, and because the load, seismic and fire parts are structs, the copy's
        /// data is independent of the source's. This lets Base.Clone give its clone combinations
        /// that can be edited without affecting the original.
        /// </summary>
        public LoadsCombination(LoadsCombination source)
        {
            ID = source.ID;
            name = source.name;
            show = source.show;
            loads = source.loads;
            sustainedLoads = source.sustainedLoads;
            seismic = source.seismic;
            fire = source.fire;
        }
    }
}
