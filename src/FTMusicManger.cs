/*
 * Registers three inspector-assigned clip arrays under string tags in the MusicManager base class,
 * then starts background clip 0 as soon as the component wakes. Each Play helper picks a clip by
 * tag and index. getInstance returns the last instance that ran Awake.
 */
using UnityEngine;

public class FTMusicManger : MusicManager
{
    public static string TAG_BG = "bgMusic";

    public static string TAG_LOGIN = "loginMusic";

    public static string TAG_SCENE = "sceneMusic";



    public AudioClip[] mBgMusic;
    public AudioClip[] mLoginMusic;
    public AudioClip[] mSceneMusic;

   



    private static FTMusicManger mMusicManger;


    void Awake()
    {
       
        
        mMusicManger = this;
        this.Init();
        // Clips are registered before ControlMusic(true) asks for index 0 of the background tag.
        this.InitInternalArrays();
        this.ControlMusic(true);
        
    }


    void InitInternalArrays()
    {




        for (int i = 0; i < mBgMusic.Length; i++)
        {
            AddAudioClip(mBgMusic[i], TAG_BG);
        }


        for (int i = 0; i < mLoginMusic.Length; i++)
        {
            AddAudioClip(mLoginMusic[i], TAG_LOGIN);
        }

        for (int i = 0; i < mSceneMusic.Length; i++)
        {
            AddAudioClip(mSceneMusic[i], TAG_SCENE);
        }


    }








    public AudioClip PlayBgMusic(int clipIndex)
    {
        return this.Play(TAG_BG, clipIndex);
    }

    public AudioClip PlayLoginMusic(int clipIndex)
    {
        return this.Play(TAG_LOGIN, clipIndex);
    }

    

    public AudioClip PlaySceneMusic(int clipIndex)
    {
        return this.Play(TAG_SCENE, clipIndex);
    }




   




    /// <summary>
    /// True plays background clip 0; false stops playback through the base class.
    /// </summary>
    public void ControlMusic(bool hasMusic)
    {
        if (hasMusic)
        {
           
            this.PlayBgMusic(0);
        }
        else
            this.Stop();
    }
    

    public static FTMusicManger getInstance()
    {
        return mMusicManger;
    }

}
