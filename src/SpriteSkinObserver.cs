/*
 * Holds a MonoBehaviour reference in spriteSkin and defines no methods.
 */
using UnityEngine;

public class SpriteSkinObserver : MonoBehaviour
{
    public MonoBehaviour spriteSkin;
}
