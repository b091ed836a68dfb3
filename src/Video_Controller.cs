using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Persistent singleton that holds the loaded config and decides how often a promo is actually
/// shown.
/// </summary>
public class Video_Controller : MonoBehaviour
{
    /// <summary>
    /// Класс информации по видео.
    /// Id - Порядковый номер видео для конфига PercentInfo.
    /// VideoSec - Время секунд когда продложается видео.
    /// DownloadLink - ссылка на приложение
    /// VideoLink - Ссылка на видео
    /// BanerLink - Ссылка на баннер на End картинку 
    /// IcoLink - Ссылка на иконку 
    /// NameText - Text название игры
    /// LorvizoText - Text подписи на баннере
    /// </summary>
    [Serializable]
    public class VideoInfo
    {
        public int Id;
        public int VideoSec;
        public string DownloadLink;
        public string VideoLink;
        public string BanerLink;
        public string IcoLink;
        public string NameText;
        public string LorvizoText;
    }

    /// <summary>
    /// Информация о шансах на выпод определённого видео.
    /// Id - Порядковый номер видео 
    /// Percent - Процентный шансы выпадения его.
    /// </summary>
    [Serializable]
    public class PercentInfo
    {
        public int Id;
        public int Percent;
    }

    public List<PercentInfo> VideosPercentList = new List<PercentInfo>();
    public List<VideoInfo> VideosInfoList = new List<VideoInfo>();

    /// <summary>
    /// Number of skipped calls before a show. With ShowRate 1, calls go skip, show, skip, show.
    /// With 0 or less, every call shows.
    /// </summary>
    public int ShowRate = 1;
    private int _showerIterator = 0;

    static Video_Controller _instance = null;

    /// <summary>
    /// Created lazily on first access and kept across scene loads.
    /// </summary>
    public static Video_Controller instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("Video_Lorvizo");
                _instance = go.AddComponent<Video_Controller>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    /// <summary>
    /// Returns true only when playback was started. On false neither callback runs, so the caller
    /// must carry on by itself.
    /// </summary>
    public bool Show(bool interstitional, Action act = null, Action actNoVideo = null)
    {
        if (_showerIterator >= ShowRate)
        {
            Video_ShowOnCanvas.instance.Show(interstitional, act, actNoVideo);
            _showerIterator = 0;
            return true;
        }
        else
        {
            _showerIterator++;
            return false;
        }
    }
}
