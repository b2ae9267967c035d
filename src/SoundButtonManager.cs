using UnityEngine;

public class SoundButtonManager : MonoBehaviour
{
    public AudioSource buttonAS, cashAS;

    /// <summary>
    /// Set in Start, so static calls fail before any manager has started. The last one started
    /// wins.
    /// </summary>
    private static SoundButtonManager instance;
    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void PlaySoundButton()
    {
        instance.buttonAS.Play();
    }

    public static void PlayCashSound()
    {
        instance.cashAS.Play();
    }
}
