using CaldeLia.Maps.Entities;

namespace Assets.Scripts {
    /// <summary>
    /// exit placed in a cave cell
    /// </summary>
    public class ExitObject : MapEntity {
    }
}
