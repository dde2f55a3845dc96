/*
 * Holds inspector-assigned audio clips as public fields, one per game sound such as click, jump,
 * hit or win, with no logic of its own; Sound_ keeps a reference to one in its _list field.
 */
using UnityEngine;


public class AudioList : MonoBehaviour
{


    public AudioClip _sound_Sfx_click;
    public AudioClip _sound_Sfx_Boom;
    public AudioClip _sound_Sfx_Dead;
    public AudioClip _sound_Sfx_Hit;
    public AudioClip _sound_Sfx_Jump;
    public AudioClip _sound_Sfx_point;
    public AudioClip _sound_Sfx_PickItem;
    public AudioClip _sound_Sfx_SuperGumpany;
    public AudioClip _sound_Sfx_Win;
    public AudioClip _sound_Sfx_GameOver;
    public AudioClip _sound_Sfx_MissionFinish;
    public AudioClip _sound_Sfx_CheckPoint;
    public AudioClip _sound_Sfx_Lover;
    public AudioClip _sound_Sfx_Token;


}
