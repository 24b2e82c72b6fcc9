// NGUI stand-in: UIWidgetContainer, the base of the UI kit's widget containers.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}
