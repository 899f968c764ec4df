using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Writes the saved values into the texts of every UIValue, each by its value type.
/// </summary>
public class UIManager : MonoBehaviour
{
    public List<UIValue> values;

    public void UpdateValues()
    {
        foreach (UIValue value in values)
        {
            if (value.valueType == UIValue.ValueTypes.Currency)
            {
                value.UpdateValues(SaveManager.Coins.ToString());
            }
            else if (value.valueType == UIValue.ValueTypes.Score)
            {
                value.UpdateValues(SaveManager.Score.ToString());
            }
            else
            {
                value.UpdateValues(SaveManager.HighScore.ToString());
            }
        }
    }
}
