/*
 * Editor-created asset for one in-app purchase: a shared identifier, separate iOS and Android
 * identifiers, and Inspector-configured completion events.
 */
using UnityEngine;
using UnityEngine.Events;

namespace PlatformIntegration
{
    [CreateAssetMenu(fileName = "InAppPurchase", menuName = "Platform Integration/InAppPurchase", order = 0)]
    public class PlatformPurchase : ScriptableObject
    {
        public UnityEvent purchaseCompletedEvents;
        public string identifier;
        public string identifierIOS;
        public string identifierAndroid;
    }
}
