/*
 * Keeps six music sources alive across scene loads and switches between them. Each public
 * transition method stops the source that is leaving and plays the one that is coming in.
 * areaToStartMenu destroys every source instead.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

    /// <summary>
    /// Each source is kept through scene loads in Start, so its object should be a root object;
    /// DontDestroyOnLoad applies only to root objects.
    /// </summary>
    public AudioSource menuMusic;
    public AudioSource area1Music;
    public AudioSource area2Music;
    public AudioSource area3Music;
    public AudioSource area4Music;
    public AudioSource area5Music;

    // Use this for initialization
    void Start () {
        // Keeping this controller and its sources means music keeps playing when levels load with
        // SceneManager.LoadScene.
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(menuMusic.gameObject);
        DontDestroyOnLoad(area1Music.gameObject);
        DontDestroyOnLoad(area2Music.gameObject);
        DontDestroyOnLoad(area3Music.gameObject);
        DontDestroyOnLoad(area4Music.gameObject);
        DontDestroyOnLoad(area5Music.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// The transition methods do not check what is playing now, so calling one that does not match
    /// the current music can leave two sources playing.
    /// </summary>
    public void area1To2(){
        area1Music.Stop();
        area2Music.Play();
    }

    public void area2To3(){
        area2Music.Stop();
        area3Music.Play();
    }

    public void area3To4(){
        area3Music.Stop();
        area4Music.Play();
    }

    public void area4To5(){
        area4Music.Stop();
        area5Music.Play();
    }

    /// <summary>
    /// After this call every field refers to a destroyed object, so no other method here may be
    /// called afterwards.
    /// </summary>
    public void areaToStartMenu() {
        Destroy(menuMusic.gameObject);
        Destroy(area1Music.gameObject);
        Destroy(area2Music.gameObject);
        Destroy(area3Music.gameObject);
        Destroy(area4Music.gameObject);
        Destroy(area5Music.gameObject);
    }

    public void menuToArea1() {
        menuMusic.Stop();
        area1Music.Play();
    }

    public void menuToArea2() {
        menuMusic.Stop();
        area2Music.Play();
    }

    public void menuToArea3() {
        menuMusic.Stop();
        area3Music.Play();
    }

    public void menuToArea4() {
        menuMusic.Stop();
        area4Music.Play();
    }

    public void menuToArea5() {
        menuMusic.Stop();
        area5Music.Play();
    }

    public void area1ToMenu(){
        area1Music.Stop();
        menuMusic.Play();
    }

    public void area2ToMenu()
    {
        area2Music.Stop();
        menuMusic.Play();
    }

    public void area3ToMenu()
    {
        area3Music.Stop();
        menuMusic.Play();
    }

    public void area4ToMenu()
    {
        area4Music.Stop();
        menuMusic.Play();
    }

    public void area5ToMenu()
    {
        area5Music.Stop();
        menuMusic.Play();
    }
}
