using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 组件提供了渲染对象中的基本的属性
/// </summary>
public class HReference : MonoBehaviour
{
    public enum ReferenceType { Component, Color, String, Float, Int }


    public List<ComponentPair> components;

    public List<ColorPair> colors;

    public List<StringPair> strings;

    public List<FloatPair> floats;

    public List<IntPair> ints;


    /// <summary>
    /// 根据key得到其对应引用的组件
    /// </summary>
    /// <returns>The component by key.</returns>
    /// <param name="key">Key.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public T GetComponentByKey<T>(string key) where T : Component
    {
        // Searches the list in order and uses the first matching key; a matching component of the
        // wrong type makes the cast throw.
        ComponentPair pair = components.Find(it => { return it.key == key; });
        if (pair != null)
        {
            return (T)pair.value;
        }
        return null;
    }

    /// <summary>
    /// 返回当前Obj里的Component里面匹配到的相同的对象
    /// </summary>
    /// <returns>The component by key.</returns>
    /// <param name="key">Key.</param>
    public Component GetComponentByKey(string key)
    {
        ComponentPair pair = components.Find(it => { return it.key == key; });
        if (pair != null)
        {
            return pair.value;
        }
        return null;
    }

    /// <summary>
    /// 根据key得到其对应指定的颜色
    /// </summary>
    /// <returns>The color by key.</returns>
    /// <param name="key">Key.</param>
    public Color GetColorByKey(string key)
    {
        ColorPair pair = colors.Find(it => { return it.key == key; });
        if (pair != null)
        {
            return pair.value;
        }
        // A missing key yields white, a missing string yields null, and missing numbers yield 0.
        return Color.white;
    }

    /// <summary>
    /// 根据key得到其对应指定的字符串
    /// </summary>
    /// <returns>The string by key.</returns>
    /// <param name="key">Key.</param>
    public string GetStringByKey(string key)
    {
        StringPair pair = strings.Find(it => { return it.key == key; });
        if (pair != null)
        {
            return pair.value;
        }
        return null;
    }

    /// <summary>
    /// 根据key得到其对应指定的浮点数
    /// </summary>
    /// <returns>The value by key.</returns>
    /// <param name="key">Key.</param>
    public float GetFloatByKey(string key)
    {
        FloatPair pair = floats.Find(it => { return it.key == key; });
        if (pair != null)
        {
            return pair.value;
        }
        return 0;
    }

    /// <summary>
    /// 根据key得到其对应指定的整形
    /// </summary>
    /// <returns>The value by key.</returns>
    /// <param name="key">Key.</param>
    public int GetIntByKey(string key)
    {
        IntPair pair = ints.Find(it => { return it.key == key; });
        if (pair != null)
        {
            return pair.value;
        }
        return 0;
    }
    [Serializable]
    public class ComponentPair
    {
        public string key;
        public Component value;
    }
    [Serializable]
    public class ColorPair
    {
        public string key;
        public Color value;
    }
    [Serializable]
    public class StringPair
    {
        public string key;
        public string value;
    }
    [Serializable]
    public class FloatPair
    {
        public string key;
        public float value;
    }
    [Serializable]
    public class IntPair
    {
        public string key;
        public int value;
    }
}
