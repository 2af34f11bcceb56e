/*
 * Girl button that adds itself to GameManager._closedGirls on each enable. InsertStatus saves
 * "selectBearDr"+name as 1 and puts its sprite on the referenced renderer.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectGirlsClothesStart : IParents
{
    private Image _image;
    private GameManager _gm;
    private int _status;

    public int _index;
    public SpriteRenderer _footInScene;

    private Sprite _mainSprite;

    private void Awake()
    {
        _image = GetComponent<Image>();
        _mainSprite = _image.sprite;
    }

    private void OnEnable()
    {
        _gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        _status = PlayerPrefs.GetInt("selectBearDr" + gameObject.name, 0);
        // Each enable adds the object again, so the list can hold duplicates and then favours this
        // item.
        _gm._closedGirls.Add(gameObject);
    }

    public void OnPointerDown()
    {
        _footInScene.sprite = _mainSprite;
    }

    public override void InsertStatus()
    {
        PlayerPrefs.SetInt("selectBearDr" + gameObject.name, 1);
        _footInScene.sprite = _mainSprite;
    }

}
