/*
 * Invokes one of two inspector-set event lists on request, one named for enabling and one for
 * disabling.
 */
using UnityEngine;
using UnityEngine.Events;

public class UIPanelEvent : MonoBehaviour
{
    public UnityEvent enableEvents;
    public UnityEvent disableEvents;

    public void TriggerEnableEvents()
    {
        enableEvents.Invoke();
    }

    public void TriggerDisableEvents()
    {
        disableEvents.Invoke();
    }
}
