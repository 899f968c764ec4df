using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the skin selected in the shop data and hides the others.
/// </summary>
public class SkinManager : MonoBehaviour
{
    public List<GameObject> skins;

    public void UpdateSkin()
    {
        // The selected skin is the one marked '2' in the shop data.
        int selected = SaveManager.ShopData.IndexOf('2');

        for (int i = 0; i < skins.Count; i++)
        {
            skins[i].SetActive(i == selected);
        }
    }
}
