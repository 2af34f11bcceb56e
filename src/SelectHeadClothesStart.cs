/*
 * Head clothing button that adds itself to GameManager._closedHead on each enable. InsertStatus,
 * called when GameManager picks it at random, saves "_buttonsSelectShop"+name as 1 and puts its
 * sprite on the head renderer.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectHeadClothesStart : IParents
{
    private Image _image;
    private GameManager _gm;
    private int _status;

    public int _index;
    public SpriteRenderer _headInScene;

    private Sprite _mainSprite;

    private void Awake()
    {
        _image = GetComponent<Image>();
        _mainSprite = _image.sprite;
    }

    private void OnEnable()
    {
        _gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        _status = PlayerPrefs.GetInt("_buttonsSelectShop" + gameObject.name, 0);
        // Each enable adds the object again, so the list can hold duplicates and then favours this
        // item.
        _gm._closedHead.Add(gameObject);
    }

    public void OnPointerDown()
    {
        _headInScene.sprite = _mainSprite;
    }

    public override void InsertStatus()
    {
        PlayerPrefs.SetInt("_buttonsSelectShop" + gameObject.name, 1);
        _headInScene.sprite = _mainSprite;
    }
    
}
