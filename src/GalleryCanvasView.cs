/*
 * Runs a scrollable level gallery. Awake shows or hides two car preview panels based on saved
 * progress and player prefs. Init collects every CellContainer in the scene into a pack-by-level
 * grid and starts an endless pulse animation. A controller then pushes states and the active level
 * through SetLevelState and SetActiveLevel, and cell clicks go back to it through OnLevelClick.
 * Until Init runs, the grid is empty and those calls only log errors.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GalleryCanvasView : MonoBehaviour, ILevelsView {

    public AnimationCurve IconAnimCurve;
    public float animSpeed = 2;
    [Space(20)]
    public GameObject previewPredatorLocked;
    public GameObject previewPredatorUnLocked;
    [Space(5)]
    public GameObject previewDefenderLocked;
    public GameObject previewDefenderUnLocked;

    /// <summary>
    /// Indexed [pack, level], so a CellContainer with Pack 7 or more or Level 13 or more throws in
    /// Init.
    /// </summary>
    CellContainer[,] cells = new CellContainer[7, 13];
    ILevelsController controller;

    /// <summary>
    /// Holds the RectTransforms that AnimateActiveCells scales every frame; SetActiveLevel appends
    /// to it and nothing removes entries.
    /// </summary>
    List<RectTransform> objectForAnim = new List<RectTransform>();
    ScrollRect scrollRect;

    public LevelGalleryModel model;

    void Awake() {
        previewPredatorUnLocked.GetComponent<Button>().onClick.AddListener(() =>
        {
            PlayerPrefs.SetInt("levels_predator_clicked", 1);
            PlayerPrefs.Save();
            GameManager.instance.LoadLevel("CarSelect");
        });

        previewDefenderUnLocked.GetComponent<Button>().onClick.AddListener(() =>
        {
            PlayerPrefs.SetInt("levels_defender_clicked", 1);
            PlayerPrefs.Save();
            GameManager.instance.LoadLevel("CarSelect");
        });


        // The predator preview unlocks once pack 2 level 9 has a first place or mission win. Its
        // button appears only while car 1 is unbought and not yet clicked; otherwise the whole
        // preview parent is hidden.
        if (ProgressManager.instance.levels.Pack(2).Level(9).isFirstPlace ||
            ProgressManager.instance.levels.Pack(2).Level(9).isMissionWin) {
            previewPredatorLocked.SetActive(false);
            if (!ProgressManager.instance.game.boughtCars[1] && PlayerPrefs.GetInt("levels_predator_clicked", 0) == 0) {
                previewPredatorUnLocked.SetActive(true);
            } else {
                previewPredatorUnLocked.transform.parent.gameObject.SetActive(false);

            }
        }

        // Same pattern for the defender preview, keyed on the TournamentWon pref and car 4.
        if (PlayerPrefs.HasKey("TournamentWon")) {
            previewDefenderLocked.SetActive(false);
            if (!ProgressManager.instance.game.boughtCars[4] && PlayerPrefs.GetInt("levels_defender_clicked", 0) == 0) {
                previewDefenderUnLocked.SetActive(true);

            } else {
                previewDefenderUnLocked.transform.parent.gameObject.SetActive(false);

            }
        }
    }

    public void Init(ILevelsController cont) {

        scrollRect = transform.parent.gameObject.GetComponent<ScrollRect>();
        foreach (CellContainer item in FindObjectsOfType<CellContainer>()) {
            item.Init(OnLevelClick);
            cells[item.Pack, item.Level] = item;
        }

        controller = cont;
        StartCoroutine(AnimateActiveCells());
    }



    public void SetActiveLevel(int pack, int level) {
        Debug.Log("GalleryCanvasView.SetActiveLevel");
        if (cells[pack, level] != null) {
            cells[pack, level].SetActive(true);
            foreach (var obj in cells[pack, level].ObjectsForAnimation) {
                objectForAnim.Add(obj);
            }
        } else {
            Debug.LogError("cell is null");
        }
    }

    public void SetLevelState(int pack, int level, bool isLocked, bool isComplete, bool star, bool mission) {
        Debug.Log("GalleryCanvasView.SetLevelState");
        if (cells[pack, level] != null) {
            cells[pack, level].SetState(isLocked, isComplete, star, mission);
            // Finishing pack 2 level 3 opens pack 5 level 1 a single time, guarded by
            // TurnireShowed. It also moves the active level there and saves both levels and game
            // progress before showing the notice.
            if (pack == 2 && level == 3 && isComplete && !ProgressManager.instance.game.TurnireShowed) {

                ProgressManager.instance.levels.Pack(5).isOpen = true;
                ProgressManager.instance.levels.Pack(5).Level(1).isOpen = true;
                AutoScroll(5, 1);
                ProgressManager.instance.game.TurnireShowed = true;

                ProgressManager.instance.levels.active_pack = 5;
                ProgressManager.instance.levels.active_level = 1;

                ProgressManager.instance.Save(ProgressManager.SaveType.Levels);
                ProgressManager.instance.Save(ProgressManager.SaveType.Game);
                model.windowsView.ShowTurnireOpened();
            }

        } else {
            Debug.LogError("cell [" + pack + "," + level + "]is null");
        }
    }

    public void OnLevelClick(int pack, int level) {
        Debug.Log("GalleryCanvasView.OnLevelClick");
        if (controller != null) {
            controller.OnLevelClick(pack, level);
        } else {
            Debug.LogError("controller is null");
        }
    }

    public void LoadlevelPack5(int levelnum) {

    }

    public void AutoScroll(int p, int l) {
        // Only the pack index is clamped to the grid; an out-of-range level still throws in
        // GetLevelIconPosition.
        p = Mathf.Clamp(p, 0, 6);
        float posx = GetLevelIconPosition(p, l);
        if (scrollRect != null) {
            scrollRect.horizontalNormalizedPosition = Mathf.Clamp01(posx);
        }
    }

    float GetLevelIconPosition(int pack, int level) {
        Debug.Log("GalleryCanvasView.GetLevelIconPosition");
        float start = cells[1, 5].GetComponent<RectTransform>().localPosition.x;
        float end = cells[5, 5].GetComponent<RectTransform>().localPosition.x;
        float current = cells[pack, level].GetComponent<RectTransform>().localPosition.x;
        // Maps the icon's x to a fraction of the span between cells [1,5] and [5,5]. For example,
        // start -400, end 400 and current 0 give (0 + 400) / 800 = 0.5, which AutoScroll clamps
        // into 0..1.
        return (current + Mathf.Abs(start)) / Vector2.Distance(new Vector2(start, 0), new Vector2(end, 0));
    }

    IEnumerator AnimateActiveCells() {

        float time = 0;
        float sign = 1;
        // Time ping-pongs around 0..1, so the curve is sampled forward, then backward. The
        // direction flips only after time has passed an end, so one frame can evaluate slightly
        // beyond the range.
        while (true) {
            if (time > 1) {
                sign = -1;
            } else if (time < 0) {
                sign = 1;
            }
            foreach (var obj in objectForAnim) {
                obj.localScale = Vector3.one * IconAnimCurve.Evaluate(time);
            }
            time += Mathf.Sign(sign) * Time.deltaTime * animSpeed;
            // Yields so the loop advances once per frame and never blocks.
            yield return 0;
        }


    }
}
