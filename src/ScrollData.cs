/*
 * Holds one picker column: its integer values, the item container, and the template label copied
 * for every further value.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScrollData : MonoBehaviour
{
    public Transform itemContainer;
    [HideInInspector]
    public List<int> datas = new List<int>();
    public RectTransform containerRectTrans;
    public RectTransform initialItemRectTrans;
    public Text initialItem;
}
