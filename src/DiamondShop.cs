/*
 * When the shop opens, reads the saved Diamond count, which is 0 if the key is unset, shows it and
 * opens the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DiamondShop : MonoBehaviour
{
    public GameObject shopPanel;
    public Text shopDiamondTxt;
    public GameObject[] locks;


    public int currentDiamond;

    public void openDiamondShop()
    {
        currentDiamond = PlayerPrefs.GetInt("Diamond");
        shopDiamondTxt.text = currentDiamond.ToString();

        shopPanel.SetActive(true);
    }
}
