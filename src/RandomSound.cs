/*
 * Plays one clip, chosen at random from sounds, through snd one second after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomSound : MonoBehaviour
{
    public AudioSource snd;
    public AudioClip[] sounds;
    // Start is called before the first frame update

    private void Start()
    {
        StartCoroutine("Play");
    }

    IEnumerator Play()
    {
        
        
            // The integer upper bound is exclusive, so rnd is a valid index whenever sounds is not
            // empty.
            int rnd = Random.Range(0, sounds.Length);
            snd.clip = sounds[rnd];
        yield return new WaitForSeconds(1);
              snd.Play();
        
    }
}
