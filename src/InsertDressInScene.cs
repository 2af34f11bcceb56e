/*
 * Shows a dress sprite chosen by a PlayerPrefs value keyed by this object's name; 0 hides the
 * renderer.
 */
using UnityEngine;

public class InsertDressInScene : MonoBehaviour
{
    private int _indexSprite;
    private SpriteRenderer _sr;

    public Sprite[] _allSprites;

    private void OnEnable()
    {
        _sr = GetComponent<SpriteRenderer>();
        _indexSprite = PlayerPrefs.GetInt(this.gameObject.name, 0);
        if(_indexSprite == 0)
        {
            _sr.enabled = false;
        }
        else
        {
            _sr.enabled = true;
            // The stored value is one-based: 3 shows _allSprites[2].
            _sr.sprite = _allSprites[_indexSprite - 1];
        }
    }

    public void GetIndex (int _getIndex)
    {
        // Only saves the value; the renderer changes on the next enable.
        PlayerPrefs.SetInt(this.gameObject.name, _getIndex);
    }
}
