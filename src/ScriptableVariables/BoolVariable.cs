/*
 * Closes ScriptableVariable over bool as an asset created from the Scriptable Variables/Bool menu.
 */
using System;
using UnityEngine;

namespace ScriptableVariables
{
    [CreateAssetMenu(fileName = "BoolVariable", menuName = "Scriptable Variables/Bool")]
    [Serializable]
    public class BoolVariable : ScriptableVariable<bool>
    {
    }
}
