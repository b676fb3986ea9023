/*
 * Closes ScriptableVariable over Vector3 as an asset created from the Scriptable Variables/Vector3
 * menu.
 */
using UnityEngine;

namespace ScriptableVariables
{
    [CreateAssetMenu(fileName = "Vector3Variable", menuName = "Scriptable Variables/Vector3")]
    public class Vector3Variable : ScriptableVariable<Vector3>
    {
    }
}
