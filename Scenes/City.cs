// The City scene: the player with its animator controller, the camera and music, the fifteen levels with
// their spawn points, buildings (layer 11), "AvoidingObject"s, enemies and vehicles, the prefabs, and the UI
// that GameManager and SceneManager bind.
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Scenes.Lay;

namespace Scenes
{
    /// <summary>
    /// Build makes the prefabs first, because the player, enemies and vehicles refer to them. It
    /// then builds the player, camera, music, the manager object and the UI panels, and ends with
    /// the fifteen levels.
    /// </summary>
    static class CityScene
    {
        /// <summary>
        /// Build creates one nested object for each segment of this path under the player, so the
        /// bat hangs at its end. The bat-strike state swings the same path.
        /// </summary>
        const string Wrist = "Armature/root_ground/root_hips/spine_lower/spine_upper/arm_shoulder_1_right/arm_shoulder_2_right/arm_elbow_right/arm_wrist_right";
        // Kills and vehicles that each level's description asks for.
        static readonly int[] Enemies = { 3, 3, 4, 5, 5, 4, 4, 4, 6, 7, 6, 6, 8, 0, 6 };
        /// <summary>
        /// Entry n - 1 of each array belongs to level n, so both arrays need fifteen values. Level
        /// 1 has three enemies and no vehicles; level 14 has no enemies and 19 vehicles.
        /// </summary>
        static readonly int[] Vehicles = { 0, 1, 2, 1, 2, 3, 3, 5, 5, 6, 6, 8, 8, 19, 19 };

        /// <summary>
        /// Callers pass either a trigger or a condition, with null for the other. Each (time, fn)
        /// pair becomes an animation event, and callers keep each time inside the length: kick
        /// lasts 0.8 and calls KickComplete at 0.7.
        /// </summary>
        static AnimatorState State(string name, string trigger, string condition, float length, params (float time, string fn)[] events)
        {
            AnimatorState s = new AnimatorState { name = name, trigger = trigger, condition = condition, length = length };
            foreach (var e in events) s.events.Add(new AnimationEvent { time = e.time, functionName = e.fn });
            return s;
        }

        /// <summary>
        /// Swinging records which child, found by path, moves between from and to, placed 0.8
        /// ahead. It returns the same state so it can chain after State.
        /// </summary>
        static AnimatorState Swinging(this AnimatorState s, string path, float from, float to)
        {
            s.swings.Add(new Swing { path = path, from = from, to = to, localPosition = new Vector3(0f, 0f, 0.8f) });
            return s;
        }

        static RuntimeAnimatorController PlayerController()
        {
            RuntimeAnimatorController c = new RuntimeAnimatorController();
            // Each attack's completion event fires just before its state ends: 0.7 of 0.8 for kick
            // and 0.55 of 0.6 for punch. The bat strike also has an earlier event at 0.25.
            c.states.Add(State("kick", "Kick", null, 0.8f, (0.7f, "KickComplete")).Swinging("Foot", 0.2f, 0.5f));
            c.states.Add(State("punch", "Punch", null, 0.6f, (0.55f, "PunchComplete")).Swinging("Hand", 0.15f, 0.4f));
            c.states.Add(State("baseball_strike", "BatStrike", null, 1f, (0.25f, "BatStrike"), (0.9f, "batstrikecomplete")).Swinging(Wrist, 0.3f, 0.6f));
            // PickUp is entered by condition rather than trigger, and its two events at 0.3 and
            // 1.9 fall within its 2-second length.
            c.states.Add(State("PickUp", null, "PickUp", 2f, (0.3f, "pickupobjectThrowFnc"), (1.9f, "Throwcomplete")));
            // An attack starts at once from any state; being hit waits for the current move to end.
            c.states.ForEach(s => s.fromAnyState = true);
            c.states.Add(State("Hit", "Hit", null, 0.5f));
            AnimatorState death = State("Death", null, "Death", 1f);
            // Unlike Hit, Death is given both loop and fromAnyState, and it is entered by
            // condition.
            death.loop = death.fromAnyState = true;
            c.states.Add(death);
            return c;
        }

        /// <summary>
        /// In the enemy controller only Hit comes from any state. KickPunch swings the enemy's
        /// Attack child, which Build gives a trigger collider.
        /// </summary>
        static RuntimeAnimatorController EnemyController()
        {
            RuntimeAnimatorController c = new RuntimeAnimatorController();
            AnimatorState hit = State("Hit", "Hit", null, 0.4f);
            hit.fromAnyState = true;
            c.states.Add(hit);
            c.states.Add(State("Run", null, "Run", 1f));
            c.states.Add(State("KickPunch", null, "KickPunch", 1f).Swinging("Attack", 0.4f, 0.6f));
            // s != hit compares references, so every state except the hit state loops.
            c.states.ForEach(s => s.loop = s != hit);
            return c;
        }

        static GameObject Effect(string name, GameObject prefabs)
        {
            // Each effect is a DestroyParticle object kept under the inactive prefab holder.
            GameObject e = Obj(name, prefabs);
            e.AddComponent<DestroyParticle>();
            return e;
        }

        /// <summary>
        /// Key makes an on-screen button whose click calls Input.Press with the given key.
        /// </summary>
        static GameObject Key(string name, GameObject parent, KeyCode key) => Button(name, parent, () => Input.Press(key));

        public static void Build()
        {
            // Prefabs sit under an inactive holder, so only their copies wake.
            GameObject prefabs = Obj("Prefabs", active: false);
            // The effects are made first because the money, the limbs and the vehicles below point
            // at them.
            GameObject hitEffect = Effect("HitEffect", prefabs), crack = Effect("Crack", prefabs), explosion = Effect("Explosion", prefabs);
            GameObject money = Obj("Money", prefabs);
            // The money prefab carries its own pick-up effect, a trigger sphere and a minimap
            // item.
            money.AddComponent<MoneyPick>().AfterMoney = Effect("MoneyEffect", prefabs);
            Sphere(money, 0.5f, true);
            money.AddComponent<bl_MiniMapItem>();
            GameObject batPrefab = Obj("Bat", prefabs);
            batPrefab.AddComponent<BatPick>();
            // There is no gravity here, so the collider sits on the ground, where the bat would fall.
            Sphere(batPrefab, 0.5f).center = new Vector3(0f, -2f, 0f);
            batPrefab.AddComponent<bl_MiniMapItem>();

            // The player is tagged "Player", and its animator runs the controller built above.
            GameObject player = Obj("Player", tag: "Player");
            player.AddComponent<Animator>().runtimeAnimatorController = PlayerController();
            player.AddComponent<Rigidbody>();
            player.AddComponent<AudioSource>();
            player.AddComponent<vThirdPersonController>();
            Sphere(player, 0.5f);
            PlayerMovement3 pm = player.AddComponent<PlayerMovement3>();
            // The child points sit at fixed offsets from the player: money 2.5 ahead, the pick-up
            // point 1.5 ahead, and the carried object 2.5 up and 0.5 ahead.
            Obj("MoneyLocation", player, z: 2.5f);
            pm.PickUpPoint = Obj("PickUpPoint", player, z: 1.5f);
            pm.PickUpLocation = Obj("PickUpLocation", player, y: 2.5f, z: 0.5f);
            pm.CrackEffectLocation = Obj("CrackEffectLocation", player);
            // Hand and Foot mirror each other at x 0.3 and -0.3, each a small trigger that spawns
            // hitEffect. Their names match the "Hand" and "Foot" swing paths above.
            foreach (var (limb, x) in new[] { ("Hand", 0.3f), ("Foot", -0.3f) })
            {
                GameObject go = Obj(limb, player, x, 0f, -0.2f);
                go.AddComponent<ParticleInisation>().Particle = hitEffect;
                Sphere(go, 0.15f, true);
            }
            // Each new object is parented to the one before it, so bone ends as the wrist and its
            // path from the player equals Wrist.
            GameObject bone = player;
            foreach (string part in Wrist.Split('/')) bone = Obj(part, bone);
            bone.transform.localPosition = new Vector3(0.35f, 0f, -0.1f);
            // The bat in the hand starts inactive; gm.Bat below refers to this same object.
            pm.Bat = Obj("Bat", bone, active: false);
            pm.Bat.AddComponent<BatScript>();
            Sphere(pm.Bat, 0.4f, true);
            pm.CrackImage = crack;
            pm.Money = money;
            // These ranges and forces are inspector values that PlayerMovement3 reads.
            pm.PickUpRange = 1.5f;
            pm.Thrust = 600f;
            pm.CrackRange = 5f;
            pm.Jumpforce = 300f;
            pm.HitSound = new AudioClip("PlayerHit");
            pm.AfterJumpSound = new AudioClip("Landing");
            pm.PunchSound = new AudioClip("Punch");
            pm.KickSound = new AudioClip("Kick");
            pm.PickSound = new AudioClip("Pick");
            pm.BatClip = new AudioClip("BatSwing");

            Obj("Camera", y: 3f, z: -3f, tag: "MainCamera").AddComponent<v3rdPersonCamera>();
            Music(Obj("Music", tag: "AudioSource"), "CityMusic");

            // GameManager and SceneManager share one object and its AudioSource. Many UI fields
            // below are assigned to both through chained assignments, so both scripts hold the
            // same objects.
            GameObject holder = Obj("GameManager");
            GameManager gm = holder.AddComponent<GameManager>();
            SceneManager sm = holder.AddComponent<SceneManager>();
            holder.AddComponent<AudioSource>();
            gm.PlayerScript = pm;
            gm.Bat = pm.Bat;
            gm.Hurrah = new AudioClip("Hurrah");
            gm.ButtonClickClip = new AudioClip("Click");
            sm.player = player;
            sm.bat = batPrefab;

            GameObject canvas = Obj("Canvas");
            // The in-game panel is the only panel created active.
            GameObject inGame = gm.InGamePAnel = gm.mainpanl = Panel("InGamePanel", canvas, true);
            gm.TimeText = Label("Time", inGame);
            gm.GamePlayScore = Label("Cash", inGame, "$ 0");
            gm.playerHealthBarSlider = Obj("Health", inGame).AddComponent<Slider>();
            gm.playerHealthBarSlider.maxValue = 100f;
            gm.Map = Obj("Map", inGame);
            gm.CashShow = Panel("CashPanel", inGame);
            Label("CashCollected", gm.CashShow, "Cash collected");
            gm.JoyStick = Obj("JoyStick", inGame);
            gm.Kick = Key("Kick", inGame, KeyCode.L);
            gm.Punch = pm.PunchButton = Key("Punch", inGame, KeyCode.M);
            gm.Jump = Key("Jump", inGame, KeyCode.Space);
            gm.PickUpBtton = Key("Pick", inGame, KeyCode.U);
            gm.Batbutton = pm.BatButton = Key("Bat", inGame, KeyCode.B);
            // Each click holds LeftShift if it is up and releases it if it is held, so Run works
            // as a toggle.
            gm.Run = Button("Run", inGame, () => Input.Hold(KeyCode.LeftShift, !Input.Held(KeyCode.LeftShift)));
            gm.SwitchButton = Button("Switch", inGame, pm.BatSwitchFnc);
            gm.LeftUpperArrow = Obj("LeftUpperArrow", inGame);
            gm.LeftBottomArrow = Obj("LeftBottomArrow", inGame);
            gm.RightUpperArrow = Obj("RightUpperArrow", inGame);
            gm.RightBottomArrow = Obj("RightBottomArrow", inGame);
            // These controls start hidden and are shown later by the game scripts.
            foreach (GameObject hidden in new[] { gm.PickUpBtton, gm.Batbutton, gm.SwitchButton, gm.LeftUpperArrow, gm.LeftBottomArrow, gm.RightUpperArrow, gm.RightBottomArrow })
                hidden.SetActive(false);

            GameObject intro = gm.TutarialPanel = Panel("IntroPanel", canvas);
            sm.LevelDescriptionText = Label("Description", intro);
            // On OK, GameManager's handler runs before SceneManager's, then the intro hides and
            // the click sound plays.
            Button("OK", intro, gm.OkButonfnc, sm.OkButonfnc, () => intro.SetActive(false), gm.ButtonClickSound);

            GameObject tip = gm.TaturialPanel = sm.Tutrialpanel = Panel("TipPanel", canvas);
            gm.TaturialText = sm.TutrialText = Label("TipText", tip);
            sm.arrowimage = Obj("SwitchArrow", tip, active: false);
            // TipOK hides both the tip and the switch arrow. The button itself starts hidden.
            gm.OkButton = sm.Ok = Button("TipOK", tip, () => tip.SetActive(false), () => sm.arrowimage.SetActive(false));
            gm.OkButton.SetActive(false);

            GameObject pause = gm.PausePanel = Panel("PausePanel", canvas);
            // The Pause button lives on the in-game panel but opens the pause panel.
            Button("Pause", inGame, () => pause.SetActive(true), gm.PauseButtonFnc, gm.ButtonClickSound);
            Button("Resume", pause, gm.ResumeButtonFnc, () => pause.SetActive(false));
            Button("Restart", pause, gm.RestartLevelButtonFnc);
            Button("MainMenu", pause, gm.MainMenuButtonFnc);
            Button("Rate", pause, sm.RateUSLink);
            // Each toggle hides itself and shows its partner. The lambdas read sm's fields when
            // clicked, not when built, so sm.SoundOff can still be assigned on the next line.
            sm.SoundOn = Button("SoundOn", pause, sm.SoundOnButtonFnc, () => sm.SoundOn.SetActive(false), () => sm.SoundOff.SetActive(true));
            sm.SoundOff = Button("SoundOff", pause, sm.SoundOffButtonFnc, () => sm.SoundOff.SetActive(false), () => sm.SoundOn.SetActive(true));
            sm.MusicOn = Button("MusicOn", pause, sm.MusicOnButtonFnc, () => sm.MusicOn.SetActive(false), () => sm.MusicOff.SetActive(true));
            sm.MusicOff = Button("MusicOff", pause, sm.MusicOffButtonFnc, () => sm.MusicOff.SetActive(false), () => sm.MusicOn.SetActive(true));

            // Figures returns its labels in the order kills, reward, damage, score and total cash,
            // which matches the order of this deconstruction.
            GameObject passed = gm.LevelPassedPanel = Panel("PassedPanel", canvas);
            (gm.LCEnemyKillTxt, gm.LCSwagTxt, gm.LCPDamageText, gm.LCCashText, gm.LCTotalCash) = Figures(passed);
            // Every level-end button first calls the video handler and then its navigation.
            Button("Next", passed, gm.UntiyHeyzapAdmobStartVideoFnc, gm.NextButtonFnc);
            Button("MainMenu", passed, gm.UntiyHeyzapAdmobStartVideoFnc, gm.MainMenuButtonFnc);
            Button("Restart", passed, gm.UntiyHeyzapAdmobStartVideoFnc, gm.RestartLevelButtonFnc);

            GameObject failed = gm.LevelFailedPanel = Panel("FailedPanel", canvas);
            (gm.LFEnemyKillTxt, gm.LFSwagTxt, gm.LFPDamageText, gm.LFCashText, gm.LFTotalCash) = Figures(failed);
            Button("Restart", failed, gm.HeyzapUnityAdmobStartVideoFnc, gm.RestartLevelButtonFnc);
            Button("MainMenu", failed, gm.HeyzapUnityAdmobStartVideoFnc, gm.MainMenuButtonFnc);

            GameObject rate = sm.RateUSPanl = Panel("RateUsPanel", canvas);
            // Now runs its handler before closing the panel; Later only closes it.
            Button("Now", rate, sm.NowButtonFnc, () => rate.SetActive(false));
            Button("Later", rate, () => rate.SetActive(false));

            // All enemies in every level share this one controller.
            RuntimeAnimatorController enemyController = EnemyController();
            for (int n = 1; n <= 15; n++)
            {
                GameObject level = Obj("L" + n, active: false);
                // Reflection fills the public fields L1 to L15 and P1Point to P15Point on
                // SceneManager. If a field is missing, GetField returns null and SetValue throws.
                typeof(SceneManager).GetField("L" + n).SetValue(sm, level);
                typeof(SceneManager).GetField("P" + n + "Point").SetValue(sm, Obj("SpawnPoint", level).transform);
                // A ring of buildings around the play area, so that a thrown vehicle meets one.
                for (int i = 0; i < 20; i++)
                    Sphere(Ring("Building" + (i + 1), level, 32f, i * 18f), 6f).gameObject.layer = 11;
                for (int i = 0; i < 3; i++)
                {
                    // Three boxes stand at 60, 180 and 300 degrees, 3 from the centre.
                    GameObject box = Ring("Box" + (i + 1), level, 3f, 60f + i * 120f);
                    box.tag = "AvoidingObject";
                    Sphere(box, 0.5f);
                }
                // Enemies stand far enough apart that each comes alone.
                for (int i = 0; i < Enemies[n - 1]; i++)
                {
                    // Enemies are spread evenly at radius 40. Level 4's five enemies stand at 0,
                    // 72, 144, 216 and 288 degrees. With zero enemies the loop never runs, so the
                    // division by zero is never reached.
                    GameObject e = Ring("Enemy" + (i + 1), level, 40f, 360f / Enemies[n - 1] * i);
                    e.tag = "Enemy";
                    EnemyAI3 ai = e.AddComponent<EnemyAI3>();
                    ai.Health = 3;
                    ai.Money = money;
                    ai.HitSound = new AudioClip("EnemyHit");
                    e.AddComponent<Animator>().runtimeAnimatorController = enemyController;
                    e.AddComponent<NavMeshAgent>();
                    e.AddComponent<Rigidbody>();
                    e.AddComponent<AudioSource>();
                    e.AddComponent<CapsuleCollider>();
                    e.AddComponent<bl_MiniMapItem>();
                    GameObject attack = Obj("Attack", e);
                    attack.AddComponent<Playerdetection>();
                    Sphere(attack, 0.3f, true);
                }
                // The (j + 0.5) offset puts level 2's single vehicle at 180 degrees and level 3's
                // two vehicles at 90 and 270.
                for (int j = 0; j < Vehicles[n - 1]; j++) Vehicle(level, "Vehicle" + (j + 1), 360f / Vehicles[n - 1] * (j + 0.5f), explosion);
                // Only level 3 gets the bat marker, 10 behind the level's centre.
                if (n == 3) sm.batposition = Obj("BatMarker", level, z: -10f);
            }
        }

        // The figures of a level-end panel.
        static (Text, Text, Text, Text, Text) Figures(GameObject panel) =>
            (Label("Kills", panel), Label("Reward", panel), Label("Damage", panel), Label("Score", panel), Label("TotalCash", panel));

        static GameObject Ring(string name, GameObject level, float radius, float degrees)
        {
            // Rotating (0, 0, radius) about y gives (0, 0, r) at 0 degrees and (r, 0, 0) at 90.
            // The result is a local position inside the level.
            Vector3 p = Quaternion.Euler(0f, degrees, 0f) * new Vector3(0f, 0f, radius);
            return Obj(name, level, p.x, 0f, p.z);
        }

        // A vehicle drives back and forth along a lane across the ring, and stops while the player stands before it.
        static void Vehicle(GameObject level, string name, float degrees, GameObject explosion)
        {
            // Vehicles stand at radius 18, inside the ring of buildings at 32.
            GameObject v = Ring(name, level, 18f, degrees);
            v.tag = "PickUpObject";
            v.AddComponent<CarStop>();
            train2 drive = v.AddComponent<train2>();
            CarDestroy crash = v.AddComponent<CarDestroy>();
            crash.Explosion = explosion;
            crash.HitSound = new AudioClip("Crash");
            v.AddComponent<AudioSource>();
            v.AddComponent<bl_MiniMapItem>();
            Sphere(v, 1f);
            // The lane runs across the radius, 6 each way. A vehicle at 0 degrees sits at (0, 0,
            // 18) and its lane is (6, 0, 0), so its start is (-6, 0, 18) and its end is (6, 0,
            // 18). Levels sit at the origin, so world and local positions agree here.
            Vector3 lane = Quaternion.Euler(0f, degrees + 90f, 0f) * new Vector3(0f, 0f, 6f);
            Vector3 at = v.transform.position;
            drive.startps = Obj(name + "Start", level, at.x - lane.x, 0f, at.z - lane.z);
            drive.endps = Obj(name + "End", level, at.x + lane.x, 0f, at.z + lane.z);
            // The wheels sit 0.8 to each side and 1 ahead or behind the vehicle's centre.
            drive.FRWheel = Obj("FRWheel", v, 0.8f, 0f, 1f);
            drive.FLWheel = Obj("FLWheel", v, -0.8f, 0f, 1f);
            drive.RRWheel = Obj("RRWheel", v, 0.8f, 0f, -1f);
            drive.RLWheel = Obj("RLWheel", v, -0.8f, 0f, -1f);
            // A 3-radius trigger 1 ahead of the vehicle holds CarPlayerDetection.
            GameObject detector = Obj("PlayerDetector", v, z: 1f);
            detector.AddComponent<CarPlayerDetection>();
            Sphere(detector, 3f, true);
        }
    }
}
