// The promo video window: the prefab Video_ShowOnCanvas instantiates from Resources.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public static partial class Scenes
{
	// The player and its sound sit on the root, beside the window (ContainerObj), so the video can
	// play on once the window is hidden.
	static GameObject Prefab_Video_container_rawImage ()
	{
		GameObject root = Go ("Video_container_rawImage", ui: true);
		Transform box = Go ("Container", root.transform, ui: true).transform;
		// Baner starts hidden; its download button, images and name texts are built under it, so
		// they show only when it does.
		Transform baner = Go ("Baner", box, false, ui: true).transform;
		// TimerFill is built before the fill callback so one Image can go both into TimerFill and
		// into ColorPikerList.
		Image timerFill = Go ("TimerFill", box, ui: true).Add<Image> ();
		root.Add<Video_ShowOnCanvas> (v => {
			v.ContainerObj = box.gameObject;
			v.PreloaderObj = Go ("Preloader", box, ui: true);
			v.RawForVideo = Go ("RawForVideo", box, ui: true).Add<RawImage> ();
			v.Video = root.Add<VideoPlayer> ();
			v.Audio = root.Add<AudioSource> ();
			v.CloseBut = Btn ("CloseBut", box);
			v.GoToBanerBut = Btn ("GoToBanerBut", box);
			v.TimerText = Label ("TimerText", box);
			v.TimerFill = timerFill;
			v.SoundBut = Btn ("SoundBut", box);
			// Both sound icons are children of SoundBut; ON starts shown and OFF hidden.
			v.SoundIco_ON = Go ("SoundIco_ON", v.SoundBut.transform, ui: true);
			v.SoundIco_OFF = Go ("SoundIco_OFF", v.SoundBut.transform, false, ui: true);
			v.VideoDownload = Btn ("VideoDownload", box);
			v.VideoDownloadIco = Go ("VideoDownloadIco", v.VideoDownload.transform, ui: true).Add<RawImage> ();
			// The download button's Animator goes on the button's own object, beside the Button.
			v.VideoDownloadAnim = v.VideoDownload.gameObject.Add<Animator> ();
			v.BanerObj = baner.gameObject;
			v.BanerDownloadBut = Btn ("BanerDownloadBut", baner);
			v.BanerImg = Go ("BanerImg", baner, ui: true).Add<RawImage> ();
			v.BanerIco = Go ("BanerIco", baner, ui: true).Add<RawImage> ();
			v.BunerNameText = Label ("BunerNameText", baner);
			v.BunerLorvizoText = Label ("BunerLorvizoText", baner);
			// ColorElements is an opaque orange (1, 0.6, 0); TimerFill is the only Image in
			// ColorPikerList.
			v.ColorElements = new Color (1f, 0.6f, 0f);
			v.ColorPikerList = new List<Image> { timerFill };
		});
		return root;
	}
}
