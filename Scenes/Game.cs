// The street-fight Game scene: LevelManager with the street levels (the template's fighting is not here),
// and the level-complete, pause and wave-complete panels.
using UnityEngine;
using static Scenes.Lay;

namespace Scenes
{
    /// <summary>
    /// GameScene builds a LevelManager with five inactive street levels, plus three panels that
    /// share one fader and the same title colours.
    /// </summary>
    static class GameScene
    {
        public static void Build()
        {
            LevelManager manager = Obj("LevelManager").AddComponent<LevelManager>();
            manager.levels = new GameObject[5];
            // The levels array runs Level1 to Level5 in order, and every level starts inactive.
            for (int i = 0; i < 5; i++) manager.levels[i] = Obj("Level" + (i + 1), active: false);
            Obj("EnemyWaveSystem");

            GameObject canvas = Obj("Canvas");
            // One UIFader serves every panel script in the scene.
            UIFader fader = Obj("Fader", canvas).AddComponent<UIFader>();

            GameObject complete = Panel("LevelComplete", canvas);
            LevelCompleteScrn done = complete.AddComponent<LevelCompleteScrn>();
            done.text = Label("Title", complete);
            done.ColorTransition = TitleColours();
            done.fader = fader;
            // The rate panel is nested inside LevelComplete, so it can show only while that panel
            // is active.
            GameObject rate = done.RateUSPanel = Panel("RateUsPanel", complete);
            RateUsPanel rateUs = rate.AddComponent<RateUsPanel>();
            rateUs.text = Label("RateTitle", rate, "Rate us");
            rateUs.ColorTransition = TitleColours();
            rateUs.fader = fader;
            // Both rate buttons close the panel after their handler runs.
            Button("Rate", rate, rateUs.RateUS, () => rate.SetActive(false));
            Button("NoThanks", rate, rateUs.SoundOnly, () => rate.SetActive(false));
            // Each flicker button passes its own ButtonFlicker to the LevelCompleteScrn method.
            FlickerButton("Restart", complete, done.RestartLevel);
            FlickerButton("MainMenu", complete, done.MainMenu);
            FlickerButton("Next", complete, done.Next);

            GameObject paused = Panel("Paused", canvas);
            PausedScreen pause = paused.AddComponent<PausedScreen>();
            pause.text = Label("Title", paused, "Paused");
            pause.ColorTransition = TitleColours();
            pause.fader = fader;
            FlickerButton("Restart", paused, pause.RestartLevel);
            FlickerButton("MainMenu", paused, pause.MainMenu);
            // Resume only hides the panel and calls no script.
            Button("Resume", paused, () => paused.SetActive(false));

            GameObject wave = Panel("WaveComplete", canvas);
            WaveCmpltScrn waveDone = wave.AddComponent<WaveCmpltScrn>();
            waveDone.text = Label("Title", wave, "Wave complete");
            waveDone.ColorTransition = TitleColours();
            waveDone.fader = fader;
            FlickerButton("Back", wave, waveDone.MainMenu);
        }
    }
}
