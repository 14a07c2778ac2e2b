/*
 * Pairs a name with an audio clip, serializable so Unity can show it in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class audio_file
{
    public string audioName;
    public AudioClip audioClip;
}
