/// <summary>
/// Feature that runs TriggerEnteredSystem as its only system.
/// </summary>
public class TriggerSystems : Feature
{
	public TriggerSystems(Contexts contexts)
	{
		Add(new TriggerEnteredSystem(contexts));
	}
}
