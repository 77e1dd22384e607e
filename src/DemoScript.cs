using System.Collections;
using DG.Tweening;
using UnityEngine;

public class DemoScript : MonoBehaviour, IQuestCompletedListener
{
    [SerializeField] CatQuest.Data.QuestID targetQuestId;
    [SerializeField] CatQuest.Data.SceneData demoEndSceneData;
    [SerializeField] CatQuest.Data.CameraTransitionData sceneTransitionData;

    void Start()
    {
        StartCoroutine(ListenToTargetQuest());
    }

    /// <summary>
    /// Waits for the quest entity, as the scene's QuestSystemsRunner may start after this one and
    /// make it then.
    /// </summary>
    IEnumerator ListenToTargetQuest()
    {
        var quest = Contexts.sharedInstance.quest;
        yield return new WaitUntil(() => quest.GetEntityWithQuestID(targetQuestId) != null);
        quest.GetEntityWithQuestID(targetQuestId).AddQuestCompletedListener(this);
    }
    
    void OnDestroy()
    {
        var quest = Contexts.sharedInstance.quest.GetEntityWithQuestID(targetQuestId);
        if (quest != null && quest.hasQuestCompletedListener)
        {
            quest.RemoveQuestCompletedListener(this);
        }
    }
    
    #region IQuestCompletedListener Members
    
    void IQuestCompletedListener.OnQuestCompleted(QuestEntity entity)
    {
        entity.RemoveQuestCompletedListener(this);
        
        EndDemo();
    }
    
    #endregion
    
    void EndDemo()
    {
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.None);
        Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);

        DOTween.Sequence()
            .AppendInterval(2f)
            .AppendCallback(GoToDemoEndScene);
    }
    
    void GoToDemoEndScene()
    {
        Contexts.sharedInstance.audio.StopBGM(0.5f);
        Contexts.sharedInstance.audio.StopAmbient(0.5f);
        Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, demoEndSceneData,
            sceneTransitionData);
    }
}
