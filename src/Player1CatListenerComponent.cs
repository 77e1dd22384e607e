/// <summary>
/// Holds the listeners of the Player1Cat event on the entity they watch.
/// </summary>
[GameState]
public sealed class Player1CatListenerComponent : Entitas.IComponent {

    public System.Collections.Generic.List<IPlayer1CatListener> value;
}
