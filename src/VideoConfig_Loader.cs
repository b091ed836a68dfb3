/*
 * When enabled, downloads two JSON configs in turn and fills the shared Video_Controller: first
 * the list of video entries, then the per-video weights and the show rate. The second request
 * starts once the first has completed, with or without an error. Results are appended to the
 * controller's lists, so enabling the component again adds the same entries a second time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class VideoConfig_Loader : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(LoadInfo());
    }

    IEnumerator LoadInfo()
    {
        // Reading the instance creates the controller object if none exists yet, so the lists
        // below always have a target.
        Video_Controller contr = Video_Controller.instance;

        WWW www = new WWW("https://tool.promo-config.example/admin/project/getconfig/11/46/settings.json");
        yield return www;
        // On a network error nothing is parsed and the controller lists are left as they were.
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

            // Each array item is read as a JSON object; a missing key leaves its variable null,
            // which Convert turns into 0 or an empty string.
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

                Video_Controller.VideoInfo inf = new Video_Controller.VideoInfo();
                inf.Id = Convert.ToInt32(_id);
                inf.VideoSec = Convert.ToInt32(_videoSec);
                inf.DownloadLink = Convert.ToString(_downloadLink);
                inf.VideoLink = Convert.ToString(_videoLink);
                inf.BanerLink = Convert.ToString(_banerLink);
                inf.IcoLink = Convert.ToString(_icoLink);
                inf.NameText = Convert.ToString(_nameText);
                inf.LorvizoText = Convert.ToString(_lorvizoText);

                contr.VideosInfoList.Add(inf);
            }
        }
        www.Dispose();

        WWW www2 = new WWW("https://tool.promo-config.example/admin/project/getconfig/11/54/settings.json");
        yield return www2;
        if (www2.error == null)
        {
            Dictionary<string, object> dic = MiniJSON.Json.Deserialize(www2.text) as Dictionary<string, object>;
            List<object> list = dic["Percents"] as List<object>;

            object _percent, _show;

            string keyIdBase = "IdVideo_";
            string keyShow = "ShowRate";

            foreach (object li in list)
            {
                Dictionary<string, object> Event = li as Dictionary<string, object>;

                // Only the keys IdVideo_0 through IdVideo_9 are read; each key present gives an
                // entry whose Id is that digit, so the weight under IdVideo_3 pairs with the
                // VideoInfo whose Id is 3.
                for (int i = 0; i < 10; i++)
                {
                    Event.TryGetValue(keyIdBase + i.ToString(), out _percent);

                    if (_percent != null)
                    {
                        Video_Controller.PercentInfo inf = new Video_Controller.PercentInfo();
                        inf.Id = i;
                        inf.Percent = Convert.ToInt32(_percent);

                        contr.VideosPercentList.Add(inf);
                    }
                }

                Event.TryGetValue(keyShow, out _show);
                // Each item overwrites ShowRate, so the last item in Percents sets it; an item
                // without ShowRate sets it to 0.
                contr.ShowRate = Convert.ToInt32(_show);
            }
        }
        www2.Dispose();
    }
}
