/*
 * Closes ScriptableVariable over GameObject as an asset created from the Scriptable
 * Variables/GameObject menu.
 */
using System;
using UnityEngine;

namespace ScriptableVariables
{
    [CreateAssetMenu(fileName = "GameObjectVariable", menuName = "Scriptable Variables/GameObject")]
    [Serializable]
    public class GameObjectVariable : ScriptableVariable<GameObject>
    {
    }
}
