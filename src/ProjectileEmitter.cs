/*
 * Empty component marked to run in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ProjectileEmitter : MonoBehaviour
{
    
}
