/*
 * Replaces the Localize component with a direct Translate call on the text. The term is read
 * before the component is destroyed.
 */
using Gardaro.Localization;
using I2.Loc;
using TMPro;
using UnityEngine;

public class SwapLocalize : MonoBehaviour
{
    void Awake()
    {
        var localize = GetComponent<Localize>();
        string term = localize.Term;
        Destroy(localize);
        GetComponent<TMP_Text>().Translate(term);
    }
}
