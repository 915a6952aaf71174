using UnityEngine;

namespace Com.Sound
{
    /// <summary>
    /// Gives each scene sound its own player object in the loaded scene; sounds marked IsOnlyRu
    /// are skipped unless the system language is Russian.
    /// </summary>
    public static class SceneSoundManager
    {
        public static void AddSound(SceneSound sound)
        {
            if (sound.IsOnlyRu && Application.systemLanguage != SystemLanguage.Russian)
            {
                return;
            }
            sound.ScriptAudioSource = new GameObject(sound.Name).AddComponent<SceneSoundAudioSource>();
            sound.ScriptAudioSource.Init(sound);
            sound.IsPlayed = sound.PlayOnAwake;
        }
    }
}
