// The build list, index → name → builder, and the helpers that lay out a scene in code in place of
// Unity's scene files: only the objects, components and inspector values that the scripts look up or bind.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Scenes
{
    /// <summary>
    /// Each entry pairs the name a scene is loaded by with the method that builds it, and its
    /// position in the array is the scene's build index: Splash is 0 and Game is 6, so reordering
    /// entries changes which scene an index loads.
    /// </summary>
    public static class BuildList
    {
        public static readonly (string name, Action build)[] Scenes =
        {
            ("Splash", SplashScene.Build),
            ("MainMenu", MainMenuScene.Build),
            ("City", CityScene.Build),
            ("StreetMenu", StreetMenuScene.Build),
            ("CharacterSelection", CharacterSelectionScene.Build),
            ("Tutorial", TutorialScene.Build),
            ("Game", GameScene.Build),
        };
    }

    /// <summary>
    /// Lay holds the small builders that every scene uses. Each returns what it made, so a caller
    /// can chain further setup or store the result in a script field.
    /// </summary>
    static class Lay
    {
        // The store links that the main menu and the street menu set in their inspectors.
        public const string StoreLink = "https://play.google.com/store/apps/details?id=com.example.brawlergame";
        public const string MoreGamesLink = "https://play.google.com/store/apps/developer?id=Example+Games";

        /// <summary>
        /// Obj sets the tag, then the parent, then the local position, and sets the active flag
        /// last. Because parenting comes first, x, y and z are relative to the parent; with no
        /// parent they are world coordinates.
        /// </summary>
        public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f, bool active = true, string tag = null)
        {
            GameObject go = new GameObject(name);
            if (tag != null) go.tag = tag;
            if (parent != null) go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, z);
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// A panel starts hidden unless active is passed, since most panels are opened later by a
        /// button.
        /// </summary>
        public static GameObject Panel(string name, GameObject parent, bool active = false) => Obj(name, parent, active: active);

        /// <summary>
        /// Label puts a Text on a new child object and returns the component, not the object.
        /// </summary>
        public static Text Label(string name, GameObject parent, string text = "")
        {
            Text t = Obj(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>
        /// Listeners are added in the order given, so on a click the handlers run from left to
        /// right. With no actions the button has no listeners.
        /// </summary>
        public static GameObject Button(string name, GameObject parent, params UnityAction[] onClick)
        {
            GameObject go = Obj(name, parent);
            Button b = go.AddComponent<Button>();
            foreach (UnityAction a in onClick) b.onClick.AddListener(a);
            return go;
        }

        // A button with its image and ButtonFlicker, whose handler is handed the flicker, as the template's are.
        public static GameObject FlickerButton(string name, GameObject parent, Action<ButtonFlicker> onClick)
        {
            // The inner button is made with no actions, so the listener added below is its only
            // one.
            GameObject go = Button(name, parent);
            go.AddComponent<Image>();
            ButtonFlicker bf = go.AddComponent<ButtonFlicker>();
            // The lambda captures bf, so each click passes this button's own flicker to the
            // handler.
            go.GetComponent<Button>().onClick.AddListener(() => onClick(bf));
            return go;
        }

        /// <summary>
        /// Sphere returns the collider so a caller can go on to set its center or its object's
        /// layer. Trigger defaults to false, which makes a solid collider.
        /// </summary>
        public static Collider Sphere(GameObject go, float radius, bool trigger = false)
        {
            Collider c = go.AddComponent<Collider>();
            c.radius = radius;
            c.isTrigger = trigger;
            return c;
        }

        /// <summary>
        /// The clip is set to loop, but nothing here starts it playing.
        /// </summary>
        public static AudioSource Music(GameObject go, string clip)
        {
            AudioSource s = go.AddComponent<AudioSource>();
            s.loop = true;
            s.clip = new AudioClip(clip);
            return s;
        }

        /// <summary>
        /// Each call returns a new gradient, so changing one title's colours leaves the others as
        /// they are.
        /// </summary>
        public static Gradient TitleColours() => new Gradient { start = Color.yellow, end = Color.red };

        // Scroll stops: entry i is (i + offset) / count.
        public static float[] Steps(int count, float offset)
        {
            // For example, count 15 with offset 0 gives 0, 1/15, …, 14/15, and with offset 1 gives
            // 1/15, …, 1. Entry i of the two arrays then bounds the i-th of 15 equal parts of 0 to
            // 1. A count of 0 returns an empty array.
            float[] v = new float[count];
            for (int i = 0; i < count; i++) v[i] = (i + offset) / count;
            return v;
        }
    }

    static class SplashScene
    {
        public static void Build()
        {
            Lay.Obj("Loading").AddComponent<loading>();
            AdsManager ads = Lay.Obj("AdsManager").AddComponent<AdsManager>();
            ads.AdmobAppId = "admob-app-id";
            ads.AdmobBannerId = "admob-banner-id";
            ads.AdmobInterstitialId = "admob-interstitial-id";
            ads.AdmobRewardedVideoId = "admob-rewarded-id";
            ads.UnityAdsId = "unity-ads-id";
            ads.HeyzapId = "heyzap-id";
            ads.ChartboostAppId = "chartboost-app-id";
            ads.ChartbosstSignatureId = "chartboost-signature";
            // A chained assignment yields the value it assigns, so all three flags end up true.
            ads.UseSmartBannerAtTop = ads.UseAdmobRewardedVideo = ads.UseChartBoostAds = true;
            Lay.Label("Splash", Lay.Obj("Canvas"), "Loading...");
        }
    }
}
