public partial class Contexts : Entitas.IContexts {
    public AudioContext audio { get; set; }
    public CombatContext combat { get; set; }
    public ConfigContext config { get; set; }
    public FrameworkContext framework { get; set; }
    public GameContext game { get; set; }
    public GameStateContext gameState { get; set; }
    public GUIContext gUI { get; set; }
    public InputContext input { get; set; }
    public QuestContext quest { get; set; }
    public WorldContext world { get; set; }
    public WorldGridContext worldGrid { get; set; }

    /// <summary>
    /// Builds a new array on each read; callers such as Reset walk the contexts in this order.
    /// </summary>
    public Entitas.IContext[] allContexts { get { return new Entitas.IContext [] { audio, combat, config, framework, game, gameState, gUI, input, quest, world, worldGrid }; } }

    public Contexts() {
        audio = new AudioContext();
        combat = new CombatContext();
        config = new ConfigContext();
        framework = new FrameworkContext();
        game = new GameContext();
        gameState = new GameStateContext();
        gUI = new GUIContext();
        input = new InputContext();
        quest = new QuestContext();
        world = new WorldContext();
        worldGrid = new WorldGridContext();

        // GetMethods returns public methods only, so a post-constructor must be public to be
        // found.
        var postConstructors = System.Linq.Enumerable.Where(
            GetType().GetMethods(),
            method => System.Attribute.IsDefined(method, typeof(Entitas.CodeGeneration.Attributes.PostConstructorAttribute)));

        // Runs only after all eleven contexts are assigned, because the index setup reads them.
        foreach (var postConstructor in postConstructors) {
            postConstructor.Invoke(this, null);
        }
    }

    /// <summary>
    /// Each context Reset destroys its entities and resets its creation index; the contexts
    /// themselves and their registered indices stay in place.
    /// </summary>
    public void Reset() {
        foreach (var context in allContexts) {
            context.Reset();
        }
    }
}
