/*
 * Base class for microgames. Begin activates the object, clears Succeeded, plays the music pitched
 * to the game speed, runs the subclass setup and then raises OnStartEvent. End runs the subclass
 * teardown, raises OnEndEvent and deactivates the object.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public abstract class MicrogameManager : MonoBehaviour
{
    [SerializeField] private AudioSource musicSource;
    [SerializeField] private AudioClip music;
    [field: SerializeField] public float TimeToPlay { get; private set; }

    [field: SerializeField] public string Instructions { get; private set; }
    [field: SerializeField] public string Quote { get; private set; }
    [field: SerializeField] public bool Succeeded { get; protected set; }

    public event Action OnStartEvent;
    public event Action OnEndEvent;

    public void Begin()
    {
        print("microgame start");
        gameObject.SetActive(true);

        // Cleared before OnBegin so that the subclass setup starts from a failing state.
        Succeeded = false;

        musicSource.pitch = GameManager.Instance.Speed;
        musicSource.clip = music;
        musicSource.Play();

        OnBegin();


        OnStartEvent?.Invoke();
    }

    public void End()
    {
        OnEnd();

        OnEndEvent?.Invoke();
        gameObject.SetActive(false);
    }

    protected abstract void OnBegin();
    protected abstract void OnEnd();
}
