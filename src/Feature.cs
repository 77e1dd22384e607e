/// <summary>
/// Base of the game's features: a named group of systems that runs them in the order they were
/// added.
/// </summary>
public class Feature : Entitas.Systems {

    public Feature() {
    }
}
