/*
 * Shows a list of buttons, one per string, and reports the picked index through a callback, or -1
 * from the null button, then hides and clears itself. The template button is enabled only while
 * clones are made from it. ResetBtns runs after each use so the next Init starts with an empty
 * list and a null button carrying a single listener.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;

public class SelectItemFromArray : MonoBehaviour{
    public ItemBtn              btn;
    public Button               cancelBtn;
    public Button               nullBtn;
    public Transform            parentTrans;
    public RectTransform        containerRectTrans;

    private List<ItemBtn>       btns                = new List<ItemBtn>();
    private Color32             normalBtnColor      = new Color32( 28, 10, 73, 255 );
    private Color32             activeBtnColor      = new Color32( 19, 73, 31, 255 );

    void Start(){
        cancelBtn.onClick.AddListener( () => { gameObject.SetActive( false ); ResetBtns(); } );    
    }

    public void Init( Action<int> act, string[] arr, int activeIdx ){
        btn.gameObject.SetActive( true );
        // Container height is 30 per entry, matching the 30-pixel spacing below, so 5 entries give
        // 150.
        containerRectTrans.sizeDelta    = new Vector2( 303F, 30 * arr.Length );
        for( int i = 0; i < arr.Length; ++i ){
            btns.Add( Instantiate( btn, new Vector3( 10, -( 30 * i ), 0F ), Quaternion.identity ) );
            btns[i].gameObject.transform.SetParent( parentTrans, false );
            btns[i].label.text = arr[i];
            int     j   = i;
            btns[i].btn.onClick.AddListener( () =>{ act( j ); gameObject.SetActive( false ); ResetBtns(); } );
        }
        nullBtn.onClick.AddListener( () =>{ act( -1 ); gameObject.SetActive( false ); ResetBtns(); } );
        // activeIdx marks the current choice, and -1 highlights the null button instead. Any other
        // value must be below arr.Length.
        if( activeIdx > -1 ){
            btns[activeIdx].img.color   = activeBtnColor;
            nullBtn.image.color         = normalBtnColor;
        }
        else{
            nullBtn.image.color         = activeBtnColor;
        }
        btn.gameObject.SetActive( false );
        gameObject.SetActive( true );
    }

    void ResetBtns(){
        int     len     = btns.Count;
        for( int i = 0; i < len; ++i ){
            Destroy( btns[i].gameObject );
        }
        btns.Clear();
        nullBtn.onClick.RemoveAllListeners();
    }
}
