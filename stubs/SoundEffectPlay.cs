// Stand-in for XNA 3.1's SoundEffect.Play(float volume), which returned the playing
// SoundEffectInstance; MonoGame's Play returns a bool. In the global namespace so that every
// caller sees it, as the 3.1 member was.
using Microsoft.Xna.Framework.Audio;

public static class SoundEffectPlay
{
    public static SoundEffectInstance Play(this SoundEffect sound, float volume)
    {
        SoundEffectInstance instance = sound.CreateInstance();
        instance.Volume = volume;
        instance.Play();
        return instance;
    }
}
