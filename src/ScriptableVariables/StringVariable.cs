/*
 * Closes ScriptableVariable over string as an asset created from the Scriptable Variables/String
 * menu.
 */
using System;
using UnityEngine;

namespace ScriptableVariables
{
    [CreateAssetMenu(fileName = "StringVariable", menuName = "Scriptable Variables/String")]
    [Serializable]
    public class StringVariable : ScriptableVariable<string>
    {
    }
}
