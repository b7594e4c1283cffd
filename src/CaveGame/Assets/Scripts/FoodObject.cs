using CaldeLia.Maps.Entities;

namespace Assets.Scripts {
    /// <summary>
    /// food placed in a cave cell
    /// </summary>
    public class FoodObject : MapEntity {
    }
}
