/*
 * Runs an endless loop of randomly chosen microgames, tracking rounds and lives and raising a
 * shared Speed multiplier. Start resets state and calls StartNextMicrogame, which picks a
 * microgame, subscribes to its events, plays the round intro and then starts it with timers for
 * the countdown and the end. When the microgame raises its end event, OnMicrogameEnd unsubscribes,
 * plays a success or fail animation, removes a life on failure, and either ends the game at zero
 * lives or possibly speeds up and starts the next round. Speed divides timer delays, clip waits
 * and tween durations, and sets audio pitch, so everything plays faster together.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using DG.Tweening.Core;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds the most recently awakened GameManager.
    /// </summary>
    public static GameManager Instance;
    /// <summary>
    /// Multiplier that timings are divided by: at 1.2 a microgame with TimeToPlay 5 lasts about
    /// 4.17 seconds.
    /// </summary>
    public float Speed { get; private set; } = 1f;
    
    [Header("Text References")]
    [SerializeField] private TMP_Text mainText;
    [SerializeField] private TMP_Text roundText;
    [SerializeField] private TMP_Text quoteText;
    [SerializeField] private TMP_Text startOverText;

    [Header("Audio")] 
    [SerializeField] private AudioClip nextGameClip;
    [SerializeField] private AudioClip successGameClip;
    [SerializeField] private AudioClip failGameClip;
    [SerializeField] private AudioClip speedUpClip;
    [SerializeField] private AudioClip gameEndClip;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioSource clockTickSource;
    
    [Header("Microgames")]
    [SerializeField] private List<MicrogameManager> microgames = new List<MicrogameManager>();
    
    [Header("Health")]
    [SerializeField] private GameObject healthContainer;
    [SerializeField] private List<Image> healthImages = new List<Image>();
    [SerializeField] private Sprite brokenHeartSprite;
    
    [Header("Game Settings")]
    [SerializeField] public int round;
    [SerializeField] public int startingLives;
    /// <summary>
    /// Counts down from startingLives and also selects which heart image breaks next.
    /// </summary>
    [SerializeField] public int lives;
    [SerializeField] private bool gameEnded;
    /// <summary>
    /// Must be positive, since round % 0 throws; with 3, speed rises after rounds 3, 6, 9 and so
    /// on.
    /// </summary>
    [SerializeField] private int speedUpRoundInterval = 3;
    private bool speedUp;
    
    [SerializeField] private MicrogameManager currentMicrogame;
    /// <summary>
    /// Holds every punch tween started, so ResetTextTransform can kill them before the next
    /// animation.
    /// </summary>
    private List<Tween> tweens = new List<Tween>();

    private void Awake()
    {
        Instance = this;
    }

    public void Start()
    {
        Cursor.visible = false;
        
        // All microgames start inactive; only the chosen one is driven each round.
        foreach (var g in microgames)
        {
            g.gameObject.SetActive(false);
        }

        round = 0;
        lives = startingLives;
        
        Speed = 1;

        // Start cannot await, so the first round runs as a fire-and-forget task.
        StartNextMicrogame().Forget();
    }

    private void BeginNextMicrogame()
    {
        quoteText.transform.parent.gameObject.SetActive(true);
        quoteText.text = currentMicrogame.Quote;
        
        currentMicrogame.Begin();
        
        var speed = 1 / Speed;
        
        // The countdown starts 3 ticks before the end: with TimeToPlay 5 and Speed 1 the ticks
        // fall at 2, 3 and 4 seconds and the end at 5.
        Invoke(nameof(ThreeTwoOne), currentMicrogame.TimeToPlay * speed - speed * 3);
        Invoke(nameof(EndMicroGame),currentMicrogame.TimeToPlay * speed);
    }

    private async UniTaskVoid ThreeTwoOne()
    {
        // Read once, so a speed change during the countdown does not alter its tick spacing.
        var tickSpeed = 1 / Speed;
        
        for (var i = 0; i < 3; i++)
        {
            // Stopping first restarts the tick sound on every step even if the previous one is
            // still playing.
            clockTickSource.Stop();
            clockTickSource.Play();
            await UniTask.WaitForSeconds(tickSpeed);
        }
    }

    private void ChooseNextMicrogame()
    {
        // The int overload excludes the upper bound, so any index from 0 to Count - 1 can come up,
        // repeats included; an empty list throws on the indexer.
        var nextMicrogamIndex = Random.Range(0, microgames.Count);
        
        currentMicrogame = microgames[nextMicrogamIndex];
        
        // Paired with UnsubscribeMicrogameEvents in OnMicrogameEnd, so each round holds one
        // subscription on the current microgame.
        SubscribeMicrogameEvents();
    }

    private void EndMicroGame()
    {
        quoteText.transform.parent.gameObject.SetActive(false);
        
        // The result flow continues in OnMicrogameEnd when the microgame raises OnEndEvent.
        currentMicrogame.End();
    }
    
    private void OnMicrogameStart()
    {
        
    }

    private async UniTaskVoid OnMicrogameEnd()
    {
        healthContainer.SetActive(true);
        
        // Done before the first await so the finished microgame cannot start a second result flow.
        UnsubscribeMicrogameEvents();
        
        // animate to success or fail
        if (!currentMicrogame.Succeeded)
        {
            // The index is taken before lives is decremented. The first failure breaks image 0,
            // the next breaks image 1, and so on. This assumes healthImages has at least
            // startingLives entries.
            healthImages[startingLives - lives].sprite = brokenHeartSprite;
            lives -= 1;
            
            await FailedGameAnimation();

            // Returning here skips the speed-up and next round, leaving the final screen from
            // EndGame up.
            if (lives == 0)
            {
                EndGame();
                
                return;
            }
        }
        else
        {
            print(currentMicrogame.Succeeded);
            
            await SuccessfulGameAnimation();
        }

        // round is the round just played; the speed-up animation plays at the old speed and Speed
        // rises afterwards, so after rounds 3 and 6 it is 1.2.
        if (round % speedUpRoundInterval == 0)
        {
            await SpeedUpAnimation();
            Speed += 0.1f;
        }
        
        await StartNextMicrogame();
    }

    private async UniTask StartNextMicrogame()
    {
        round += 1;
        
        ChooseNextMicrogame();
        
        await NextRoundAnimation(); // animate to next microgame

        // Hearts stay visible through the result and the next round's intro, then hide for play.
        healthContainer.SetActive(false);
        
        BeginNextMicrogame();
        
    }

    private void EndGame()
    {
        healthContainer.SetActive(false);
        
        mainText.transform.parent.gameObject.SetActive(true);
        roundText.transform.parent.gameObject.SetActive(true);
        

        roundText.text = "Congratulations! You made it to";
        mainText.text = $"Round {round}";

        startOverText.text = "Press R to Restart!";
        
        gameEnded = true;
        
        audioSource.clip = gameEndClip;
        audioSource.Play();
    }
    
    private void Update()
    {
        // Restart is only accepted after the game has ended; reloading the scene rebuilds all
        // state through a fresh Awake and Start.
        if (gameEnded && Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene("GameScene");
        }
    }
    
    /// <summary>
    /// The events take a plain void handler, so this wrapper starts the async handler and discards
    /// its task.
    /// </summary>
    private void OnMicroGameEndListener() => OnMicrogameEnd().Forget();
    
    #region Helper Methods

    private void SubscribeMicrogameEvents()
    {
        currentMicrogame.OnEndEvent += OnMicroGameEndListener;
        currentMicrogame.OnStartEvent += OnMicrogameStart;
    }

    private void UnsubscribeMicrogameEvents()
    {
        currentMicrogame.OnEndEvent -= OnMicroGameEndListener;
        currentMicrogame.OnStartEvent -= OnMicrogameStart;
    }

    private async UniTask PlayClip(AudioClip clip, bool ignoreSpeed = false)
    {
        audioSource.clip = clip;
        // Pitch follows Speed and the wait is divided by it to match: a 2-second clip at Speed
        // 1.25 waits 1.6 seconds. Only the fail clip ignores speed.
        audioSource.pitch = ignoreSpeed ? 1 : Speed;
        audioSource.Play();

        if (ignoreSpeed)
        {
            await UniTask.WaitForSeconds(clip.length);
        }
        else
        {
            await UniTask.WaitForSeconds(clip.length / Speed);
        }
    }

    #endregion
    

    #region Animation Helpers

    private async UniTask NextRoundAnimation()
    {
        ResetTextTransform();
        
        mainText.text = currentMicrogame.Instructions;
        roundText.text = $"Round {round}";
        
        mainText.gameObject.transform.parent.gameObject.SetActive(true);
        roundText.gameObject.transform.parent.gameObject.SetActive(true);

        // Not awaited, so the bumps run alongside the clip: 4 bumps of 0.5 seconds each at Speed
        // 1.
        BumpinMainText(4, 0.5f);
        
        await PlayClip(nextGameClip);
        
        mainText.gameObject.transform.parent.gameObject.SetActive(false);
        roundText.gameObject.transform.parent.gameObject.SetActive(false);
    }

    private async UniTask SuccessfulGameAnimation()
    {
        ResetTextTransform();
        
        mainText.text = "Good Job!";
        
        mainText.gameObject.transform.parent.gameObject.SetActive(true);

        BumpinMainText(5, 0.5f);
        
        await PlayClip(successGameClip);
        
        mainText.gameObject.transform.parent.gameObject.SetActive(false);
    }

    private async UniTask FailedGameAnimation()
    {
        ResetTextTransform();

        mainText.text = "Aww Man :(";
        
        mainText.gameObject.transform.parent.gameObject.SetActive(true);
        
        await PlayClip(failGameClip, true);
        
        mainText.gameObject.transform.parent.gameObject.SetActive(false);
    }

    private async UniTask SpeedUpAnimation()
    {
        ResetTextTransform();

        mainText.text = "Speed Up!";
        
        mainText.gameObject.transform.parent.gameObject.SetActive(true);
        
        // Twelve shorter bumps, with no rotation.
        BumpinMainText(12, .3f, false);
        
        await PlayClip(speedUpClip);
        
        mainText.gameObject.transform.parent.gameObject.SetActive(false);
        
    }

    private async UniTask BumpinMainText(int bumps, float duration = .5f, bool doRotate = true)
    {
        ResetTextTransform();
        
        // Scaled so the bumps keep pace with the sped-up clip.
        duration = duration / Speed;
        
        for (int i = 0; i < bumps; i++)
        {
            // Even bumps tilt by +9 degrees about the z axis and odd ones by -9, so the text rocks
            // left and right.
            var leftRight = i % 2 == 0;
            
            
            var scaleTween = mainText.transform.DOPunchScale(Vector3.one * 1.1f, duration, vibrato: 3, elasticity: .5f);
            tweens.Add(scaleTween);
            
            if (doRotate)
            {
                var rotationTween = mainText.transform.DOPunchRotation(Vector3.forward * (leftRight ? 9 : -9), duration, vibrato: 3, elasticity: .5f);
                tweens.Add(rotationTween);
            }

            // Only the scale tween is awaited; the rotation tween shares its duration.
            await scaleTween.AsyncWaitForCompletion().AsUniTask();
        }
    }

    private void ResetTextTransform()
    {
        mainText.transform.localPosition = Vector3.zero;
        mainText.transform.localRotation = Quaternion.identity;
        mainText.transform.localScale = Vector3.one;

        roundText.transform.localPosition = Vector3.zero;
        roundText.transform.localRotation = Quaternion.identity;
        roundText.transform.localScale = Vector3.one;

        // Killing without completing leaves the values just reset, so the next animation starts
        // from a neutral pose.
        tweens.ForEach(t => t.Kill());
    }
    #endregion
}
