using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the objects a scene would hold; each test starts from an empty stand-in engine.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerLoop.Reset();
    }

    /// <summary>
    /// An object with a SpriteRenderer, and a box collider when box is above 0.
    /// </summary>
    protected static GameObject Obj(string name, float x = 0, float y = 0, string tag = "Untagged", GameObject parent = null, float box = 0)
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.SetParent(parent?.transform);
        obj.transform.localPosition = new Vector3(x, y, 0);
        if (box > 0)
        {
            obj.AddComponent<BoxCollider2D>().size = new Vector2(box, box);
        }
        obj.AddComponent<SpriteRenderer>();
        return obj;
    }

    /// <summary>
    /// Floor tiles on layer 8, from one coordinate to another along the row y = at, or along the
    /// column x = at when vertical.
    /// </summary>
    protected static void Tiles(int from, int to, int at = 0, bool vertical = false, GameObject parent = null)
    {
        for (int i = from; i <= to; i++)
        {
            Obj("tile", vertical ? at : i, vertical ? i : at, parent: parent, box: 1).layer = 8;
        }
    }

    protected static ball Ball(float x = 0, float y = 0)
    {
        GameObject obj = Obj("ball", x, y, "Player", box: 1);
        obj.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        obj.AddComponent<Animator>();
        obj.AddComponent<Rigidbody2D>();
        ball ball = obj.AddComponent<ball>();
        ball.speed = 1;
        ball.isHorizontal = true;
        ball.particleSystem = Obj("particles", parent: obj).AddComponent<ParticleSystem>();
        ball.particleSystem.gameObject.SetActive(false);
        return ball;
    }

    /// <summary>
    /// A piece with probe children collider1 to collider4 on its left, right, top and bottom.
    /// </summary>
    protected static GameObject Probes(GameObject piece, params string[] names)
    {
        Vector2[] sides = { Vector2.left, Vector2.right, Vector2.up, Vector2.down };
        for (int i = 0; i < 4; i++)
        {
            Obj(names[i], sides[i].x / 4, sides[i].y / 4, parent: piece, box: 0.1f);
        }
        return piece;
    }

    protected static Collider2D Probe(GameObject piece, string name) => piece.transform.Find(name).GetComponent<Collider2D>();

    protected static SoundController Sound()
    {
        SoundController sound = Obj("sound", tag: "SoundController").AddComponent<SoundController>();
        sound.menuMusic = Obj("menu").AddComponent<AudioSource>();
        sound.area1Music = Obj("area1").AddComponent<AudioSource>();
        sound.area2Music = Obj("area2").AddComponent<AudioSource>();
        sound.area3Music = Obj("area3").AddComponent<AudioSource>();
        sound.area4Music = Obj("area4").AddComponent<AudioSource>();
        sound.area5Music = Obj("area5").AddComponent<AudioSource>();
        return sound;
    }

    /// <summary>
    /// The menu music, then areas 1 to 5.
    /// </summary>
    protected static AudioSource Music(SoundController sound, int area)
    {
        return new[] { sound.menuMusic, sound.area1Music, sound.area2Music, sound.area3Music, sound.area4Music, sound.area5Music }[area];
    }

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    protected static void Load(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        PlayerLoop.Frame();
    }
}
