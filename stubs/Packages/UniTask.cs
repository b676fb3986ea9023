// Stand-in for Cysharp's UniTask: async UniTask and UniTaskVoid methods whose awaits resume inside
// the stand-in's frame, WaitForSeconds in game time, Forget, and Task.AsUniTask.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    sealed class Promise
    {
        internal bool done;
        internal Exception error;
        internal Action next;

        internal void Finish(Exception exception) {
            done = true;
            error = exception;
            var continuation = next;
            next = null;
            continuation?.Invoke();
        }

        /// <summary>Finishes in the first frame whose timers find the condition true.</summary>
        internal static UniTask When(Func<bool> condition, Func<Exception> fault = null) {
            var promise = new Promise();
            Engine.Schedule(() => {
                if (!condition()) return false;
                promise.Finish(fault?.Invoke());
                return true;
            });
            return new UniTask(promise);
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        readonly Promise promise;

        internal UniTask(Promise promise) => this.promise = promise;

        public Awaiter GetAwaiter() => new(promise);

        /// <summary>A fault is written to the console, as Unity logs it.</summary>
        public void Forget() {
            var awaiter = GetAwaiter();
            awaiter.OnCompleted(() => {
                try { awaiter.GetResult(); } catch (Exception e) { Debug.LogException(e); }
            });
        }

        public static UniTask WaitForSeconds(float duration) {
            var due = Time.time + duration;
            return Promise.When(() => Time.time >= due);
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            readonly Promise promise;

            internal Awaiter(Promise promise) => this.promise = promise;

            public bool IsCompleted => promise == null || promise.done;

            public void GetResult() {
                if (promise?.error != null) ExceptionDispatchInfo.Capture(promise.error).Throw();
            }

            public void OnCompleted(Action continuation) {
                if (IsCompleted) continuation();
                else promise.next += continuation;
            }

            public void UnsafeOnCompleted(Action continuation) => OnCompleted(continuation);
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskVoidMethodBuilder))]
    public readonly struct UniTaskVoid
    {
        public void Forget() { }
    }

    public static class UniTaskExtensions
    {
        /// <summary>
        /// A canceled task finishes here without error, unlike UniTask, which throws
        /// OperationCanceledException. Only the first inner exception of a fault is kept.
        /// </summary>
        public static UniTask AsUniTask(this Task task) => Promise.When(() => task.IsCompleted, () => task.Exception?.InnerException);
    }

    public struct AsyncUniTaskMethodBuilder
    {
        Promise promise;

        public static AsyncUniTaskMethodBuilder Create() => new() { promise = new Promise() };
        public UniTask Task => new(promise);
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        public void SetResult() => promise.Finish(null);
        public void SetException(Exception exception) => promise.Finish(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine {
            IAsyncStateMachine boxed = stateMachine;
            awaiter.OnCompleted(boxed.MoveNext);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine => AwaitOnCompleted(ref awaiter, ref stateMachine);
    }

    /// <summary>Runs like an async UniTask method; a fault is written to the console.</summary>
    public struct AsyncUniTaskVoidMethodBuilder
    {
        AsyncUniTaskMethodBuilder inner;

        public static AsyncUniTaskVoidMethodBuilder Create() => default;
        public UniTaskVoid Task => default;
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        public void SetResult() { }
        public void SetException(Exception exception) => Debug.LogException(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine => inner.AwaitOnCompleted(ref awaiter, ref stateMachine);

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine => inner.AwaitOnCompleted(ref awaiter, ref stateMachine);
    }
}
