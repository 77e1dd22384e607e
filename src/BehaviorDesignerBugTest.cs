/*
 * Awake fills a pool of five instantiated, initialized copies of one external behavior. Each
 * Assign button press disables the behavior tree, swaps in the next pooled copy, re-enables the
 * tree and sets TestVar to 1. It then advances the index, wrapping from 4 back to 0.
 */
#define ENABLE_LOGGING

using UnityEngine;
using BehaviorDesigner.Runtime;

public class BehaviorDesignerBugTest : MonoBehaviour
{
    public BehaviorTree behaviorTree;
    public ExternalBehavior externalBehaviorTree;
    [SerializeField] ExternalBehavior[] externalPool;
    int index;

    public void Awake()
    {
        externalPool = new ExternalBehavior[5];
        for (int i = 0; i < externalPool.Length; i++)
        {
            externalPool[i] = GameObject.Instantiate(externalBehaviorTree);
            externalPool[i].Init();
        }
    }

    public void OnGUI()
    {
        if (GUILayout.Button("Assign"))
        {
            behaviorTree.DisableBehavior();

            behaviorTree.ExternalBehavior = externalPool[index];

            behaviorTree.EnableBehavior();

            behaviorTree.SetVariableValue("TestVar", 1);

            index = (index + 1) % externalPool.Length;
        }
    }
}
