/*
 * Component that runs its own registration step from Awake and declares one extern function
 * imported from a native plugin library.
 */
using System.Runtime.InteropServices;
using CatQuest;
using UnityEngine;

public class FairPlay : MonoBehaviour
{
    #region (DllImport)
    
    [DllImport("FPBundleWrapper")]
    static extern void DoRegisterAppWithFairPlay();

    #endregion

    void Awake()
    {
        RegisterWithFairPlay();
    }
    
    private void RegisterWithFairPlay()
    {
    }
}
