using System;

namespace ZALDETIX.Project
{
    public enum Category
    {
        Null,
        wood_poplar
    }

    /// <summary>
    /// The base material of the member; ID stays -1 until one is chosen.
    /// </summary>
    [Serializable]
    public class Material
    {
        public Category category = Category.Null;
        public int ID = -1;
    }
}
