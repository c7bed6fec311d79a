/*
 * UI source mapping four names to button, interface, tab-click and skill-page clips.
 */
using UnityEngine;

public class UISound : SoundSource
{
    public AudioClip buttonsound;
    public AudioClip interfacesound;
    public AudioClip mTabClickSound;
    public AudioClip skillPageSound;

    protected override AudioClip GetSoundClip(string sound)
    {
        switch (sound)
        {
            case "button" :  return buttonsound;
            case "interface" : return interfacesound;
            case "TabClick": return mTabClickSound;
            case "skillPage": return skillPageSound;
            // Unknown names fall back to the skill-page clip rather than null.
            default : return skillPageSound;
        }
    }
}
