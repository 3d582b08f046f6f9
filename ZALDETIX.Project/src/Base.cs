using System;

namespace ZALDETIX.Project
{
    /// <summary>
    /// The concrete member that the 3D view draws: its design data and its base material.
    /// </summary>
    [Serializable]
    public class Base
    {
        public DesignData designData = new DesignData();

        public Material material = new Material();
    }
}
