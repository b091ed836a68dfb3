using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race HUD's widgets, on the CanvasHUD prefab root beside InterfaceModel.
/// </summary>
public class InterfaceView : MonoBehaviour
{
	public enum AnimStyle { BonusMessageAnim, BonusMessageAnim2 }

	public GameObject FORNUMBER;		// parent of the cars' place markers
	public ReviveWindow ReviveForUi;
	public GameObject ToDoWindow;		// the briefing, with the start button
	public GameObject PauseWindow;
	public GameObject ResultWindow;

	public Text coinsLabel;
	public Text missionLabel;			// progress toward the target, or the seconds left
	public Text placeLabel;
	public Text bonusMessageLabel;		// bonus messages and the countdown
	public Text resultLabel;
}
