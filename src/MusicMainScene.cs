using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicMainScene : MonoBehaviour
{
    private bool play;
    private static MusicMainScene instance;

    void Start ()
    {
        // Kept across scene loads, so this single source plays the menu music.
        // The copy that a new load of the menu brings is removed.
        if (instance != null) { Destroy(gameObject); return; }
        instance = this;
        DontDestroyOnLoad(gameObject);
        if (PlayerPrefs.GetString("Music") == "off") { GetComponent<AudioSource>().Pause(); } else { GetComponent<AudioSource>().Play(); }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Paused in the "Game" scene or when music is off. The play flag makes Play run once per
        // resume rather than every frame.
        if (PlayerPrefs.GetString("Music") == "off" || SceneManager.GetActiveScene().name == "Game") { GetComponent<AudioSource>().Pause(); play = false; }
        else if (!play && PlayerPrefs.GetString("Music") == "on") { GetComponent<AudioSource>().Play(); play = true; }
    }
}
