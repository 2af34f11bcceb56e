/*
 * An unlockable button that, when pressed, puts its own sprite onto a renderer in the scene; its
 * lock state is read from PlayerPrefs on each enable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectLolInScene : MonoBehaviour, IPointerDownHandler
{
    private Image _image;
    private Button _button;
    private GameManager _gm;
    
    private int _status;
    public int _index;
    public SpriteRenderer _bearInScene;

    private Sprite _mainSprite;

    private void Awake()
    {
        _image = GetComponent<Image>();
        // The sprite is cached once, so the sprite applied later is the one the image started
        // with.
        _mainSprite = _image.sprite;
    }

    private void OnEnable()
    {
        _gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        _button = GetComponent<Button>();

        _status = PlayerPrefs.GetInt("selectBearDr" + gameObject.name, 0);

        // Index 0 is always free, and the other items need a stored status of exactly 1.
        if(_status == 1 || _index == 0)
        {
            _button.interactable = true;
            _image.color = Color.white;
        }
        else
        {
            _button.interactable = false;
            _image.color = Color.black;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if(_index != 0 && _status == 0)
        {
            return;
        }

        _bearInScene.sprite = _mainSprite;
    }

}
