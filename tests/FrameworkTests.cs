/*
 * Unit tests for the event bus, event channels and listeners, scriptable variables and
 * collections, the input reader and the update tick manager, run on the stubbed engine. Handlers
 * write into lists that the asserts read back, and Engine.Frame runs a frame, which is when a
 * scheduled Destroy takes effect.
 */
using System.Collections.Generic;
using EventsSystem.EventBus;
using EventsSystem.EventChannel;
using InputSystem;
using ScriptableVariables;
using UnityEngine;
using UnityEngine.Events;
using UpdateTick;
using Xunit;

// The stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FrameworkTests
{
    public struct Ping : IEvent
    {
        public int Value;
    }

    class Ticker : IUpdateTick
    {
        public readonly List<float> Deltas = new();
        public void Tick(float deltaTime) => Deltas.Add(deltaTime);
    }

    [Fact]
    public void EventBusReachesBothHandlersUntilDeregistered() {
        var heard = new List<int>();
        var binding = new EventBinding<Ping>(ping => heard.Add(ping.Value));
        binding.Add(() => heard.Add(-1));
        EventBus<Ping>.Register(binding);
        EventBus<Ping>.Raise(new Ping { Value = 1 });
        EventBus<Ping>.Deregister(binding);
        EventBus<Ping>.Raise(new Ping { Value = 2 });
        // Value 1 reaches the event handler first and then the no-argument one added by Add;
        // nothing is heard for 2 because the binding was deregistered before the second Raise.
        Assert.Equal(new[] { 1, -1 }, heard);
    }

    [Fact]
    public void EventBusUtilListsEachEventsBusAndClearsThemAll() {
        // EventBusTypes is read only after Initialize, and the closed bus type for Ping is
        // expected among them.
        EventBusUtil.Initialize();
        Assert.Contains(typeof(EventBus<Ping>), EventBusUtil.EventBusTypes);
        var heard = 0;
        EventBus<Ping>.Register(new EventBinding<Ping>(() => heard++));
        EventBusUtil.ClearAllBuses();
        EventBus<Ping>.Raise(new Ping());
        Assert.Equal(0, heard);
    }

    [Fact]
    public void ChannelReachesItsListenersUnityEventUntilTheListenerIsDestroyed() {
        Engine.Boot();
        var channel = ScriptableObject.CreateInstance<IntEventChannel>();
        var heard = new List<int>();
        var unityEvent = new UnityEvent<int>();
        unityEvent.AddListener(heard.Add);
        var gameObject = new GameObject();
        // The fields are set while the object is inactive, and it is activated only after both are
        // in place.
        gameObject.SetActive(false);
        gameObject.AddComponent<IntEventListener>().SetField("eventChannel", channel).SetField("unityEvent", unityEvent);
        gameObject.SetActive(true);
        channel.Invoke(1);
        Object.Destroy(gameObject);
        // Destroy is only scheduled, and the frame carries it out, so the second Invoke finds no
        // listener and only 1 is heard.
        Engine.Frame();
        channel.Invoke(2);
        Assert.Equal(new[] { 1 }, heard);
    }

    [Fact]
    public void ReferenceWriteFiresOnChangeAndBootResetsTheData() {
        var variable = ScriptableObject.CreateInstance<IntVariable>().SetField("initialValue", 3);
        var changes = new List<int>();
        var onChange = new UnityEvent<int>();
        onChange.AddListener(changes.Add);
        var reference = new VariableReference<int>().SetField("Variable", variable).SetField("OnChange", onChange);
        var collection = ScriptableObject.CreateInstance<ScriptableCollection<string>>();
        reference.Value = 7;
        collection.Add("bubble");
        collection.Add("bubble");
        Assert.Equal(new[] { 7 }, changes);
        Assert.Equal(7, variable.Value);
        Assert.Single(collection.Items);
        // Boot is expected to put the variable back to its initialValue of 3 and to empty the
        // collection.
        Engine.Boot();
        Assert.Equal(3, reference.Value);
        Assert.Empty(collection.Items);
    }

    [Fact]
    public void InputReaderRoutesOnlyTheLiveMapsActions() {
        var reader = ScriptableObject.CreateInstance<InputReader>();
        reader.Initialize();
        var jumps = new List<bool>();
        reader.Jump.Action += jumps.Add;
        var player = reader.inputActions.Player;
        var quickTime = reader.inputActions.QuickTime;
        player.Jump.Press();
        Assert.True(reader.Jump.Value);
        // Release records false after the press's true, and the QuickTime press is ignored while
        // only the Player map is live.
        player.Jump.Release();
        player.Move.Move(new Vector2(1, 0));
        quickTime.First.Press();
        Assert.Equal(new[] { true, false }, jumps);
        Assert.Equal(new Vector2(1, 0), reader.Direction);
        Assert.False(reader.First.Value);

        // After the switch the Player Jump press is ignored, so Jump keeps the false from the
        // release, while QuickTime presses now reach First and Cancel.
        reader.EnableQuickTimeActions();
        player.Jump.Press();
        quickTime.First.Press();
        quickTime.Cancel.Press();
        Assert.False(reader.Jump.Value);
        Assert.True(reader.First.Value);
        Assert.True(reader.Cancel.Value);
    }

    [Fact]
    public void UpdateTickManagerTicksEachFrameWithItsDeltaTimeUntilRemoved() {
        Engine.Boot();
        var ticker = new Ticker();
        UpdateTickManager.Instance.AddTicker(ticker);
        Engine.Frame();
        Engine.Frame();
        UpdateTickManager.Instance.RemoveTicker(ticker);
        Engine.Frame();
        // Two frames give two ticks of Time.deltaTime, 1/60 each, and the frame after RemoveTicker
        // adds none.
        Assert.Equal(new[] { 1 / 60f, 1 / 60f }, ticker.Deltas);
    }
}
