using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Fills the shared Video_Controller lists from two remote JSON configs each time this component is
/// enabled. Entries are appended to the lists, never replaced.
/// </summary>
public class VideoConfig_Loader : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(LoadInfo());
    }

    IEnumerator LoadInfo()
    {
        // Reading instance here creates the persistent controller object if none exists yet.
        Video_Controller contr = Video_Controller.instance;

        WWW www = new WWW("https://tool.promo-config.example/admin/project/getconfig/11/46/settings.json");
        yield return www;
        // If this request fails, the video list is left as it was and the odds request still runs.
        if (www.error == null)
        {
            Dictionary<string, object> dic = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
            List<object> list = dic["Videos"] as List<object>;

            object _id;
            object _videoSec;
            object _downloadLink;
            object _videoLink;
            object _banerLink;
            object _icoLink;
            object _nameText;
            object _lorvizoText;

            string keyID = "Id";
            string keyVideoSec = "VideoSec";
            string keyDownloadLink = "DownloadLink";
            string keyVideoLink = "VideoLink";
            string keyBanerLink = "BanerLink";
            string keyIcoLink = "IcoLink";
            string keyNameText = "NameText";
            string keyLorvizoText = "LorvizoText";

            // A missing key leaves TryGetValue's out value null, and Convert.ToInt32 turns null
            // into 0.
            foreach (object li in list)
            {
                Dictionary<string, object> Event = li as Dictionary<string, object>;
                Event.TryGetValue(keyID, out _id);
                Event.TryGetValue(keyVideoSec, out _videoSec);
                Event.TryGetValue(keyDownloadLink, out _downloadLink);
                Event.TryGetValue(keyVideoLink, out _videoLink);
                Event.TryGetValue(keyBanerLink, out _banerLink);
                Event.TryGetValue(keyIcoLink, out _icoLink);
                Event.TryGetValue(keyNameText, out _nameText);
                Event.TryGetValue(keyLorvizoText, out _lorvizoText);

                // Id links this video to PercentInfo.Id. VideoSec is the countdown length in
                // seconds.
                int id = Convert.ToInt32(_id);
                int videoSec = Convert.ToInt32(_videoSec);
                string downloadLink = Convert.ToString(_downloadLink);
                string videoLink = Convert.ToString(_videoLink);
                string banerLink = Convert.ToString(_banerLink);
                string icoLink = Convert.ToString(_icoLink);
                string nameText = Convert.ToString(_nameText);
                string lorvizoText = Convert.ToString(_lorvizoText);

                Video_Controller.VideoInfo inf = new Video_Controller.VideoInfo();
                inf.Id = id;
                inf.VideoSec = videoSec;
                inf.DownloadLink = downloadLink;
                inf.VideoLink = videoLink;
                inf.BanerLink = banerLink;
                inf.IcoLink = icoLink;
                inf.NameText = nameText;
                inf.LorvizoText = lorvizoText;

                contr.VideosInfoList.Add(inf);
            }
        }
        www.Dispose();
        www = null;

        WWW www2 = new WWW("https://tool.promo-config.example/admin/project/getconfig/11/54/settings.json");
        yield return www2;
        if (www2.error == null)
        {
            Dictionary<string, object> dic = MiniJSON.Json.Deserialize(www2.text) as Dictionary<string, object>;
            List<object> list = dic["Percents"] as List<object>;

            object _id, _show;

            string keyIdBase = "IdVideo_";
            string keyShow = "ShowRate";

            foreach (object li in list)
            {
                Dictionary<string, object> Event = li as Dictionary<string, object>;

                // Only keys IdVideo_0 to IdVideo_9 are read, so there are at most ten weights per
                // entry. The key suffix becomes the video Id and the value becomes the weight, so
                // "IdVideo_3": 40 gives Id 3 and Percent 40.
                for (int i = 0; i < 10; i++)
                {
                    _id = null;
                    Event.TryGetValue(keyIdBase + i.ToString(), out _id);

                    if (_id != null)
                    {
                        int id = Convert.ToInt32(_id);

                        Video_Controller.PercentInfo inf = new Video_Controller.PercentInfo();
                        inf.Id = i;
                        inf.Percent = id;

                        contr.VideosPercentList.Add(inf);
                    }
                }

                // If Percents holds several entries, the ShowRate of the last one wins.
                Event.TryGetValue(keyShow, out _show);
                int show = Convert.ToInt32(_show);
                contr.ShowRate = show;
            }
        }
        www2.Dispose();
        www2 = null;
    }
}
