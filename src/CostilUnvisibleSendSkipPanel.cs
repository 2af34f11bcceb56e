/*
 * Activates the assigned send window when a pointer press lands on this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CostilUnvisibleSendSkipPanel : MonoBehaviour, IPointerDownHandler
{
    public GameObject _forSendWindow;

    public void OnPointerDown(PointerEventData eventData)
    {
        _forSendWindow.SetActive(true);
    }
}
