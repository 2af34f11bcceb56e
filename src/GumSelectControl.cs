/*
 * Runs one selectable figure button. OnEnable reads the saved flag "selectBearDr"+_index; index 0
 * and unlocked figures have the play button wired to Next. Tapping a locked figure rebinds the
 * shared yes button to SendShowVideo and opens the ad question panel. When the video finishes,
 * BuyBear saves the unlock and rewires the play button. Tapping an unlocked figure puts its sprite
 * on the scene and task images and enters the game screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GumSelectControl : MonoBehaviour, IPointerDownHandler
{
    private GameManager _gm;

    private int _status;

    public int _index;

    public GameObject _lockIcon;
    public SpriteRenderer _bearInScene;
    public Image _bearInTask;


    private Sprite _mainSprite;

    public GameObject _questionPlayerADsShow;
    public Button _yesButtonBuyPanel;
    public Button _playGame;

    private void Awake()
    {
        _mainSprite = GetComponent<Image>().sprite;
    }

    private void OnEnable()
    {
        _gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        _status = PlayerPrefs.GetInt("selectBearDr" + _index, 0);
        // Index 0 counts as unlocked whatever its saved flag says.
        if (_status == 1 || _index == 0)
        {
            _lockIcon.SetActive(false);
            // Listeners are cleared before one is added, so repeated enables or buys leave exactly
            // one Next handler.
            _playGame.onClick.RemoveAllListeners();
            _playGame.onClick.AddListener(Next);
            _yesButtonBuyPanel.interactable = true;
        }
        else
        {
            _lockIcon.SetActive(true);
            _yesButtonBuyPanel.interactable = false;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        
        if (_index != 0 && _status == 0)
        {
            // The shared yes button is rebound to this figure and turned back on, so that the ad
            // unlocks the one that was tapped.
            _yesButtonBuyPanel.interactable = true;
            _yesButtonBuyPanel.onClick.RemoveAllListeners();
            _yesButtonBuyPanel.onClick.AddListener(SendShowVideo); 
            _questionPlayerADsShow.SetActive(true); 
        }
        else
        {
            _bearInScene.sprite = _mainSprite;
            _bearInTask.sprite = _mainSprite;
            _gm.InGameScreen();
        }
    }

    private void Next()
    {
        _bearInScene.sprite = _mainSprite;
        _bearInTask.sprite = _mainSprite;
        _gm.InGameScreen();
    }

    public void SendShowVideo()
    {
        AdsController.Instance().onVideoFinished = BuyBear;
        AdsController.Instance().TryToShowVideoBanner();
    }

    public void BuyBear() 
    {
        // The saved 1 makes the next OnEnable treat this figure as unlocked.
        _status = 1;
        PlayerPrefs.SetInt("selectBearDr" + _index, _status);
        _lockIcon.SetActive(false);
        _playGame.onClick.RemoveAllListeners();
        _playGame.onClick.AddListener(Next);
    }

}
