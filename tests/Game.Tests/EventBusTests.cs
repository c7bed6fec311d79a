/*
 * Tests the message bus MsgDispatch and the generic EventSystem. Queued sends wait one frame,
 * immediate sends run at once, and inserted messages go ahead of queued ones. Long and uint ids
 * reach int listeners, and a throwing listener leaves the others running. Removal during a trigger
 * takes effect only after that trigger, a key's parameter type is fixed by its first listener, and
 * listeners on destroyed components are dropped. The MsgDispatch tests call GameFixture.Init
 * first, use their own string or number keys, and advance time with GameFixture.Frames.
 */
using System;
using System.Collections.Generic;
using Xunit;
using ZalvaNo;

public class EventBusTests
{
    [Fact]
    public void SendMsg_is_delivered_on_the_next_frame_and_executeRightNow_at_once()
    {
        GameFixture.Init();
        var got = new List<object>();
        // The lambda is kept in a variable so that the very same delegate can later be handed to
        // RemoveListener.
        Action<object> listener = p => got.Add(p);
        MsgDispatch.AddListener("bus-test", listener);

        // Without the third argument the message is only queued, so nothing has arrived yet.
        MsgDispatch.SendMsg("bus-test", "queued");
        Assert.Empty(got);
        // Passing true delivers at once, ahead of the "queued" message still waiting.
        MsgDispatch.SendMsg("bus-test", "now", true);
        Assert.Equal(new object[] { "now" }, got);

        // One frame drains the queue, so "queued" lands after "now" although it was sent first.
        GameFixture.Frames(1);
        Assert.Equal(new object[] { "now", "queued" }, got);

        MsgDispatch.SendMsg("bus-test", "second");
        // InsertMsg puts "first" ahead of the already queued "second", so after the next frame the
        // order is first, then second.
        MsgDispatch.InsertMsg("bus-test", "first");
        GameFixture.Frames(1);
        Assert.Equal(new object[] { "now", "queued", "first", "second" }, got);

        // After removal even an immediate send reaches nobody, and the count stays at 4.
        MsgDispatch.RemoveListener("bus-test", listener);
        MsgDispatch.SendMsg("bus-test", "gone", true);
        Assert.Equal(4, got.Count);
    }

    [Fact]
    public void Long_and_uint_ids_meet_int_listeners_and_a_name_does_not()
    {
        GameFixture.Init();
        int hits = 0;
        Action<object> listener = p => hits++;
        MsgDispatch.AddListener(424242, listener);
        // The long and the uint carry the same value as the int key and each counts once: 2 hits.
        MsgDispatch.SendMsg(424242L, null, true);
        MsgDispatch.SendMsg(424242u, null, true);   // the chat and the confirm windows are sent as uint
        // The short has another value, and the string of the same digits is a different key, so
        // neither adds a hit.
        MsgDispatch.SendMsg((short)6, null, true);
        MsgDispatch.SendMsg("424242", null, true);
        MsgDispatch.RemoveListener(424242, listener);
        Assert.Equal(2, hits);
    }

    [Fact]
    public void A_failing_listener_does_not_stop_the_others()
    {
        GameFixture.Init();
        int hits = 0;
        Action<object> bad = p => { throw new InvalidOperationException("listener fault"); };
        Action<object> good = p => hits++;
        // bad is added before good; good still counting 1 shows that the throw neither escapes
        // SendMsg nor stops good.
        MsgDispatch.AddListener("bus-fault", bad);
        MsgDispatch.AddListener("bus-fault", good);
        MsgDispatch.SendMsg("bus-fault", null, true);
        Assert.Equal(1, hits);
    }

    [Fact]
    public void Removing_a_listener_while_its_event_runs_takes_effect_after_it()
    {
        // EventSystem is used on its own here with string keys and int parameters, so no
        // GameFixture.Init is needed.
        var events = new EventSystem<string>();
        var calls = new List<string>();
        Action<int> second = v => calls.Add("second");
        Action<int> first = null;
        first = v => { calls.Add("first"); events.RemoveListener("e", second); };
        events.AddListener("e", first);
        events.AddListener("e", second);

        // During this trigger first removes second, yet second still runs within the same trigger.
        events.Trigger("e", 1);
        Assert.Equal(new[] { "first", "second" }, calls);
        // By the second trigger the removal has taken effect, and only first runs.
        events.Trigger("e", 2);
        Assert.Equal(new[] { "first", "second", "first" }, calls);
    }

    [Fact]
    public void A_listener_of_another_parameter_type_is_refused()
    {
        var events = new EventSystem<int>();
        events.AddListener<int>(1, v => { });
        // Key 1 is bound to int listeners, so a string listener on it is refused; Assert.Throws
        // demands exactly Exception, not a subclass.
        Assert.Throws<Exception>(() => events.AddListener<string>(1, v => { }));
    }

    [Fact]
    public void A_listener_whose_component_was_destroyed_is_dropped()
    {
        GameFixture.Init();
        var go = new UnityEngine.GameObject("listener-owner");
        var owner = go.AddComponent<Counter>();
        // The listener is a method group on the component, so the delegate's target is the Counter
        // itself.
        MsgDispatch.AddListener("bus-owner", owner.OnMsg);
        MsgDispatch.SendMsg("bus-owner", null, true);
        // Unity's Destroy is carried out only at the end of the frame, so a frame passes before
        // the second send.
        UnityEngine.Object.Destroy(go);
        GameFixture.Frames(1);
        MsgDispatch.SendMsg("bus-owner", null, true);
        // The field can still be read on the destroyed C# object; 1 shows that the second send
        // skipped it.
        Assert.Equal(1, owner.hits);
    }

    /// <summary>
    /// The component whose OnMsg serves as the listener in the destroyed-owner test, counting its
    /// calls.
    /// </summary>
    public class Counter : UnityEngine.MonoBehaviour
    {
        public int hits;
        public void OnMsg(object p) { hits++; }
    }
}
