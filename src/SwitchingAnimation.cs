/*
 * Flips the Animator bool named animationBool in bursts. In the switching phase it flips each time
 * a random delay expires, and then a stable phase of random length follows, ending by setting the
 * bool to stableValue. Start caches the animator and the parameter hash that every call uses.
 */
using UnityEngine;

public class SwitchingAnimation : MonoBehaviour 
{
     private Animator animator;

     [Header("Animation")] 
     private int animationHash;
     public string animationBool;
     public bool stableValue;

     [Header("Timing settings")]
     [Range(0.01f, 5f)] public float switchDelayMin;
     [Range(0.01f, 5f)] public float switchDelayMax;
     [Range(0.01f, 5f)] public float stableDelayMin;
     [Range(0.01f, 5f)] public float stableDelayMax;

     private float switchTimeout;
     private float stableTimeout;

     /// <summary>
     /// This starts at 0, so the first Update goes straight into a stable phase.
     /// </summary>
     private int switchCount;
     
     private bool isStable;

     void Start()
     {
          animator = GetComponent<Animator>();
          animationHash = Animator.StringToHash(animationBool);
     }

     void Update()
     {
          if (isStable)
          {
               stableTimeout -= Time.deltaTime;
          }
          else
          {
               switchTimeout -= Time.deltaTime;
          }
          
          if (switchTimeout <= 0f && !isStable)
          {
               // The count drops before the flip, so a count of 3 gives two flips. The bool keeps
               // its last flipped value through the stable phase.
               switchCount--;

               if (switchCount <= 0)
               {
                    stableTimeout = Random.Range(stableDelayMin, stableDelayMax);
                    isStable = true;
                    return;
               }
          
               switchTimeout = Random.Range(switchDelayMin, switchDelayMax);

               SwitchAnimation(false);
          }

          if (stableTimeout <= 0f && isStable)
          {
               // Integer Random.Range excludes 10, so this picks 3 to 9.
               switchCount = Random.Range(3, 10);
               switchTimeout = Random.Range(switchDelayMin, switchDelayMax);
               SwitchAnimation(true);
               isStable = false;
          }
     }

     private void SwitchAnimation(bool setStable)
     {
          if (setStable)
          {
               animator.SetBool(animationHash, stableValue);
               
               return;
          }
          
          // Reads the current value back from the animator, so each flip inverts whatever value
          // the parameter holds now.
          animator.SetBool(animationHash, !animator.GetBool(animationHash));
     }
}
