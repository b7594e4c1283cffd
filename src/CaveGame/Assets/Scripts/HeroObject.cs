using CaldeLia.Maps.Entities;

namespace Assets.Scripts {
    /// <summary>
    /// hero placed in a cave cell
    /// </summary>
    public class HeroObject : MapEntity {
    }
}
