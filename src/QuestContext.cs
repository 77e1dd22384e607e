/*
 * Holds Quest entities and treats the final-quest-completed flag as a single entity, created or
 * destroyed on demand.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

public sealed class QuestContext : Context<QuestEntity> {
    public QuestEntity finalQuestCompletedEntity { get { return GetGroup(QuestMatcher.FinalQuestCompleted).GetSingleEntity(); } }

    public bool isFinalQuestCompleted {
        get { return finalQuestCompletedEntity != null; }
        set {
            var entity = finalQuestCompletedEntity;
            // Acts only when the requested value differs from the current one, so setting true
            // twice still leaves one entity.
            if(value != (entity != null)) {
                if(value) {
                    CreateEntity().isFinalQuestCompleted = true;
                } else {
                    entity.Destroy();
                }
            }
        }
    }

    public QuestContext() : base(16, 0, new ContextInfo("Quest", QuestComponentsLookup.componentNames, QuestComponentsLookup.componentTypes), entity => new UnsafeAERC(), () => new QuestEntity()) {
    }
}
