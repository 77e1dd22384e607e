/*
 * Entitas game component with no fields, so it serves as a flag.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Rewired;
using UnityEngine;
using UnityEngine.Serialization;

[Game]
public class ControllerComponent : IComponent
{
}
