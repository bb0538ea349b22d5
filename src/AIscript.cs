/*
 * An empty component; Build puts it on the ragdoll prefab's head.
 */
using UnityEngine;

public class AIscript : MonoBehaviour
{
}
