/*
 * Gives game code a single player, reached through the static _instance, for starting and stopping
 * the game's music and sound effects.
 */
using UnityEngine;

/// <summary>
/// One sound player for the whole game, kept across scenes; a second one, made when the menu scene
/// loads again, removes itself. Each method plays or stops the AudioSource named after its sound.
/// </summary>
public class SoundController : MonoBehaviour
{
    /// <summary>
    /// Set by the first player to wake; a later one finds it already set and destroys itself, so
    /// callers keep reaching the first player.
    /// </summary>
    public static SoundController _instance;

    /// <summary>
    /// Each source must be assigned before its Play or Stop method runs, because a method called
    /// with its field unset fails there.
    /// </summary>
    public AudioSource bgMusic, mainmenuMusic;
    public AudioSource buttonTap, doneEffect, weldoneButtonTap, sidebarSelectItem;
    public AudioSource flourMixer, eggDrop, eggBreak, sugarDrop, liquidTransfer;
    public AudioSource ovenDoor, baking, stoveOn;

    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            // Destroying the whole GameObject also removes any other components on the duplicate.
            // The return then stops the duplicate from overwriting _instance or being kept across
            // loads.
            Destroy(gameObject);
            return;
        }
        _instance = this;
        // Keeps this object through later non-additive scene loads, so music that is already
        // playing carries on into the next scene.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Calling Play on a source that is already playing restarts its clip from the beginning.
    /// </summary>
    public void PlayBgMusic() { bgMusic.Play(); }
    public void StopBgMusic() { bgMusic.Stop(); }
    public void StopMainmenuMusic() { mainmenuMusic.Stop(); }
    public void PlayButtonTapSound() { buttonTap.Play(); }
    public void PlayDoneEffectSound() { doneEffect.Play(); }
    public void PlayWeldoneButtonTapSound() { weldoneButtonTap.Play(); }
    public void PlaySidebarSelectItemSound() { sidebarSelectItem.Play(); }
    public void PlayFlourMixerSound() { flourMixer.Play(); }
    public void StopFlourMixerSound() { flourMixer.Stop(); }
    public void PlayEggDropSound() { eggDrop.Play(); }
    public void PlayEggBreakSound() { eggBreak.Play(); }
    public void PlaySugarDropSound() { sugarDrop.Play(); }
    public void StopSugarDropSound() { sugarDrop.Stop(); }
    public void PlayLiquidTransfer() { liquidTransfer.Play(); }
    public void StopLiquidTransferSound() { liquidTransfer.Stop(); }
    public void PlayOvenDoorSound() { ovenDoor.Play(); }
    public void PlayBakingSound() { baking.Play(); }
    public void StopBakingSound() { baking.Stop(); }
    public void PlayStoveOnSound() { stoveOn.Play(); }
    public void StopStoveOnSound() { stoveOn.Stop(); }
}
