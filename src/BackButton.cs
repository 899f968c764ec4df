/*
 * Pressing Escape clicks the assigned button, or quits the application when none is assigned, but
 * only while exactly one instance is enabled and logicEnabled is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackButton : MonoBehaviour
{
    public Button assignedButton;

    public static bool logicEnabled = true;

    /// <summary>
    /// Shared by all instances and kept in step by OnEnable and OnDisable, so two enabled instances
    /// block Escape entirely.
    /// </summary>
    static int instanceCount;

    void Update()
    {
        if (instanceCount == 1 && logicEnabled)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (assignedButton != null)
                {
                    assignedButton.onClick.Invoke();
                }
                else
                {
                    Application.Quit();
                }
            }
        }
    }

    void OnEnable()
    {
        instanceCount++;
    }

    void OnDisable()
    {
        instanceCount--;
    }


}
