using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script serves as a container for all values that UIManager script is using, it has additional prefix+suffix variables
/// in case if something like C#0 text is needed.
/// </summary>
[System.Serializable]
public class UIValue
{
    /// <summary>
    /// Related only to debugging, makes it easier to see what variable holds what chages
    /// </summary>
    public string name;
    /// <summary>
    /// Type of value it will hold, each type is updated separately
    /// </summary>
    public enum ValueTypes { Score, HighScore, Currency }
    /// <summary>
    /// Type of value was set as public only to see which one text holds which
    /// </summary>
    public ValueTypes valueType = ValueTypes.Currency;
    /// <summary>
    /// Texts that are updated when value changes, uses Update texts only if game state is changed or some action is taken
    /// </summary>
    public List<Text> valueTexts;

    /// <summary>
    /// Prefixes are used in case if something like C#7 is used (currency and number)
    /// </summary>
    public string prefix;
    /// <summary>
    /// Prefixes are used in case if something like 7% is used (number and percentage)
    /// </summary>
    public string suffix;

    /// <summary>
    /// updates all values with in value text list to new value
    /// </summary>
    public void UpdateValues(string value)
    {
        foreach (Text text in valueTexts)
        {
            // Every text bound to this value shows the same string, e.g. prefix "$", value "7" and
            // suffix "" give "$7".
            text.text = prefix + value + suffix;
        }
    }
}
