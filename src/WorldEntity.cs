/// <summary>
/// Gives World entities typed getters, has checks, and Add, Replace and Remove for the four
/// components, each addressed by its WorldComponentsLookup index. Add and Replace both get a
/// component object from CreateComponent for that index, fill its value field, and then attach it,
/// so the value is already set when groups and listeners react. Remove detaches only the component
/// and leaves the entity alive.
/// </summary>
public sealed class WorldEntity : Entitas.Entity {

    /// <summary>
    /// Casts the stored component to its concrete type; check hasCloudFaderManager first when the
    /// component may be missing.
    /// </summary>
    public CloudFaderManagerComponent cloudFaderManager { get { return (CloudFaderManagerComponent)GetComponent(WorldComponentsLookup.CloudFaderManager); } }
    public bool hasCloudFaderManager { get { return HasComponent(WorldComponentsLookup.CloudFaderManager); } }

    /// <summary>
    /// CreateComponent may return a pooled instance left from an earlier removal, so value is
    /// always overwritten before AddComponent. AddComponent fails if the entity already has this
    /// component; use Replace when it might.
    /// </summary>
    public void AddCloudFaderManager(CloudFaderManager newValue) {
        var index = WorldComponentsLookup.CloudFaderManager;
        var component = (CloudFaderManagerComponent)CreateComponent(index, typeof(CloudFaderManagerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component when it is absent or swaps it when present. The new value goes into a
    /// separate instance rather than the current one, so the swap is reported as a replacement.
    /// </summary>
    public void ReplaceCloudFaderManager(CloudFaderManager newValue) {
        var index = WorldComponentsLookup.CloudFaderManager;
        var component = (CloudFaderManagerComponent)CreateComponent(index, typeof(CloudFaderManagerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Detaches the component; the entity must have it.
    /// </summary>
    public void RemoveCloudFaderManager() {
        RemoveComponent(WorldComponentsLookup.CloudFaderManager);
    }

    /// <summary>
    /// MinimapFaderManager, SunrayFader and Water below follow the same pattern at indices 1, 2 and
    /// 3.
    /// </summary>
    public MinimapFaderManagerComponent minimapFaderManager { get { return (MinimapFaderManagerComponent)GetComponent(WorldComponentsLookup.MinimapFaderManager); } }
    public bool hasMinimapFaderManager { get { return HasComponent(WorldComponentsLookup.MinimapFaderManager); } }

    public void AddMinimapFaderManager(MinimapFaderManager newValue) {
        var index = WorldComponentsLookup.MinimapFaderManager;
        var component = (MinimapFaderManagerComponent)CreateComponent(index, typeof(MinimapFaderManagerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceMinimapFaderManager(MinimapFaderManager newValue) {
        var index = WorldComponentsLookup.MinimapFaderManager;
        var component = (MinimapFaderManagerComponent)CreateComponent(index, typeof(MinimapFaderManagerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveMinimapFaderManager() {
        RemoveComponent(WorldComponentsLookup.MinimapFaderManager);
    }

    public SunrayFaderComponent sunrayFader { get { return (SunrayFaderComponent)GetComponent(WorldComponentsLookup.SunrayFader); } }
    public bool hasSunrayFader { get { return HasComponent(WorldComponentsLookup.SunrayFader); } }

    public void AddSunrayFader(SunrayFader newValue) {
        var index = WorldComponentsLookup.SunrayFader;
        var component = (SunrayFaderComponent)CreateComponent(index, typeof(SunrayFaderComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSunrayFader(SunrayFader newValue) {
        var index = WorldComponentsLookup.SunrayFader;
        var component = (SunrayFaderComponent)CreateComponent(index, typeof(SunrayFaderComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSunrayFader() {
        RemoveComponent(WorldComponentsLookup.SunrayFader);
    }

    public WaterComponent water { get { return (WaterComponent)GetComponent(WorldComponentsLookup.Water); } }
    public bool hasWater { get { return HasComponent(WorldComponentsLookup.Water); } }

    /// <summary>
    /// Water uses index 3, the last of the TotalComponents (4) slots.
    /// </summary>
    public void AddWater(Water newValue) {
        var index = WorldComponentsLookup.Water;
        var component = (WaterComponent)CreateComponent(index, typeof(WaterComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceWater(Water newValue) {
        var index = WorldComponentsLookup.Water;
        var component = (WaterComponent)CreateComponent(index, typeof(WaterComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveWater() {
        RemoveComponent(WorldComponentsLookup.Water);
    }
}
