/*
 * Plays one promotional video on a canvas prefab, chosen by weight from the config held in
 * Video_Controller, with a countdown, sound toggle, download buttons and an end banner. Show
 * stores the callbacks and starts Delay, which waits for the config, picks and prepares the video,
 * runs the timer, then loads the banner and reveals the close button. ClosePress and NoVideo both
 * clear the static instance, hide the container and destroy the object once playback stops, so the
 * next access to instance loads a fresh prefab. The reward callback runs on close; on failure it
 * runs only for interstitial shows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using System.IO;
using System;

public class Video_ShowOnCanvas : MonoBehaviour
{
    static Video_ShowOnCanvas _instance = null;

    public static Video_ShowOnCanvas instance
    {
        get
        {
            if (_instance == null)
            {
                // Loads the prefab from Resources when no instance is held and keeps the component
                // found in its children.
                _instance = (Instantiate(Resources.Load("Video_container_rawImage")) as GameObject).GetComponentInChildren<Video_ShowOnCanvas>();
            }
            return _instance;
        }
    }

    public GameObject ContainerObj;
    public GameObject PreloaderObj;
    public RawImage RawForVideo;
    public VideoPlayer Video;
    public AudioSource Audio;
    public Button CloseBut;
    public Button GoToBanerBut;
    public Text TimerText;
    public Image TimerFill;
    public Button SoundBut;
    public GameObject SoundIco_ON;
    public GameObject SoundIco_OFF;
    public Button VideoDownload;
    public RawImage VideoDownloadIco;
    public Animator VideoDownloadAnim;
    /// <summary>
    /// The Animator parameter hash is computed once and reused when the download icon is switched
    /// on.
    /// </summary>
    private int _is_ON = Animator.StringToHash("is_ON");

    [Header("Baner")]
    public GameObject BanerObj;
    public Button BanerDownloadBut;
    public RawImage BanerImg;
    public RawImage BanerIco;
    public Text BunerNameText;
    public Text BunerLorvizoText;

    [Header("Color Piker")]
    public Color ColorElements;
    public List<Image> ColorPikerList;
    bool _loadIcons;
    /// <summary>
    /// Set by GoToBanerPress to end the countdown early and jump to the banner.
    /// </summary>
    bool _interstOff;
    private bool _soundOn = true;
    string _downloadLink;
    System.Action _rewardAction;
    System.Action noVideo;
    bool Interstitional;

    public void Show(bool interstitional, Action act = null, Action NoVideo = null)
    {
        Interstitional = interstitional;
        noVideo = NoVideo;
        for (int i = 0; i < ColorPikerList.Count; i++)
        {
            ColorPikerList[i].color = ColorElements;
        }

        _rewardAction = act;
        // The argument passed to Delay only decides whether the skip button appears; the stored
        // field drives the analytics labels.
        StartCoroutine(Delay(interstitional));
    }

    IEnumerator Delay(bool interstitional)
    {
        CloseBut.onClick.AddListener(ClosePress);
        GoToBanerBut.onClick.AddListener(GoToBanerPress);
        SoundBut.onClick.AddListener(SoundPress);
        BanerDownloadBut.onClick.AddListener(DownloadPress);
        VideoDownload.onClick.AddListener(DownloadPress);

        // Resets the overlay to its starting look: banner, close and skip hidden, sound icon on,
        // preloader showing.
        BanerObj.SetActive(false);
        SoundIco_ON.SetActive(true);
        SoundIco_OFF.SetActive(false);
        CloseBut.gameObject.SetActive(false);
        GoToBanerBut.gameObject.SetActive(false);
        PreloaderObj.SetActive(true);
        yield return new WaitForSeconds(0.1f);

        float tTime = 0;
        // Waits for each config list to be filled, up to about 10 seconds each; this uses scaled
        // time, so with a time scale of 0 the wait never ends.
        while (Video_Controller.instance.VideosInfoList.Count == 0)
        {
            tTime += Time.deltaTime;
            if (tTime > 10)
            {
                // Calls the private NoVideo method, which runs the failure callbacks and tears the
                // overlay down.
                NoVideo();
                yield break;
            }
            yield return null;
        }

        tTime = 0;
        while (Video_Controller.instance.VideosPercentList.Count == 0)
        {
            tTime += Time.deltaTime;
            if (tTime > 10)
            {
                NoVideo();
                yield break;
            }
            yield return null;
        }

        int currentVideoIndex = 0;
        int videoId = 0;
        int currentPerc = 0;
        int count = Video_Controller.instance.VideosPercentList.Count;
        // Weighted pick: weights 50, 30, 20 sum to 100, Random.Range gives 0 to 99, and 65 falls
        // in [50, 80), so the second entry's Id is chosen. If all weights are 0, rand is 0,
        // nothing matches and videoId stays 0.
        for (int i = 0; i < count; i++)
        {
            currentPerc += Video_Controller.instance.VideosPercentList[i].Percent;
        }
        int rand = UnityEngine.Random.Range(0, currentPerc);

        currentPerc = 0;
        for (int i = 0; i < count; i++)
        {
            if ((rand >= currentPerc) && (rand < currentPerc + Video_Controller.instance.VideosPercentList[i].Percent))
            {
                videoId = Video_Controller.instance.VideosPercentList[i].Id;
                break;
            }
            currentPerc += Video_Controller.instance.VideosPercentList[i].Percent;
        }

        count = Video_Controller.instance.VideosInfoList.Count;
        // If no VideoInfo has that Id, the index stays 0 and the first video is used.
        for (int i = 0; i < count; i++)
        {
            if (videoId == Video_Controller.instance.VideosInfoList[i].Id)
            {
                currentVideoIndex = i;
                break;
            }
        }

        Video.url = Video_Controller.instance.VideosInfoList[currentVideoIndex].VideoLink;
        int videoStartTime = Video_Controller.instance.VideosInfoList[currentVideoIndex].VideoSec;
        _downloadLink = Video_Controller.instance.VideosInfoList[currentVideoIndex].DownloadLink;
        // Prepare loads the clip asynchronously; the wait below uses unscaled time, so a paused
        // game still gives up after 10 seconds.
        Video.Prepare();

        tTime = 0;
        while (!Video.isPrepared)
        {
            tTime += Time.unscaledDeltaTime;
            if (tTime > 10)
            {
                NoVideo();
                yield break;
            }
            yield return null;
        }

        yield return new WaitForSeconds(0.1f);

        if (!Interstitional)
        {
            AnalyticsManager.LogEvent("cross_promotion", "rewarded", "start");
        }
        else
        {
            AnalyticsManager.LogEvent("cross_promotion", "interstitial", "start");
        }

        RawForVideo.texture = Video.texture;
        Video.Play();
        Audio.Play();

        // Playback starts before the icon download, and the preloader stays visible until that
        // download finishes.
        yield return StartCoroutine(DownloadIcoImg(currentVideoIndex));

        PreloaderObj.SetActive(false);

        // Counts down from VideoSec once per second; with VideoSec 15 it shows 15 down to 0, and
        // after five one-second waits (when _time reaches 10) the download icon turns on and, for
        // interstitials, the skip button appears.
        int _time = videoStartTime;
        float t = 0;

        while (_time >= 0)
        {
            TimerText.text = _time.ToString();
            TimerFill.fillAmount = (float)_time / videoStartTime;
            _time--;

            t = 0;
            while (t < 1)
            {
                // Once _interstOff is set, both loops end in the same frame: _time becomes -1 and
                // t becomes 1.
                if (!_interstOff)
                {
                    t += Time.deltaTime;
                    yield return null;
                }
                else
                {
                    _time = -1;
                    t = 1;
                }
            }

            if (videoStartTime - _time == 5)
            {
                VideoDownloadAnim.SetBool(_is_ON, true);
                if (interstitional) // for rewardet Video not show baner
                    GoToBanerBut.gameObject.SetActive(true);
            }
        }

        // Only the audio is muted here; the video keeps playing behind the banner, and closing
        // waits for it to stop.
        Audio.volume = 0;
        yield return null;
        yield return null;

        Debug.Log("Video STOP dowm");

        yield return StartCoroutine(DownloadBanerImg(currentVideoIndex));

        Debug.Log("img update");
        BunerNameText.text = Video_Controller.instance.VideosInfoList[currentVideoIndex].NameText;
        BunerLorvizoText.text = Video_Controller.instance.VideosInfoList[currentVideoIndex].LorvizoText;
        BanerObj.SetActive(true);
        CloseBut.gameObject.SetActive(true);
    }

    IEnumerator DownloadIcoImg(int index)
    {
        yield return new WaitForSeconds(0.01f);
        WWW www = new WWW(Video_Controller.instance.VideosInfoList[index].IcoLink);
        yield return www;

        if (www.error == null)
        {
            Debug.Log("img2 load");
            // Each read of www.texture makes a new texture: read it once and destroy it after use.
            Texture2D downloaded = www.texture;
            // The image is loaded into a new DXT1 texture of the downloaded size, then passed to
            // both the banner icon and the download button icon.
            Texture2D texture = new Texture2D(downloaded.width, downloaded.height, TextureFormat.DXT1, false);
            Destroy(downloaded);
            www.LoadImageIntoTexture(texture);
            Rect rec = new Rect(0, 0, texture.width, texture.height);

            Sprite spriteToUse = Sprite.Create(texture, rec, new Vector2(0.5f, 0.5f));
            BanerIco.texture = spriteToUse.texture;
            VideoDownloadIco.texture = spriteToUse.texture;
        }
        else
        {
            // On failure the icons keep whatever texture they had and playback continues.
            Debug.Log("img2 error " + www.error);
        }

        www.Dispose();
    }

    IEnumerator DownloadBanerImg(int index)
    {
        yield return null;
        yield return null;
        WWW www = new WWW(Video_Controller.instance.VideosInfoList[index].BanerLink);
        yield return www;

        if (www.error == null)
        {
            Debug.Log("img1 load");
            // Each read of www.texture makes a new texture: read it once and destroy it after use.
            Texture2D downloaded = www.texture;
            // Same loading steps as the icon, but only the banner image receives the result.
            Texture2D texture = new Texture2D(downloaded.width, downloaded.height, TextureFormat.DXT1, false);
            Destroy(downloaded);
            www.LoadImageIntoTexture(texture);
            Rect rec = new Rect(0, 0, texture.width, texture.height);

            Sprite spriteToUse = Sprite.Create(texture, rec, new Vector2(0.5f, 0.5f));
            BanerImg.texture = spriteToUse.texture;
        }
        else
        {
            Debug.Log("img1 error " + www.error);
        }
        www.Dispose();

        _loadIcons = true;
    }

    void GoToBanerPress()
    {
        // Read by the countdown in Delay, which ends it at once.
        _interstOff = true;
    }

    private void SoundPress()
    {
        // Both icons are hidden first and then the one matching the new state is shown; _soundOn
        // starts true for each new instance.
        SoundIco_ON.SetActive(false);
        SoundIco_OFF.SetActive(false);

        if (_soundOn)
        {
            Audio.volume = 0;
            _soundOn = false;
            SoundIco_OFF.SetActive(true);

        }
        else
        {
            Audio.volume = 1;
            _soundOn = true;
            SoundIco_ON.SetActive(true);
        }
    }

    void DownloadPress()
    {
        if (!Interstitional)
        {
            AnalyticsManager.LogEvent("cross_promotion", "rewarded", "download");
        }
        else
        {
            AnalyticsManager.LogEvent("cross_promotion", "interstitial", "download");
        }

        // Shared by the banner and video download buttons; the link is the one stored when Delay
        // chose the video.
        Application.OpenURL(_downloadLink);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape closes only while the banner is showing, the same time the close button
            // becomes visible.
            if (BanerObj.activeSelf)
            {
                ClosePress();
                return;
            }
        }
    }

    void ClosePress()
    {

        // The callback is cleared after its call so it cannot run a second time.
        if (_rewardAction != null)
        {
            _rewardAction();
            _rewardAction = null;
        }
        if (!Interstitional)
        {
            AnalyticsManager.LogEvent("cross_promotion", "rewarded", "finish");
        }
        else
        {
            AnalyticsManager.LogEvent("cross_promotion", "interstitial", "finish");
        }

        // Clearing the static field lets the next instance access load a new prefab while this
        // object waits to be destroyed.
        _instance = null;
        ContainerObj.SetActive(false);
        if (!Video.isPlaying)
        {
            Destroy(gameObject);
        }
        else
        {
            StartCoroutine(DelayToEndVideo());
        }
    }

    IEnumerator DelayToEndVideo()
    {
        // Polls every 0.01 seconds until playback ends, then destroys the object.
        while (Video.isPlaying)
        {
            yield return new WaitForSeconds(0.01f);
        }
        Destroy(this.gameObject);
    }

    void NoVideo()
    {
        // The no-video callback runs once if given; the reward callback runs here only for
        // interstitial shows, so a rewarded show that fails grants no reward.
        if (noVideo != null)
        {
            noVideo();
            noVideo = null;
        }
        if (Interstitional)
        {
            if (_rewardAction != null)
            {
                _rewardAction();
                _rewardAction = null;
            }
        }
        _instance = null;
        ContainerObj.SetActive(false);
        if (!Video.isPlaying)
        {
            Destroy(gameObject);
        }
        else
        {
            StartCoroutine(DelayToEndVideo());
        }
    }
}
