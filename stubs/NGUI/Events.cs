// Stand-in for the NGUI plug-in: EventDelegate lists, and the buttons and listeners that call them when clicked
// or pressed (a test or a caller clicks them with Click/Press; no input device is read here).
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    /// <summary>The game's own page-turn events, sent through MsgDispatch.</summary>
    public const int LeftPageMoveEvent = 33201;
    public const int RightPageMoveEvent = 33202;

    public class Parameter
    {
        public object value;
        public Parameter() { }
        public Parameter(object value) { this.value = value; }
    }

    readonly Callback mCallback;
    public Parameter[] parameters = new Parameter[0];
    public bool oneShot;

    public EventDelegate(Callback call) { mCallback = call; }
    /// <summary>Calls a method of a behaviour by name, with as many parameters as it takes (their values set by the caller).</summary>
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        System.Reflection.MethodInfo method = target.GetType().GetMethod(methodName,
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        parameters = new Parameter[method != null ? method.GetParameters().Length : 0];
        for (int i = 0; i < parameters.Length; i++) parameters[i] = new Parameter();
        mCallback = () =>
        {
            if (method == null || target == null) return;
            method.Invoke(target, Array.ConvertAll(parameters, p => p.value));
        };
    }

    /// <summary>
    /// Valid here even when no method of that name was found, since the wrapper is always set;
    /// NGUI's isValid also checks the target.
    /// </summary>
    public bool isValid { get { return mCallback != null; } }

    public void Execute()
    {
        if (mCallback != null) mCallback();
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        var del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate del) { list.Add(del); }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        Add(list, callback);
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            del.Execute();
            if (del.oneShot) list.Remove(del);
        }
    }
}

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public Color hover = Color.white;
    public Color pressed = Color.white;
    public Color disabledColor = Color.gray;
    public State state { get; private set; }

    /// <summary>
    /// This only records the state here; NGUI's SetState also tweens the button's colour to the
    /// state's colour.
    /// </summary>
    public virtual void SetState(State state, bool instant) { this.state = state; }
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    /// <summary>The game's own addition: called when the button is pressed down.</summary>
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public string normalSprite = string.Empty;
    /// <summary>The game's own addition: the sprite follows the button's state.</summary>
    public bool openSprites;
    /// <summary>
    /// A plain field here; in NGUI isEnabled is a property tied to the button's collider, and
    /// setting it also sets the disabled state.
    /// </summary>
    public bool isEnabled = true;

    public void OnClick()
    {
        if (!isEnabled) return;
        current = this;
        EventDelegate.Execute(onClick);
        current = null;
    }

    public void OnPress(bool press)
    {
        if (!isEnabled) return;
        if (press) { EventDelegate.Execute(onPress); }
    }
}

public class UIEventTrigger : MonoBehaviour
{
    public static UIEventTrigger current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();

    public void OnClick() { current = this; EventDelegate.Execute(onClick); current = null; }
    public void OnPress(bool pressed) { current = this; EventDelegate.Execute(pressed ? onPress : onRelease); current = null; }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public object parameter;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onPress;
    public BoolDelegate onHover;
    public VoidDelegate onDragStart;
    public VectorDelegate onDrag;
    public VoidDelegate onDragEnd;

    public void OnClick() { if (onClick != null) onClick(gameObject); }
    public void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    public void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    public void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    public void OnDragStart() { if (onDragStart != null) onDragStart(gameObject); }
    public void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    public void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

    public GameObject target;
    public string functionName = string.Empty;
    public Trigger trigger = Trigger.OnClick;
    /// <summary>
    /// includeChildren and the hover and double-click triggers are ignored here; NGUI also sends to
    /// the target's children and on hover and double-click.
    /// </summary>
    public bool includeChildren;

    void OnClick() { if (trigger == Trigger.OnClick) Send(); }
    void OnPress(bool isPressed)
    {
        if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) Send();
    }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        GameObject t = target != null ? target : gameObject;
        t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    /// <summary>
    /// group is ignored here: turning a toggle on leaves the others of its group as they are, while
    /// NGUI turns them off.
    /// </summary>
    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mValue;
    bool mStarted;

    void Start()
    {
        if (!mStarted) { mStarted = true; Set(startsActive); }
    }

    public bool value
    {
        get { return mStarted ? mValue : startsActive; }
        set { mStarted = true; Set(value); }
    }

    public void OnClick() { value = !value; }

    public void Set(bool state)
    {
        mStarted = true;
        if (mValue == state) return;
        mValue = state;
        UIToggle prev = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = prev;
    }
}
