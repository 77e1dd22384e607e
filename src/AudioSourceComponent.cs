/*
 * Audio-context component that holds a reference to a Unity AudioSource.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio]
public class AudioSourceComponent : IComponent
{
    public AudioSource value;
}
