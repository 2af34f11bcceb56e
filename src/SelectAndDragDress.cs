/*
 * Lets a shop button for a clothing item be dragged onto the scene once it is unlocked. OnEnable
 * reads the unlock state from PlayerPrefs and darkens locked buttons, and OnPointerDown decides
 * whether the coming drag is allowed. The drag handlers move a preview sprite under the finger.
 * OnEndDrag raycasts into the 3D scene and, on a collider with the required tag, dresses the
 * target renderer and reports the item index to InsertDressInScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectAndDragDress : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler, IPointerDownHandler
{
    private Button _mainButton;
    private SystemLanguage _sl;
    private GameManager _gm;
    private Image _image;
    private bool _permissionToDrag;

    public GameObject _chidrenSpriteForDrag;    
    public int _status;
    public int _index;
    public GameObject _lockIcon;

    public Sprite _mainSprite;
    public SpriteRenderer _chidrenImage;
    public string _needTag;
    public int _indexForDressScene;
    public InsertDressInScene _ids;
    public TypeImage _typeImage;

    [HideInInspector]
    public string _forSendStringBuy;

    public NotEnoughControl[] _allNEC;
    public TutorialControl _tc;

    private void OnEnable()
    {
        _gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        _mainButton = GetComponent<Button>();
        _image = GetComponent<Image>();
        // The key includes the object name, so each button keeps its own stored state; a missing
        // key reads as 0, which means locked.
        _status = PlayerPrefs.GetInt("_buttonsSelectShop" + gameObject.name, 0);
        _sl = Application.systemLanguage;

        _lockIcon.SetActive(false);

        // An index of 0 or below is unlocked without purchase, and the other items unlock with any
        // positive stored status.
        if (_status > 0 || _index < 1)
        {
            _mainButton.interactable = true;
            _image.color = Color.white;         
        }
        else
        {
            _mainButton.interactable = false;
            _image.color = Color.black;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (_status == 0 && _index > 0)
        {
            // stat == 0 означать что не куплен
            // индекс больше 0 означает что нужно проверить будет

            _permissionToDrag = false;
            return;
        }

        // This flag gates every later drag callback of the same gesture, so pressing a locked
        // button makes the whole drag do nothing.
        _permissionToDrag = true;  
    }
 
    public void OnBeginDrag(PointerEventData eventData)
    {       
        if (!_permissionToDrag)
            return;

        if (_gm._isTutorialProgress == 0)
        {
            _tc.ProgressTutorial(4);
        }
       
        // The preview shows the button's own image, while a successful drop applies _mainSprite,
        // which can be a different sprite.
        _chidrenSpriteForDrag.GetComponent<SpriteRenderer>().sprite = _image.sprite;
        _chidrenSpriteForDrag.SetActive(true);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!_permissionToDrag)
            return;

        _chidrenSpriteForDrag.SetActive(false);

        Vector3 _vectorOnEndDrag = eventData.position;
        _vectorOnEndDrag.z = 10.0f;
        Vector3 _vectorToFingerOnEndDrag = Camera.main.ScreenToWorldPoint(_vectorOnEndDrag);
        Debug.Log("_vectorOnEndDrag - " + _vectorToFingerOnEndDrag);

        RaycastHit hit3d;
        // The second argument is a direction, not a target point, so the ray leaves the camera
        // along the converted world point plus 10 on z.
        if (Physics.Raycast(Camera.main.transform.position, _vectorToFingerOnEndDrag + new Vector3(0, 0, 10), out hit3d))
        {
            if (hit3d.collider.tag == _needTag)
            {
                Debug.Log("Мы попали в ногу");
                _chidrenImage.enabled = true;
                _chidrenImage.sprite = _mainSprite;
                _ids.GetIndex(_indexForDressScene);
                
                if (_gm._isTutorialProgress == 0)
                {
                    _tc.ProgressTutorial(4);
                }
            }
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (!_permissionToDrag)
            return;

        Vector3 _touchToWorldOnDrag = eventData.position;
        _touchToWorldOnDrag.z = 10.0f;
        // Casting to Vector2 drops z, so the preview sits at z = 0 even though the point was
        // converted at depth 10.
        _touchToWorldOnDrag = (Vector2)Camera.main.ScreenToWorldPoint(_touchToWorldOnDrag);

        _chidrenSpriteForDrag.transform.position = _touchToWorldOnDrag;
    }
}
