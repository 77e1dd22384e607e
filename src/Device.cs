/// <summary>
/// The running device, held by the config context; nothing reads its members.
/// </summary>
public class Device
{
}
