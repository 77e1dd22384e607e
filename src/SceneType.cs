/// <summary>
/// Kind of the loaded scene.
/// </summary>
public enum SceneType {
    None,
    Overworld,
    Kingsmarker,
    Cave,
    Ruins,
    Tomb,
    Interior,
    Subscene,
    ZeroDimension,
}
