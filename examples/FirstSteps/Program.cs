// The start: does the host's part for the first level on the stand-in engine (stubs/UnityEngine).
// It builds the FirstSteps scene's objects on each load and runs frames as standard input asks.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        // The start menu's scene holds the sound controller; the script keeps it across loads.
        GameObject soundObject = new GameObject("SoundController") { tag = "SoundController" };
        SoundController sound = soundObject.AddComponent<SoundController>();
        sound.menuMusic = Music(soundObject, "menuMusic");
        sound.area1Music = Music(soundObject, "area1Music");
        sound.area2Music = Music(soundObject, "area2Music");
        sound.area3Music = Music(soundObject, "area3Music");
        sound.area4Music = Music(soundObject, "area4Music");
        sound.area5Music = Music(soundObject, "area5Music");
        sound.area1Music.Play();

        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "FirstSteps")
            {
                BuildFirstSteps();
            }
        };
        SceneManager.LoadScene("FirstSteps");
        PlayerLoop.Frame();

        // A key name presses that key in the next frame; a number runs that many seconds of frames.
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                PlayerLoop.Run(seconds);
            }
            else if (line.Length > 0)
            {
                PlayerLoop.Press(line);
            }
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            string ball = player == null ? "no ball" : string.Format(CultureInfo.InvariantCulture, "ball at ({0:0.00}, {1:0.00}) {2}", player.transform.position.x, player.transform.position.y, player.GetComponent<ball>().direction());
            Console.WriteLine(SceneManager.GetActiveScene().name + ": " + ball);
        }
        foreach (string key in new[] { "FirstStepsFinished", "FirstStepsComplete", "Mementos", "Area1Mementos" })
        {
            Console.WriteLine(key + " " + PlayerPrefs.GetInt(key, 0));
        }
    }

    private static AudioSource Music(GameObject soundObject, string name)
    {
        GameObject music = new GameObject(name);
        music.transform.SetParent(soundObject.transform);
        return music.AddComponent<AudioSource>();
    }

    private static GameObject Make(string name, float x, float y, string tag = "Untagged", float box = 1)
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.localPosition = new Vector3(x, y, 0);
        obj.AddComponent<BoxCollider2D>().size = new Vector2(box, box);
        obj.AddComponent<SpriteRenderer>();
        return obj;
    }

    /// <summary>
    /// Right from (0, 0) to the corner at (3, 0), then down to the goal at (3, -3), with the gold
    /// at (2, 0).
    /// </summary>
    private static void BuildFirstSteps()
    {
        Make("LevelController", 0, 5, "levelController").AddComponent<LevelController>().levelArea = 1;
        for (int i = 0; i <= 3; i++)
        {
            Make("Floor", i, 0).layer = 8;
            Make("Floor", 3, -i - 1).layer = 8;
        }

        GameObject ballObject = Make("Ball", 0, 0, "Player");
        ballObject.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        ballObject.AddComponent<Animator>();
        ballObject.AddComponent<Rigidbody2D>();
        ball player = ballObject.AddComponent<ball>();
        player.speed = 1;
        player.isHorizontal = true;
        GameObject particles = new GameObject("Particles");
        particles.transform.SetParent(ballObject.transform);
        player.particleSystem = particles.AddComponent<ParticleSystem>();
        particles.SetActive(false);

        End end = Make("End", 3, -3, "end", 0.5f).AddComponent<End>();
        end.level = "FirstSteps";
        end.nextLevel = "AwakeAreaSelect";
        Make("Gold", 2, 0, box: 0.5f).AddComponent<gold>().end = end;
    }
}
