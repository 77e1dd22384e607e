/*
 * Base for components that apply a skin data asset to a unit's sprites.
 */
using UnityEngine;

using Entitas.Unity;
using CatQuest.Data;

public class UnitSkin : MonoBehaviour
{
    public virtual void ChangeSkin(UnitSkinData data) { }
    protected virtual void OnSkinChanged() { }
}
