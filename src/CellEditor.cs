/*
 * Builds a picker of location buttons from Data.Locations, each with its own hidden panel of
 * sub-location buttons. Clicking a location shows only that location's panel, tinted with its
 * colour. Clicking a sub-location hides the whole picker, writes both indices into the cell chosen
 * by LevelEditor.CurrRowId and CurrColId, and redraws that cell. LevelEditor.CellClicked activates
 * the picker and calls ShowActiveLoc to mark the cell's current choice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CellEditor : MonoBehaviour
{
    public DynBtn				btnPre;
	public Transform			mapBtnsParent;
    public GameObject			rectTransObj;
    public Image				subLocBg;
    public Text					locLabel;

    private List<DynBtn>		m_locBtns		 = new List<DynBtn>();
    private List<GameObject>	m_subLocParents	 = new List<GameObject>();
	private List<List<DynBtn>>	m_subLocBtns	 = new List<List<DynBtn>>();

	// Use this for initialization
	void Start()
	{
		for( var i = 0; i < Data.Locations.Count; ++i ){
			m_locBtns.Add( Instantiate( btnPre ) );
			DynBtn		t_locBtn		 = m_locBtns[i];
			t_locBtn.transform.SetParent( mapBtnsParent, false );
			t_locBtn.SetText( Data.Locations[i].name );
			t_locBtn.id = i;
			// Copied on each pass so every listener keeps its own location index rather than the
			// shared loop variable.
			int temp = i;
			t_locBtn.btn.onClick.AddListener( () =>{ locationClickHandler( temp ); } );
			t_locBtn.SetColor( LevelEditor.LocationColors[ i ] );
			if( i > 0 ){
				// Buttons sit side by side with a 4-pixel gap: the previous button's x, plus its
				// width, plus 4.
				t_locBtn.SetPos( m_locBtns[ i - 1 ].GetPosX() + 4 + m_locBtns[ i - 1 ].GetWidth(), 0 );
			}
			m_subLocParents.Add( Instantiate( rectTransObj ) );
			GameObject	t_subLocParent	 = m_subLocParents[i];
			t_subLocParent.transform.SetParent( this.transform, false );

			m_subLocBtns.Add( new List<DynBtn>() );
			for( var j = 0; j < Data.Locations[i].locations.Length; ++j ){
				m_subLocBtns[i].Add( Instantiate( btnPre ) );
				DynBtn		t_subLocBtn		 = m_subLocBtns[i][j];
				t_subLocBtn.transform.SetParent( t_subLocParent.transform, false );
				t_subLocBtn.SetText( Data.Locations[i].locations[j].name );

				t_subLocBtn.id = j;
				int locJ = j;
				t_subLocBtn.btn.onClick.AddListener( () =>{ subLocationClickHandler( temp, locJ ); } );
				if( j > 0 ){
					t_subLocBtn.SetPos( m_subLocBtns[i][j - 1].GetPosX() + 4 + m_subLocBtns[i][j - 1].GetWidth(), 0 );
				}
			}
		}
		// The template is destroyed only after every panel has been cloned from it.
		Destroy( rectTransObj );
	}

	private void locationClickHandler( int id ){
		foreach( var obj in m_subLocParents ){
			obj.SetActive( false );
		}
		m_subLocParents[ id ].SetActive( true );
		subLocBg.color = LevelEditor.LocationColors[ id ];
		locLabel.text = "Location(s) of " + Data.Locations[ id ].name;
	}

	private void subLocationClickHandler( int locId, int subLocId ){
		gameObject.SetActive( false );

		// Clears the green mark that ShowActiveLoc set, under whichever location, before the
		// picker is next opened.
		foreach( var btns in m_subLocBtns ){
			foreach( var btn in btns ){
				btn.SetColor( Color.white );
			}
		}

		Database.Instance.heroineLocationIdxs[ LevelEditor.CurrRowId ][ LevelEditor.CurrColId ][ 0 ] = locId;
		Database.Instance.heroineLocationIdxs[ LevelEditor.CurrRowId ][ LevelEditor.CurrColId ][ 1 ] = subLocId;
		LevelEditor.Rows[ LevelEditor.CurrRowId ].Init( Database.Instance.heroineLocationIdxs[ LevelEditor.CurrRowId ][ LevelEditor.CurrColId ], LevelEditor.CurrColId );
	}

	/// <summary>
	/// Expects a two-element list holding the location index and then the sub-location index, as
	/// stored for each cell.
	/// </summary>
	public void ShowActiveLoc( List<int> mapSubLocIdx ){
		locationClickHandler( mapSubLocIdx[ 0 ] );
		m_subLocBtns[ mapSubLocIdx[ 0 ] ][ mapSubLocIdx[ 1 ] ].SetColor( Color.green );
	}
}
