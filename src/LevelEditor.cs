/*
 * Runs the editor scene: it creates a fresh save state, waits one second, sets up the location
 * palette and builds one Row per entry in Database.Instance.heroineLocationIdxs. Adding or
 * deleting a row keeps that list, eventIds and Rows the same length, and moves the save date
 * forward or back. Static fields let Row, CellEditor and EventEditor reach the shared pickers, the
 * rows and the selected cell. Both lists are written to streaming-asset files when this object is
 * destroyed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System.Collections.Generic;

public class LevelEditor : MonoBehaviour{
	//Member that assigned in Editor
    public Row				    row;
    public GameObject			table;
	public RectTransform		tableRect;
    public Button               addBtn;
    public Button               delBtn;
    public EventEditor          eventEditor;
    public static EventEditor   EventEditor;
    public CellEditor           cellEditor;
    public static CellEditor    CellEditor;

    public static List<Color>   LocationColors;
    public static int           CurrRowId        = -1;
    public static int           CurrColId        = -1;

    public static List<Row>     Rows                    = new List<Row>();
	private int				    m_TotalRow;
    private string              m_LocPath;
    private string              m_EventIdPath;

	IEnumerator Start(){
        // Row.Init reads and advances this date and energy, so the save state must exist before
        // any row is built.
        Data.CurrentSaveGameData = new SaveGameData( new Character( "player one", new System.DateTime( 1990, 1, 1 ), 0 ) );

        m_LocPath       = Application.streamingAssetsPath + "/loveStory_loc.txt";
        m_EventIdPath   = Application.streamingAssetsPath + "/event_id.txt";
        QualitySettings.vSyncCount  = 0;
        Application.targetFrameRate = 20;
        yield return new WaitForSeconds( 1F );
        // Row and CellEditor index this list by location index, so entry k tints location k.
        LocationColors = new List<Color>( Data.Locations.Count );
        LocationColors.Add( new Color( 1F, 0.493F, 0.473F, 0.8F ) );
        LocationColors.Add( new Color( 1F, 0.832F, 0.473F, 0.8F ) );
        LocationColors.Add( new Color( 1F, 0.185F, 0.573F, 0.8F ) );
        LocationColors.Add( new Color( 1F, 1F, 0.472F, 0.8F ) );
        LocationColors.Add( new Color( 0.451F, 0.993F, 1F, 0.8F ) );
        LocationColors.Add( new Color( 1F, 0.521F, 1F, 0.8F ) );
        LocationColors.Add( new Color( 0.832F, 0.985F, 0.473F, 0.8F ) );
        LocationColors.Add( new Color( 0.754F, 0.754F, 0.754F, 0.8F ) );
        CellEditor  = cellEditor;
        EventEditor = eventEditor;

        int     cnt    = Database.Instance.heroineLocationIdxs.Count;
		for( var i = 0; i < cnt; ++i ){
            AddRow( Database.Instance.heroineLocationIdxs[ i ] );
        }
        // A new row starts with all three cells at location 0, sub-location 0, and event 0 is
        // added for it in ClickAdd.
        addBtn.onClick.AddListener( () => { ClickAdd( new List<List<int>>(){ new List<int>{ 0, 0 }, new List<int>{ 0, 0 }, new List<int>{ 0, 0 } } ); } );
        delBtn.onClick.AddListener( () => { ClickDel(); } );
        yield return 0;
    }

	void ClickAdd( List<List<int>> locationsIndex ){
        Database.Instance.heroineLocationIdxs.Add( locationsIndex );
        Database.Instance.eventIds.Add( 0 );
        AddRow( locationsIndex );
	}

	void ClickDel(){
        // Only the last row is deleted, so each row id stays equal to its list position.
        if( m_TotalRow > 0 ){
            m_TotalRow -= 1;
            Destroy( Rows[ m_TotalRow ].gameObject );
            Rows.RemoveAt( m_TotalRow );
            tableRect.sizeDelta = new Vector2( 0F, 20 * m_TotalRow );
            Database.Instance.heroineLocationIdxs.RemoveAt( m_TotalRow );
            Database.Instance.eventIds.RemoveAt( m_TotalRow );

            // After a row is removed, the save clock steps back: energy is lowered, or, at 1 or
            // below, the date goes back one period and energy is reset to 2.
            if( Data.CurrentSaveGameData.energy > 1 ){
                Data.CurrentSaveGameData.energy -= 1;
            }
            else{
                BackTimeline();
                Data.CurrentSaveGameData.energy  = 2;
            }
        }
    }
    
    void AddRow( List<List<int>> locationsIndex ){
        // Rows are stacked 20 pixels apart going down, and the table height grows by 20 for each
        // row.
        Row     newRow  = Instantiate( row, new	Vector3( -290F, -20 * m_TotalRow ), Quaternion.identity );
        newRow.gameObject.transform.SetParent( table.transform, false );
        newRow.Init( locationsIndex, m_TotalRow );
        // rowId is set after Init has run; Init gets the index from its parameter instead.
        newRow.rowId    = m_TotalRow;
        Rows.Add( newRow );
        m_TotalRow++;
        tableRect.sizeDelta = new Vector2( 0F, 20 * m_TotalRow );
    }

    public static IEnumerator CellClicked( int rowId, int columnId ){
        CellEditor.gameObject.SetActive( true );
        // CurrRowId and CurrColId are set only after the frame ends and ShowActiveLoc has marked
        // the stored choice. CellEditor reads them when a sub-location is clicked.
        yield return new WaitForEndOfFrame();
        CellEditor.ShowActiveLoc( Database.Instance.heroineLocationIdxs[ rowId ][ columnId ] );
        CurrRowId               = rowId;
        CurrColId               = columnId;
    }

    public static IEnumerator EventClicked( int rowId ){
        EventEditor.gameObject.SetActive( true );
        yield return new WaitForEndOfFrame();
        CurrRowId               = rowId;
    }

    void OnDestroy(){
        GlobalHelper.Instance.SaveData( Database.Instance.heroineLocationIdxs, m_LocPath );
        GlobalHelper.Instance.SaveData( Database.Instance.eventIds, m_EventIdPath );
    }

    /// <summary>
    /// Steps the date back one period. Period wraps 1 to 2, week wraps 1 to 4 and month wraps 1 to
    /// 12, each borrowing from the next unit. For example, period 1, week 1, month 3 becomes period
    /// 2, week 4, month 2, and 1000 is also taken from money.
    /// </summary>
    void BackTimeline(){
        if( Data.CurrentSaveGameData.inGameDate.period > 1 ){
            Data.CurrentSaveGameData.inGameDate.period -= 1;
        }
        else{
            Data.CurrentSaveGameData.inGameDate.period = 2;
            if( Data.CurrentSaveGameData.inGameDate.week > 1 ){
                Data.CurrentSaveGameData.inGameDate.week -= 1;
            }
            else{
                Data.CurrentSaveGameData.inGameDate.week = 4;
                if( Data.CurrentSaveGameData.inGameDate.month > 1 ){
                    Data.CurrentSaveGameData.inGameDate.month -= 1;
                    Data.CurrentSaveGameData.money           -= 1000;
                }
                else{
                    Data.CurrentSaveGameData.inGameDate.month = 12;
                    Data.CurrentSaveGameData.inGameDate.year -= 1;
                }
            }
        }
    }
}
