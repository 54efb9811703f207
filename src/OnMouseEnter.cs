/*
 * Plays the shared hover sound whenever the pointer enters this UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnMouseEnter : MonoBehaviour, IPointerEnterHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        AudioManager.instance.PlaySound(AudioManager.instance.mouseHoverSound);
    }
}
