/*
 * Wraps a button and its label so code can size it to its text, place it by anchored position and
 * tint it. CellEditor and EventEditor use it to lay out rows of buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DynBtn : MonoBehaviour{
	public Button				btn;
	public Text					txt;
	public RectTransform		rectTransform;
	public int					id;

    public void SetText( string str ){
		txt.text		    = str;
		// Width is the text's preferred width plus 16, and height is fixed at 32, so a 60-wide
		// label gives a 76-wide button.
		rectTransform.sizeDelta = new Vector2( txt.preferredWidth + 16, 32 );
	}

	public void SetPos( int x, int y ){
		rectTransform.anchoredPosition	= new Vector2( x, y );
	}

	public void SetPos( List<int> pos ){
		rectTransform.anchoredPosition	= new Vector2( pos[ 0 ], pos[ 1 ] );
	}

	public int GetPosX(){
		return (int)rectTransform.anchoredPosition.x;
	}

	public int GetWidth(){
		return (int)rectTransform.sizeDelta.x;
	}

	public void SetColor( Color color ){
		btn.image.color = color;
	}
}
