/*
 * Keeps a static list of currently enabled instances. Before the first scene loads, it calls
 * OnReset on each one so the assets can clear their runtime state.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public abstract class RuntimeScriptableObject : ScriptableObject
{
    private static readonly List<RuntimeScriptableObject> Instances = new();

    protected abstract void OnReset();

    private void OnEnable()
    {
        Instances.Add(this);
    }

    private void OnDisable()
    {
        Instances.Remove(this);
    }

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    private static void ResetAllInstances()
    {
        foreach (var instance in Instances)
        {
            instance.OnReset();
        }
    }
}
