/*
 * Holds the shared game state. Awake loads the rotate counter, tutorial progress, learn flag and
 * money from PlayerPrefs and saves each of them again when it changes. The screen methods switch
 * between the menu, the rotate screen and the dress screen by toggling groups of objects, and most
 * of them also request a banner ad. Other components find this object by the name "GameManager"
 * and fill the _closed lists. For the ad reward, Input500Reward has to store the panels and the
 * price before SendShowAd runs, because ShowAd reads them when the video finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Counts redirects, so that EnterDressInSceneScreen sends only its first call during an
    /// unfinished tutorial to the rotate screen.
    /// </summary>
    [HideInInspector]
    public int _costilForTutorial;

    [HideInInspector]
    public int _counterToRestartRotate;
    public Text _counterToRestartRotateUI;

    [HideInInspector]
    public int _money;
    public int _rewardShowAd = 500;
    public int _learnLevel;

    public string _moreGames;
    public string _privacyPolicy;

    public GameObject _tutorialCanvas;
    public GameObject _step1;
    public GameObject _step2;
    public GameObject _step3;

    /// <summary>
    /// Every item in this array is reset by ResetDressSend.
    /// </summary>
    public SelectAndDragColliders[] _forResetDress;

    public GameObject[] _objectsForDisable; 
    public GameObject[] _objectsForEnabled;
    public Text[] _allTextMoney;

    /// <summary>
    /// Set by Input500Reward and read by ShowAd to pick which panel to show after the reward.
    /// </summary>
    [HideInInspector]
    public int _getLastNumber;
    [HideInInspector]
    public GameObject _getNotEnough;
    [HideInInspector]
    public GameObject _getBuyPanel;

    /// <summary>
    /// Filled by the Select*ClothesStart components in their OnEnable; the random Apply*ToScene
    /// methods pick from these lists.
    /// </summary>
    public List<GameObject> _closedHead;
    public List<GameObject> _closedBody;
    public List<GameObject> _closedFoot;
    public List<GameObject> _closedGirls;

    public Image _headImageOnCirkle;
    public Image _bodyImageOnCirkle;
    public Image _footImageOnCirkle;
    public Image _girlImageOnCirkle;

    public GameObject _adsAnimPanel;
    public GameObject[] _sharRotateScreenObjects;
    public GameObject[] _dressDollInSceneObjects;
    public GameObject _startGame;
    public Image _girlsForDisable;
    public GameObject _tutorial;
    public TutorialControl _tc;

    [HideInInspector]
    public int _isTutorialProgress;
    public GameObject _parentTimerPanel;

    private void Awake()
    {
        // With no saved value the player starts with 3 rotations.
        _counterToRestartRotate = PlayerPrefs.GetInt("_counterToRestartRotate", 3);
        _counterToRestartRotateUI.text = _counterToRestartRotate.ToString();
        // 0 means the tutorial is unfinished; FinishedTutorial saves 1 under this key.
        _isTutorialProgress = PlayerPrefs.GetInt("_isProgressTutorial", 0);

        _learnLevel = PlayerPrefs.GetInt("learn", 0);
        _money = PlayerPrefs.GetInt("_money", 0);
        foreach (var item in _allTextMoney)
            item.text = _money.ToString();
    }

    public void EnterSharRotateScreen()
    {
        IntersitialBanner();
        _startGame.SetActive(false);
        foreach (var item in _dressDollInSceneObjects)
            item.SetActive(false);
        foreach (var item in _sharRotateScreenObjects)
            item.SetActive(true);

        _parentTimerPanel.SetActive(true);
    }

    public void FinishedTutorial()
    {
        _tc.gameObject.SetActive(false);
        _isTutorialProgress = 1;
        PlayerPrefs.SetInt("_isProgressTutorial", _isTutorialProgress);
    }

    public void EnterDressInSceneScreen()
    {
        // The first call during an unfinished tutorial increments the counter and shows the rotate
        // screen instead, so the second call runs the dress screen.
        if (_isTutorialProgress == 0 && _costilForTutorial == 0)
        {
            ++_costilForTutorial;
            EnterSharRotateScreen();
            return;
        }

        IntersitialBanner();

        if (_isTutorialProgress == 0)
        {
            _tc.ProgressTutorial(2);
        }
        _startGame.SetActive(false);
        foreach (var item in _sharRotateScreenObjects)
            item.SetActive(false);
        foreach (var item in _dressDollInSceneObjects)
            item.SetActive(true);
        _girlsForDisable.enabled = false;
    }

    public void InMenuScreen()
    {
        IntersitialBanner();
        _startGame.SetActive(true);

        foreach (var item in _dressDollInSceneObjects)
            item.SetActive(false);
        foreach (var item in _sharRotateScreenObjects)
            item.SetActive(false);
    }

    public void ApplySpriteHeadToScene()
    {
        if (_isTutorialProgress == 0)
        {
            _tc.InterimRemoveSteps();
        }

        // The integer overload excludes the maximum, so the index lies in 0..Count-1; an empty
        // list gives 0 and the indexing throws.
        int _itemRandomHead = Random.RandomRange(0, _closedHead.Count);
        // The item stays in the list after InsertStatus, so later calls can pick the same item
        // again.
        _closedHead[_itemRandomHead].GetComponent<IParents>().InsertStatus();
        _headImageOnCirkle.sprite = _closedHead[_itemRandomHead].GetComponent<Image>().sprite;
        _headImageOnCirkle.gameObject.SetActive(true);
    }

    public void ApplySpriteBodyToScene()
    {
        int _itemRandomBody = Random.RandomRange(0, _closedBody.Count);
        _closedBody[_itemRandomBody].GetComponent<IParents>().InsertStatus();
        _bodyImageOnCirkle.sprite = _closedBody[_itemRandomBody].GetComponent<Image>().sprite;
        _bodyImageOnCirkle.gameObject.SetActive(true);
    }

    public void ApplySpriteFootToScene()
    {
        int _itemRandomFoot = Random.RandomRange(0, _closedFoot.Count);
        _closedFoot[_itemRandomFoot].GetComponent<IParents>().InsertStatus();
        _footImageOnCirkle.sprite = _closedFoot[_itemRandomFoot].GetComponent<Image>().sprite;
        _footImageOnCirkle.gameObject.SetActive(true);
    }

    public void ApplySpriteGirlToScene()
    {
        int _itemRandomGirls = Random.RandomRange(0, _closedGirls.Count);
        _closedGirls[_itemRandomGirls].GetComponent<IParents>().InsertStatus();
        _girlImageOnCirkle.sprite = _closedGirls[_itemRandomGirls].GetComponent<Image>().sprite;
        _girlImageOnCirkle.gameObject.SetActive(true);
    }

    public void CounterRotateSharUi()
    {
        if (_isTutorialProgress == 0)
        {
            _tc.ProgressTutorial(1);
        }
        // The value is saved before it is clamped, so the store can go below zero while the field
        // cannot: from 0, -1 is saved and the label shows 0.
        _counterToRestartRotate--;
        PlayerPrefs.SetInt("_counterToRestartRotate", _counterToRestartRotate);
        _counterToRestartRotate = Mathf.Clamp(_counterToRestartRotate, 0,_counterToRestartRotate);
        _counterToRestartRotateUI.text = _counterToRestartRotate.ToString();
    }

    public void ResetCounterRotate()
    {
        // A reset gives one rotation, not the default of 3 that Awake uses.
        _counterToRestartRotate = 1;
        PlayerPrefs.SetInt("_counterToRestartRotate", _counterToRestartRotate);
        _counterToRestartRotateUI.text = _counterToRestartRotate.ToString();
    }

    public void InGameScreen()
    {
        foreach (var item in _objectsForDisable)
            item.SetActive(false);
        foreach (var item in _objectsForEnabled)
            item.SetActive(true);

        PermissionToLearnLevel();
    }

    public void InBackMenu()
    {
        foreach (var item in _objectsForDisable)
            item.SetActive(true);
        foreach (var item in _objectsForEnabled)
            item.SetActive(false);

        _tutorial.SetActive(false);
    }

    public void InsertCountMoney(int _amount)
    {
        // The labels and the saved value are both updated, so the displayed money and the stored
        // money stay equal.
        _money += _amount;
        foreach (var item in _allTextMoney)
            item.text = _money.ToString();
        PlayerPrefs.SetInt("_money", _money);
    }

    public void PermissionToLearnLevel()
    {
        // The flag is read again from PlayerPrefs because SelectAndDragColliders sets it through
        // InsertStatusLearn, not on this field.
        _learnLevel = PlayerPrefs.GetInt("learn", 0);
        if (_learnLevel != 0)
        {
            return;
        }
        else
        {
            _tutorialCanvas.SetActive(true);
            return;
        }
    }

    public void InsertStatusLearn()
    {
        PlayerPrefs.SetInt("learn", 1);
    }

    public void IntersitialBanner()
    {
        AdsController.Instance().TryToShowLargeBanner();
    }

    public void MoreGames ()
    {
        Application.OpenURL(_moreGames);
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL(_privacyPolicy);
    }

    public void ResetDressSend ()
    {
        foreach (var item in _forResetDress)
            item.RestartDress();
    }

    public void SendShowAd ()
    {
        // The callback is assigned before the video starts, so the reward is paid only when the ad
        // reports that it finished.
        AdsController.Instance().onVideoFinished = ShowAd;
        AdsController.Instance().TryToShowVideoBanner();
    }

    /// <summary>
    /// Must run before SendShowAd; otherwise ShowAd uses whatever panels and price were stored
    /// last, or null panels.
    /// </summary>
    public void Input500Reward(GameObject _notEnough, GameObject _buyPanel, int _price)
    {
        _getNotEnough = _notEnough;
        _getBuyPanel = _buyPanel;
        _getLastNumber = _price;
    }

    public void ShowAd()
    {
        InsertCountMoney(_rewardShowAd);
        // Compares the price with the balance after the reward: price 800 and money 400 give 900,
        // so the buy panel is shown.
        if (_getLastNumber <= _money)
        {
            _getBuyPanel.SetActive(true);
            _getNotEnough.SetActive(false);
        }
        else
        {
            _getBuyPanel.SetActive(false);
            _getNotEnough.SetActive(true);
        }
    }
}
