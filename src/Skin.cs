/*
 * Base for components that hold typed skin data; SetSkin casts the given data to T, then calls
 * OnSkinChanged.
 */
using CatQuest.Data;
using UnityEngine;

public abstract class Skin<T> : MonoBehaviour where T: SkinData
{
    [SerializeField]
    protected T skinData;

    protected abstract void OnSkinChanged();

    public void SetSkin(SkinData skinData)
    {
        this.skinData = (T)skinData;
        OnSkinChanged();
    }
}
