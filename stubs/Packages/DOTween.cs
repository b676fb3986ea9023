// Stand-in for DOTween (DG.Tweening): punch and shake tweens on a Transform that run over game time
// and end back at the start value; Kill stops a tween where it is.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace DG.Tweening.Core
{
    public abstract class ABSSequentiable { }
}

namespace DG.Tweening
{
    public class Tween : Core.ABSSequentiable
    {
        readonly TaskCompletionSource<bool> completion = new();
        bool killed;

        public void Kill() {
            killed = true;
            completion.TrySetResult(true);
        }

        /// <summary>Ends when the tween completes or is killed.</summary>
        public Task AsyncWaitForCompletion() => completion.Task;

        internal static Tween Run(Transform target, float duration, Action<float> apply) {
            var tween = new Tween();
            var start = Time.time;
            Engine.Schedule(() => {
                if (tween.killed || target == null) return true;
                var progress = Math.Min(1, (Time.time - start) / duration);
                apply(progress);
                if (progress < 1) return false;
                tween.Kill();
                return true;
            });
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        static float Punch(float progress, int vibrato) => MathF.Sin(progress * vibrato * MathF.PI) * (1 - progress);

        /// <summary>
        /// elasticity is ignored in this stub, unlike DOTween, which uses it to shape how far the
        /// punch swings back.
        /// </summary>
        public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) {
            var start = target.localScale;
            return Tween.Run(target, duration, p => target.localScale = start + punch * Punch(p, vibrato));
        }

        public static Tween DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) {
            var start = target.localRotation.eulerAngles;
            return Tween.Run(target, duration, p => target.localRotation = Quaternion.Euler(start + punch * Punch(p, vibrato)));
        }

        public static Tween DOShakePosition(this Transform target, float duration, float strength = 1) {
            var start = target.position;
            return Tween.Run(target, duration, p => target.position = start + (Vector3)(UnityEngine.Random.insideUnitCircle * (strength * (1 - p))));
        }
    }
}
