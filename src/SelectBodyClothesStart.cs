using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Body variant; it joins the body pool and saves under the same prefix as the head and foot
/// buttons.
/// </summary>
public class SelectBodyClothesStart : IParents
{
    private Image _image;
    private GameManager _gm;
    private int _status;

    public int _index;
    public SpriteRenderer _bodyInScene;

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
        _gm._closedBody.Add(gameObject);
    }

    public void OnPointerDown()
    {
        _bodyInScene.sprite = _mainSprite;
    }

    public override void InsertStatus()
    {
        PlayerPrefs.SetInt("_buttonsSelectShop" + gameObject.name, 1);
        _bodyInScene.sprite = _mainSprite;
    }
}
