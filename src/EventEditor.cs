/*
 * Builds one button per entry in Constant.EventDates. On a click it hides itself and writes the
 * chosen event index into the current row's data and event label.
 */
using UnityEngine;

using System.Collections.Generic;
public class EventEditor : MonoBehaviour {
    public DynBtn               btnPre;
    
    private List<DynBtn>        m_Btns               = new List<DynBtn>();

	void Start () {
        for( var i = 0; i < Constant.EventDates.Length; ++i ){
            m_Btns.Add( Instantiate( btnPre ) );
            DynBtn      t_Btn       = m_Btns[i];
            t_Btn.transform.SetParent( this.transform, false );
            t_Btn.SetText( Constant.EventDates[i].name );
            // The first 14 events fill one column, 32 pixels apart. Index 14 starts a second
            // column at x 256, so index 20 lands at y -190.
            if( i < 14 ){
                t_Btn.SetPos( 2, 2 - 32 * i );
            }
            else{
                t_Btn.SetPos( 256, 2 - 32 * ( i - 14 ) );
            }
            int     locI        = i;
            t_Btn.btn.onClick.AddListener( () =>{ btnClick( locI ); } );
        }
	}

    void btnClick( int eventId ){
        gameObject.SetActive( false );
        Database.Instance.eventIds[ LevelEditor.CurrRowId ] = eventId;
        LevelEditor.Rows[ LevelEditor.CurrRowId ].eventText.text = Constant.EventDates[ eventId ].name;
    }
}
