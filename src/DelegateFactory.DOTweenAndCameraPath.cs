public static partial class DelegateFactory
{
    /// <summary>
    /// Wraps a Lua function as a DOTween setter for uint values and returns it as System.Delegate,
    /// so a caller must cast it back to DOSetter&lt;uint&gt;. Each call allocates a new wrapper and
    /// a new delegate; nothing is cached here, so two calls with the same func give two distinct
    /// delegates.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOSetter_uint(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        // A null func gives a setter that discards its value instead of null, so a tween can still
        // call it on every update without a null check. self and flag are ignored on this path.
        if (func == null)
        {
            return new DG.Tweening.Core.DOSetter<uint>((uint param0) =>
            {
                return;
            });
        }
        else if (!flag)
        {
            // When flag is false the wrapper gets only func, and the delegate binds Call, so any
            // self passed in is dropped.
            DelegateFactory.DG_Tweening_Core_DOSetter_uint_Event targetFunc = new DG_Tweening_Core_DOSetter_uint_Event(func);
            DG.Tweening.Core.DOSetter<uint> result = new DG.Tweening.Core.DOSetter<uint>(targetFunc.Call);
            // result.Method exists only after the delegate has been built, so this assignment has
            // to follow the constructor. It stores on the wrapper the MethodInfo of the method
            // just bound, here Call.
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            // When flag is true, self is handed to the wrapper as well and CallWithSelf is bound
            // instead of Call. The branch choice depends only on flag, not on whether self is
            // null.
            DelegateFactory.DG_Tweening_Core_DOSetter_uint_Event targetFunc = new DG_Tweening_Core_DOSetter_uint_Event(func, self);
            DG.Tweening.Core.DOSetter<uint> result = new DG.Tweening.Core.DOSetter<uint>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// DOTween reads a getter to learn a property's current value, for example the start value of a
    /// tween. This one gets its long value from the Lua function, chosen through the same three-way
    /// branch on func and flag as the setters.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOGetter_long(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        // Without a func the getter always reports 0L, so a tween built from it starts as if the
        // property were zero.
        if (func == null)
        {
            return new DG.Tweening.Core.DOGetter<long>(() =>
            {
                return default(long);
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_long_Event targetFunc = new DG_Tweening_Core_DOGetter_long_Event(func);
            DG.Tweening.Core.DOGetter<long> result = new DG.Tweening.Core.DOGetter<long>(targetFunc.Call);
            // The MethodInfo recorded here is that of Call, because that is what result was bound
            // to on the line above.
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_long_Event targetFunc = new DG_Tweening_Core_DOGetter_long_Event(func, self);
            DG.Tweening.Core.DOGetter<long> result = new DG.Tweening.Core.DOGetter<long>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Setter for long values. Each value DOTween computes is passed on to the Lua function, or
    /// discarded when func is null.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOSetter_long(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            return new DG.Tweening.Core.DOSetter<long>((long param0) =>
            {
                return;
            });
        }
        else if (!flag)
        {
            // Single-argument form: only func is kept and the delegate targets Call.
            DelegateFactory.DG_Tweening_Core_DOSetter_long_Event targetFunc = new DG_Tweening_Core_DOSetter_long_Event(func);
            DG.Tweening.Core.DOSetter<long> result = new DG.Tweening.Core.DOSetter<long>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            // Two-argument form: func and self are both kept and the delegate targets
            // CallWithSelf, whose MethodInfo is then stored on the wrapper.
            DelegateFactory.DG_Tweening_Core_DOSetter_long_Event targetFunc = new DG_Tweening_Core_DOSetter_long_Event(func, self);
            DG.Tweening.Core.DOSetter<long> result = new DG.Tweening.Core.DOSetter<long>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Getter for ulong values. The structure matches the long getter; only the value type and the
    /// wrapper class change.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOGetter_ulong(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // A null func yields a getter returning 0UL on every call.
            return new DG.Tweening.Core.DOGetter<ulong>(() =>
            {
                return default(ulong);
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_ulong_Event targetFunc = new DG_Tweening_Core_DOGetter_ulong_Event(func);
            DG.Tweening.Core.DOGetter<ulong> result = new DG.Tweening.Core.DOGetter<ulong>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            // With flag set, the wrapper built here holds self next to func before CallWithSelf is
            // bound.
            DelegateFactory.DG_Tweening_Core_DOGetter_ulong_Event targetFunc = new DG_Tweening_Core_DOGetter_ulong_Event(func, self);
            DG.Tweening.Core.DOGetter<ulong> result = new DG.Tweening.Core.DOGetter<ulong>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Setter for ulong values. The delegate is created before method is read from it, and the same
    /// order holds in every branch of every method in this class.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOSetter_ulong(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The no-op lambda keeps the DOSetter<ulong> signature, taking one ulong, so it can be
            // used wherever a real setter is expected.
            return new DG.Tweening.Core.DOSetter<ulong>((ulong param0) =>
            {
                return;
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_ulong_Event targetFunc = new DG_Tweening_Core_DOSetter_ulong_Event(func);
            DG.Tweening.Core.DOSetter<ulong> result = new DG.Tweening.Core.DOSetter<ulong>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_ulong_Event targetFunc = new DG_Tweening_Core_DOSetter_ulong_Event(func, self);
            DG.Tweening.Core.DOSetter<ulong> result = new DG.Tweening.Core.DOSetter<ulong>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Getter for string values. string is a reference type, so the fallback below differs in kind
    /// from the numeric getters.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOGetter_string(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // With no func the getter returns null, not an empty string, so code reading the value
            // must allow for null.
            return new DG.Tweening.Core.DOGetter<string>(() =>
            {
                return default(string);
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_string_Event targetFunc = new DG_Tweening_Core_DOGetter_string_Event(func);
            DG.Tweening.Core.DOGetter<string> result = new DG.Tweening.Core.DOGetter<string>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            // self is stored on the wrapper only on this path; the flag-false path builds the same
            // wrapper class from func alone.
            DelegateFactory.DG_Tweening_Core_DOGetter_string_Event targetFunc = new DG_Tweening_Core_DOGetter_string_Event(func, self);
            DG.Tweening.Core.DOGetter<string> result = new DG.Tweening.Core.DOGetter<string>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Setter for string values. A null string produced by a tween reaches the Lua function
    /// unchanged, since nothing here inspects the argument.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOSetter_string(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The placeholder ignores whatever string it receives.
            return new DG.Tweening.Core.DOSetter<string>((string param0) =>
            {
                return;
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_string_Event targetFunc = new DG_Tweening_Core_DOSetter_string_Event(func);
            DG.Tweening.Core.DOSetter<string> result = new DG.Tweening.Core.DOSetter<string>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_string_Event targetFunc = new DG_Tweening_Core_DOSetter_string_Event(func, self);
            DG.Tweening.Core.DOSetter<string> result = new DG.Tweening.Core.DOSetter<string>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Getter for UnityEngine.Vector2, a struct, so the fallback below is a value rather than null.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOGetter_UnityEngine_Vector2(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // default(Vector2) is (0, 0), so a missing func makes the tween's start value the
            // origin.
            return new DG.Tweening.Core.DOGetter<UnityEngine.Vector2>(() =>
            {
                return default(UnityEngine.Vector2);
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event targetFunc = new DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Vector2> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector2>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            // CallWithSelf is bound here, and its MethodInfo rather than Call's ends up in
            // targetFunc.method.
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event targetFunc = new DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.Vector2> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector2>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Setter for UnityEngine.Vector2. Each component the tween computes reaches Lua in one call,
    /// as a whole Vector2.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOSetter_UnityEngine_Vector2(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            return new DG.Tweening.Core.DOSetter<UnityEngine.Vector2>((UnityEngine.Vector2 param0) =>
            {
                return;
            });
        }
        else if (!flag)
        {
            // Without flag, the wrapper and delegate pair is built from func only.
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event targetFunc = new DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector2> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector2>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event targetFunc = new DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector2> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector2>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Getter for UnityEngine.Vector3. default(Vector3) is (0, 0, 0), returned when func is null.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOGetter_UnityEngine_Vector3(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            return new DG.Tweening.Core.DOGetter<UnityEngine.Vector3>(() =>
            {
                return default(UnityEngine.Vector3);
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event targetFunc = new DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Vector3> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector3>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            // flag decides the branch, so passing a non-null self with flag false still takes the
            // Call path above.
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event targetFunc = new DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.Vector3> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector3>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Setter for UnityEngine.Vector3. The three paths are no-op, Call, and CallWithSelf, in that
    /// order of checks.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOSetter_UnityEngine_Vector3(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // func is checked before flag, so a null func always wins and produces this discarding
            // setter whatever flag holds.
            return new DG.Tweening.Core.DOSetter<UnityEngine.Vector3>((UnityEngine.Vector3 param0) =>
            {
                return;
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event targetFunc = new DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector3> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector3>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event targetFunc = new DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector3> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector3>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Getter for UnityEngine.Vector4. A null func makes it return (0, 0, 0, 0).
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOGetter_UnityEngine_Vector4(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            return new DG.Tweening.Core.DOGetter<UnityEngine.Vector4>(() =>
            {
                return default(UnityEngine.Vector4);
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event targetFunc = new DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Vector4> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector4>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event targetFunc = new DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(func, self);
            // The Vector4 wrapper built with self is bound through CallWithSelf, and the resulting
            // MethodInfo is written back to it.
            DG.Tweening.Core.DOGetter<UnityEngine.Vector4> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector4>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Setter for UnityEngine.Vector4. This is the same pattern as the other setters, specialised
    /// to four-component vectors.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOSetter_UnityEngine_Vector4(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The discarding lambda takes the Vector4 parameter only to match the
            // DOSetter<Vector4> signature.
            return new DG.Tweening.Core.DOSetter<UnityEngine.Vector4>((UnityEngine.Vector4 param0) =>
            {
                return;
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event targetFunc = new DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector4> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector4>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event targetFunc = new DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Vector4> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector4>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Getter for UnityEngine.Quaternion.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // default(Quaternion) has all four components zero. That is not the identity rotation,
            // which is (0, 0, 0, 1), so a tween reading this fallback starts from a degenerate
            // rotation.
            return new DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>(() =>
            {
                return default(UnityEngine.Quaternion);
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event targetFunc = new DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> result = new DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            // Both func and self go into the Quaternion wrapper on this path.
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event targetFunc = new DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> result = new DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Setter for UnityEngine.Quaternion. Rotations computed by the tween are passed through
    /// without normalisation here.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            return new DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>((UnityEngine.Quaternion param0) =>
            {
                return;
            });
        }
        else if (!flag)
        {
            // The plain-call variant binds Call and keeps no reference to self.
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event targetFunc = new DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> result = new DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event targetFunc = new DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> result = new DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Getter for UnityEngine.Color.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOGetter_UnityEngine_Color(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // default(Color) is (0, 0, 0, 0), which is transparent black, so a fade tween using
            // this fallback starts fully transparent.
            return new DG.Tweening.Core.DOGetter<UnityEngine.Color>(() =>
            {
                return default(UnityEngine.Color);
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Color_Event targetFunc = new DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Color> result = new DG.Tweening.Core.DOGetter<UnityEngine.Color>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            // flag true means the wrapper is built with self and CallWithSelf becomes the delegate
            // target.
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Color_Event targetFunc = new DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.Color> result = new DG.Tweening.Core.DOGetter<UnityEngine.Color>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Setter for UnityEngine.Color. Every interpolated color is forwarded to Lua, or dropped when
    /// func is null.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOSetter_UnityEngine_Color(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            return new DG.Tweening.Core.DOSetter<UnityEngine.Color>((UnityEngine.Color param0) =>
            {
                return;
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Color_Event targetFunc = new DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Color> result = new DG.Tweening.Core.DOSetter<UnityEngine.Color>(targetFunc.Call);
            // This stores Call's MethodInfo, taken from the delegate built on the line above.
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Color_Event targetFunc = new DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.Color> result = new DG.Tweening.Core.DOSetter<UnityEngine.Color>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Getter for UnityEngine.Rect. Its fallback is default(Rect), which has zero position, width
    /// and height.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOGetter_UnityEngine_Rect(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            return new DG.Tweening.Core.DOGetter<UnityEngine.Rect>(() =>
            {
                return default(UnityEngine.Rect);
            });
        }
        else if (!flag)
        {
            // The flag-false path wraps func alone and binds Call.
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event targetFunc = new DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.Rect> result = new DG.Tweening.Core.DOGetter<UnityEngine.Rect>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event targetFunc = new DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.Rect> result = new DG.Tweening.Core.DOGetter<UnityEngine.Rect>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Setter for UnityEngine.Rect. The returned object still has to be cast from System.Delegate
    /// to DOSetter&lt;Rect&gt; by the caller.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOSetter_UnityEngine_Rect(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            return new DG.Tweening.Core.DOSetter<UnityEngine.Rect>((UnityEngine.Rect param0) =>
            {
                return;
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event targetFunc = new DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.Rect> result = new DG.Tweening.Core.DOSetter<UnityEngine.Rect>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event targetFunc = new DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(func, self);
            // CallWithSelf is bound on the wrapper that also carries self.
            DG.Tweening.Core.DOSetter<UnityEngine.Rect> result = new DG.Tweening.Core.DOSetter<UnityEngine.Rect>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Getter for UnityEngine.RectOffset. RectOffset is a class, unlike the struct types above, so
    /// the fallback getter returns a null reference.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            return new DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>(() =>
            {
                // Callers reading this fallback get null and must not dereference it as an offset.
                return default(UnityEngine.RectOffset);
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event targetFunc = new DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(func);
            DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> result = new DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            // The self-carrying wrapper is created first, because the delegate needs its
            // CallWithSelf method as a target.
            DelegateFactory.DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event targetFunc = new DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(func, self);
            DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> result = new DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Setter for UnityEngine.RectOffset. The object reference the tween supplies is handed to Lua
    /// as is.
    /// </summary>
    public static System.Delegate DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            return new DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>((UnityEngine.RectOffset param0) =>
            {
                return;
            });
        }
        else if (!flag)
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event targetFunc = new DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(func);
            DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> result = new DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>(targetFunc.Call);
            // As in every branch here, method is set only after result exists, because it is read
            // from result.Method.
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            DelegateFactory.DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event targetFunc = new DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(func, self);
            DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> result = new DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Wraps a Lua function as a CameraPathBezierAnimator.AnimationStartedEventHandler. That
    /// delegate takes no arguments and returns nothing, so the fallback below is an empty
    /// parameterless lambda.
    /// </summary>
    public static System.Delegate CameraPathBezierAnimator_AnimationStartedEventHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // With no func, raising the started event through this handler does nothing.
            return new CameraPathBezierAnimator.AnimationStartedEventHandler(() =>
            {
                return;
            });
        }
        else if (!flag)
        {
            CameraPathBezierAnimator_AnimationStartedEventHandler_Event targetFunc = new CameraPathBezierAnimator_AnimationStartedEventHandler_Event(func);
            CameraPathBezierAnimator.AnimationStartedEventHandler result = new CameraPathBezierAnimator.AnimationStartedEventHandler(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            // With flag set, the handler's wrapper holds self too and the delegate is bound to
            // CallWithSelf.
            CameraPathBezierAnimator_AnimationStartedEventHandler_Event targetFunc = new CameraPathBezierAnimator_AnimationStartedEventHandler_Event(func, self);
            CameraPathBezierAnimator.AnimationStartedEventHandler result = new CameraPathBezierAnimator.AnimationStartedEventHandler(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
    /// <summary>
    /// Wraps a Lua function as a CameraPathBezierAnimator.AnimationPausedEventHandler, using the
    /// same null, flag-false and flag-true branches as the started handler.
    /// </summary>
    public static System.Delegate CameraPathBezierAnimator_AnimationPausedEventHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // A null func makes the paused handler an empty lambda, so it can be subscribed and
            // invoked safely without Lua behind it.
            return new CameraPathBezierAnimator.AnimationPausedEventHandler(() =>
            {
                return;
            });
        }
        else if (!flag)
        {
            CameraPathBezierAnimator_AnimationPausedEventHandler_Event targetFunc = new CameraPathBezierAnimator_AnimationPausedEventHandler_Event(func);
            CameraPathBezierAnimator.AnimationPausedEventHandler result = new CameraPathBezierAnimator.AnimationPausedEventHandler(targetFunc.Call);
            targetFunc.method = result.Method;
            return result;
        }
        else
        {
            // This branch keeps self on the wrapper; the flag-false branch above creates the
            // wrapper from func only and binds Call.
            CameraPathBezierAnimator_AnimationPausedEventHandler_Event targetFunc = new CameraPathBezierAnimator_AnimationPausedEventHandler_Event(func, self);
            CameraPathBezierAnimator.AnimationPausedEventHandler result = new CameraPathBezierAnimator.AnimationPausedEventHandler(targetFunc.CallWithSelf);
            targetFunc.method = result.Method;
            return result;
        }
    }
}
