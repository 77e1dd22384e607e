namespace CQ2 {

    /// <summary>
    /// Kind of area of the world; picks skins, music and light effects.
    /// </summary>
    public enum Environment {
        Root,
        Grassland,
        Desert,
        Ice,
        Village,
        Interior,
        Cave,
        Tomb,
        Ruins,
        ZeroDimension,
        Subscene,
    }
}
