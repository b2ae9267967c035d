using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a Button on the same object. It plays the shared click through the manager, not audioClip.
/// </summary>
public class SoundButton : MonoBehaviour
{
    public AudioClip audioClip;
    public bool isForWholeScene;
    // Use this for initialization
    void Awake()
    {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(PlaySound);
    }

    void OnEnable()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void PlaySound()
    {
        SoundButtonManager.PlaySoundButton();
    }
}
