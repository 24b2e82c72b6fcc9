/*
 * Minimal grid item component that only stores the data object assigned to it.
 */
using UnityEngine;

public class AsynPhalanxItem : MonoBehaviour, IAsynPhalanxItem<object>
{
    public object data
    {
        get;
        set;
    }
}
