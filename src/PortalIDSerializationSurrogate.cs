/*
 * Binds the shared base surrogate to PortalIDDatabase.Instance for PortalID values.
 */
using CatQuest.Data;

public class PortalIDSerializationSurrogate : BaseSerializationSurrogate<PortalIDDatabase, PortalID> {
    protected override PortalIDDatabase Instance { get { return PortalIDDatabase.Instance; } }
}
