/*
 * Passes this item's not-enough panel, buy panel and price _numb to GameManager, which ShowAd uses
 * after an ad reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotEnoughControl : MonoBehaviour
{
    private GameManager _gm;
    public GameObject _childrenNotEnough;
    public GameObject _childrenBuy;

    public int _numb;

    private void OnEnable()
    {
        _gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    public void SendObjects()
    {
        _gm.Input500Reward(_childrenNotEnough, _childrenBuy, _numb);
    }
}
