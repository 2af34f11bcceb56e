/*
 * Lets the player drag a worn clothing sprite off the doll. Begin-drag copies the child sprite
 * onto a drag object, which then follows the pointer. End-drag finishes the tutorial, then casts a
 * ray: a hit on a collider whose tag matches _currentTag keeps the item; any other hit, or no hit,
 * removes it and saves index 0 through InsertDressInScene. RestartDress runs the removal path for
 * GameManager's reset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectAndDragColliders : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    GameManager _gm;

    private bool _isPermission;
    public SpriteRenderer _childrenSr;
    public GameObject _chidrenObjForDrag;

    public string _currentTag;

    public InsertDressInScene _ids;

    private void OnEnable()
    {
        _gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        _isPermission = false;

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // A hidden sprite means nothing is worn, so the drag is ignored.
        if (_childrenSr.enabled == false)
        {
            _isPermission = false;
            return;
        }

        _isPermission = true;
        _chidrenObjForDrag.GetComponent<SpriteRenderer>().sprite = _childrenSr.sprite;
        _chidrenObjForDrag.SetActive(true);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (_isPermission == false) return;

        Vector3 mousePos = eventData.position;
        // A depth of 10 places the world point 10 units in front of the camera.
        mousePos.z = 10;
        Vector2 mouseT = Camera.main.ScreenToWorldPoint(mousePos);
        _chidrenObjForDrag.transform.position = mouseT;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (_isPermission == false) return;

        Vector3 mousePos = eventData.position;
        mousePos.z = 10;
        Vector3 newMouse = Camera.main.ScreenToWorldPoint(mousePos);
        Debug.Log("_vectorOnEndDrag - " + newMouse);

        // Every permitted drag end marks the tutorial finished.
        if (_gm._isTutorialProgress == 0)
        {
            _gm.FinishedTutorial();
        }


        // This is a 3D raycast, so only 3D colliders are hit; the second argument is a direction
        // from the camera, not a target point.
        if (Physics.Raycast(Camera.main.transform.position, newMouse + new Vector3(0, 0, 10f), out RaycastHit _hit))
        {
            if (_hit.collider.tag != _currentTag)
            {
                // A wrong tag removes the item and saves 0, so InsertDressInScene hides it on its
                // next enable.
                _childrenSr.enabled = false;
                _chidrenObjForDrag.SetActive(false);
                _isPermission = false;
                _ids.GetIndex(0);
                return;
            }
            else
            {
                // A matching tag hides only the drag copy, and the worn sprite stays.
                _chidrenObjForDrag.SetActive(false);
                _isPermission = true;
                return;
            }
        }
        else
        {
            _childrenSr.enabled = false;
            _chidrenObjForDrag.SetActive(false);
            _isPermission = false;
            // Saving the learn flag as 1 stops PermissionToLearnLevel from showing the tutorial
            // canvas again.
            if (_gm._learnLevel == 0)
            {
                _gm._tutorialCanvas.SetActive(false);
                _gm.InsertStatusLearn();
            }
            _ids.GetIndex(0);
            return;
        }
    }

    public void RestartDress()
    {
        // The same steps as a drag that hits nothing, without the raycast.
        _childrenSr.enabled = false;
        _chidrenObjForDrag.SetActive(false);
        _isPermission = false;
        if (_gm._learnLevel == 0)
        {
            _gm._tutorialCanvas.SetActive(false);
            _gm.InsertStatusLearn();
        }
        _ids.GetIndex(0);
    }
}
