/*
 * Declares an empty MonoBehaviour component; it holds no state or logic.
 */
using UnityEngine;
using LuaInterface;
using Core;

public class DramTimeLine : MonoBehaviour
{
}
