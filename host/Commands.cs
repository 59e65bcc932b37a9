// The host's commands, one a line: wait, click, key, stick, walk, show, hide, look, prefs and quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Commands
{
    public bool Done => quit || Engine.QuitRequested;
    bool quit;

    public static Commands Start()
    {
        Engine.BuildList = Scenes.BuildList.Scenes;
        Engine.LoadScene(0);
        return new Commands();
    }

    static void Say(string line) => Engine.Log(line);
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    static string Text(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

    public void Run(string line)
    {
        string[] p = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0 || p[0].StartsWith("#")) return;
        Say("> " + line.Trim());
        string arg = p.Length > 1 ? p[1].Trim() : "";
        try { Do(p[0], arg); }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) { Say(p[0] + ": cannot read \"" + arg + "\""); }
    }

    void Do(string command, string arg)
    {
        if (command is "click" or "key" or "walk" or "show" or "hide" or "look") Engine.StartPending();
        switch (command)
        {
            case "wait": Frames((int)Math.Round(Number(arg) * 30)); break;
            case "click": Click(arg); break;
            case "key": Input.Press(Enum.Parse<KeyCode>(arg, true)); Frames(1); break;
            case "stick": Input.Stick(Number(arg.Split(' ')[0]), Number(arg.Split(' ')[1])); break;
            case "walk": Walk(arg); break;
            case "show": case "hide": ShowOrHide(command == "show", arg); break;
            case "look": Look(); break;
            case "prefs": foreach (string pref in Engine.Prefs) Say(pref); break;
            case "quit": quit = true; break;
            default: Say("unknown command: " + command); break;
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
    }

    // A button is covered while an image lies over it, as a lock does.
    static void Click(string name)
    {
        Button[] buttons = Engine.Objects.Where(o => o.name == name).Select(o => o.GetComponent<Button>()).Where(b => b != null).ToArray();
        Button button = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy);
        if (button == null) { Say(buttons.Length > 0 ? "click: " + name + " is hidden" : "click: no button " + name); return; }
        if (button.transform.children().Any(c => c.gameObject.activeSelf && c.gameObject.GetComponent<Image>() != null)) { Say("click: " + name + " is covered"); return; }
        button.onClick.Invoke();
        Frames(1);
    }

    static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    static bool Touching(GameObject a, GameObject b)
    {
        if (b.GetComponents<Collider>().Length == 0) return Vector3.Distance(a.transform.position, b.transform.position) < 1f;
        return a.GetComponents<Collider>().Any(c => Physics.OverlapSphere(c.transform.position + c.center, c.radius).Any(t => t.gameObject == b));
    }

    // Steers the joystick toward the nearest active object of that name until the player reaches it.
    static void Walk(string name)
    {
        GameObject player = Player;
        if (player == null) { Say("walk: no player in this scene"); return; }
        GameObject target = Engine.Objects.Where(o => o.name == name && o.activeInHierarchy)
            .OrderBy(o => Vector3.Distance(o.transform.position, player.transform.position)).FirstOrDefault();
        if (target == null) { Say("walk: no " + name); return; }
        for (int i = 0; i < 60 * 30; i++)
        {
            if (!target || !target.activeInHierarchy || Touching(player, target))
            {
                Input.Stick(0f, 0f);
                Frames(1);
                Say("walk: reached " + name);
                return;
            }
            Vector3 d = (target.transform.position - player.transform.position);
            Vector3 dir = new Vector3(d.x, 0f, d.z).normalized;
            Input.Stick(dir.x, dir.z);
            Frames(1);
        }
        Input.Stick(0f, 0f);
        Say("walk: did not reach " + name);
    }

    static void ShowOrHide(bool show, string name)
    {
        GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name);
        if (go == null) { Say("no object " + name); return; }
        if (show) go.SetActive(true); else UnityEngine.Object.Destroy(go);
        Frames(1);
    }

    static void Look()
    {
        Say("scene: " + Engine.SceneName + (Time.timeScale == 0f ? " (paused)" : ""));
        Say("objects: " + string.Join(", ", Engine.Objects.Where(o => o.transform.parent == null && o.activeSelf).Select(o => o.name)));
        foreach (GameObject canvas in Engine.Objects.Where(o => o.name == "Canvas" && o.activeInHierarchy)) Ui(canvas.transform, "");
        GameObject player = Player;
        if (player != null)
        {
            Animator a = player.GetComponent<Animator>();
            Say("player at " + player.transform.position + (a != null && a.runtimeAnimatorController != null ? ", " + StateName(a) : ""));
            var near = Engine.Objects.Where(o => o.activeInHierarchy && o.transform.root != player.transform && o.GetComponents<Collider>().Any(c => !c.isTrigger || o.transform.parent == null))
                .Select(o => (o.name, d: Vector3.Distance(o.transform.position, player.transform.position))).Where(x => x.d < 12f).OrderBy(x => x.d);
            Say("near: " + string.Join(", ", near.Select(x => x.name + " " + Text(x.d))));
        }
        var markers = Engine.Objects.Select(o => o.GetComponent<bl_MiniMapItem>()).Where(m => m != null && m.isActiveAndEnabled).Select(m => m.name).ToArray();
        if (markers.Length > 0) Say("map: " + string.Join(", ", markers));
        foreach (AudioSource s in Engine.Objects.SelectMany(o => o.GetComponents<AudioSource>()).Where(s => s.isActiveAndEnabled && s.loop && s.clip != null))
            Say("music: " + s.clip.name + " at " + Text(s.heardVolume));
    }

    static string StateName(Animator a) =>
        "state " + (a.runtimeAnimatorController.states.FirstOrDefault(s => a.GetCurrentAnimatorStateInfo(0).IsName(s.name))?.name ?? "Idle");

    static void Ui(Transform t, string indent)
    {
        GameObject go = t.gameObject;
        string line = indent + go.name;
        if (go.GetComponent<Text>() is Text text) line += ": " + text.text.Replace("\n", " ");
        if (go.GetComponent<Button>() != null) line += " [button]";
        if (go.GetComponent<Slider>() is Slider slider) line += " = " + Text(slider.value);
        if (go.GetComponent<Scrollbar>() is Scrollbar bar) line += " = " + Text(bar.value);
        if (go.GetComponent<Image>() is Image image && image.fillAmount < 1f) line += " fill " + Text(image.fillAmount);
        Say(line);
        foreach (Transform child in t.children().Where(c => c.gameObject.activeSelf)) Ui(child, indent + "  ");
    }
}

static class TransformChildren
{
    public static Transform[] children(this Transform t) => Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();
}
