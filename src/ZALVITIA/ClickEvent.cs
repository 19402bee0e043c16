/*
 * On each pointer click, plays the AudioSource on the object tagged UISound if the AudioManager's
 * UISoundEffects flag is set; subclasses can override this handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;


namespace ZALVITIA {
    public class ClickEvent : MonoBehaviour, IPointerClickHandler
    {

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (FindObjectOfType<AudioManager>().UISoundEffects)
                GameObject.FindGameObjectWithTag("UISound").GetComponent<AudioSource>().Play();
        }
    }
}
