/*
 * Closes ScriptableVariable over float as an asset created from the Scriptable Variables/Float
 * menu.
 */
using UnityEngine;

namespace ScriptableVariables
{
    [CreateAssetMenu(fileName = "FloatVariable", menuName = "Scriptable Variables/Float")]
    public class FloatVariable : ScriptableVariable<float>
    {
    }
}
