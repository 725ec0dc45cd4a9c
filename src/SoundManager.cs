/*
 * Keeps music and effects on two separate AudioSources, so stopping the music leaves effects
 * playing. The two BGM methods are static and reach the fields through instance, while each
 * Effect_ method is an instance member that passes its own clip field to PlayEffect, so every
 * effect shares mEffectSource.
 */
using UnityEngine;

/// <summary>
/// The game's music and sound effects, played through AudioSource. Each Effect_ method plays its
/// clip once on the effect source; the game music loops on the music source until stopped.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    /// <summary>
    /// BGM_Game sets mBGMSource's clip and loop flag itself, so whatever was assigned to that
    /// source before is replaced when the music starts.
    /// </summary>
    public AudioSource mBGMSource;
    public AudioSource mEffectSource;

    public AudioClip mBGM_Game;
    public AudioClip mEffect_Attack;
    public AudioClip mEffect_Button;
    public AudioClip mEffect_Coin_Buy;
    public AudioClip mEffect_Coin_Get;
    public AudioClip mEffect_Destroy_EnemyFlight;
    public AudioClip mEffect_Flight_UnLock;
    public AudioClip mEffect_Machin;
    public AudioClip mEffect_MenuWindow_Pop;
    public AudioClip mEffect_Skill_Bomb;
    public AudioClip mEffect_Skill_Dash;
    public AudioClip mEffect_Skill_HPHeal;
    public AudioClip mEffect_Skill_Laser;
    public AudioClip mEffect_Skill_Shield;
    public AudioClip mEffect_Skill_Summon;
    public AudioClip mEffect_Skill_UP;

    public static void BGM_Game()
    {
        // The clip and loop flag are set before Play, so the game music starts already looping;
        // calling BGM_Game while it plays restarts the track from its beginning.
        instance.mBGMSource.clip = instance.mBGM_Game;
        instance.mBGMSource.loop = true;
        instance.mBGMSource.Play();
    }

    public static void StopBGMSound()
    {
        // Only the music source stops; effects already playing on mEffectSource run to their end.
        instance.mBGMSource.Stop();
    }

    void PlayEffect(AudioClip tClip)
    {
        // PlayOneShot leaves mEffectSource's clip untouched, so effects fired close together, such
        // as repeated attacks, overlap instead of cutting each other off.
        mEffectSource.PlayOneShot(tClip);
    }

    public void Effect_Attack()
    {
        PlayEffect(mEffect_Attack);
    }

    public void Effect_Button()
    {
        PlayEffect(mEffect_Button);
    }

    public void Effect_Coin_Buy()
    {
        PlayEffect(mEffect_Coin_Buy);
    }

    public void Effect_Coin_Get()
    {
        PlayEffect(mEffect_Coin_Get);
    }

    public void Effect_Destroy_EnemyFlight()
    {
        PlayEffect(mEffect_Destroy_EnemyFlight);
    }

    public void Effect_Flight_UnLock()
    {
        PlayEffect(mEffect_Flight_UnLock);
    }

    public void Effect_Machin()
    {
        PlayEffect(mEffect_Machin);
    }

    public void Effect_MenuWindow_Pop()
    {
        PlayEffect(mEffect_MenuWindow_Pop);
    }

    public void Effect_Skill_Bomb()
    {
        PlayEffect(mEffect_Skill_Bomb);
    }

    public void Effect_Skill_Dash()
    {
        PlayEffect(mEffect_Skill_Dash);
    }

    public void Effect_Skill_HPHeal()
    {
        PlayEffect(mEffect_Skill_HPHeal);
    }

    public void Effect_Skill_Laser()
    {
        PlayEffect(mEffect_Skill_Laser);
    }

    public void Effect_Skill_Shield()
    {
        PlayEffect(mEffect_Skill_Shield);
    }

    public void Effect_Skill_Summon()
    {
        PlayEffect(mEffect_Skill_Summon);
    }

    public void Effect_Skill_UP()
    {
        PlayEffect(mEffect_Skill_UP);
    }
}
