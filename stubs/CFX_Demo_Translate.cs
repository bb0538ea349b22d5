// Replacement for CFX_Demo_Translate, a script of the Cartoon FX effects pack: only the component
// type that CFX_AutoStopLoopedEffect looks up.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
}
