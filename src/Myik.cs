/*
 * Drives a character's Rigidbody from its Animator's root motion and pins both hands to a weapon's
 * grip transforms with IK. Start caches the Animator, info and Rigidbody found under this object
 * or its root. Update keeps searching the root for a gWeapon until the hand targets are known.
 * OnAnimatorMove turns the animator's per-frame displacement into Rigidbody velocity and copies
 * the root rotation. OnAnimatorIK applies the look-at and hand weights.
 */
using UnityEngine;

public class Myik : MonoBehaviour
{

    Animator meca;
    info inf;
    public Transform hand_droite;
    public Transform hand_gauche;

    public AvatarIKGoal ava;
    public Rigidbody rig;

    public float Speed;
    public float Speed_rotation;
    public float rspeed;

    public bool lookat;
    public bool bot;
    void Start()
    {
        meca = GetComponentInChildren<Animator>();
        inf =  transform.root.GetComponentInChildren<info>();
        rig = GetComponentInChildren<Rigidbody>();
        // Root motion must be on for deltaPosition and rootRotation to carry the animation's
        // movement, which OnAnimatorMove then hands to the Rigidbody.
        meca.applyRootMotion = true;
    }
    
    void boost()
    {
        Speed += 0.1f;
    }
    void Update()
    {
        if (hand_droite == null)
        {
            // The weapon may be created after Start, so the lookup repeats every frame until the
            // right-hand target is set; the left hand is filled in at the same time.
            if (gameObject.transform.root.GetComponentInChildren<gWeapon>()!=null)
            {
                  hand_droite = gameObject.transform.root.GetComponentInChildren<gWeapon>().hand_droite;
                  hand_gauche = gameObject.transform.root.GetComponentInChildren<gWeapon>().hand_gauche;
            }
          
        }
    }

    void OnAnimatorMove()
    {

        if (easy.me.isfinish||meca==null)
        {
            return;
        }

        float speed = meca.GetFloat("speed");
        // Example: a "speed" parameter of 0.5 with Speed 2 gives 1; with "idle" set this becomes
        // 12, and a Vertical above 0.9 doubles it to 24. If the current state's Rpseed is 0.5, the
        // result is forced to 0.5.
        rspeed = speed * Speed;

        if (meca.GetBool("idle"))
        {
            rspeed *= 12;
        }

        if ( meca.GetFloat("Vertical")>0.9f)
        {
            rspeed *= 2;
        }

        if (inf!=null)
        {
            if (inf.fast!=null)
            {
                if (inf.fast.Rpseed == 0.5f)
                {
                    rspeed = 0.5f;

                }
            }

           
        }


        if (rig!=null)
        {
            // Converting displacement to velocity lets physics do the moving: a delta of 0.02 over
            // a 0.02 s frame with Speed 1 gives 1 unit per second.
            rig.velocity = Speed * meca.deltaPosition/Time.deltaTime;

        }

        if (rig != null)
        {
            rig.rotation = meca.rootRotation;

        }
    }
    void OnAnimatorIK()
    {

        if (meca)
        {
            if (lookat)
            {
                // Looks 5 units ahead and 5 up, with full overall weight, 0.6 body weight and full
                // head weight.
                meca.SetLookAtPosition(transform.position + transform.forward * 5 + new Vector3(0, 5, 0));
                meca.SetLookAtWeight(1, 0.6f, 1);
            }
            

            // Both hands are driven only once a right-hand target exists and the character is not
            // dead.
            if (hand_droite != null && !inf.dead)
            {
                meca.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                meca.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);

                meca.SetIKPosition(AvatarIKGoal.RightHand, hand_droite.position);
                meca.SetIKRotation(AvatarIKGoal.RightHand, hand_droite.rotation);

                meca.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                meca.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);

                meca.SetIKPosition(AvatarIKGoal.LeftHand, hand_gauche.position);
                meca.SetIKRotation(AvatarIKGoal.LeftHand, hand_gauche.rotation);
            } else
            {
                // Zero weights hand the arms back to the plain animation.
                meca.SetIKPositionWeight(AvatarIKGoal.RightHand,0);
                meca.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);

                meca.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
                meca.SetIKRotationWeight(AvatarIKGoal.LeftHand, 0);
            }

        }
    }
}
