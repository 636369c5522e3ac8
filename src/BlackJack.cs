/*
 * Runs a blackjack match against the dealer over at most nine rounds, with animated cards. Each
 * card is a name/value pair: drawing moves a random pair from _cards into a hand list, and a
 * matching Card view is instantiated, tweened into place and given the sprite with the same name.
 * Deal starts a round, hit adds player cards, and stand reveals the dealer's hidden second card
 * and lets DealerDealCard draw until the round is decided. EndGame tallies the winner, then either
 * shows the end panel or brings back the deal button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BlackJack : MonoBehaviour
{
    public Button dealBtn;
    public Button hitBtn;
    public Button standBtn;

    public Card cardPrefab;
    public Transform container;
    public Text playerScoreLbl;
    public Text dealerScoreLbl;
    public Text winLoseLbl;
    public Text RoundLbl;
    public Text playerWinLbl;
    public Text dealerWinLbl;
    public CanvasGroup startPanel;
    public Button startButton;
    public EndGamePanel endGamePanel;

    /// <summary>
    /// Aces count 11 and face cards 10. Keys must equal sprite names in the loaded sheet, since
    /// GetSprite looks faces up by name. The list holds only cards that are not in either hand.
    /// </summary>
    private List<KeyValuePair<string, int>> _cards = new List<KeyValuePair<string, int>>() {
            new KeyValuePair<string, int>("club_ace", 11),
            new KeyValuePair<string, int>("club_2", 2),
            new KeyValuePair<string, int>("club_3", 3),
            new KeyValuePair<string, int>("club_4", 4),
            new KeyValuePair<string, int>("club_5", 5),
            new KeyValuePair<string, int>("club_6", 6),
            new KeyValuePair<string, int>("club_7", 7),
            new KeyValuePair<string, int>("club_8", 8),
            new KeyValuePair<string, int>("club_9", 9),
            new KeyValuePair<string, int>("club_10", 10),
            new KeyValuePair<string, int>("club_j", 10),
            new KeyValuePair<string, int>("club_q", 10),
            new KeyValuePair<string, int>("club_k", 10),
            new KeyValuePair<string, int>("diamond_ace", 11),
            new KeyValuePair<string, int>("diamond_2", 2),
            new KeyValuePair<string, int>("diamond_3", 3),
            new KeyValuePair<string, int>("diamond_4", 4),
            new KeyValuePair<string, int>("diamond_5", 5),
            new KeyValuePair<string, int>("diamond_6", 6),
            new KeyValuePair<string, int>("diamond_7", 7),
            new KeyValuePair<string, int>("diamond_8", 8),
            new KeyValuePair<string, int>("diamond_9", 9),
            new KeyValuePair<string, int>("diamond_10", 10),
            new KeyValuePair<string, int>("diamond_j", 10),
            new KeyValuePair<string, int>("diamond_q", 10),
            new KeyValuePair<string, int>("diamond_k", 10),
            new KeyValuePair<string, int>("heart_ace", 11),
            new KeyValuePair<string, int>("heart_2", 2),
            new KeyValuePair<string, int>("heart_3", 3),
            new KeyValuePair<string, int>("heart_4", 4),
            new KeyValuePair<string, int>("heart_5", 5),
            new KeyValuePair<string, int>("heart_6", 6),
            new KeyValuePair<string, int>("heart_7", 7),
            new KeyValuePair<string, int>("heart_8", 8),
            new KeyValuePair<string, int>("heart_9", 9),
            new KeyValuePair<string, int>("heart_10", 10),
            new KeyValuePair<string, int>("heart_j", 10),
            new KeyValuePair<string, int>("heart_q", 10),
            new KeyValuePair<string, int>("heart_k", 10),
            new KeyValuePair<string, int>("spade_ace", 11),
            new KeyValuePair<string, int>("spade_2", 2),
            new KeyValuePair<string, int>("spade_3", 3),
            new KeyValuePair<string, int>("spade_4", 4),
            new KeyValuePair<string, int>("spade_5", 5),
            new KeyValuePair<string, int>("spade_6", 6),
            new KeyValuePair<string, int>("spade_7", 7),
            new KeyValuePair<string, int>("spade_8", 8),
            new KeyValuePair<string, int>("spade_9", 9),
            new KeyValuePair<string, int>("spade_10", 10),
            new KeyValuePair<string, int>("spade_j", 10),
            new KeyValuePair<string, int>("spade_q", 10),
            new KeyValuePair<string, int>("spade_k", 10)
        };

    /// <summary>
    /// Each hand list and its view list are index-aligned: the card drawn at position i is shown by
    /// the Card view at position i.
    /// </summary>
    private List<KeyValuePair<string, int>> _dealerCards = new List<KeyValuePair<string, int>>();
    private List<KeyValuePair<string, int>> _playerCards = new List<KeyValuePair<string, int>>();
    private int _dealerScore;
    private int _playerScore;
    private bool _isPlayerWin;
    private List<Card> _dealerCardView = new List<Card>();
    private List<Card> _playerCardView = new List<Card>();
    /// <summary>
    /// These are the targets for the first card of each hand, and each later card sits one
    /// _cardOffset further right. For example, the fourth player card (index 3) goes to (60, -220).
    /// </summary>
    private Vector3 _dealerPosDest = new Vector3(0, -20, 0);
    private Vector3 _playerPosDest = new Vector3(0, -220, 0);
    private Vector3 _cardOffset = new Vector3(20, 0);
    private Sprite[] _sprites;
    private Dictionary<string, int> _spriteDict = new Dictionary<string, int>();
    private int _round;
    private int _playerWin;
    private int _dealerWin;

    void Start() {
        // Maps each sprite name to its array index; Dictionary.Add throws if two sprites share a
        // name.
        this._sprites = Resources.LoadAll<Sprite>("minigame/black_jack_ss");
        for (int i = 0; i < this._sprites.Length; i++) {
            this._spriteDict.Add(this._sprites[i].name, i);
        }
        _cards.Shuffle();
        UpdateHUD();
        this.dealBtn.onClick.AddListener(() => {
            this.dealBtn.gameObject.SetActive(false);
            _round++;
            UpdateHUD();
            // From the second round on, both hands go back into _cards and their views are
            // destroyed, so each deal draws from the full set again.
            if (_round > 1) {
                // reset player deck and dealer deck
                ResetDeck(_dealerCards, _dealerCardView);
                ResetDeck(_playerCards, _playerCardView);

                _dealerScore = 0;
                _playerScore = 0;
                this.dealerScoreLbl.gameObject.SetActive(false);
                this.playerScoreLbl.gameObject.SetActive(false);
                this.playerScoreLbl.color = Color.white;
                this.dealerScoreLbl.color = Color.white;
                this.winLoseLbl.gameObject.SetActive(false);
            }
            this.hitBtn.gameObject.SetActive(true);
            this.standBtn.gameObject.SetActive(true);
            AddOneCardTo(_dealerCards);
            AddOneCardTo(_dealerCards);
            // Scores are computed now but shown only as the tweens reveal the cards.
            _dealerScore = CalculateDecks(_dealerCards);
            AddOneCardTo(_playerCards);
            AddOneCardTo(_playerCards);
            _playerScore = CalculateDecks(_playerCards);

            // Buttons stay non-interactable until the deal animation ends, so hit or stand cannot
            // act on a half-dealt hand.
            DisableButtons();
            
            // Spawns two views per hand, so indexes 0 and 1 of each view list match the first two
            // drawn cards.
            for (int i = 0, j = 2; i < j; i++) {
                SpawnCardTo(_dealerCardView, i);           
                SpawnCardTo(_playerCardView, i); 
            }
            
            // The chained tweens deal in this order: player card 0, then player card 1 with its
            // score 0.5 s later, then dealer card 0 face up. Dealer card 1 is moved but left face
            // down until stand.
            LeanTween.move(_playerCardView[0].rectTrans, _playerPosDest, 0.6f).setEase(LeanTweenType.easeOutQuint).setOnComplete(() => {
                _playerCardView[0].Open(GetSprite(_playerCards, 0));
                LeanTween.move(_playerCardView[1].rectTrans, _playerPosDest + _cardOffset, 0.6f).setDelay(0.5f).setEase(LeanTweenType.easeOutQuint).setOnComplete(() => {
                    _playerCardView[1].Open(GetSprite(_playerCards, 1));
                    LeanTween.delayedCall(0.5f, () => {
                        this.playerScoreLbl.text = _playerScore.ToString();
                        this.playerScoreLbl.gameObject.SetActive(true);
                    });

                    LeanTween.move(_dealerCardView[0].rectTrans, _dealerPosDest, 0.3f).setEase(LeanTweenType.easeOutQuint).setOnComplete(() => {
                        _dealerCardView[0].Open(GetSprite(_dealerCards, 0));
                        LeanTween.move(_dealerCardView[1].rectTrans, _dealerPosDest + _cardOffset, 0.3f).setDelay(0.5f).setEase(LeanTweenType.easeOutQuint).setOnComplete(() => {
                            EnableButtons();
                        });
                    });
                });
            });
            LogScore();
        });
        this.hitBtn.onClick.AddListener(() => {
            AddOneCardTo(_playerCards);
            _playerScore = CalculateDecks(_playerCards);
            DisableButtons();
            // The new card is last in the hand, so its view index equals its hand index.
            int idx = _playerCards.Count - 1;
            SpawnCardTo(_playerCardView, idx);
            LeanTween.move(_playerCardView[idx].rectTrans, _playerPosDest + _cardOffset * idx, 0.6f).setEase(LeanTweenType.easeOutQuint).setOnComplete(() => {
                _playerCardView[idx].Open(GetSprite(_playerCards, idx));
                LeanTween.delayedCall(0.5f, () => {
                    this.playerScoreLbl.text = _playerScore.ToString();
                    // Buttons come back even on a bust, but EndGame then hides them.
                    EnableButtons();
                    // player lose
                    if (_playerScore > 21) {
                        _isPlayerWin = false;
                        this.playerScoreLbl.color = Color.yellow;
                        EndGame();
                    }
                });
            });
            LogScore();
        });
        this.standBtn.onClick.AddListener(() => {
            // dealer deal card
            this.hitBtn.gameObject.SetActive(false);
            this.standBtn.gameObject.SetActive(false);
            // Reveals the hole card, whose value was already counted in _dealerScore at the deal.
            _dealerCardView[1].Open(GetSprite(_dealerCards, 1));
            LeanTween.delayedCall(0.5f, () => {
                this.dealerScoreLbl.text = _dealerScore.ToString();
                this.dealerScoreLbl.gameObject.SetActive(true);
                // A dealer already ahead wins without drawing; on a tie or a lower score the
                // dealer draws. For example, player 18 against dealer 18 goes to DealerDealCard.
                if (_dealerScore > _playerScore) {
                    _isPlayerWin = false;
                    EndGame();
                } else {
                    DealerDealCard();
                }
            });
        });
        this.startButton.onClick.AddListener(() => {
            Helper.OutPopUp(this.startPanel);
        });
    }

    private void AddOneCardTo(List<KeyValuePair<string, int>> decks) {
        // Integer Random.Range excludes the upper bound, so any index can be picked. Removing the
        // card keeps it from being drawn again while it sits in a hand.
        int rdmIdx = Random.Range(0, _cards.Count);
        decks.Add(_cards[rdmIdx]);
        _cards.RemoveAt(rdmIdx);
    }

    /// <summary>
    /// Sums card values, then counts aces as 1 instead of 11, one at a time, while the total is over
    /// 21. For example, ace and 5 give 16, ace, 5 and 9 give 1 + 5 + 9 = 15, and two aces give 12.
    /// </summary>
    private int CalculateDecks(List<KeyValuePair<string, int>> decks) {
        int total = 0;
        int count = decks.Count;
        for (int i = 0; i < count; i++) {
            total += decks[i].Value;
        }
        for (int i = 0; i < count && total > 21; i++) {
            if (decks[i].Value == 11) {
                total -= 10;
            }
        }
        return total;
    }

    /// <summary>
    /// Tallies the round, then checks in order: five player wins shows the prize; the ninth round
    /// or five dealer wins shows the loss; otherwise the deal button returns. The player check
    /// comes first, so a fifth player win in round nine still counts as a win.
    /// </summary>
    private void EndGame() {
        this.hitBtn.gameObject.SetActive(false);
        this.standBtn.gameObject.SetActive(false);
        if (_isPlayerWin) {
            this.winLoseLbl.text = "Player Win";
            _playerWin++;
        } else {
            this.winLoseLbl.text = "Dealer Win";
            _dealerWin++;
        }
        UpdateHUD();
        this.winLoseLbl.gameObject.SetActive(true);

        if (_playerWin == 5) {
            Debug.Log("player got money");
            this.endGamePanel.DisplayWin();
            return;
        }

        if (_round == 9 || _dealerWin == 5) {
            Debug.Log("player got nothing");
            this.endGamePanel.DisplayLose();
            return;
        }

        this.dealBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// The method adds the view and then indexes it by idx, so callers must pass the list's count
    /// from before the call.
    /// </summary>
    private void SpawnCardTo(List<Card> decksView, int idx) {
        decksView.Add(Instantiate(cardPrefab));
        decksView[idx].gameObject.transform.SetParent(container, false);
    }

    private void DisableButtons() {
        this.hitBtn.interactable = false;
        this.standBtn.interactable = false;
    }

    private void EnableButtons() {
        this.hitBtn.interactable = true;
        this.standBtn.interactable = true;
    }

    /// <summary>
    /// Looks up a hand card's face sprite through the name map; a key with no sprite makes the
    /// dictionary indexer throw.
    /// </summary>
    private Sprite GetSprite(List<KeyValuePair<string, int>> decks, int index) {
        return _sprites[_spriteDict[decks[index].Key]];
    }

    /// <summary>
    /// Draws one dealer card and shows it face up, then decides after 0.5 s. Above 21 the player
    /// wins; below the player's score the method calls itself again; otherwise the dealer wins, so
    /// ties go to the dealer. For example, against player 19, dealer 16 draws a 2 to reach 18 and
    /// draws again, and a 3 makes 21, a dealer win.
    /// </summary>
    private void DealerDealCard() {
        AddOneCardTo(_dealerCards);
        _dealerScore = CalculateDecks(_dealerCards);
        int idx = _dealerCards.Count - 1;
        SpawnCardTo(_dealerCardView, idx);
        LeanTween.move(_dealerCardView[idx].rectTrans, _dealerPosDest + _cardOffset * idx, 0.3f).setEase(LeanTweenType.easeOutQuint).setOnComplete(() => {
            _dealerCardView[idx].Open(GetSprite(_dealerCards, idx));
            LeanTween.delayedCall(0.5f, () => {
                this.dealerScoreLbl.text = _dealerScore.ToString();
                // dealer lose
                if (_dealerScore > 21) {
                    _isPlayerWin = true;
                    this.dealerScoreLbl.color = Color.yellow;
                    EndGame();
                    return;
                } 
                
                // dealer can re-deal
                if (_dealerScore < _playerScore) {
                    DealerDealCard();
                    return;
                }
                
                // dealer win
                _isPlayerWin = false;
                EndGame();
            });
        });
    }

    private void UpdateHUD() {
        RoundLbl.text = "Round: " + _round;
        playerWinLbl.text = "Player Win: " + _playerWin;
        dealerWinLbl.text = "Dealer Win: " + _dealerWin;
    }

    /// <summary>
    /// Returns every card of a hand to _cards and destroys its views; both lists must have equal
    /// length because they share indexes.
    /// </summary>
    private void ResetDeck(List<KeyValuePair<string, int>> decks, List<Card> cardsView) {
        int count = decks.Count;
        for (int i = 0; i < count; i++) {
            _cards.Add(decks[i]);
            Destroy(cardsView[i].gameObject);
        }
        decks.Clear();
        cardsView.Clear();
    }

    private void LogScore() {
        Debug.Log("dealer :" + _dealerScore); 
        Debug.Log("player :" + _playerScore); 
    }
}
