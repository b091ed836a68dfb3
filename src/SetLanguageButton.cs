/*
 * Makes an Image act as a language button. Clicking it passes the image's sprite name to the
 * scene's SettingsInspector as the chosen language.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent (typeof(Image))]
public class SetLanguageButton : MonoBehaviour,IPointerClickHandler {
	
		private Image im;
		private SettingsInspector si;
		// Use this for initialization
		void Start () 
        {
			im = this.gameObject.GetComponent<Image> ();
			// The first SettingsInspector found in the scene receives every click from this
			// button.
			si = FindObjectOfType (typeof(SettingsInspector)) as SettingsInspector;
		}
		public void OnPointerClick(PointerEventData eventData)
		{
            
          si.OnLanguageChanged(im.sprite.name);
            
        }
       
	}
