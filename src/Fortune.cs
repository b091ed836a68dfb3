using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The wheel of fortune window; its close button hides it.
/// </summary>
public class Fortune : MonoBehaviour
{
	public Button btnClose;

	void Start()
	{
		btnClose.onClick.AddListener(() => gameObject.SetActive(false));
	}
}
