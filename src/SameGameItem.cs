/*
 * A clickable tile whose cover hides an item: a click calls Open, which uncovers it and disables
 * the button, Close covers it again and re-enables clicking, and Dismiss hides both cover and item
 * and leaves the button disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SameGameItem : MonoBehaviour
{

	public RectTransform rectTrans;
    public Button btn;
    public Image cover;
    public Image item;
    public int index;

	// Use this for initialization
	void Start ()
	{
	    btn.onClick.AddListener(() => { Open();});
	}
	
	public void Open()
    {
        cover.gameObject.SetActive(false);
        btn.interactable = false;
    }

    public void Close()
    {
        cover.gameObject.SetActive(true);
        btn.interactable = true;
    }

    public void Dismiss()
    {
        cover.gameObject.SetActive(false);
        item.gameObject.SetActive(false);
        btn.interactable = false;
    }
}
