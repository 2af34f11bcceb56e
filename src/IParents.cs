using UnityEngine;

/// <summary>
/// An item that can be won in the ball round; InsertStatus saves its unlock and shows it.
/// </summary>
public abstract class IParents : MonoBehaviour
{
    public abstract void InsertStatus();
}
