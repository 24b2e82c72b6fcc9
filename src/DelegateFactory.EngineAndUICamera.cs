/*
 * Turns a Lua function into a typed CLR delegate for each callback type listed here, and every
 * method follows the same three-way pattern. A null func yields a delegate with an empty body that
 * ignores its arguments and, for types with a result, returns that type's default value. Otherwise
 * a new per-type _Event wrapper is built around func. The delegate is bound to the wrapper's Call
 * when flag is false, or to CallWithSelf, with self also handed to the wrapper, when flag is true.
 * The bound method's MethodInfo is stored on the wrapper, and the delegate is returned as
 * System.Delegate, so callers must cast it to the concrete type.
 */
using System;
using System.Collections.Generic;

public static partial class DelegateFactory {
	/// <summary>
	/// Builds an Application.LogCallback, which takes two strings and a LogType, from func. This is
	/// the same delegate type Engine.Awake registers its HandleLog with. self is read only on the
	/// flag branch, so it may be null when flag is false.
	/// </summary>
	static public System.Delegate UnityEngine_Application_LogCallback(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		// With no Lua function, hand back a do-nothing delegate rather than null, so invoking the
		// result never throws a null reference and simply discards the message.
		if (func == null)
		{
			UnityEngine.Application.LogCallback dele = (string param0, string param1, UnityEngine.LogType param2) =>
			{
			};
			return dele;
		}

		// flag picks the calling form. False binds Call on a wrapper built from func alone. True
		// binds CallWithSelf on a wrapper that also holds self.
		if (!flag)
		{
			UnityEngine_Application_LogCallback_Event target = new UnityEngine_Application_LogCallback_Event(func);
			UnityEngine.Application.LogCallback dele = new UnityEngine.Application.LogCallback(target.Call);
			// Store the MethodInfo the delegate is bound to, here target.Call, in the wrapper's
			// method field before the delegate leaves this method.
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UnityEngine_Application_LogCallback_Event target = new UnityEngine_Application_LogCallback_Event(func, self);
			UnityEngine.Application.LogCallback dele = new UnityEngine.Application.LogCallback(target.CallWithSelf);
			// Same as the Call branch, except that the stored MethodInfo is CallWithSelf.
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// PCMReaderCallback receives a float[]. The null-func version never writes to it, so the array
	/// keeps whatever values it already held.
	/// </summary>
	static public System.Delegate UnityEngine_AudioClip_PCMReaderCallback(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UnityEngine.AudioClip.PCMReaderCallback dele = (float[] param0) =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UnityEngine_AudioClip_PCMReaderCallback_Event target = new UnityEngine_AudioClip_PCMReaderCallback_Event(func);
			UnityEngine.AudioClip.PCMReaderCallback dele = new UnityEngine.AudioClip.PCMReaderCallback(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UnityEngine_AudioClip_PCMReaderCallback_Event target = new UnityEngine_AudioClip_PCMReaderCallback_Event(func, self);
			UnityEngine.AudioClip.PCMReaderCallback dele = new UnityEngine.AudioClip.PCMReaderCallback(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// PCMSetPositionCallback takes a single int and returns nothing. With no func, the value is
	/// ignored.
	/// </summary>
	static public System.Delegate UnityEngine_AudioClip_PCMSetPositionCallback(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UnityEngine.AudioClip.PCMSetPositionCallback dele = (int param0) =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UnityEngine_AudioClip_PCMSetPositionCallback_Event target = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func);
			UnityEngine.AudioClip.PCMSetPositionCallback dele = new UnityEngine.AudioClip.PCMSetPositionCallback(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UnityEngine_AudioClip_PCMSetPositionCallback_Event target = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func, self);
			UnityEngine.AudioClip.PCMSetPositionCallback dele = new UnityEngine.AudioClip.PCMSetPositionCallback(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// Wraps Engine.OnActionDelegate, the parameterless void type that Engine.AddPauseDelegate and
	/// AddResumeDelegate accept and that OnApplicationPause invokes. A null-func delegate added
	/// there runs harmlessly on each pause or resume.
	/// </summary>
	static public System.Delegate Engine_OnActionDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			Engine.OnActionDelegate dele = () =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			Engine_OnActionDelegate_Event target = new Engine_OnActionDelegate_Event(func);
			Engine.OnActionDelegate dele = new Engine.OnActionDelegate(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			Engine_OnActionDelegate_Event target = new Engine_OnActionDelegate_Event(func, self);
			Engine.OnActionDelegate dele = new Engine.OnActionDelegate(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// Engine.LogCallBack takes the formatted error text built in Engine.HandleLog. If the
	/// null-func delegate is assigned to Engine.logCallBack, the null check there passes and the
	/// text is silently dropped.
	/// </summary>
	static public System.Delegate Engine_LogCallBack(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			Engine.LogCallBack dele = (string param0) =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			Engine_LogCallBack_Event target = new Engine_LogCallBack_Event(func);
			Engine.LogCallBack dele = new Engine.LogCallBack(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			Engine_LogCallBack_Event target = new Engine_LogCallBack_Event(func, self);
			Engine.LogCallBack dele = new Engine.LogCallBack(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// Plain System.Action with no arguments and no result. Apart from the delegate and wrapper
	/// types, the pattern is identical to the methods above.
	/// </summary>
	static public System.Delegate System_Action(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			System.Action dele = () =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			System_Action_Event target = new System_Action_Event(func);
			System.Action dele = new System.Action(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			System_Action_Event target = new System_Action_Event(func, self);
			System.Action dele = new System.Action(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// Action&lt;GameObject&gt;. The null-func version ignores its GameObject argument, which may
	/// itself be null.
	/// </summary>
	static public System.Delegate System_Action_UnityEngine_GameObject(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			System.Action<UnityEngine.GameObject> dele = (UnityEngine.GameObject param0) =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			System_Action_UnityEngine_GameObject_Event target = new System_Action_UnityEngine_GameObject_Event(func);
			System.Action<UnityEngine.GameObject> dele = new System.Action<UnityEngine.GameObject>(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			System_Action_UnityEngine_GameObject_Event target = new System_Action_UnityEngine_GameObject_Event(func, self);
			System.Action<UnityEngine.GameObject> dele = new System.Action<UnityEngine.GameObject>(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// GetKeyStateFunc maps a KeyCode to a bool. With no func, every key reads as not pressed; for
	/// example, KeyCode.Space gives false.
	/// </summary>
	static public System.Delegate UICamera_GetKeyStateFunc(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The lambda has to return a value to match the delegate's bool result.
			// default(System.Boolean) is false.
			UICamera.GetKeyStateFunc dele = (UnityEngine.KeyCode param0) =>
			{
				return default(System.Boolean);
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_GetKeyStateFunc_Event target = new UICamera_GetKeyStateFunc_Event(func);
			UICamera.GetKeyStateFunc dele = new UICamera.GetKeyStateFunc(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_GetKeyStateFunc_Event target = new UICamera_GetKeyStateFunc_Event(func, self);
			UICamera.GetKeyStateFunc dele = new UICamera.GetKeyStateFunc(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// GetAxisFunc maps a string to a float. With no func, every name reads as 0f.
	/// </summary>
	static public System.Delegate UICamera_GetAxisFunc(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.GetAxisFunc dele = (string param0) =>
			{
				return default(System.Single);
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_GetAxisFunc_Event target = new UICamera_GetAxisFunc_Event(func);
			UICamera.GetAxisFunc dele = new UICamera.GetAxisFunc(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_GetAxisFunc_Event target = new UICamera_GetAxisFunc_Event(func, self);
			UICamera.GetAxisFunc dele = new UICamera.GetAxisFunc(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// GetAnyKeyFunc takes no arguments and returns a bool. The null-func version returns false on
	/// every call.
	/// </summary>
	static public System.Delegate UICamera_GetAnyKeyFunc(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.GetAnyKeyFunc dele = () =>
			{
				return default(System.Boolean);
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_GetAnyKeyFunc_Event target = new UICamera_GetAnyKeyFunc_Event(func);
			UICamera.GetAnyKeyFunc dele = new UICamera.GetAnyKeyFunc(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_GetAnyKeyFunc_Event target = new UICamera_GetAnyKeyFunc_Event(func, self);
			UICamera.GetAnyKeyFunc dele = new UICamera.GetAnyKeyFunc(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// GetMouseDelegate takes an int and returns a UICamera.MouseOrTouch. The null-func version
	/// returns default(UICamera.MouseOrTouch) for any value.
	/// </summary>
	static public System.Delegate UICamera_GetMouseDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.GetMouseDelegate dele = (int param0) =>
			{
				return default(UICamera.MouseOrTouch);
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_GetMouseDelegate_Event target = new UICamera_GetMouseDelegate_Event(func);
			UICamera.GetMouseDelegate dele = new UICamera.GetMouseDelegate(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_GetMouseDelegate_Event target = new UICamera_GetMouseDelegate_Event(func, self);
			UICamera.GetMouseDelegate dele = new UICamera.GetMouseDelegate(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// GetTouchDelegate takes an int and a bool and returns a MouseOrTouch. With no func, it
	/// returns default(MouseOrTouch) whatever the arguments.
	/// </summary>
	static public System.Delegate UICamera_GetTouchDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.GetTouchDelegate dele = (int param0, bool param1) =>
			{
				return default(UICamera.MouseOrTouch);
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_GetTouchDelegate_Event target = new UICamera_GetTouchDelegate_Event(func);
			UICamera.GetTouchDelegate dele = new UICamera.GetTouchDelegate(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_GetTouchDelegate_Event target = new UICamera_GetTouchDelegate_Event(func, self);
			UICamera.GetTouchDelegate dele = new UICamera.GetTouchDelegate(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// RemoveTouchDelegate takes an int and returns nothing. The null-func version does nothing
	/// with it.
	/// </summary>
	static public System.Delegate UICamera_RemoveTouchDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.RemoveTouchDelegate dele = (int param0) =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_RemoveTouchDelegate_Event target = new UICamera_RemoveTouchDelegate_Event(func);
			UICamera.RemoveTouchDelegate dele = new UICamera.RemoveTouchDelegate(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_RemoveTouchDelegate_Event target = new UICamera_RemoveTouchDelegate_Event(func, self);
			UICamera.RemoveTouchDelegate dele = new UICamera.RemoveTouchDelegate(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// OnScreenResize, OnCustomInput and OnSchemeChange are all parameterless and void, so each
	/// null-func case is a bare empty lambda.
	/// </summary>
	static public System.Delegate UICamera_OnScreenResize(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.OnScreenResize dele = () =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_OnScreenResize_Event target = new UICamera_OnScreenResize_Event(func);
			UICamera.OnScreenResize dele = new UICamera.OnScreenResize(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_OnScreenResize_Event target = new UICamera_OnScreenResize_Event(func, self);
			UICamera.OnScreenResize dele = new UICamera.OnScreenResize(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// Same shape as OnScreenResize, but a separate delegate type, so the results of the two
	/// methods cannot be cast to each other's type.
	/// </summary>
	static public System.Delegate UICamera_OnCustomInput(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.OnCustomInput dele = () =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_OnCustomInput_Event target = new UICamera_OnCustomInput_Event(func);
			UICamera.OnCustomInput dele = new UICamera.OnCustomInput(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_OnCustomInput_Event target = new UICamera_OnCustomInput_Event(func, self);
			UICamera.OnCustomInput dele = new UICamera.OnCustomInput(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	static public System.Delegate UICamera_OnSchemeChange(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.OnSchemeChange dele = () =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_OnSchemeChange_Event target = new UICamera_OnSchemeChange_Event(func);
			UICamera.OnSchemeChange dele = new UICamera.OnSchemeChange(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_OnSchemeChange_Event target = new UICamera_OnSchemeChange_Event(func, self);
			UICamera.OnSchemeChange dele = new UICamera.OnSchemeChange(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// VoidDelegate takes one GameObject, the same signature as Action&lt;GameObject&gt; above. It
	/// is still a distinct delegate type, so a delegate from one of these factory methods cannot be
	/// cast to the other's type.
	/// </summary>
	static public System.Delegate UICamera_VoidDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.VoidDelegate dele = (UnityEngine.GameObject param0) =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_VoidDelegate_Event target = new UICamera_VoidDelegate_Event(func);
			UICamera.VoidDelegate dele = new UICamera.VoidDelegate(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_VoidDelegate_Event target = new UICamera_VoidDelegate_Event(func, self);
			UICamera.VoidDelegate dele = new UICamera.VoidDelegate(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// BoolDelegate and the four methods after it all take a GameObject plus one more value (bool,
	/// float, Vector2, GameObject, KeyCode) and return nothing. Their null-func versions ignore
	/// both arguments.
	/// </summary>
	static public System.Delegate UICamera_BoolDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.BoolDelegate dele = (UnityEngine.GameObject param0, bool param1) =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_BoolDelegate_Event target = new UICamera_BoolDelegate_Event(func);
			UICamera.BoolDelegate dele = new UICamera.BoolDelegate(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_BoolDelegate_Event target = new UICamera_BoolDelegate_Event(func, self);
			UICamera.BoolDelegate dele = new UICamera.BoolDelegate(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// The float argument is ignored when func is null; for example, 0.5f and -1f both have no
	/// effect.
	/// </summary>
	static public System.Delegate UICamera_FloatDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.FloatDelegate dele = (UnityEngine.GameObject param0, float param1) =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_FloatDelegate_Event target = new UICamera_FloatDelegate_Event(func);
			UICamera.FloatDelegate dele = new UICamera.FloatDelegate(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_FloatDelegate_Event target = new UICamera_FloatDelegate_Event(func, self);
			UICamera.FloatDelegate dele = new UICamera.FloatDelegate(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// Vector2 is a struct, so the null-func lambda receives its own copy and cannot affect the
	/// caller's value even in principle.
	/// </summary>
	static public System.Delegate UICamera_VectorDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.VectorDelegate dele = (UnityEngine.GameObject param0, UnityEngine.Vector2 param1) =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_VectorDelegate_Event target = new UICamera_VectorDelegate_Event(func);
			UICamera.VectorDelegate dele = new UICamera.VectorDelegate(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_VectorDelegate_Event target = new UICamera_VectorDelegate_Event(func, self);
			UICamera.VectorDelegate dele = new UICamera.VectorDelegate(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// Both parameters are GameObjects, and either may be null without affecting the null-func
	/// version.
	/// </summary>
	static public System.Delegate UICamera_ObjectDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.ObjectDelegate dele = (UnityEngine.GameObject param0, UnityEngine.GameObject param1) =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_ObjectDelegate_Event target = new UICamera_ObjectDelegate_Event(func);
			UICamera.ObjectDelegate dele = new UICamera.ObjectDelegate(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_ObjectDelegate_Event target = new UICamera_ObjectDelegate_Event(func, self);
			UICamera.ObjectDelegate dele = new UICamera.ObjectDelegate(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// KeyCode variant of the GameObject-plus-value pattern.
	/// </summary>
	static public System.Delegate UICamera_KeyCodeDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.KeyCodeDelegate dele = (UnityEngine.GameObject param0, UnityEngine.KeyCode param1) =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_KeyCodeDelegate_Event target = new UICamera_KeyCodeDelegate_Event(func);
			UICamera.KeyCodeDelegate dele = new UICamera.KeyCodeDelegate(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_KeyCodeDelegate_Event target = new UICamera_KeyCodeDelegate_Event(func, self);
			UICamera.KeyCodeDelegate dele = new UICamera.KeyCodeDelegate(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// MoveDelegate takes only a Vector2, with no GameObject, unlike VectorDelegate above.
	/// </summary>
	static public System.Delegate UICamera_MoveDelegate(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.MoveDelegate dele = (UnityEngine.Vector2 param0) =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_MoveDelegate_Event target = new UICamera_MoveDelegate_Event(func);
			UICamera.MoveDelegate dele = new UICamera.MoveDelegate(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_MoveDelegate_Event target = new UICamera_MoveDelegate_Event(func, self);
			UICamera.MoveDelegate dele = new UICamera.MoveDelegate(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// GetTouchCountCallback returns an int. With no func, it reports 0.
	/// </summary>
	static public System.Delegate UICamera_GetTouchCountCallback(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.GetTouchCountCallback dele = () =>
			{
				return default(System.Int32);
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_GetTouchCountCallback_Event target = new UICamera_GetTouchCountCallback_Event(func);
			UICamera.GetTouchCountCallback dele = new UICamera.GetTouchCountCallback(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_GetTouchCountCallback_Event target = new UICamera_GetTouchCountCallback_Event(func, self);
			UICamera.GetTouchCountCallback dele = new UICamera.GetTouchCountCallback(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// GetTouchCallback takes an int. The null-func body returns a literal null, which compiles
	/// only because this callback's result is a reference or nullable type.
	/// </summary>
	static public System.Delegate UICamera_GetTouchCallback(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UICamera.GetTouchCallback dele = (int param0) =>
			{
				return null;
			};
			return dele;
		}

		if (!flag)
		{
			UICamera_GetTouchCallback_Event target = new UICamera_GetTouchCallback_Event(func);
			UICamera.GetTouchCallback dele = new UICamera.GetTouchCallback(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UICamera_GetTouchCallback_Event target = new UICamera_GetTouchCallback_Event(func, self);
			UICamera.GetTouchCallback dele = new UICamera.GetTouchCallback(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// Localization.LoadFunction maps a string to a TextAsset. default(UnityEngine.TextAsset) is
	/// null, so the null-func version yields null for any name.
	/// </summary>
	static public System.Delegate Localization_LoadFunction(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			Localization.LoadFunction dele = (string param0) =>
			{
				return default(UnityEngine.TextAsset);
			};
			return dele;
		}

		if (!flag)
		{
			Localization_LoadFunction_Event target = new Localization_LoadFunction_Event(func);
			Localization.LoadFunction dele = new Localization.LoadFunction(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			Localization_LoadFunction_Event target = new Localization_LoadFunction_Event(func, self);
			Localization.LoadFunction dele = new Localization.LoadFunction(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// OnLocalizeNotification is parameterless and void, so the null-func case has nothing to
	/// return.
	/// </summary>
	static public System.Delegate Localization_OnLocalizeNotification(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			Localization.OnLocalizeNotification dele = () =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			Localization_OnLocalizeNotification_Event target = new Localization_OnLocalizeNotification_Event(func);
			Localization.OnLocalizeNotification dele = new Localization.OnLocalizeNotification(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			Localization_OnLocalizeNotification_Event target = new Localization_OnLocalizeNotification_Event(func, self);
			Localization.OnLocalizeNotification dele = new Localization.OnLocalizeNotification(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// UIRect.OnAnchorFinishCallBack and UIWidget.OnDimensionsChanged below are both parameterless
	/// void types and follow the bare empty-lambda pattern.
	/// </summary>
	static public System.Delegate UIRect_OnAnchorFinishCallBack(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIRect.OnAnchorFinishCallBack dele = () =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UIRect_OnAnchorFinishCallBack_Event target = new UIRect_OnAnchorFinishCallBack_Event(func);
			UIRect.OnAnchorFinishCallBack dele = new UIRect.OnAnchorFinishCallBack(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UIRect_OnAnchorFinishCallBack_Event target = new UIRect_OnAnchorFinishCallBack_Event(func, self);
			UIRect.OnAnchorFinishCallBack dele = new UIRect.OnAnchorFinishCallBack(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	static public System.Delegate UIWidget_OnDimensionsChanged(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIWidget.OnDimensionsChanged dele = () =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UIWidget_OnDimensionsChanged_Event target = new UIWidget_OnDimensionsChanged_Event(func);
			UIWidget.OnDimensionsChanged dele = new UIWidget.OnDimensionsChanged(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UIWidget_OnDimensionsChanged_Event target = new UIWidget_OnDimensionsChanged_Event(func, self);
			UIWidget.OnDimensionsChanged dele = new UIWidget.OnDimensionsChanged(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
	/// <summary>
	/// OnPostFillCallback takes a UIWidget, an int and three lists of Vector3, Vector2 and Color.
	/// The null-func version leaves all three lists exactly as they are.
	/// </summary>
	static public System.Delegate UIWidget_OnPostFillCallback(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIWidget.OnPostFillCallback dele = (UIWidget param0, int param1, System.Collections.Generic.List<UnityEngine.Vector3> param2, System.Collections.Generic.List<UnityEngine.Vector2> param3, System.Collections.Generic.List<UnityEngine.Color> param4) =>
			{
			};
			return dele;
		}

		if (!flag)
		{
			UIWidget_OnPostFillCallback_Event target = new UIWidget_OnPostFillCallback_Event(func);
			UIWidget.OnPostFillCallback dele = new UIWidget.OnPostFillCallback(target.Call);
			target.method = dele.Method;        
			return dele;
		}
		else
		{
			UIWidget_OnPostFillCallback_Event target = new UIWidget_OnPostFillCallback_Event(func, self);
			UIWidget.OnPostFillCallback dele = new UIWidget.OnPostFillCallback(target.CallWithSelf);
			target.method = dele.Method;
			return dele;
		}
	}
}
