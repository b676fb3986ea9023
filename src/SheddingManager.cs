/*
 * Runs a microgame that is won when every piece has been shed. Each frame it rechecks the pieces
 * until success latches. It then switches the sprite to the happy image and plays the completion
 * sound once per round.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SheddingManager : MicrogameManager
{
    [SerializeField] private List<SheddingPiece> pieces = new List<SheddingPiece>();

    [SerializeField] private SpriteRenderer guysSprite;
    [SerializeField] private Sprite sadImage, happyImage;

    [SerializeField] AudioSource completeSound;

    private bool procedSucceed;
    private void Update()
    {
        CheckEverythingHasBeenShed();
    }

    private void CheckEverythingHasBeenShed()
    {
        // Runs one frame after Succeeded turns true, because the check below sets it after this
        // block; procedSucceed limits it to one pass per round.
        if (Succeeded && !procedSucceed)
        {
            procedSucceed = true;
            guysSprite.sprite = happyImage;

            completeSound.Play();
        }

        if (Succeeded) return;

        Succeeded = pieces.All(p => p.HasBeenShed);
    }

    protected override void OnBegin()
    {
        procedSucceed = false;
        guysSprite.sprite = sadImage;

        foreach (var piece in pieces)
        {
            piece.Initialize();
        }
    }

    protected override void OnEnd()
    {
        
    }
}
