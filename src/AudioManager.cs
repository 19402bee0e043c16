using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// This script handles playing sounds and music and also saving the toggles to your settings.
/// </summary>
public class AudioManager : MonoBehaviour
{
    [SerializeField]
    public bool UISoundEffects;
    [SerializeField]
    private bool MusicOn;
    //Texts of sound effects and music.
    public Text UISoundEffectsText;
    public Text MusicOnText;

    //Music
    public AudioClip[] sceneMusic;
    private int index;
    public AudioSource currentMusic;
    //Set once the first scene has loaded; Awake has already started its track.
    private bool firstSceneLoaded;


    private void OnEnable()
    {
        SceneManager.sceneLoaded += StartMusic;
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= StartMusic;
    }

    // Use this for initialization
    private void Awake()
    {
        try
        {
            //Audio Manager
            currentMusic = GetComponent<AudioSource>();
            StartCoroutine(GetAudioTracks());
            Load();

            //Music
            index = 0;
            PlayCurrentTrack();
        }
        catch (UnityException ex)
        {
            Debug.Log(ex.ToString());
        }
    }

    /// <summary>
    /// Will play a song when scene is done loading.
    /// </summary>
    /// <param name="scene"></param>
    /// <param name="mode"></param>
    private void StartMusic(Scene scene, LoadSceneMode mode)
    {
        if (firstSceneLoaded)
        {
            index++;
        }
        firstSceneLoaded = true;
        PlayCurrentTrack();
    }

    //Goes through the array that consists of the songs needed for the scene.
    private IEnumerator GetAudioTracks()
    {
        sceneMusic = Resources.LoadAll<AudioClip>("Music");

        //Wait for next frame to accuratly grab the tracks.
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Play the Current Audio Clip
    /// </summary>
    public void PlayCurrentTrack()
    {
        if (MusicOn)
        {
            if (index > sceneMusic.Length - 1)
            {
                index = 0;
            }

            currentMusic.clip = sceneMusic[index];
            currentMusic.loop = true;
            currentMusic.Play();
        }
    }

    //Saves the toggle of music and sound effects, when toggled.
    private void Save()
    {
        //Save Booleans
        PlayerPrefsX.SetBool("MusicOn", MusicOn);
        PlayerPrefsX.SetBool("UISoundEffects", UISoundEffects);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Loads previously saved toggles.
    /// </summary>
    public void Load()
    {
        try
        {
            //Load Booleans
            MusicOn = PlayerPrefsX.GetBool("MusicOn");
            UISoundEffects = PlayerPrefsX.GetBool("UISoundEffects");

            //If sound effects on
            if (UISoundEffects)
            {
                UISoundEffectsText.text = "Sound Effects: On";
            }
            else
            {
                UISoundEffectsText.text = "Sound Effects: Off";
            }

            //It music on
            if (MusicOn)
            {
                MusicOnText.text = "Music: On";
            }
            else
            {
                MusicOnText.text = "Music: Off";
            }
        }
        catch
        {

        }

    }

    /// <summary>
    /// This method toggles the sound effect toggle.
    /// </summary>
    public void ToggleUISound()
    {
        if (UISoundEffects)
        {
            UISoundEffectsText.text = "Sound Effects: Off";
            UISoundEffects = false;
        }
        else
        {
            UISoundEffectsText.text = "Sound Effects: On";
            UISoundEffects = true;
        }

        //Save opitons.
        Save();
    }

    /// <summary>
    /// This method toggles the music toggle.
    /// </summary>
    public void ToggleUIMusic()
    {
        if (MusicOn)
        {
            MusicOnText.text = "Music: Off";
            MusicOn = false;
            currentMusic.Stop();
        }
        else
        {
            MusicOnText.text = "Music: On";
            MusicOn = true;
            PlayCurrentTrack();
        }
        //Save opitons.
        Save();
    }

    /// <summary>
    /// Finds the UI text boxes for loading.
    /// </summary>
    public void FindUIText()
    {
        try
        {
            MusicOnText = FindObjectOfType<MusicEffect>().GetComponent<Text>();
            UISoundEffectsText = FindObjectOfType<SoundEffect>().GetComponent<Text>();
        }
        catch (UnityException ex)
        {
            Debug.Log(ex.ToString());
        }
    }
}
