/*
 * Turns Lua functions into typed .NET delegates for NGUI widget callbacks, DOTween callbacks,
 * getters and setters, and a few System delegate shapes, with one static factory method per
 * delegate type. Each method takes a LuaFunction, a LuaTable and a flag and picks one of three
 * results. A null function gives a delegate that does nothing or returns a default value.
 * Otherwise a nested *_Event wrapper is built and the delegate is bound to its Call method when
 * the flag is false, or to CallWithSelf, with the table also given to the constructor, when the
 * flag is true. The delegate's MethodInfo is then written back into the wrapper's method field.
 * All results are typed as the base Delegate, so callers cast to the concrete delegate type before
 * invoking or subscribing it.
 */
using System;
using UnityEngine;
using LuaInterface;
using DG.Tweening;
using DG.Tweening.Core;
using Object = UnityEngine.Object;

public static partial class DelegateFactory {        
    /// <summary>
    /// Every factory below follows this shape. The null check runs first, so a null func never
    /// reaches a wrapper constructor and self and flag are ignored. self is read only in the
    /// flag-true branch. Each call allocates a fresh wrapper, so two calls with the same func
    /// return delegates with different targets. Those delegates are not equal, and one cannot
    /// remove the other from an event.
    /// </summary>
    public static Delegate UIDrawCall_OnRenderCallback(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            // Default for a null func: the Material argument is discarded and invoking the
            // delegate has no effect, so callers can store or invoke it without a null check.
            UIDrawCall.OnRenderCallback dele = (UnityEngine.Material param0) =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            // Without self, the wrapper is built from func alone and the delegate is bound to its
            // Call instance method, which makes the wrapper object the delegate's Target.
            DelegateFactory.UIDrawCall_OnRenderCallback_Event target = new DelegateFactory.UIDrawCall_OnRenderCallback_Event(func);
            UIDrawCall.OnRenderCallback dele = target.Call;
            // dele.Method is the reflected MethodInfo of the bound Call method. It can only be
            // read after the delegate exists, which is why it is assigned after binding rather
            // than in the constructor.
            target.method = dele.Method;
            return dele;
        }
        else {
            // When flag is true, self is passed in as well and CallWithSelf is bound instead of
            // Call. The method field then holds CallWithSelf's MethodInfo, which is how the two
            // bound variants differ on the wrapper.
            DelegateFactory.UIDrawCall_OnRenderCallback_Event target = new DelegateFactory.UIDrawCall_OnRenderCallback_Event(func, self);
            UIDrawCall.OnRenderCallback dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// With a null func, the hit test answers false for every Vector3, whether (0,0,0) or any other
    /// point, so the default delegate never reports a hit.
    /// </summary>
    public static Delegate UIWidget_HitCheck(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            UIWidget.HitCheck dele = (UnityEngine.Vector3 param0) =>
            {
                return false;
            };
            return dele;
        }
        else if(flag==false) {
            // The wrapper has to exist before the method group conversion, because target.Call
            // captures that instance as the delegate's target.
            DelegateFactory.UIWidget_HitCheck_Event target = new DelegateFactory.UIWidget_HitCheck_Event(func);
            UIWidget.HitCheck dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.UIWidget_HitCheck_Event target = new DelegateFactory.UIWidget_HitCheck_Event(func, self);
            // For a call such as UIWidget_HitCheck(f, t, true), this branch runs and the returned
            // delegate invokes CallWithSelf on a wrapper built from f and t.
            UIWidget.HitCheck dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// The null-func default maps any string, including an empty one, to null, so code invoking the
    /// returned delegate must accept a null result.
    /// </summary>
    public static Delegate UILabel_ModifierFunc(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            UILabel.ModifierFunc dele = (string param0) =>
            {
                return null;
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.UILabel_ModifierFunc_Event target = new DelegateFactory.UILabel_ModifierFunc_Event(func);
            // The conversion from target.Call to UILabel.ModifierFunc only compiles when Call
            // takes a string and returns a string. A change to the wrapper's signature therefore
            // fails here at build time.
            UILabel.ModifierFunc dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.UILabel_ModifierFunc_Event target = new DelegateFactory.UILabel_ModifierFunc_Event(func, self);
            UILabel.ModifierFunc dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// Takes a UIToggle argument. The null-func default ignores it, and the two bound branches
    /// differ only in the constructor overload and in binding Call or CallWithSelf.
    /// </summary>
    public static Delegate UIToggle_OnChengpam(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            UIToggle.OnChengpam dele = (UIToggle param0) =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.UIToggle_OnChengpam_Event target = new DelegateFactory.UIToggle_OnChengpam_Event(func);
            UIToggle.OnChengpam dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.UIToggle_OnChengpam_Event target = new DelegateFactory.UIToggle_OnChengpam_Event(func, self);
            UIToggle.OnChengpam dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// With a null func, every bool input, true or false, is mapped to false.
    /// </summary>
    public static Delegate UIToggle_Validate(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            UIToggle.Validate dele = (bool param0) =>
            {
                return false;
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.UIToggle_Validate_Event target = new DelegateFactory.UIToggle_Validate_Event(func);
            UIToggle.Validate dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.UIToggle_Validate_Event target = new DelegateFactory.UIToggle_Validate_Event(func, self);
            // A true flag with a null self still takes this branch, because the choice rests on
            // flag alone. self is handed to the constructor as given.
            UIToggle.Validate dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// Parameterless shape. The null-func default has an empty body, so it can be invoked any
    /// number of times with no effect.
    /// </summary>
    public static Delegate UIProgressBar_OnDragFinished(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            UIProgressBar.OnDragFinished dele = () =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.UIProgressBar_OnDragFinished_Event target = new DelegateFactory.UIProgressBar_OnDragFinished_Event(func);
            UIProgressBar.OnDragFinished dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.UIProgressBar_OnDragFinished_Event target = new DelegateFactory.UIProgressBar_OnDragFinished_Event(func, self);
            // The MethodInfo stored here names CallWithSelf, while the flag-false branch above
            // stores Call's. The same wrapper type records either one.
            UIProgressBar.OnDragFinished dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// Same three-way choice with a parameterless delegate. Because each call makes a new wrapper,
    /// keep the returned delegate if it must later be unsubscribed.
    /// </summary>
    public static Delegate UIGrid_OnReposition(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            UIGrid.OnReposition dele = () =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.UIGrid_OnReposition_Event target = new DelegateFactory.UIGrid_OnReposition_Event(func);
            UIGrid.OnReposition dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.UIGrid_OnReposition_Event target = new DelegateFactory.UIGrid_OnReposition_Event(func, self);
            UIGrid.OnReposition dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// With a null func, the comparison returns 0 for any pair, treating every two Transforms as
    /// equal. A List.Sort using it gives no defined order for the elements, because that sort is
    /// not stable.
    /// </summary>
    public static Delegate System_Comparison_UnityEngine_Transform(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            System.Comparison<UnityEngine.Transform> dele = (UnityEngine.Transform param0, UnityEngine.Transform param1) =>
            {
                return 0;
            };
            return dele;
        }
        else if(flag==false) {
            // Angle brackets cannot appear in a C# name, so the generic Comparison<Transform>
            // shows up in the factory and wrapper names as
            // System_Comparison_UnityEngine_Transform.
            DelegateFactory.System_Comparison_UnityEngine_Transform_Event target = new DelegateFactory.System_Comparison_UnityEngine_Transform_Event(func);
            System.Comparison<UnityEngine.Transform> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.System_Comparison_UnityEngine_Transform_Event target = new DelegateFactory.System_Comparison_UnityEngine_Transform_Event(func, self);
            System.Comparison<UnityEngine.Transform> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// This delegate takes a string, an int and a char and returns a char. With a null func the
    /// result is '\0' for any input; for example, ("abc", 3, 'x') gives '\0'.
    /// </summary>
    public static Delegate UIInput_OnValidate(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            UIInput.OnValidate dele = (string param0, int param1, char param2) =>
            {
                return '\0';
            };
            return dele;
        }
        else if(flag==false) {
            // Only the flag selects between Call and CallWithSelf. A non-null self passed with
            // flag false goes nowhere and is dropped.
            DelegateFactory.UIInput_OnValidate_Event target = new DelegateFactory.UIInput_OnValidate_Event(func);
            UIInput.OnValidate dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.UIInput_OnValidate_Event target = new DelegateFactory.UIInput_OnValidate_Event(func, self);
            UIInput.OnValidate dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// Parameterless notification. The null-func default has an empty body, matching the other
    /// no-argument factories.
    /// </summary>
    public static Delegate UIScrollView_OnDragNotification(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            UIScrollView.OnDragNotification dele = () =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.UIScrollView_OnDragNotification_Event target = new DelegateFactory.UIScrollView_OnDragNotification_Event(func);
            UIScrollView.OnDragNotification dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.UIScrollView_OnDragNotification_Event target = new DelegateFactory.UIScrollView_OnDragNotification_Event(func, self);
            UIScrollView.OnDragNotification dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// Mirrors UIGrid_OnReposition but uses UITable's own OnReposition type. The two are distinct
    /// delegate types, so a delegate made by one factory cannot be assigned where the other is
    /// expected.
    /// </summary>
    public static Delegate UITable_OnReposition(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            UITable.OnReposition dele = () =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.UITable_OnReposition_Event target = new DelegateFactory.UITable_OnReposition_Event(func);
            UITable.OnReposition dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.UITable_OnReposition_Event target = new DelegateFactory.UITable_OnReposition_Event(func, self);
            UITable.OnReposition dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// The null-func default accepts a GameObject and two ints and discards all three, whatever
    /// their values.
    /// </summary>
    public static Delegate UIWrapContent_OnInitializeItem(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            UIWrapContent.OnInitializeItem dele = (UnityEngine.GameObject param0, int param1, int param2) =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.UIWrapContent_OnInitializeItem_Event target = new DelegateFactory.UIWrapContent_OnInitializeItem_Event(func);
            UIWrapContent.OnInitializeItem dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.UIWrapContent_OnInitializeItem_Event target = new DelegateFactory.UIWrapContent_OnInitializeItem_Event(func, self);
            // A call such as UIWrapContent_OnInitializeItem(f, t, true) ends here, with the
            // delegate bound to CallWithSelf on a wrapper holding f and t.
            UIWrapContent.OnInitializeItem dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// Parameterless callback handled with the same null, Call and CallWithSelf branches as the
    /// others.
    /// </summary>
    public static Delegate UIPanel_OnGeometryUpdated(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            UIPanel.OnGeometryUpdated dele = () =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.UIPanel_OnGeometryUpdated_Event target = new DelegateFactory.UIPanel_OnGeometryUpdated_Event(func);
            UIPanel.OnGeometryUpdated dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.UIPanel_OnGeometryUpdated_Event target = new DelegateFactory.UIPanel_OnGeometryUpdated_Event(func, self);
            UIPanel.OnGeometryUpdated dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// Receives the UIPanel. A null func gives a handler that ignores it, including a null panel.
    /// </summary>
    public static Delegate UIPanel_OnClippingMoved(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            UIPanel.OnClippingMoved dele = (UIPanel param0) =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.UIPanel_OnClippingMoved_Event target = new DelegateFactory.UIPanel_OnClippingMoved_Event(func);
            UIPanel.OnClippingMoved dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.UIPanel_OnClippingMoved_Event target = new DelegateFactory.UIPanel_OnClippingMoved_Event(func, self);
            UIPanel.OnClippingMoved dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// This shape returns a Material from a widget and a material. The null-func default returns
    /// null for any pair instead of passing the incoming material through.
    /// </summary>
    public static Delegate UIPanel_OnCreateMaterial(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            UIPanel.OnCreateMaterial dele = (UIWidget param0, UnityEngine.Material param1) =>
            {
                return null;
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.UIPanel_OnCreateMaterial_Event target = new DelegateFactory.UIPanel_OnCreateMaterial_Event(func);
            UIPanel.OnCreateMaterial dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.UIPanel_OnCreateMaterial_Event target = new DelegateFactory.UIPanel_OnCreateMaterial_Event(func, self);
            // CallWithSelf has to match OnCreateMaterial's two parameters and Material return, or
            // this conversion will not compile.
            UIPanel.OnCreateMaterial dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// The three arguments, a UIDrawCall, a MeshFilter and a MeshRenderer, are all ignored by the
    /// default.
    /// </summary>
    public static Delegate UIDrawCall_OnCreateDrawCall(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            UIDrawCall.OnCreateDrawCall dele = (UIDrawCall param0, UnityEngine.MeshFilter param1, UnityEngine.MeshRenderer param2) =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.UIDrawCall_OnCreateDrawCall_Event target = new DelegateFactory.UIDrawCall_OnCreateDrawCall_Event(func);
            UIDrawCall.OnCreateDrawCall dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.UIDrawCall_OnCreateDrawCall_Event target = new DelegateFactory.UIDrawCall_OnCreateDrawCall_Event(func, self);
            UIDrawCall.OnCreateDrawCall dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// The wrapper name encodes System.Action&lt;int&gt; as System_Action_int. Action&lt;float&gt;
    /// below follows the same scheme with _float.
    /// </summary>
    public static Delegate System_Action_int(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            System.Action<int> dele = (int param0) =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.System_Action_int_Event target = new DelegateFactory.System_Action_int_Event(func);
            System.Action<int> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.System_Action_int_Event target = new DelegateFactory.System_Action_int_Event(func, self);
            System.Action<int> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// With a null func, any float, including NaN or infinity, is accepted and discarded.
    /// </summary>
    public static Delegate System_Action_float(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            System.Action<float> dele = (float param0) =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.System_Action_float_Event target = new DelegateFactory.System_Action_float_Event(func);
            System.Action<float> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.System_Action_float_Event target = new DelegateFactory.System_Action_float_Event(func, self);
            System.Action<float> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// Parameterless callback. The default does nothing, and the bound branches store Call or
    /// CallWithSelf in method.
    /// </summary>
    public static Delegate SpringPanel_OnFinished(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            SpringPanel.OnFinished dele = () =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.SpringPanel_OnFinished_Event target = new DelegateFactory.SpringPanel_OnFinished_Event(func);
            SpringPanel.OnFinished dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.SpringPanel_OnFinished_Event target = new DelegateFactory.SpringPanel_OnFinished_Event(func, self);
            SpringPanel.OnFinished dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// The callback receives a GameObject. The default ignores it, even when it is null.
    /// </summary>
    public static Delegate UICenterOnChild_OnCenterCallback(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            UICenterOnChild.OnCenterCallback dele = (UnityEngine.GameObject param0) =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.UICenterOnChild_OnCenterCallback_Event target = new DelegateFactory.UICenterOnChild_OnCenterCallback_Event(func);
            UICenterOnChild.OnCenterCallback dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.UICenterOnChild_OnCenterCallback_Event target = new DelegateFactory.UICenterOnChild_OnCenterCallback_Event(func, self);
            UICenterOnChild.OnCenterCallback dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// Takes one string. A null func yields a delegate that discards the string, so an empty or
    /// null argument makes no difference.
    /// </summary>
    public static Delegate MyUICenterOnChild_OnFinishedCallback(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            MyUICenterOnChild.OnFinishedCallback dele = (string param0) =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.MyUICenterOnChild_OnFinishedCallback_Event target = new DelegateFactory.MyUICenterOnChild_OnFinishedCallback_Event(func);
            MyUICenterOnChild.OnFinishedCallback dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.MyUICenterOnChild_OnFinishedCallback_Event target = new DelegateFactory.MyUICenterOnChild_OnFinishedCallback_Event(func, self);
            MyUICenterOnChild.OnFinishedCallback dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// Two-argument Action; the wrapper name spells out both type arguments, GameObject and bool,
    /// in order.
    /// </summary>
    public static Delegate System_Action_UnityEngine_GameObject_bool(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            System.Action<UnityEngine.GameObject, bool> dele = (UnityEngine.GameObject param0, bool param1) =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.System_Action_UnityEngine_GameObject_bool_Event target = new DelegateFactory.System_Action_UnityEngine_GameObject_bool_Event(func);
            System.Action<UnityEngine.GameObject, bool> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.System_Action_UnityEngine_GameObject_bool_Event target = new DelegateFactory.System_Action_UnityEngine_GameObject_bool_Event(func, self);
            System.Action<UnityEngine.GameObject, bool> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// DOTween's parameterless TweenCallback. The null-func default gives a callback that does
    /// nothing when invoked.
    /// </summary>
    public static Delegate DG_Tweening_TweenCallback(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            DG.Tweening.TweenCallback dele = () =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.DG_Tweening_TweenCallback_Event target = new DelegateFactory.DG_Tweening_TweenCallback_Event(func);
            DG.Tweening.TweenCallback dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.DG_Tweening_TweenCallback_Event target = new DelegateFactory.DG_Tweening_TweenCallback_Event(func, self);
            DG.Tweening.TweenCallback dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// Getter returning float. With a null func it returns 0f on every call, so anything reading
    /// through it always sees zero.
    /// </summary>
    public static Delegate DG_Tweening_Core_DOGetter_float(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            DG.Tweening.Core.DOGetter<System.Single> dele = () =>
            {
                return 0f;
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.DG_Tweening_Core_DOGetter_float_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_float_Event(func);
            DG.Tweening.Core.DOGetter<System.Single> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.DG_Tweening_Core_DOGetter_float_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_float_Event(func, self);
            // DG_Tweening_Core_DOGetter_float(f, t, true) lands here, and the getter then reads
            // its value through CallWithSelf on the wrapper.
            DG.Tweening.Core.DOGetter<System.Single> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// Pairs with the float getter above. The default drops every value written, so a getter and
    /// setter both built from null funcs read 0f and store nothing.
    /// </summary>
    public static Delegate DG_Tweening_Core_DOSetter_float(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            DG.Tweening.Core.DOSetter<System.Single> dele = (System.Single param0) =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.DG_Tweening_Core_DOSetter_float_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_float_Event(func);
            DG.Tweening.Core.DOSetter<System.Single> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.DG_Tweening_Core_DOSetter_float_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_float_Event(func, self);
            // CallWithSelf must take a single float and return void to convert to DOSetter<float>.
            DG.Tweening.Core.DOSetter<System.Single> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// The literal 0 is an int constant that converts implicitly to double, so the default getter
    /// returns 0.0.
    /// </summary>
    public static Delegate DG_Tweening_Core_DOGetter_double(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            DG.Tweening.Core.DOGetter<System.Double> dele = () =>
            {
                return 0;
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.DG_Tweening_Core_DOGetter_double_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_double_Event(func);
            DG.Tweening.Core.DOGetter<System.Double> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.DG_Tweening_Core_DOGetter_double_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_double_Event(func, self);
            DG.Tweening.Core.DOGetter<System.Double> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// With a null func, every double passed in is discarded.
    /// </summary>
    public static Delegate DG_Tweening_Core_DOSetter_double(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            DG.Tweening.Core.DOSetter<System.Double> dele = (System.Double param0) =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.DG_Tweening_Core_DOSetter_double_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_double_Event(func);
            DG.Tweening.Core.DOSetter<System.Double> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.DG_Tweening_Core_DOSetter_double_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_double_Event(func, self);
            DG.Tweening.Core.DOSetter<System.Double> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// With a null func this getter returns 0 on every call.
    /// </summary>
    public static Delegate DG_Tweening_Core_DOGetter_int(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            DG.Tweening.Core.DOGetter<System.Int32> dele = () =>
            {
                return 0;
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.DG_Tweening_Core_DOGetter_int_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_int_Event(func);
            DG.Tweening.Core.DOGetter<System.Int32> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.DG_Tweening_Core_DOGetter_int_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_int_Event(func, self);
            // A true flag binds CallWithSelf, so the wrapper's method field holds that method
            // rather than Call.
            DG.Tweening.Core.DOGetter<System.Int32> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// Default setter for int. Any value, from int.MinValue to int.MaxValue, is ignored.
    /// </summary>
    public static Delegate DG_Tweening_Core_DOSetter_int(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            DG.Tweening.Core.DOSetter<System.Int32> dele = (System.Int32 param0) =>
            {
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.DG_Tweening_Core_DOSetter_int_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_int_Event(func);
            DG.Tweening.Core.DOSetter<System.Int32> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            DelegateFactory.DG_Tweening_Core_DOSetter_int_Event target = new DelegateFactory.DG_Tweening_Core_DOSetter_int_Event(func, self);
            DG.Tweening.Core.DOSetter<System.Int32> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
    
    /// <summary>
    /// The constant 0 converts implicitly to uint because it is non-negative and in range. A
    /// negative literal would not compile here.
    /// </summary>
    public static Delegate DG_Tweening_Core_DOGetter_uint(LuaFunction func, LuaTable self, bool flag) {
        if(func==null) {
            DG.Tweening.Core.DOGetter<System.UInt32> dele = () =>
            {
                return 0;
            };
            return dele;
        }
        else if(flag==false) {
            DelegateFactory.DG_Tweening_Core_DOGetter_uint_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_uint_Event(func);
            DG.Tweening.Core.DOGetter<System.UInt32> dele = target.Call;
            target.method = dele.Method;
            return dele;
        }
        else {
            // As in every other factory, this flag-true branch is the only place self reaches a
            // wrapper.
            DelegateFactory.DG_Tweening_Core_DOGetter_uint_Event target = new DelegateFactory.DG_Tweening_Core_DOGetter_uint_Event(func, self);
            DG.Tweening.Core.DOGetter<System.UInt32> dele = target.CallWithSelf;
            target.method = dele.Method;
            return dele;            
        } 
    }
}
