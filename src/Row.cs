/*
 * Displays one time slot: three location cells, an event label and a date line. The table-building
 * Init draws the whole row and advances the shared save date, so rows built in order show
 * consecutive slots. The single-cell Init only redraws one column. Clicks start LevelEditor
 * coroutines that open the cell picker or the event picker.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using System.Collections.Generic;

public class Row : MonoBehaviour{
	public Text                     dateLabel;
    public Button                   eventBtn;
    public Text                     eventText;
    public List<Text>				columns           = new List<Text>( 3 );
	public List<Image>				colsBg            = new List<Image>( 3 );
    public List<Button>				colBtns           = new List<Button>( 3 );

	public int                      rowId;

	public void Init( List<List<int>> li, int rowId ){
		for( var i = 0; i < 3; ++i ){
			columns[i].text		= Data.Locations[ li[ i ][ 0 ] ].locations[ li[ i ][ 1 ] ].name;
			colsBg[i].color		= LevelEditor.LocationColors[ li[ i ][ 0 ] ];
		}
		eventText.text			= Constant.EventDates[ Database.Instance.eventIds[rowId] ].name;
		dateLabel.text			= Data.CurrentSaveGameData.inGameDate.year + ", m " + Data.CurrentSaveGameData.inGameDate.month + ", w " + Data.CurrentSaveGameData.inGameDate.week + ", p " + Data.CurrentSaveGameData.inGameDate.period + ", energy: " + Data.CurrentSaveGameData.energy;
		// Energy counts steps within a period. A row shown at energy 2 leaves it at 1. The next
		// row shows 1, calls Forward and resets energy to 2, so two rows share each period.
		if( Data.CurrentSaveGameData.energy > 1 ){
            Data.CurrentSaveGameData.energy -= 1;
        }
        else{
            Data.CurrentSaveGameData.inGameDate.Forward();
            Data.CurrentSaveGameData.energy  = 2;
        }
	}

	public void Init( List<int> cellLocationIndex, int columnIndex ){
		columns[columnIndex].text	= Data.Locations[ cellLocationIndex[ 0 ] ].locations[ cellLocationIndex[ 1 ] ].name;
		colsBg[columnIndex].color	= LevelEditor.LocationColors[ cellLocationIndex[ 0 ] ];
	}

	private void OnEnable(){
		for( var i = 0; i < 3; ++i ){
            int     locI        = i;
            colBtns[i].onClick.AddListener( () =>{ StartCoroutine( LevelEditor.CellClicked( rowId, locI ) ); } );
		}
		eventBtn.onClick.AddListener( () =>{ StartCoroutine( LevelEditor.EventClicked( rowId ) ); } );
	}

	private void OnDisable(){
		for( var i = 0; i < 3; ++i ){
			colBtns[i].onClick.RemoveAllListeners();
		}
		eventBtn.onClick.RemoveAllListeners();
	}
}
