using UnityEngine;

/// <summary>
/// The music on the "audio" object, which goes on from scene to scene: the menu theme, or the
/// Zombie or Summer season theme while those seasons are chosen.
/// </summary>
public class ChangeAudio : MonoBehaviour
{
    public AudioClip audioNormal;
    public AudioClip audioZombie;
    public AudioClip audioSummer;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Cambiar(audioNormal);
    }

    public void CambioAudioZombie(bool zombie)
    {
        Cambiar(zombie ? audioZombie : audioNormal);
    }

    public void CambioAudioSummer(bool summer)
    {
        Cambiar(summer ? audioSummer : audioNormal);
    }

    // The music starts over only when it changes, and plays only with the ambient sound on.
    private void Cambiar(AudioClip musica)
    {
        if (audio.clip == musica && audio.isPlaying)
            return;
        audio.clip = musica;
        if (GameSettings.IsSoundAmbient)
            audio.Play();
    }
}
