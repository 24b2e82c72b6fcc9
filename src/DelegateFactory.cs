/*
 * Turns Lua functions into typed .NET delegates and takes them back out of delegate chains. A
 * static table maps each registered delegate Type to a DelegateValue factory. CreateDelegate looks
 * the type up through Factory and hands that factory the Lua function, an optional self table and
 * a flag telling which overload was used. The nested *_Event classes derive from LuaDelegate and
 * keep the function and self. Their Call methods forward arguments to Lua, and their CallWithSelf
 * methods put self in front. RemoveDelegate walks a delegate's invocation list and drops the
 * entries whose LuaDelegate target matches the requested function, and self where given.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public static partial class DelegateFactory
{
    /// <summary>
    /// Shape of every factory stored in dict. It receives the Lua function, the self table (null
    /// from the one-argument CreateDelegate) and a flag, and returns the built delegate typed only
    /// as the Delegate base, which the caller casts to the type it asked for. The flag is true from
    /// the self overload of CreateDelegate and false from the other.
    /// </summary>
    public delegate Delegate DelegateValue(LuaFunction func, LuaTable self, bool flag);

    /// <summary>
    /// The factory of each delegate type that a Lua function can become.
    /// </summary>
    public static Dictionary<Type, DelegateValue> dict = new Dictionary<Type, DelegateValue>();

    /// <summary>
    /// Runs after the dict field initializer and before the first use of any static member, so the
    /// first CreateDelegate call finds the table already filled.
    /// </summary>
    static DelegateFactory()
    {
        Register();
    }

    /// <summary>
    /// Calling Init also forces the static constructor if it has not run yet, so the first call
    /// fills the table twice; Register copes with that because it clears first.
    /// </summary>
    public static void Init()
    {
        Register();
    }

    public static void Register()
    {
        // Without this Clear a second run would fail, because Dictionary.Add throws
        // ArgumentException on a key that is already present, and the static constructor plus Init
        // can run this method twice.
        dict.Clear();
        // Each entry pairs a delegate Type with a method group of the same underscored name whose
        // signature fits DelegateValue. The key must be the exact type callers pass to
        // CreateDelegate, and listing a type twice here would make Add throw.
        dict.Add(typeof(UnityEngine.Application.LogCallback), UnityEngine_Application_LogCallback);
        dict.Add(typeof(UnityEngine.AudioClip.PCMReaderCallback), UnityEngine_AudioClip_PCMReaderCallback);
        dict.Add(typeof(UnityEngine.AudioClip.PCMSetPositionCallback), UnityEngine_AudioClip_PCMSetPositionCallback);
        dict.Add(typeof(Engine.OnActionDelegate), Engine_OnActionDelegate);
        dict.Add(typeof(Engine.LogCallBack), Engine_LogCallBack);
        // System.Action and the other System generics are keyed by their closed types, so only the
        // listed type arguments can be built from Lua.
        dict.Add(typeof(System.Action), System_Action);
        dict.Add(typeof(System.Action<UnityEngine.GameObject>), System_Action_UnityEngine_GameObject);
        dict.Add(typeof(UICamera.GetKeyStateFunc), UICamera_GetKeyStateFunc);
        dict.Add(typeof(UICamera.GetAxisFunc), UICamera_GetAxisFunc);
        dict.Add(typeof(UICamera.GetAnyKeyFunc), UICamera_GetAnyKeyFunc);
        dict.Add(typeof(UICamera.GetMouseDelegate), UICamera_GetMouseDelegate);
        dict.Add(typeof(UICamera.GetTouchDelegate), UICamera_GetTouchDelegate);
        dict.Add(typeof(UICamera.RemoveTouchDelegate), UICamera_RemoveTouchDelegate);
        dict.Add(typeof(UICamera.OnScreenResize), UICamera_OnScreenResize);
        dict.Add(typeof(UICamera.OnCustomInput), UICamera_OnCustomInput);
        dict.Add(typeof(UICamera.OnSchemeChange), UICamera_OnSchemeChange);
        dict.Add(typeof(UICamera.VoidDelegate), UICamera_VoidDelegate);
        dict.Add(typeof(UICamera.BoolDelegate), UICamera_BoolDelegate);
        dict.Add(typeof(UICamera.FloatDelegate), UICamera_FloatDelegate);
        dict.Add(typeof(UICamera.VectorDelegate), UICamera_VectorDelegate);
        dict.Add(typeof(UICamera.ObjectDelegate), UICamera_ObjectDelegate);
        dict.Add(typeof(UICamera.KeyCodeDelegate), UICamera_KeyCodeDelegate);
        dict.Add(typeof(UICamera.MoveDelegate), UICamera_MoveDelegate);
        dict.Add(typeof(UICamera.GetTouchCountCallback), UICamera_GetTouchCountCallback);
        dict.Add(typeof(UICamera.GetTouchCallback), UICamera_GetTouchCallback);
        dict.Add(typeof(Localization.LoadFunction), Localization_LoadFunction);
        dict.Add(typeof(Localization.OnLocalizeNotification), Localization_OnLocalizeNotification);
        dict.Add(typeof(UIRect.OnAnchorFinishCallBack), UIRect_OnAnchorFinishCallBack);
        dict.Add(typeof(UIWidget.OnDimensionsChanged), UIWidget_OnDimensionsChanged);
        dict.Add(typeof(UIWidget.OnPostFillCallback), UIWidget_OnPostFillCallback);
        dict.Add(typeof(UIDrawCall.OnRenderCallback), UIDrawCall_OnRenderCallback);
        dict.Add(typeof(UIWidget.HitCheck), UIWidget_HitCheck);
        dict.Add(typeof(UILabel.ModifierFunc), UILabel_ModifierFunc);
        dict.Add(typeof(UIToggle.OnChengpam), UIToggle_OnChengpam);
        dict.Add(typeof(UIToggle.Validate), UIToggle_Validate);
        dict.Add(typeof(UIProgressBar.OnDragFinished), UIProgressBar_OnDragFinished);
        dict.Add(typeof(UIGrid.OnReposition), UIGrid_OnReposition);
        // Registering the closed Comparison<Transform> lets a Lua function act as a sort comparer
        // for Transforms only; a comparer for any other element type has no entry and makes
        // Factory throw.
        dict.Add(typeof(System.Comparison<UnityEngine.Transform>), System_Comparison_UnityEngine_Transform);
        dict.Add(typeof(UIInput.OnValidate), UIInput_OnValidate);
        dict.Add(typeof(UIScrollView.OnDragNotification), UIScrollView_OnDragNotification);
        dict.Add(typeof(UITable.OnReposition), UITable_OnReposition);
        dict.Add(typeof(UIWrapContent.OnInitializeItem), UIWrapContent_OnInitializeItem);
        dict.Add(typeof(UIPanel.OnGeometryUpdated), UIPanel_OnGeometryUpdated);
        dict.Add(typeof(UIPanel.OnClippingMoved), UIPanel_OnClippingMoved);
        dict.Add(typeof(UIPanel.OnCreateMaterial), UIPanel_OnCreateMaterial);
        dict.Add(typeof(UIDrawCall.OnCreateDrawCall), UIDrawCall_OnCreateDrawCall);
        dict.Add(typeof(System.Action<int>), System_Action_int);
        dict.Add(typeof(System.Action<float>), System_Action_float);
        dict.Add(typeof(SpringPanel.OnFinished), SpringPanel_OnFinished);
        dict.Add(typeof(UICenterOnChild.OnCenterCallback), UICenterOnChild_OnCenterCallback);
        dict.Add(typeof(MyUICenterOnChild.OnFinishedCallback), MyUICenterOnChild_OnFinishedCallback);
        dict.Add(typeof(System.Action<UnityEngine.GameObject, bool>), System_Action_UnityEngine_GameObject_bool);
        dict.Add(typeof(DG.Tweening.TweenCallback), DG_Tweening_TweenCallback);
        // The DOTween getter and setter types come in pairs per value type, and each closed
        // generic such as DOGetter<float> or DOSetter<float> is a distinct key with its own
        // factory.
        dict.Add(typeof(DG.Tweening.Core.DOGetter<System.Single>), DG_Tweening_Core_DOGetter_float);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<System.Single>), DG_Tweening_Core_DOSetter_float);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<System.Double>), DG_Tweening_Core_DOGetter_double);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<System.Double>), DG_Tweening_Core_DOSetter_double);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<System.Int32>), DG_Tweening_Core_DOGetter_int);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<System.Int32>), DG_Tweening_Core_DOSetter_int);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<System.UInt32>), DG_Tweening_Core_DOGetter_uint);
        // uint is the C# alias of System.UInt32, so this key is the same kind of closed type as
        // the getter above; the spelling of the type argument has no effect on the lookup.
        dict.Add(typeof(DG.Tweening.Core.DOSetter<uint>), DG_Tweening_Core_DOSetter_uint);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<long>), DG_Tweening_Core_DOGetter_long);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<long>), DG_Tweening_Core_DOSetter_long);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<ulong>), DG_Tweening_Core_DOGetter_ulong);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<ulong>), DG_Tweening_Core_DOSetter_ulong);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<string>), DG_Tweening_Core_DOGetter_string);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<string>), DG_Tweening_Core_DOSetter_string);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector2>), DG_Tweening_Core_DOGetter_UnityEngine_Vector2);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector2>), DG_Tweening_Core_DOSetter_UnityEngine_Vector2);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector3>), DG_Tweening_Core_DOGetter_UnityEngine_Vector3);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector3>), DG_Tweening_Core_DOSetter_UnityEngine_Vector3);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector4>), DG_Tweening_Core_DOGetter_UnityEngine_Vector4);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector4>), DG_Tweening_Core_DOSetter_UnityEngine_Vector4);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>), DG_Tweening_Core_DOGetter_UnityEngine_Quaternion);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>), DG_Tweening_Core_DOSetter_UnityEngine_Quaternion);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Color>), DG_Tweening_Core_DOGetter_UnityEngine_Color);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Color>), DG_Tweening_Core_DOSetter_UnityEngine_Color);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Rect>), DG_Tweening_Core_DOGetter_UnityEngine_Rect);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Rect>), DG_Tweening_Core_DOSetter_UnityEngine_Rect);
        dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>), DG_Tweening_Core_DOGetter_UnityEngine_RectOffset);
        dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>), DG_Tweening_Core_DOSetter_UnityEngine_RectOffset);
        dict.Add(typeof(CameraPathBezierAnimator.AnimationStartedEventHandler), CameraPathBezierAnimator_AnimationStartedEventHandler);
        dict.Add(typeof(CameraPathBezierAnimator.AnimationPausedEventHandler), CameraPathBezierAnimator_AnimationPausedEventHandler);
    }

    /// <summary>
    /// A delegate of type t that calls func; a null func gives a delegate that does nothing.
    /// </summary>
    public static Delegate CreateDelegate(Type t, LuaFunction func = null)
    {
        // Factory throws before anything is built when t has no entry. For a registered t the
        // factory receives null for self and false for the flag.
        return Factory(t)(func, null, false);
    }

    /// <summary>
    /// A delegate of type t that calls func with self as its first argument.
    /// </summary>
    public static Delegate CreateDelegate(Type t, LuaFunction func, LuaTable self)
    {
        // Passes true even when self is null, so the factory learns from the flag, not from self,
        // that this overload was used.
        return Factory(t)(func, self, true);
    }

    /// <summary>
    /// Looks t up by exact Type and turns a missing entry into a LuaException naming t.FullName, so
    /// the error shows which delegate type lacks a registration. A null t makes
    /// Dictionary.TryGetValue throw ArgumentNullException before that check.
    /// </summary>
    static DelegateValue Factory(Type t)
    {
        DelegateValue create;
        if (!dict.TryGetValue(t, out create))
            throw new LuaException("Delegate " + t.FullName + " not registered");
        return create;
    }

    /// <summary>
    /// obj without the delegates that call func.
    /// </summary>
    public static Delegate RemoveDelegate(Delegate obj, LuaFunction func)
    {
        // Matches on func alone, so every Lua-backed entry calling func goes, whatever self it was
        // bound to. Example: obj = A(f, t1) + B(f, t2) + C(g) comes back as C alone. Entries whose
        // target is not a LuaDelegate stay in place.
        return Remove(obj, target => target.func.Equals(func));
    }

    /// <summary>
    /// obj without dg; a dg made from a Lua function removes every delegate calling that function
    /// on the same self.
    /// </summary>
    public static Delegate RemoveDelegate(Delegate obj, Delegate dg)
    {
        // A delegate over a Call or CallWithSelf instance method has its Event object as Target,
        // so this cast succeeds for delegates built from Lua functions. It gives null for
        // delegates over ordinary instance methods, and also for static methods, whose Target is
        // null.
        LuaDelegate other = dg.Target as LuaDelegate;
        if (other == null)
            return Delegate.Remove(obj, dg);
        // Compares both func and self. The static object.Equals treats two null selves as equal,
        // so entries created without self match a dg created without self. Example: obj = A(f, t1)
        // + B(f, t2), with dg built from (f, t1), leaves B.
        return Remove(obj, target => target.func.Equals(other.func) && Equals(target.self, other.self));
    }

    /// <summary>
    /// Shared scan behind both RemoveDelegate overloads. It returns null for a null obj, and
    /// otherwise returns obj minus each entry whose target is a LuaDelegate that match accepts. The
    /// result is null once every entry has been removed.
    /// </summary>
    static Delegate Remove(Delegate obj, Func<LuaDelegate, bool> match)
    {
        if (obj == null)
            return null;
        // GetInvocationList returns an array taken before the loop changes obj, so reassigning obj
        // inside the loop does not disturb the iteration. After obj reaches null, further
        // Delegate.Remove calls on null return null.
        foreach (Delegate d in obj.GetInvocationList())
        {
            // Entries bound to non-Lua methods give null here and are kept whatever match would
            // say.
            LuaDelegate target = d.Target as LuaDelegate;
            // Each matching array entry removes one occurrence, so a Lua delegate that was added
            // twice is removed twice.
            if (target != null && match(target))
                obj = Delegate.Remove(obj, d);
        }
        return obj;
    }

    /// <summary>
    /// Parameters match UnityEngine.Application.LogCallback: the message, the stack trace and the
    /// LogType. Call and CallWithSelf are instance methods, so a delegate bound to either has this
    /// object as its Target, which is how RemoveDelegate recovers func and self from a chain.
    /// </summary>
    public class UnityEngine_Application_LogCallback_Event : LuaDelegate
    {
        /// <summary>
        /// Hands func alone to the LuaDelegate base, with no self argument.
        /// </summary>
        public UnityEngine_Application_LogCallback_Event(LuaFunction func) : base(func)
        {
        }

        /// <summary>
        /// Also hands self to the base, and CallWithSelf places it before the other arguments.
        /// </summary>
        public UnityEngine_Application_LogCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        /// <summary>
        /// Forwards the three arguments in their order and gives the .NET caller nothing back,
        /// since the signature is void.
        /// </summary>
        public void Call(string param0, string param1, UnityEngine.LogType param2)
        {
            func.Call(param0, param1, param2);
        }

        /// <summary>
        /// Putting self first lets a Lua method written with colon syntax, as in function
        /// t:OnLog(msg, trace, kind), receive the table as its implicit self parameter.
        /// </summary>
        public void CallWithSelf(string param0, string param1, UnityEngine.LogType param2)
        {
            func.Call(self, param0, param1, param2);
        }
    }

    /// <summary>
    /// Takes the float sample array of AudioClip.PCMReaderCallback. The array reference goes to Lua
    /// as received, and no length check is made here.
    /// </summary>
    public class UnityEngine_AudioClip_PCMReaderCallback_Event : LuaDelegate
    {
        public UnityEngine_AudioClip_PCMReaderCallback_Event(LuaFunction func) : base(func)
        {
        }

        public UnityEngine_AudioClip_PCMReaderCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(float[] param0)
        {
            func.Call(param0);
        }

        /// <summary>
        /// With self, Lua sees (self, samples), so a colon-syntax method can read and fill the
        /// buffer.
        /// </summary>
        public void CallWithSelf(float[] param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Takes the single int position of AudioClip.PCMSetPositionCallback and returns nothing.
    /// </summary>
    public class UnityEngine_AudioClip_PCMSetPositionCallback_Event : LuaDelegate
    {
        public UnityEngine_AudioClip_PCMSetPositionCallback_Event(LuaFunction func) : base(func)
        {
        }

        public UnityEngine_AudioClip_PCMSetPositionCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(int param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(int param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Parameterless and void: Call runs func with no arguments, and CallWithSelf passes only self.
    /// </summary>
    public class Engine_OnActionDelegate_Event : LuaDelegate
    {
        public Engine_OnActionDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public Engine_OnActionDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// Forwards one string; with self, the Lua function receives (self, param0).
    /// </summary>
    public class Engine_LogCallBack_Event : LuaDelegate
    {
        public Engine_LogCallBack_Event(LuaFunction func) : base(func)
        {
        }

        public Engine_LogCallBack_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(string param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(string param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Same shape as System.Action, with no parameters and no result, so CallWithSelf hands Lua
    /// nothing but self.
    /// </summary>
    public class System_Action_Event : LuaDelegate
    {
        public System_Action_Event(LuaFunction func) : base(func)
        {
        }

        public System_Action_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// Same shape as System.Action&lt;GameObject&gt;; the GameObject reference passes to func as
    /// given.
    /// </summary>
    public class System_Action_UnityEngine_GameObject_Event : LuaDelegate
    {
        public System_Action_UnityEngine_GameObject_Event(LuaFunction func) : base(func)
        {
        }

        public System_Action_UnityEngine_GameObject_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.GameObject param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(UnityEngine.GameObject param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// First of the Event classes with a result. It takes a KeyCode and reads func's Lua return
    /// value back as a bool through Invoke&lt;bool&gt;.
    /// </summary>
    public class UICamera_GetKeyStateFunc_Event : LuaDelegate
    {
        public UICamera_GetKeyStateFunc_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_GetKeyStateFunc_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public bool Call(UnityEngine.KeyCode param0)
        {
            // Invoke<bool> is where the Lua value becomes the bool the delegate returns. The void
            // classes use Call instead and give nothing back.
            return func.Invoke<bool>(param0);
        }

        public bool CallWithSelf(UnityEngine.KeyCode param0)
        {
            return func.Invoke<bool>(self, param0);
        }
    }

    /// <summary>
    /// A string goes in and a float comes out: the argument is forwarded to Lua, and the result is
    /// read back through Invoke&lt;float&gt;.
    /// </summary>
    public class UICamera_GetAxisFunc_Event : LuaDelegate
    {
        public UICamera_GetAxisFunc_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_GetAxisFunc_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public float Call(string param0)
        {
            return func.Invoke<float>(param0);
        }

        public float CallWithSelf(string param0)
        {
            return func.Invoke<float>(self, param0);
        }
    }

    /// <summary>
    /// No parameters and a bool result, which is read from the Lua return value.
    /// </summary>
    public class UICamera_GetAnyKeyFunc_Event : LuaDelegate
    {
        public UICamera_GetAnyKeyFunc_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_GetAnyKeyFunc_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public bool Call()
        {
            return func.Invoke<bool>();
        }

        public bool CallWithSelf()
        {
            return func.Invoke<bool>(self);
        }
    }

    /// <summary>
    /// Takes an int and returns a UICamera.MouseOrTouch. Invoke reads the Lua result as that type.
    /// </summary>
    public class UICamera_GetMouseDelegate_Event : LuaDelegate
    {
        public UICamera_GetMouseDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_GetMouseDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public UICamera.MouseOrTouch Call(int param0)
        {
            return func.Invoke<UICamera.MouseOrTouch>(param0);
        }

        public UICamera.MouseOrTouch CallWithSelf(int param0)
        {
            return func.Invoke<UICamera.MouseOrTouch>(self, param0);
        }
    }

    /// <summary>
    /// Takes an int and a bool, in that order, and returns a UICamera.MouseOrTouch. With self, the
    /// Lua side sees (self, int, bool).
    /// </summary>
    public class UICamera_GetTouchDelegate_Event : LuaDelegate
    {
        public UICamera_GetTouchDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_GetTouchDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public UICamera.MouseOrTouch Call(int param0, bool param1)
        {
            return func.Invoke<UICamera.MouseOrTouch>(param0, param1);
        }

        public UICamera.MouseOrTouch CallWithSelf(int param0, bool param1)
        {
            return func.Invoke<UICamera.MouseOrTouch>(self, param0, param1);
        }
    }

    /// <summary>
    /// One int in and no result back.
    /// </summary>
    public class UICamera_RemoveTouchDelegate_Event : LuaDelegate
    {
        public UICamera_RemoveTouchDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_RemoveTouchDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(int param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(int param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Parameterless and void, like Engine_OnActionDelegate_Event but registered under a different
    /// delegate type, so it has its own class.
    /// </summary>
    public class UICamera_OnScreenResize_Event : LuaDelegate
    {
        public UICamera_OnScreenResize_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_OnScreenResize_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// Parameterless and void. Any values the Lua function returns are not passed back to the .NET
    /// caller.
    /// </summary>
    public class UICamera_OnCustomInput_Event : LuaDelegate
    {
        public UICamera_OnCustomInput_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_OnCustomInput_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// Parameterless and void. With self, the Lua function gets the table as its only argument.
    /// </summary>
    public class UICamera_OnSchemeChange_Event : LuaDelegate
    {
        public UICamera_OnSchemeChange_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_OnSchemeChange_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// Despite the Void in the type name, it does pass one GameObject; only the result is void.
    /// </summary>
    public class UICamera_VoidDelegate_Event : LuaDelegate
    {
        public UICamera_VoidDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_VoidDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.GameObject param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(UnityEngine.GameObject param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Passes a GameObject and a bool in that order, with no result.
    /// </summary>
    public class UICamera_BoolDelegate_Event : LuaDelegate
    {
        public UICamera_BoolDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_BoolDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.GameObject param0, bool param1)
        {
            func.Call(param0, param1);
        }

        public void CallWithSelf(UnityEngine.GameObject param0, bool param1)
        {
            func.Call(self, param0, param1);
        }
    }

    /// <summary>
    /// Passes a GameObject and a float in that order, with no result.
    /// </summary>
    public class UICamera_FloatDelegate_Event : LuaDelegate
    {
        public UICamera_FloatDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_FloatDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.GameObject param0, float param1)
        {
            func.Call(param0, param1);
        }

        public void CallWithSelf(UnityEngine.GameObject param0, float param1)
        {
            func.Call(self, param0, param1);
        }
    }

    /// <summary>
    /// Passes a GameObject and a Vector2. The Vector2 is a struct passed by value, so param1 is
    /// already a copy of the caller's value.
    /// </summary>
    public class UICamera_VectorDelegate_Event : LuaDelegate
    {
        public UICamera_VectorDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_VectorDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.GameObject param0, UnityEngine.Vector2 param1)
        {
            func.Call(param0, param1);
        }

        public void CallWithSelf(UnityEngine.GameObject param0, UnityEngine.Vector2 param1)
        {
            func.Call(self, param0, param1);
        }
    }

    /// <summary>
    /// Passes two GameObjects, keeping their order, with no result.
    /// </summary>
    public class UICamera_ObjectDelegate_Event : LuaDelegate
    {
        public UICamera_ObjectDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_ObjectDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.GameObject param0, UnityEngine.GameObject param1)
        {
            func.Call(param0, param1);
        }

        public void CallWithSelf(UnityEngine.GameObject param0, UnityEngine.GameObject param1)
        {
            func.Call(self, param0, param1);
        }
    }

    /// <summary>
    /// Passes a GameObject and a KeyCode in that order, with no result.
    /// </summary>
    public class UICamera_KeyCodeDelegate_Event : LuaDelegate
    {
        public UICamera_KeyCodeDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_KeyCodeDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.GameObject param0, UnityEngine.KeyCode param1)
        {
            func.Call(param0, param1);
        }

        public void CallWithSelf(UnityEngine.GameObject param0, UnityEngine.KeyCode param1)
        {
            func.Call(self, param0, param1);
        }
    }

    /// <summary>
    /// Takes only a Vector2 and returns nothing.
    /// </summary>
    public class UICamera_MoveDelegate_Event : LuaDelegate
    {
        public UICamera_MoveDelegate_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_MoveDelegate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.Vector2 param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(UnityEngine.Vector2 param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// No parameters; the Lua result is read back as an int through Invoke&lt;int&gt;.
    /// </summary>
    public class UICamera_GetTouchCountCallback_Event : LuaDelegate
    {
        public UICamera_GetTouchCountCallback_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_GetTouchCountCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public int Call()
        {
            return func.Invoke<int>();
        }

        public int CallWithSelf()
        {
            return func.Invoke<int>(self);
        }
    }

    /// <summary>
    /// Takes an int and returns a UICamera.Touch read from the Lua result.
    /// </summary>
    public class UICamera_GetTouchCallback_Event : LuaDelegate
    {
        public UICamera_GetTouchCallback_Event(LuaFunction func) : base(func)
        {
        }

        public UICamera_GetTouchCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public UICamera.Touch Call(int param0)
        {
            return func.Invoke<UICamera.Touch>(param0);
        }

        public UICamera.Touch CallWithSelf(int param0)
        {
            return func.Invoke<UICamera.Touch>(self, param0);
        }
    }

    /// <summary>
    /// A string goes in and a UnityEngine.TextAsset comes out, read from whatever the Lua function
    /// returns.
    /// </summary>
    public class Localization_LoadFunction_Event : LuaDelegate
    {
        public Localization_LoadFunction_Event(LuaFunction func) : base(func)
        {
        }

        public Localization_LoadFunction_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public UnityEngine.TextAsset Call(string param0)
        {
            return func.Invoke<UnityEngine.TextAsset>(param0);
        }

        public UnityEngine.TextAsset CallWithSelf(string param0)
        {
            return func.Invoke<UnityEngine.TextAsset>(self, param0);
        }
    }

    /// <summary>
    /// Parameterless and void.
    /// </summary>
    public class Localization_OnLocalizeNotification_Event : LuaDelegate
    {
        public Localization_OnLocalizeNotification_Event(LuaFunction func) : base(func)
        {
        }

        public Localization_OnLocalizeNotification_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// Parameterless and void; CallWithSelf passes only self.
    /// </summary>
    public class UIRect_OnAnchorFinishCallBack_Event : LuaDelegate
    {
        public UIRect_OnAnchorFinishCallBack_Event(LuaFunction func) : base(func)
        {
        }

        public UIRect_OnAnchorFinishCallBack_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// Parameterless and void.
    /// </summary>
    public class UIWidget_OnDimensionsChanged_Event : LuaDelegate
    {
        public UIWidget_OnDimensionsChanged_Event(LuaFunction func) : base(func)
        {
        }

        public UIWidget_OnDimensionsChanged_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// Takes five arguments: a UIWidget, an int and three lists of Vector3, Vector2 and Color. The
    /// lists are passed as the references received, with no copying in this method.
    /// </summary>
    public class UIWidget_OnPostFillCallback_Event : LuaDelegate
    {
        public UIWidget_OnPostFillCallback_Event(LuaFunction func) : base(func)
        {
        }

        public UIWidget_OnPostFillCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UIWidget param0, int param1, System.Collections.Generic.List<UnityEngine.Vector3> param2, System.Collections.Generic.List<UnityEngine.Vector2> param3, System.Collections.Generic.List<UnityEngine.Color> param4)
        {
            func.Call(param0, param1, param2, param3, param4);
        }

        public void CallWithSelf(UIWidget param0, int param1, System.Collections.Generic.List<UnityEngine.Vector3> param2, System.Collections.Generic.List<UnityEngine.Vector2> param3, System.Collections.Generic.List<UnityEngine.Color> param4)
        {
            // self is put in front of all five arguments, so a colon-syntax Lua method receives
            // them as its explicit parameters.
            func.Call(self, param0, param1, param2, param3, param4);
        }
    }

    /// <summary>
    /// Takes a Material and returns nothing.
    /// </summary>
    public class UIDrawCall_OnRenderCallback_Event : LuaDelegate
    {
        public UIDrawCall_OnRenderCallback_Event(LuaFunction func) : base(func)
        {
        }

        public UIDrawCall_OnRenderCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.Material param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(UnityEngine.Material param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Takes a Vector3 and returns a bool read from the Lua result.
    /// </summary>
    public class UIWidget_HitCheck_Event : LuaDelegate
    {
        public UIWidget_HitCheck_Event(LuaFunction func) : base(func)
        {
        }

        public UIWidget_HitCheck_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public bool Call(UnityEngine.Vector3 param0)
        {
            return func.Invoke<bool>(param0);
        }

        public bool CallWithSelf(UnityEngine.Vector3 param0)
        {
            return func.Invoke<bool>(self, param0);
        }
    }

    /// <summary>
    /// A string goes in and a string comes out, read from the Lua return value through
    /// Invoke&lt;string&gt;.
    /// </summary>
    public class UILabel_ModifierFunc_Event : LuaDelegate
    {
        public UILabel_ModifierFunc_Event(LuaFunction func) : base(func)
        {
        }

        public UILabel_ModifierFunc_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public string Call(string param0)
        {
            return func.Invoke<string>(param0);
        }

        public string CallWithSelf(string param0)
        {
            return func.Invoke<string>(self, param0);
        }
    }

    /// <summary>
    /// Takes the UIToggle passed by the caller and returns nothing.
    /// </summary>
    public class UIToggle_OnChengpam_Event : LuaDelegate
    {
        public UIToggle_OnChengpam_Event(LuaFunction func) : base(func)
        {
        }

        public UIToggle_OnChengpam_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UIToggle param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(UIToggle param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// A bool goes in and a bool comes out; the returned bool is whatever the Lua function yields,
    /// read through Invoke&lt;bool&gt;.
    /// </summary>
    public class UIToggle_Validate_Event : LuaDelegate
    {
        public UIToggle_Validate_Event(LuaFunction func) : base(func)
        {
        }

        public UIToggle_Validate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public bool Call(bool param0)
        {
            return func.Invoke<bool>(param0);
        }

        public bool CallWithSelf(bool param0)
        {
            return func.Invoke<bool>(self, param0);
        }
    }

    /// <summary>
    /// Parameterless and void.
    /// </summary>
    public class UIProgressBar_OnDragFinished_Event : LuaDelegate
    {
        public UIProgressBar_OnDragFinished_Event(LuaFunction func) : base(func)
        {
        }

        public UIProgressBar_OnDragFinished_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// Parameterless and void.
    /// </summary>
    public class UIGrid_OnReposition_Event : LuaDelegate
    {
        public UIGrid_OnReposition_Event(LuaFunction func) : base(func)
        {
        }

        public UIGrid_OnReposition_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// Same shape as System.Comparison&lt;Transform&gt;: two Transforms in, an int out. A sort
    /// reads a negative result as "param0 first", zero as equal and a positive result as "param1
    /// first", so a Lua function returning -1 for (a, b) places a before b.
    /// </summary>
    public class System_Comparison_UnityEngine_Transform_Event : LuaDelegate
    {
        public System_Comparison_UnityEngine_Transform_Event(LuaFunction func) : base(func)
        {
        }

        public System_Comparison_UnityEngine_Transform_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public int Call(UnityEngine.Transform param0, UnityEngine.Transform param1)
        {
            return func.Invoke<int>(param0, param1);
        }

        public int CallWithSelf(UnityEngine.Transform param0, UnityEngine.Transform param1)
        {
            // With self the Lua comparer gets (self, a, b), so the two Transforms are its second
            // and third arguments.
            return func.Invoke<int>(self, param0, param1);
        }
    }

    /// <summary>
    /// Takes a string, an int and a char, in that order, and returns a char read from the Lua
    /// result.
    /// </summary>
    public class UIInput_OnValidate_Event : LuaDelegate
    {
        public UIInput_OnValidate_Event(LuaFunction func) : base(func)
        {
        }

        public UIInput_OnValidate_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public char Call(string param0, int param1, char param2)
        {
            return func.Invoke<char>(param0, param1, param2);
        }

        public char CallWithSelf(string param0, int param1, char param2)
        {
            return func.Invoke<char>(self, param0, param1, param2);
        }
    }

    /// <summary>
    /// Parameterless and void.
    /// </summary>
    public class UIScrollView_OnDragNotification_Event : LuaDelegate
    {
        public UIScrollView_OnDragNotification_Event(LuaFunction func) : base(func)
        {
        }

        public UIScrollView_OnDragNotification_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// Parameterless and void; same body as UIGrid_OnReposition_Event, but it serves a different
    /// delegate type.
    /// </summary>
    public class UITable_OnReposition_Event : LuaDelegate
    {
        public UITable_OnReposition_Event(LuaFunction func) : base(func)
        {
        }

        public UITable_OnReposition_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// Takes a GameObject and two ints, in that order, and returns nothing.
    /// </summary>
    public class UIWrapContent_OnInitializeItem_Event : LuaDelegate
    {
        public UIWrapContent_OnInitializeItem_Event(LuaFunction func) : base(func)
        {
        }

        public UIWrapContent_OnInitializeItem_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.GameObject param0, int param1, int param2)
        {
            func.Call(param0, param1, param2);
        }

        public void CallWithSelf(UnityEngine.GameObject param0, int param1, int param2)
        {
            func.Call(self, param0, param1, param2);
        }
    }

    /// <summary>
    /// Parameterless and void.
    /// </summary>
    public class UIPanel_OnGeometryUpdated_Event : LuaDelegate
    {
        public UIPanel_OnGeometryUpdated_Event(LuaFunction func) : base(func)
        {
        }

        public UIPanel_OnGeometryUpdated_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// Takes the UIPanel passed by the caller and returns nothing.
    /// </summary>
    public class UIPanel_OnClippingMoved_Event : LuaDelegate
    {
        public UIPanel_OnClippingMoved_Event(LuaFunction func) : base(func)
        {
        }

        public UIPanel_OnClippingMoved_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UIPanel param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(UIPanel param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Takes a UIWidget and a Material and returns a Material read back from the Lua result.
    /// </summary>
    public class UIPanel_OnCreateMaterial_Event : LuaDelegate
    {
        public UIPanel_OnCreateMaterial_Event(LuaFunction func) : base(func)
        {
        }

        public UIPanel_OnCreateMaterial_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public UnityEngine.Material Call(UIWidget param0, UnityEngine.Material param1)
        {
            return func.Invoke<UnityEngine.Material>(param0, param1);
        }

        public UnityEngine.Material CallWithSelf(UIWidget param0, UnityEngine.Material param1)
        {
            return func.Invoke<UnityEngine.Material>(self, param0, param1);
        }
    }

    /// <summary>
    /// Takes a UIDrawCall, a MeshFilter and a MeshRenderer, in that order, and returns nothing.
    /// </summary>
    public class UIDrawCall_OnCreateDrawCall_Event : LuaDelegate
    {
        public UIDrawCall_OnCreateDrawCall_Event(LuaFunction func) : base(func)
        {
        }

        public UIDrawCall_OnCreateDrawCall_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UIDrawCall param0, UnityEngine.MeshFilter param1, UnityEngine.MeshRenderer param2)
        {
            func.Call(param0, param1, param2);
        }

        public void CallWithSelf(UIDrawCall param0, UnityEngine.MeshFilter param1, UnityEngine.MeshRenderer param2)
        {
            func.Call(self, param0, param1, param2);
        }
    }

    /// <summary>
    /// Same shape as System.Action&lt;int&gt;: one int and no result.
    /// </summary>
    public class System_Action_int_Event : LuaDelegate
    {
        public System_Action_int_Event(LuaFunction func) : base(func)
        {
        }

        public System_Action_int_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(int param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(int param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Same shape as System.Action&lt;float&gt;: one float and no result.
    /// </summary>
    public class System_Action_float_Event : LuaDelegate
    {
        public System_Action_float_Event(LuaFunction func) : base(func)
        {
        }

        public System_Action_float_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(float param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(float param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Parameterless and void.
    /// </summary>
    public class SpringPanel_OnFinished_Event : LuaDelegate
    {
        public SpringPanel_OnFinished_Event(LuaFunction func) : base(func)
        {
        }

        public SpringPanel_OnFinished_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// Takes a single GameObject and returns nothing.
    /// </summary>
    public class UICenterOnChild_OnCenterCallback_Event : LuaDelegate
    {
        public UICenterOnChild_OnCenterCallback_Event(LuaFunction func) : base(func)
        {
        }

        public UICenterOnChild_OnCenterCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.GameObject param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(UnityEngine.GameObject param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Takes a single string and returns nothing.
    /// </summary>
    public class MyUICenterOnChild_OnFinishedCallback_Event : LuaDelegate
    {
        public MyUICenterOnChild_OnFinishedCallback_Event(LuaFunction func) : base(func)
        {
        }

        public MyUICenterOnChild_OnFinishedCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(string param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(string param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Same parameter list as UICamera_BoolDelegate_Event, but System.Action&lt;GameObject,
    /// bool&gt; is a different delegate type with its own entry in dict.
    /// </summary>
    public class System_Action_UnityEngine_GameObject_bool_Event : LuaDelegate
    {
        public System_Action_UnityEngine_GameObject_bool_Event(LuaFunction func) : base(func)
        {
        }

        public System_Action_UnityEngine_GameObject_bool_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.GameObject param0, bool param1)
        {
            func.Call(param0, param1);
        }

        public void CallWithSelf(UnityEngine.GameObject param0, bool param1)
        {
            func.Call(self, param0, param1);
        }
    }

    /// <summary>
    /// Parameterless and void, like DOTween's TweenCallback.
    /// </summary>
    public class DG_Tweening_TweenCallback_Event : LuaDelegate
    {
        public DG_Tweening_TweenCallback_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_TweenCallback_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// DOTween getter shape: no arguments, and the current value is read from the Lua result as a
    /// float.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_float_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_float_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_float_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public System.Single Call()
        {
            return func.Invoke<System.Single>();
        }

        public System.Single CallWithSelf()
        {
            return func.Invoke<System.Single>(self);
        }
    }

    /// <summary>
    /// DOTween setter shape: the new float value is forwarded to Lua, and nothing comes back.
    /// </summary>
    public class DG_Tweening_Core_DOSetter_float_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_float_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_float_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(System.Single param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(System.Single param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Getter for double: no arguments, and the result is read as a double.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_double_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_double_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_double_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public System.Double Call()
        {
            return func.Invoke<System.Double>();
        }

        public System.Double CallWithSelf()
        {
            return func.Invoke<System.Double>(self);
        }
    }

    /// <summary>
    /// Setter for double: the value is forwarded to Lua as given.
    /// </summary>
    public class DG_Tweening_Core_DOSetter_double_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_double_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_double_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(System.Double param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(System.Double param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Getter for int: the Lua result is read back through Invoke&lt;System.Int32&gt;.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_int_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_int_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_int_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public System.Int32 Call()
        {
            return func.Invoke<System.Int32>();
        }

        public System.Int32 CallWithSelf()
        {
            return func.Invoke<System.Int32>(self);
        }
    }

    /// <summary>
    /// Setter for int: one int is forwarded, and there is no result.
    /// </summary>
    public class DG_Tweening_Core_DOSetter_int_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_int_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_int_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(System.Int32 param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(System.Int32 param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Getter for uint: the Lua result is read back through Invoke&lt;System.UInt32&gt;.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_uint_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_uint_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_uint_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public System.UInt32 Call()
        {
            return func.Invoke<System.UInt32>();
        }

        public System.UInt32 CallWithSelf()
        {
            return func.Invoke<System.UInt32>(self);
        }
    }

    /// <summary>
    /// Setter for uint: one uint is forwarded, and there is no result.
    /// </summary>
    public class DG_Tweening_Core_DOSetter_uint_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_uint_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_uint_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(uint param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(uint param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Getter for long: the Lua result is read back as a long.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_long_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_long_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_long_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public long Call()
        {
            return func.Invoke<long>();
        }

        public long CallWithSelf()
        {
            return func.Invoke<long>(self);
        }
    }

    /// <summary>
    /// Setter for long: one long is forwarded, and there is no result.
    /// </summary>
    public class DG_Tweening_Core_DOSetter_long_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_long_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_long_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(long param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(long param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Getter for ulong: the Lua result is read back as a ulong.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_ulong_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_ulong_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_ulong_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public ulong Call()
        {
            return func.Invoke<ulong>();
        }

        public ulong CallWithSelf()
        {
            return func.Invoke<ulong>(self);
        }
    }

    /// <summary>
    /// Setter for ulong: one ulong is forwarded, and there is no result.
    /// </summary>
    public class DG_Tweening_Core_DOSetter_ulong_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_ulong_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_ulong_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(ulong param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(ulong param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Getter for string: the Lua result is read back through Invoke&lt;string&gt;.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_string_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_string_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_string_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public string Call()
        {
            return func.Invoke<string>();
        }

        public string CallWithSelf()
        {
            return func.Invoke<string>(self);
        }
    }

    /// <summary>
    /// Setter for string: the string is forwarded to Lua as given.
    /// </summary>
    public class DG_Tweening_Core_DOSetter_string_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_string_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_string_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(string param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(string param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Getter for Vector2: the Lua result is read back as a Vector2 struct.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public UnityEngine.Vector2 Call()
        {
            return func.Invoke<UnityEngine.Vector2>();
        }

        public UnityEngine.Vector2 CallWithSelf()
        {
            return func.Invoke<UnityEngine.Vector2>(self);
        }
    }

    /// <summary>
    /// Setter for Vector2: the struct arrives by value and is forwarded to Lua.
    /// </summary>
    public class DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.Vector2 param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(UnityEngine.Vector2 param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Getter for Vector3: the Lua result is read back as a Vector3.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public UnityEngine.Vector3 Call()
        {
            return func.Invoke<UnityEngine.Vector3>();
        }

        public UnityEngine.Vector3 CallWithSelf()
        {
            return func.Invoke<UnityEngine.Vector3>(self);
        }
    }

    /// <summary>
    /// Setter for Vector3: one Vector3 is forwarded, and there is no result.
    /// </summary>
    public class DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.Vector3 param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(UnityEngine.Vector3 param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Getter for Vector4: the Lua result is read back as a Vector4.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public UnityEngine.Vector4 Call()
        {
            return func.Invoke<UnityEngine.Vector4>();
        }

        public UnityEngine.Vector4 CallWithSelf()
        {
            return func.Invoke<UnityEngine.Vector4>(self);
        }
    }

    /// <summary>
    /// Setter for Vector4: one Vector4 is forwarded, and there is no result.
    /// </summary>
    public class DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.Vector4 param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(UnityEngine.Vector4 param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Getter for Quaternion: the Lua result is read back as a Quaternion.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public UnityEngine.Quaternion Call()
        {
            return func.Invoke<UnityEngine.Quaternion>();
        }

        public UnityEngine.Quaternion CallWithSelf()
        {
            return func.Invoke<UnityEngine.Quaternion>(self);
        }
    }

    /// <summary>
    /// Setter for Quaternion: one Quaternion is forwarded, and there is no result.
    /// </summary>
    public class DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.Quaternion param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(UnityEngine.Quaternion param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Getter for Color: the Lua result is read back as a Color.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_UnityEngine_Color_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public UnityEngine.Color Call()
        {
            return func.Invoke<UnityEngine.Color>();
        }

        public UnityEngine.Color CallWithSelf()
        {
            return func.Invoke<UnityEngine.Color>(self);
        }
    }

    /// <summary>
    /// Setter for Color: one Color is forwarded, and there is no result.
    /// </summary>
    public class DG_Tweening_Core_DOSetter_UnityEngine_Color_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.Color param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(UnityEngine.Color param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Getter for Rect: the Lua result is read back as a Rect.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public UnityEngine.Rect Call()
        {
            return func.Invoke<UnityEngine.Rect>();
        }

        public UnityEngine.Rect CallWithSelf()
        {
            return func.Invoke<UnityEngine.Rect>(self);
        }
    }

    /// <summary>
    /// Setter for Rect: one Rect is forwarded, and there is no result.
    /// </summary>
    public class DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.Rect param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(UnityEngine.Rect param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Getter for RectOffset, which is a class rather than a struct, so the Lua result comes back
    /// as a reference.
    /// </summary>
    public class DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public UnityEngine.RectOffset Call()
        {
            return func.Invoke<UnityEngine.RectOffset>();
        }

        public UnityEngine.RectOffset CallWithSelf()
        {
            return func.Invoke<UnityEngine.RectOffset>(self);
        }
    }

    /// <summary>
    /// Setter for RectOffset: the reference received is forwarded to Lua without copying.
    /// </summary>
    public class DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event : LuaDelegate
    {
        public DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(LuaFunction func) : base(func)
        {
        }

        public DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call(UnityEngine.RectOffset param0)
        {
            func.Call(param0);
        }

        public void CallWithSelf(UnityEngine.RectOffset param0)
        {
            func.Call(self, param0);
        }
    }

    /// <summary>
    /// Parameterless and void; CallWithSelf passes only self.
    /// </summary>
    public class CameraPathBezierAnimator_AnimationStartedEventHandler_Event : LuaDelegate
    {
        public CameraPathBezierAnimator_AnimationStartedEventHandler_Event(LuaFunction func) : base(func)
        {
        }

        public CameraPathBezierAnimator_AnimationStartedEventHandler_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }

    /// <summary>
    /// Parameterless and void, with the same body as the AnimationStartedEventHandler class above
    /// but serving a different delegate type.
    /// </summary>
    public class CameraPathBezierAnimator_AnimationPausedEventHandler_Event : LuaDelegate
    {
        public CameraPathBezierAnimator_AnimationPausedEventHandler_Event(LuaFunction func) : base(func)
        {
        }

        public CameraPathBezierAnimator_AnimationPausedEventHandler_Event(LuaFunction func, LuaTable self) : base(func, self)
        {
        }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.Call(self);
        }
    }
}
