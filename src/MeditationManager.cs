/*
 * Runs a microgame that is won once every bubble reports popped. Calling YouHitGhandi fires
 * hitEvent, plays the disappointed sound and calls Pop(false) on each bubble. It also locks the
 * result to failure until the next OnBegin.
 */
using Microgames.Meditation;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class MeditationManager : MicrogameManager
{
    [SerializeField] private List<MeditationBubble> bubbles = new List<MeditationBubble>();

    private bool gotHit = false;

    public UnityEvent hitEvent;
    public AudioSource awwAudioSource;
    public void Start()
    {
        bubbles.ForEach(b => { b.SetStartPosition(); });
    }

    public void YouHitGhandi()
    {
        hitEvent.Invoke();
        gotHit = true;
        Succeeded = false;
        awwAudioSource.Play();
        bubbles.ForEach(b => { b.Pop(false); });
    }

    void Update()
    {
        // Once hit, failure stays latched for the rest of the round, even if every bubble later
        // reports popped.
        if (gotHit)
        {
            Succeeded = false;
            return;
        }

        Succeeded = bubbles.All(b => b.HasBeenPopped);
    }

    protected override void OnBegin()
    {
        gotHit = false;

        bubbles.ForEach(b => { b.Initialize(); });
    }

    protected override void OnEnd()
    {
    }
}
