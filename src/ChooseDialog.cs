/*
 * Popup of three heroine buttons. Init shows only the listed indices and fades the panel in. A
 * click hides every button, fades the panel out and raises onHeroineSelected with that button's
 * index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class ChooseDialog : MonoBehaviour
{
    public CanvasGroup canvGrp;
    public List<Button> heroineBtns = new List<Button>(3);

    [HideInInspector]
    public event Action<int> onHeroineSelected;

    private void Start()
    {
        for (int i = 0; i < 3; i++)
        {
            // A copy of i, so each listener reports its own button index.
            int ti = i;
            heroineBtns[i].onClick.AddListener(()=>
            {
                for (int j = 0; j < 3; j++)
                {
                    heroineBtns[j].gameObject.SetActive(false);
                }
                Helper.OutPopUp(canvGrp);
                if(onHeroineSelected != null)
                {
                    onHeroineSelected(ti);
                }
            });
        }
    }

    public void Init(List<int> displayedButtonIndex)
    {
        int len = displayedButtonIndex.Count;
        for (int i = 0; i < len; i++)
        {
            heroineBtns[displayedButtonIndex[i]].gameObject.SetActive(true);
        }

        Helper.InPopUp(canvGrp);
    }
}
