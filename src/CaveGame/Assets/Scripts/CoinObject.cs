using CaldeLia.Maps.Entities;

namespace Assets.Scripts {
    /// <summary>
    /// coin placed in a cave cell
    /// </summary>
    public class CoinObject : MapEntity {
    }
}
