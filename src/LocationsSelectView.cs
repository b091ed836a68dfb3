/*
 * Draws each location card from the numbers LocationsSelectLogic computes and wires up its button.
 * ResetInfo runs the base pass first, then fills card i from LocationsInfo[i], which describes
 * pack i+1. The two lists must therefore line up, and LocationsInfo must hold at least as many
 * entries as LocationsView. Clicks go through the overridden SelectLocation, which lets only open
 * locations through.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocationsSelectView : LocationsSelectLogic {



    [SerializeField]
    public List<LocationView> LocationsView = new List<LocationView>();

    [Serializable]
    public class LocationView // a View for Location pic
    {
        public GameObject
            Open,
            Closed;
        public Animator CompleatedAnimator;
        public Text
            Starstext,
            CupText,
            ProgressText;
        public Button
            Btn;
        public List<Image> ColoredImages = new List<Image>();
        public List<Text> ColoredTexts = new List<Text>();
    }


    public Color OpenColor;
    public Color ClosedColor;

    public override void ResetInfo()
    {
        base.ResetInfo();

        for (int i = 0; i < LocationsView.Count; i++)
        {
            // Open and Closed are alternative variants of the card, and exactly one of them stays
            // active.
            LocationsView[i].Open.SetActive(LocationsInfo[i].isOpen);
            LocationsView[i].Closed.SetActive(!LocationsInfo[i].isOpen);
            for (int j = 0; j < LocationsView[i].ColoredImages.Count; j++)
            {
                // Every listed image and text gets one of two colours, so locked cards are tinted
                // alongside showing the Closed object.
                LocationsView[i].ColoredImages[j].color = LocationsInfo[i].isOpen ? OpenColor : ClosedColor;
            }
            for (int j = 0; j < LocationsView[i].ColoredTexts.Count; j++)
            {
                LocationsView[i].ColoredTexts[j].color = LocationsInfo[i].isOpen ? OpenColor : ClosedColor;
            }

            // Stars and cups show as current over maximum, for example "6/12".
            LocationsView[i].Starstext.text = LocationsInfo[i].currentStars + "/" + LocationsInfo[i].maxStars;
            LocationsView[i].CupText.text = LocationsInfo[i].currentCup + "/" + LocationsInfo[i].maxCups;
            LocationsView[i].ProgressText.text = LocationsInfo[i].progress.ToString() + "%";

            // Progress reaches 100 only when stars plus cups total 24.
            if (LocationsInfo[i].progress == 100) //if all Levels complete -> we play animation and color
            {
                LocationsView[i].CompleatedAnimator.gameObject.SetActive(true);
                // packAnimed is stored on the pack, so the reveal trigger fires once. Later
                // refreshes only set Compleated to show the finished state.
                if (!ProgressManager.instance.levels.Pack(i + 1).packAnimed)
                {
                    LocationsView[i].CompleatedAnimator.SetTrigger("isShowed");
                    ProgressManager.instance.levels.Pack(i + 1).packAnimed = true;
                }
                LocationsView[i].CompleatedAnimator.SetBool("Compleated", true);
            }

            AddLocationButton(LocationsView[i].Btn, i);
        }
    }

    public void AddLocationButton(Button btn, int location)// add level for selest
    {
        // Passing location as a parameter gives each closure its own index value instead of
        // sharing the loop variable.
        btn.onClick.AddListener(() =>
        {
            SelectLocation(location);
        });
    }

    public override void SelectLocation(int p)
    {
        // Locked locations play a denial sound and do not reach the base navigation.
        if (LocationsInfo[p].isOpen)
        {
            Audio.PlayAsync("btn_push");
            base.SelectLocation(p);
        }
        else
        {
            Audio.PlayAsync("access_denied");
        }
    }
}
