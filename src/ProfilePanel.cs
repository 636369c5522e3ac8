/*
 * Pages between three side-by-side panels by sliding a shared container with LeanTween, one step
 * per left or right button press. A state flag rejects new presses until the current slide
 * completes. The target panel is activated before the slide starts and the panel being left is
 * deactivated when the slide ends. The buttons are hidden at either end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProfilePanel : MonoBehaviour {

    private enum State { Animating, Idle}

    private const int _totalPanel = 3;

    public Button leftBtn;
    public Button rightBtn;

    public List<GameObject> panels;
    public RectTransform container;

    /// <summary>
    /// Container positions for pages 0, 1 and 2, spaced 668 units apart; for example, page 2 moves
    /// the container to x = -1336.
    /// </summary>
    private List<Vector2> _tweenVectors;

    private int _activePanelIndex;
    private State _state;

	/// <summary>
	/// Fills the page-position table and starts idle; the active page index defaults to 0.
	/// </summary>
	public ProfilePanel () {
        panels = new List<GameObject>(_totalPanel);
        List<Vector2> vec = new List<Vector2>(_totalPanel);
        vec.Add(Vector2.zero);
        vec.Add(new Vector2(-668, 0));
        vec.Add(new Vector2(-1336, 0));
        _tweenVectors = vec;
        _state = State.Idle;
	}

    private void Start() {
        // Page 0 is the starting page, so there is nothing to the left.
        leftBtn.gameObject.SetActive(false);
        leftBtn.onClick.AddListener(() => { ClickLeft(); });
        rightBtn.onClick.AddListener(() => { ClickRight(); });
    }

    private void ClickLeft() {
        if(_activePanelIndex > 0)
        {
            // Ignoring clicks while a tween runs keeps _activePanelIndex and the panels' active
            // states consistent.
            if(_state == State.Idle)
            {
                _state = State.Animating;
                _activePanelIndex -= 1;
                // Activated before the tween so the panel is visible while it slides in.
                panels[_activePanelIndex].SetActive(true);
                LeanTween.move(container, _tweenVectors[_activePanelIndex], 0.5f).setEase(LeanTweenType.easeOutCubic)
                    .setOnComplete(() => {
                        // The panel just left is at index + 1 because the index was already
                        // decremented.
                        panels[_activePanelIndex + 1].SetActive(false);
                        _state = State.Idle;
                        if (_activePanelIndex == 0)
                            leftBtn.gameObject.SetActive(false);
                        else
                            rightBtn.gameObject.SetActive(true);
                    });
            }
        }
    }

    private void ClickRight() {
        // 2 is the last index in _tweenVectors.
        if(_activePanelIndex < 2)
        {
            if(_state == State.Idle)
            {
                _state = State.Animating;
                _activePanelIndex += 1;
                panels[_activePanelIndex].SetActive(true);
                LeanTween.move(container, _tweenVectors[_activePanelIndex], 0.5f).setEase(LeanTweenType.easeOutCubic)
                    .setOnComplete(() => {
                        // The panel just left is at index - 1 because the index was already
                        // incremented.
                        panels[_activePanelIndex - 1].SetActive(false);
                        _state = State.Idle;
                        if (_activePanelIndex == 2)
                            rightBtn.gameObject.SetActive(false);
                        else
                            leftBtn.gameObject.SetActive(true);
                    });
            }
        }
    }
}
