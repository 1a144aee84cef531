/*
 * Serializable saved options: voice, effect and music levels and overscan all default to 1, and
 * the X and Y positioning default to 0.5.
 */
using System;
using GameFrame;

[Serializable]
public class OptionsData : SavedData
{
    public float VoiceLevel = 1.0f;
    public float EffectLevel = 1.0f;
    public float MusicLevel = 1.0f;
    public float OverscanAmount = 1.0f;
    public float Positioning_X = 0.5f;
    public float Positioning_Y = 0.5f;
}
