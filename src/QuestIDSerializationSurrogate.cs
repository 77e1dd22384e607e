/*
 * Binds the shared base surrogate to QuestDatabase.Instance for QuestID values.
 */
using CatQuest.Data;

public class QuestIDSerializationSurrogate : BaseSerializationSurrogate<QuestDatabase, QuestID> {
    protected override QuestDatabase Instance { get { return QuestDatabase.Instance; } }
}
