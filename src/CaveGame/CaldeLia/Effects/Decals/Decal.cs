namespace CaldeLia.Effects.Decals {

    /// <summary>
    /// decal placed on meshes
    /// </summary>
    public class Decal {
    }
}
