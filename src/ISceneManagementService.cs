using System;

/// <summary>
/// A stack of scenes: change the top scene, push one over it, or pop back; done runs when the
/// load has finished.
/// </summary>
public interface ISceneManagementService
{
    void ChangeScene(string sceneName, Action done);
    void PushScene(string sceneName, Action done);
    void PopScene(Action done);
}
