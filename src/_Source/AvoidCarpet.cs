/*
 * Gives the carpet its feedback. StartSuccessAnimation plays the success clip and the "IsSuccess"
 * trigger. A trigger hit by an object tagged "fireball" plays the fail clip, starts the second
 * audio source, fires "IsDamage" and hides that fireball.
 */
using UnityEngine;

public class AvoidCarpet : MonoBehaviour
{
    public AudioClip[]      audioClip;                  // 0:fireballSucess 1:fireballFail
    private AudioSource[]   audioSource;    
    private Animator        animator;           

    void Start ()
    {
        animator    = GetComponent<Animator          >();
        audioSource = GetComponents<AudioSource      >();
    }

    void Update ()
    {
        
    }

    public void StartSuccessAnimation()
    {
        audioSource[0].clip = audioClip[0];
        audioSource[0].Play();

        animator.SetTrigger("IsSuccess");
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.gameObject.tag == "fireball")
        {
            audioSource[0].clip = audioClip[1];
            audioSource[0].Play();

            // Needs at least two AudioSource components on this object; the second plays whatever
            // clip is already assigned to it.
            audioSource[1].Play();

            animator.SetTrigger("IsDamage");

            coll.gameObject.SetActive(false);
        }
    }
}
