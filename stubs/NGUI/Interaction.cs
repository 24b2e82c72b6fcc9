// NGUI stand-in: event delegates, buttons, button messages, listeners, bars, toggles, inputs, popup lists, text lists and UICamera.
// A click is the engine's SendMessage("OnClick") to the GameObject, as UICamera sends it.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        foreach (EventDelegate del in list.ToArray())
            if (del.callback != null)
                del.callback();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        // Only the component's enabled flag is checked, and UIButton.current is not set while
        // onClick runs, unlike NGUI's button.
        if (enabled)
            EventDelegate.Execute(onClick);
    }
}

// On a click, sends functionName to target with the button's GameObject.
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        // NGUI skips an empty functionName, falls back to the button's own GameObject when target
        // is null and sends without requiring a receiver; here a null target throws and a receiver
        // that lacks the method makes Unity log an error.
        if (enabled)
            target.SendMessage(functionName, gameObject);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return NGUITools.AddMissingComponent<UIEventListener>(go);
    }

    void OnClick()
    {
        if (onClick != null)
            onClick(gameObject);
    }
}

public class UIProgressBar : MonoBehaviour
{
    public delegate void OnDragFinished();

    // The bar whose onChange is running.
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] float mValue = 1f;

    // From 0 to 1; a change runs onChange.
    public float value
    {
        get { return mValue; }
        set
        {
            value = Mathf.Clamp01(value);
            if (mValue == value)
                return;
            mValue = value;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}

public class UIToggle : MonoBehaviour
{
    public delegate void OnChengpam(UIToggle toggle);
    public delegate bool Validate(bool choice);
}

public class UIInput : MonoBehaviour
{
    public delegate char OnValidate(string text, int charIndex, char addedChar);

    public UILabel label;
    [field: SerializeField] public string defaultText { get; set; } = "";
}

public class UIPopupList : MonoBehaviour
{
    // The list whose onChange is running.
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mSelected;

    // The chosen item; a change runs onChange.
    public string value
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value)
                return;
            mSelected = value;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }

    public void Clear()
    {
        items.Clear();
    }
}

public class UITextList : MonoBehaviour
{
    readonly List<string> paragraphs = new List<string>();

    public void Add(string text)
    {
        paragraphs.Add(text);
    }

    public void Clear()
    {
        paragraphs.Clear();
    }
}

public class UICamera : MonoBehaviour
{
    public enum EventType { UI_3D, UI_2D }

    public class MouseOrTouch
    {
    }

    public class Touch
    {
    }

    public delegate bool GetKeyStateFunc(KeyCode key);
    public delegate float GetAxisFunc(string name);
    public delegate bool GetAnyKeyFunc();
    public delegate MouseOrTouch GetMouseDelegate(int button);
    public delegate MouseOrTouch GetTouchDelegate(int id, bool createIfMissing);
    public delegate void RemoveTouchDelegate(int id);
    public delegate void OnScreenResize();
    public delegate void OnCustomInput();
    public delegate void OnSchemeChange();
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);
    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);
    public delegate void MoveDelegate(Vector2 delta);
    public delegate int GetTouchCountCallback();
    public delegate Touch GetTouchCallback(int index);

    public EventType eventType = EventType.UI_3D;
    public LayerMask eventReceiverMask = -1;
    public bool allowMultiTouch = true;

    // Nothing here has colliders to hit.
    public static bool Raycast(Vector3 inPos)
    {
        return false;
    }
}
