/*
 * A component whose Start and Update methods are both empty.
 */
using UnityEngine;

public class UIShopDebug : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
