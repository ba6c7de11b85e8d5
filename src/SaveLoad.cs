/*
 * Holds the player's sound settings, button size, screen size and per-level star counts, and
 * registers itself as Util.Saver. These values are written as XML through SaveData to a file under
 * persistentDataPath. Awake records every active AudioSource's starting volume. It then either
 * sets defaults, when there is no file, or loads the file and applies the mute settings. setAudios
 * mutes or restores each source based on the Music and Sound flags.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
public class SaveLoad : MonoBehaviour
{
    public SaveData save;
    /// <summary>
    /// Starts with a slash because it is appended directly to persistentDataPath.
    /// </summary>
    string path = "/SpeedBot_030.dat";
    public bool Sound;
    public bool Music;
    public int ResoX;
    public int ResoY;
    public AudioSource[] audios;
    public float[] audiosMaxVolume;
    public float ButtonSize;
    /// <summary>
    /// Indexed by scene index minus one, as Game writes it. A fresh save has 100 slots.
    /// </summary>
    public float[] StarsGot;
    void Awake()
    {
        Util.Saver = this;
        // Runs before loading so the volumes recorded are the scene's own, not ones already muted.
        MakeAudios();
        if (!File.Exists(Application.persistentDataPath + path))
        {
            StarsGot = new float[100];
            for (int i = 0; i < 100; i++)
            {
                StarsGot[i] = 0;
            }
            Music = true;
            ButtonSize = 23;
            Sound = true;
            ResoX = Screen.width;
            ResoY = Screen.height;
        }
        else
        {
            Load();
            setAudios();
        }

    }
    public void MakeAudios()
    {
        // Only sources that exist when Awake runs are found. audiosMaxVolume is a parallel array
        // with the same indices.
        audios = FindObjectsOfType<AudioSource>();
        audiosMaxVolume = new float[audios.Length];
        for(int i = 0 ; i < audios.Length;i++)
        {
            audiosMaxVolume[i] = audios[i].volume;
        }
    }

    public void setAudios()
    {
        for(int i = 0 ; i < audios.Length;i++)
        {
            // A source may have been destroyed since Awake, so its slot is skipped.
            if(audios[i]== null)
            {
                continue;
            }
            // Sources whose priority is exactly 128 follow Music. Any other priority follows
            // Sound. Muting sets volume to 0, and unmuting restores the recorded volume.
            if(audios[i].priority == 128)
            {
              if(Music)
                {
                    audios[i].volume = audiosMaxVolume[i];
                }
              else
                {
                    audios[i].volume = 0;
                }
            }
            else
            {
                if (Sound)
                {
                    audios[i].volume = audiosMaxVolume[i];
                }
                else
                {
                    audios[i].volume = 0;
                }
             
            }
        }
    }
    void Start()
    {

    }
    void Update()
    {

    }
    public void Save()
    {
        XmlSerializer xs = new XmlSerializer(typeof(SaveData));
        // FileMode.Create replaces any existing file, so each save is a full rewrite.
        FileStream file = File.Open(Application.persistentDataPath + path, FileMode.Create);
        // The StarsGot array itself is passed in, not a copy.
        save = new SaveData(Music, Sound, ButtonSize, StarsGot,ResoX,ResoY);

        xs.Serialize(file, save);
        file.Close();
    }
    public void Load()
    {

        XmlSerializer xs = new XmlSerializer(typeof(SaveData));
        using FileStream file = File.Open(Application.persistentDataPath + path, FileMode.Open);
        // A missing or corrupt file throws here; the using still closes the stream.
        save = (SaveData)xs.Deserialize(XmlReader.Create(file));
        Sound = save.sound;
        Music = save.music;
        ButtonSize = save.ButtonSize;
        // The loaded array replaces StarsGot, so its length is whatever the file held.
        StarsGot = save.starsGot;
        ResoX = save.resox;
        ResoY = save.resoy;
        file.Close();
    }

}

/// <summary>
/// Data written by XmlSerializer, which writes the public fields and needs the parameterless
/// constructor below.
/// </summary>
[System.Serializable]
public class SaveData
{
    [SerializeField]
    public bool music;
    [SerializeField]
    public bool sound;
    [SerializeField]
    public float ButtonSize;
    [SerializeField]
    public float[] starsGot;
    [SerializeField]
    public int resox;
    [SerializeField]
    public int resoy;

    public SaveData()
    {
    }

    public SaveData(bool music, bool sound, float buttonSize, float[] stars ,int resox, int resoy)
    {
        this.music = music;
        this.sound = sound;
        starsGot = stars;
        ButtonSize = buttonSize;
        this.resox = resox;
        this.resoy = resoy;
    }
}
