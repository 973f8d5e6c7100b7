/*
 * Toggles the blender with two presses. The first press starts the motor, bowl spin and item-scale
 * tweens, shows the dough and plays the mixer sound. After 5 seconds a second press stops these,
 * turns off the collider and hands control back to Burger_BlenderMachine. A press counts only
 * while canInteract is set: CanInteractE and CanStopMachineE set it, and each press clears it.
 */
using UnityEngine;
using System.Collections;

public class Burger_BlenderButton : MonoBehaviour {

    public GameObject blenderButtonHint;
    public Material _matOfButton;
    public Texture2D texBtnOff, texBtnOn;
    public BoxCollider boxCollider;
    public TweenRotation _tweenRotOfMotor;

    bool canInteract;
    bool isMachineRunning;
    public Burger_BlenderMachine _blenderMachine;

    public TweenRotation _tweenRotOfBowlMixture;
    public TweenScale _tweenScaleBowlItems;
    public GameObject doughMadeGO;
    // Use this for initialization
    void Start () {

    }

    void OnMouseDown()
    {
        if(canInteract == true && isMachineRunning == false)
        {
            // Clearing canInteract blocks a stop press until CanStopMachineE runs, so mixing
            // always lasts at least 5 seconds.
            isMachineRunning = true;
            canInteract = false;
            Debug.Log("down");
            blenderButtonHint.SetActive(false);
            _matOfButton.mainTexture = texBtnOn;
            _tweenRotOfMotor.enabled = true;
            _tweenScaleBowlItems.enabled = true;
            doughMadeGO.SetActive(true);
            _tweenRotOfBowlMixture.enabled = true;
            StartCoroutine(CanStopMachineE());
            SoundController._instance.PlayFlourMixerSound();
        }
        else if (canInteract == true && isMachineRunning == true)
        {
            isMachineRunning = false;
            canInteract = false;
            Debug.Log("down");
            blenderButtonHint.SetActive(false);
            // The item-scale tween is not disabled here because CanStopMachineE has already
            // deactivated its object.
            _matOfButton.mainTexture = texBtnOff;
            _tweenRotOfMotor.enabled = false;
            _tweenRotOfBowlMixture.enabled = false;
            _blenderMachine.CanAgainInteract();
            boxCollider.enabled = false;
            SoundController._instance.StopFlourMixerSound();
        }
    }

    IEnumerator CanStopMachineE()
    {
        yield return new WaitForSeconds(5);
        _tweenScaleBowlItems.gameObject.SetActive(false);
        canInteract = true;
        blenderButtonHint.SetActive(true);
    }

    public void CanInteract() {
        StartCoroutine(CanInteractE());
    }

    /// <summary>
    /// The one-second delay gives the blender arm's 0.5 s lowering tween time to finish before the
    /// button is armed.
    /// </summary>
    IEnumerator CanInteractE() {
        yield return new WaitForSeconds(1f);
        boxCollider.enabled = true;
        blenderButtonHint.SetActive(true);
        canInteract = true;
    }

}
