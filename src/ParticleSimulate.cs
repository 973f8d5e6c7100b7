/*
 * Offers a star effect and a completion effect through the static `_instance` set in `Awake`, so
 * callers can use it once this object has awoken; the last instance to wake replaces any earlier
 * one.
 */
using UnityEngine;
using velmeMex;
public class ParticleSimulate : MonoBehaviour
{
    public ParticleSystem particle;
    public static ParticleSimulate _instance;
    public GameObject doneParticle;
    // Use this for initialization
    void Awake()
    {
        _instance = this;
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SimulateStar()
    {
        particle.gameObject.SetActive(false);
        particle.gameObject.SetActive(true);
        // Plays the completion sound alongside each restart of the star object.
        SoundController._instance.PlayDoneEffectSound();
    }
    public void DoneParticle()
    {
        doneParticle.SetActive(true);
    }
}
