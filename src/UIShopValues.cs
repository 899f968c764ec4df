/*
 * Holds no logic: it is the shared store of settings and state for the shop's scripts. The fields
 * under Building, Movement, Upgrades and Connections are set on the component. The fields under
 * the last header are written while the shop runs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The data that the shop's builder, logic, movement and display scripts share.
/// </summary>
public class UIShopValues : MonoBehaviour
{
    [Header("Building")]
    public Transform shopData;                  // Its children carry the UIShopItem of each skin
    public GameObject contentPrefab;
    public Vector3 offset;
    public float spaceBetweenElements;
    public Vector3 elementScale;

    [Header("Movement")]
    public float maxScale;
    public float scaleZone;

    [Header("Upgrades")]
    public int[] upgradePrices;
    public float[] upgradeValue;
    public GameObject upgradeTarget;
    /// <summary>
    /// Unity does not serialize a field of interface type, so this one stays unset unless code
    /// assigns it, unlike upgradeTarget beside it.
    /// </summary>
    public iUpgradeable upgradeTargetInterface;

    [Header("Connections")]
    public UIManager uiManager;
    public SkinManager skinManager;
    public ParticleSystem shopParticle;
    public SoundClip buyClip;
    public SoundClip upgradeClip;
    public SoundClip refuseClip;

    [Header("Set by the shop")]
    public RectTransform container;
    public List<UIShopPrefab> shopImages;
    public List<GameObject> addedObjects;
    public List<Component> addedComponents;
    public float startingPos;
    public float zeroPos;
    public int currentIndex;
    public int currentUpgradeLevel;
}
