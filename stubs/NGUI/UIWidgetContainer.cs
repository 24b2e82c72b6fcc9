// NGUI stand-in: UIWidgetContainer, the base type of NGUI's container components.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}
