/*
 * A press advances the tutorial to step 3 while tutorial progress is 0, then always opens the
 * dress menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectNeedMenuMove : MonoBehaviour, IPointerDownHandler
{

    private GameManager _gm;
    public MoveMenuDress _mmd;
    public TutorialControl _tc;

    private void OnEnable()
    {
        _gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (_gm._isTutorialProgress == 0)
        {
            _tc.ProgressTutorial(3);
        }

        _mmd.ShowMenu();
    }

}
