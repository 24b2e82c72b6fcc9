/*
 * Declares an empty MonoBehaviour component with no fields or behavior.
 */
using UnityEngine;
using Core;
using LuaInterface;

public class DramEvent : MonoBehaviour
{
}
