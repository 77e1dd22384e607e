/*
 * A list of original-to-override clip pairs that can be looked up by the original clip's name.
 * Only the first match counts. Reading an unknown name gives null, and writing to one changes
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationClipOverrides : List<KeyValuePair<AnimationClip, AnimationClip>>
{
    public AnimationClipOverrides(int capacity) : base(capacity) { }

    public AnimationClip this[string name]
    {
        get => Find(x => x.Key.name.Equals(name)).Value;
        set
        {
            int index = FindIndex(x => x.Key.name.Equals(name));

            if (index != -1)
                this[index] = new KeyValuePair<AnimationClip, AnimationClip>(this[index].Key, value);
        }
    }
}
