/*
 * Runs the main menu. It enters the menu state on start and routes the play, shop and bonus
 * buttons to scene loads or the daily bonus window.
 */
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuModel : MonoBehaviour {

    

    public MenuView menuView;

    IEnumerator Start()
    {
        GameManager.instance.OnStateChange(GameManager.gameState.Menu);

        if (DailyBonus.isAvailable())
        {
            // Waits half a second of unscaled time before showing the bonus, so the delay still
            // passes when Time.timeScale is zero.
            float dt = 0.5f;
            while (dt > 0f)
            {
                dt -= Time.unscaledDeltaTime;
                yield return null;
            }
            DailyBonusCanvasModel.Show();
        }

        yield break;
    }

	public void OnButtonPlayClick()//press play btn
    {
        GameManager.instance.LoadLevel("Levels");
    }
	
	public void OnButtonShopClick()//press shop btn
	{
		GameManager.instance.LoadLevel("CarSelect");
	}

    public void ShowDailyBonus()//press showDailyBonus btn 
    {
        DailyBonusCanvasModel.Show();
    }

}
