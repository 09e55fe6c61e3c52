/*
 * Moves a character each frame from input or from a cible target, through a CharacterController or
 * Rigidbody found on it. Start gathers optional components, creates a hit_pos marker if none is
 * assigned and marks bots as automatique. When a NavMeshAgent exists, Start only steers it to
 * cible's target once a second. Update then does nothing but the ground check. Without an agent,
 * Update reads input for non-bots, turns bots toward the target and calls move, which builds
 * bh/bv, eases speed and boost and applies gravity plus velocity. LateUpdate can pull the body
 * back from NavMesh edges.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

public class deplace : MonoBehaviour
{
    info inf;
    cible cc;

    /// <summary>
    /// Marker moved by move to the position predicted for this frame.
    /// </summary>
    public Transform hit_pos;

    /// <summary>
    /// In move, bh drives forward motion and -bv drives motion along transform.right.
    /// </summary>
    public float bh;
    public float bv;
    public int iam;
    [Serializable]
    public class Ground
    {
        public bool check_ground = false;
        public float hit_ground_distance;
        public bool OnGroud = false;


        public float last_ground_hit;
        public Vector3 surfaceNormal;

        public LayerMask Layer_Ground;
        public float lerpSpeed = 5f;
        /// <summary>
        /// Greatest ray distance from hit_ground that still counts as grounded.
        /// </summary>
        public float hit_ground_distance_set_bool = 2f;

    }
    public Ground ground = new Ground();
    public Vector3 directionVector;



    #region TEST_MOVE

    /// <summary>
    /// x is the live speed, eased toward the cap y while there is input and reset to 0 without
    /// input.
    /// </summary>
    public Vector3 max_speed = new Vector3(0f, 10f, 10f);

    public Vector3 new_velocity;
    public Vector3 velocity;
    [Header("Script")]
    Animator meca;
    CharacterController car;
    NavMeshAgent nav;
    Rigidbody rig;
    SkinnedMeshRenderer skin;
    public float speed_rotation;
    float bh2;
    float bv2;
    public bool automatique;
    AnimatorOverrideController mecaOverrideController;
    public float zone_aggro = 2F;
    #endregion
    #region BOOST
    [Header("BOOST")]
    public bool can_boost;
    /// <summary>
    /// x is the live boost added to speed, y the value Set_Boost puts in x, and z the rate per
    /// second at which move decays x to 0.
    /// </summary>
    public Vector3 boost = new Vector3(0f, 10f, 10f);
    public ParticleSystem boost_particle;
    #endregion
    #region DANCE
    public bool limite_move_on_nav_mesh;
    #endregion
    /// <summary>
    /// Applied as a fixed downward offset of Gravity×deltaTime each frame, not an accumulating fall
    /// speed.
    /// </summary>
    public float Gravity = 9.6f;
    public bool auto_walk;
    void Start()
    {

        if (hit_pos == null)
        {
            hit_pos = new GameObject().transform;
            hit_pos.name = "HIT_Player" + name;
        }
        // cible comes from the root itself and info from the root's children; inf is read
        // unconditionally below and in Update.
        cc = transform.root.GetComponent<cible>();
        inf = transform.root.GetComponentInChildren<info>();
        if (meca == null && gameObject.GetComponentInChildren<Animator>() != null)
        {
            meca = gameObject.GetComponentInChildren<Animator>();
        }
        if (meca != null && mecaOverrideController != null)
        {
            meca.runtimeAnimatorController = mecaOverrideController;
        }
        if (gameObject.GetComponent<Rigidbody>() != null)
        {
            rig = gameObject.GetComponent<Rigidbody>();
        }
        if (gameObject.GetComponentInChildren<CharacterController>() != null)
        {
            car = gameObject.GetComponentInChildren<CharacterController>();
        }
        if (gameObject.GetComponentInChildren<NavMeshAgent>() != null)
        {
            nav = gameObject.GetComponentInChildren<NavMeshAgent>();
        }
        if (gameObject.GetComponentInChildren<SkinnedMeshRenderer>() != null)
        {
            skin = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        }
        iam = inf.iam;
        if (inf.bot)
        {
            automatique = true;
        }
        // With an agent, navigation replaces move entirely, because Update only calls move when
        // there is no agent.
        if (nav)
        {
            InvokeRepeating("navaction", 1f, 1f);
        }
    }
    public void navaction()
    {
        if (cc.Target != null)
        {
            if (nav != null)
            {
                // Destination refreshes once a second, so a moving target is followed with up to a
                // second of lag.
                nav.SetDestination(cc.Target.transform.position);
            }
        }
    }
    void Update()
    {
        if (ground.check_ground)
        {
            hit_ground();
        }
        // Input, look and move run only without an agent and while info is not dead.
        if (!nav)
        {
            if (!inf.dead)
            {
                if (!inf.bot)
                {

                    Get_Input();
                }
                if (automatique)
                {
                    if (cc.Target != null)
                    {
                        lookme(cc.Target);
                    }
                }
                move();
            }
        }
    }
    void LateUpdate()
    {
        NavMeshHit hit;
        NavMeshHit sample;
        if (limite_move_on_nav_mesh)
        {
            // Within 1 unit of a NavMesh edge, the body slides at 5 units/s toward the nearest
            // NavMesh point within 5 units.
            if (NavMesh.FindClosestEdge(transform.position, out hit, NavMesh.AllAreas))
            {
                if (hit.distance < 1f)
                {
                    if (NavMesh.SamplePosition(transform.position, out sample, 5.0f, NavMesh.AllAreas))
                    {
                        if (car != null)
                            car.transform.position = Vector3.MoveTowards(transform.position, sample.position, Time.deltaTime * 5f);
                        else
                            transform.position = Vector3.MoveTowards(transform.position, sample.position, Time.deltaTime * 5f);
                    }
                }
            }
        }
    }

    //---------------//
    //	BASIC_INPUT  //
    //---------------//
    public void Get_Input()
    {
        // horizontal
        bh = easy.me.inpot[iam].h + ETCInput.GetAxis("Horizontal") + Input.GetAxis("Horizontal");
        // vertical
        bv = -easy.me.inpot[iam].v + ETCInput.GetAxis("Vertical") + Input.GetAxis("Vertical");
        // bh and bv sum easy.me.inpot, ETCInput and Unity axes, with inpot's v negated. auto_walk
        // then forces full forward until the match is finished.
        if (auto_walk)
        {
            if (!easy.me.isfinish)
            {
                bh = 1;
            }
        }
    }

    #region MOVE_3D
    //       
    //  MOVE 3 D  //
    //    
    public void move()
    {
        // Bots go forward with bh 1 and stop both axes once inside zone_aggro; without a target
        // move returns before any motion.
        if (automatique)
        {
            if (cc.Target == null)
            {

                return;
            }
            bh = 1;
            if (cc.target_distance < zone_aggro)
            {
                bh = 0;
            }

            float sensitivity_automatique = 5;
            // The target in local space gives its signed angle off forward through atan2(x, z).
            // That angle is scaled by 5 and clamped: 10° right gives 50, clamped to 1, and 0.1°
            // gives 0.5. bv = -steer then makes the strafe term push right, toward the target.
            Vector3 linearTargetDirection = transform.InverseTransformPoint(cc.Target.transform.position);
            var targetAngle = Mathf.Atan2(linearTargetDirection.x, linearTargetDirection.z) * Mathf.Rad2Deg;
            var normalizedOffsetX = Mathf.Clamp(targetAngle * sensitivity_automatique, -1, 1);

#pragma warning disable CS0219 // Variable is assigned but its value is never used
            float zz = 1;
#pragma warning restore CS0219 // Variable is assigned but its value is never used
            float steer = (normalizedOffsetX * Mathf.Sign(zz));

            bv = -steer;
            if (cc.target_distance < zone_aggro)
            {
                bv = 0;
            }
        }
        else
        {
            if (boost.x == 0)
            {
                if (Mathf.Abs(bh) + Mathf.Abs(bv) != 0f)
                {
                    directionVector = new Vector3(bh, 0f, bv);
                    Quaternion rotateDirection = Quaternion.LookRotation(directionVector);
                    Vector3 newDir = rotateDirection.eulerAngles + new Vector3(0, Camera.main.gameObject.transform.eulerAngles.y, 0);
                }
            }
        }

        Vector3 gravity = new Vector3();
        gravity.y -= Gravity * Time.deltaTime;
        // While any boost remains, bv is forced to 1.
        if (boost.x != 0)
        {
            bv = 1;
        }
        if (Mathf.Abs(bh) + Mathf.Abs(bv) != 0f)
        {
            // At 60 fps the factor is 0.5, so speed covers half the gap each frame: 0, then 5,
            // then 7.5 toward a cap of 10.
            max_speed.x = Mathf.Lerp(max_speed.x, max_speed.y, Time.deltaTime * 30);
        }


        else
        {
            max_speed.x = 0;
        }
        // Without movement permission input is zeroed, and further down velocity is divided by 1.3
        // each frame so it decays.
        if (inf.canmove == false)
        {
            bh = 0;
            bv = 0;
        }
        Vector3 move = new Vector3(bh, 0f, bv);
        move = Camera.main.transform.TransformDirection(move);

        Vector3 strafe = transform.right * (-bv) * Time.deltaTime * max_speed.x;

        // Per-frame displacement: speed 10, boost 0, bh 1 and dt 0.02 give 0.2 units forward this
        // frame, plus the strafe term.
        new_velocity = transform.forward * (max_speed.x + boost.x) * bh * Time.deltaTime;
        new_velocity += strafe;
        // Smooths the change of direction; at dt×20 with 60 fps, a third of the gap is closed per
        // frame.
        velocity = Vector3.Lerp(velocity, new_velocity, Time.deltaTime * 20f);



        // Linear decay: with the defaults y 10 and z 10, a boost fades to 0 in one second.
        boost.x = Mathf.MoveTowards(boost.x, 0, Time.deltaTime * boost.z);
        if (inf.canmove == false)
        {
            velocity /= 1.3f;
        }
        // If both a CharacterController and a Rigidbody exist, both receive the same displacement.
        if (car != null)
        {
            car.Move(gravity + velocity);

        }
        if (rig != null)
        {
            MovePosition(transform.position + gravity + velocity);

        }

        hit_pos.position = transform.position + gravity + velocity;

        if (meca != null)
        {
            // The Animator gets the final bh/bv, after the bot and permission rules above.
            meca.SetFloat("Horizontal", bh);
            meca.SetFloat("Vertical", bv);
        }
    }
    #endregion

    #region ROTATE_3D
    //  	//   //   //   //  
    // ROTATE //   //   //   //  
    //	  //   //   //   //  

    Vector3 linearTargetDirection;

    /// <summary>
    /// Turns toward camera-relative raw input only when |x| is at least 0.3. It then subtracts 0.3
    /// from x, so 0.8 becomes 0.5. Each frame's step is deltaTime/speed_rotation radians.
    /// </summary>
    private void Rotate()
    {
        Vector3 linearInputVector = new Vector3(
          Input.GetAxisRaw("Horizontal") + ETCInput.GetAxis("Horizontal"),
          0,
          Input.GetAxisRaw("Vertical") + ETCInput.GetAxis("Vertical"));
        if (Mathf.Abs(linearInputVector.x) < 0.3F)
        {
            return;
        }
        linearInputVector.x -= 0.3F;
        Vector3 linearCurrentDirection = transform.forward;
        if (linearInputVector != Vector3.zero)
        {
            linearTargetDirection = Camera.main.transform.rotation * linearInputVector;
        }
        linearCurrentDirection = Vector3.RotateTowards(linearCurrentDirection, linearTargetDirection, Time.deltaTime * (1 / speed_rotation), 1);
        linearCurrentDirection.y = 0;
        transform.rotation = Quaternion.LookRotation(linearCurrentDirection);
    }


    #endregion

    /// <summary>
    /// Without can_boost nothing happens, including no sound.
    /// </summary>
    public void Set_Boost()
    {
        if (can_boost)
        {
            boost.x = boost.y;
            if (boost_particle != null)
            {
                boost_particle.Emit(3);
            }
            Sonman.me.play_sound(Sonnore.boost, transform.position);
        }

    }
    //LOOKME 3D
    public void lookme(GameObject target)
    {
        // Yaw only: y is zeroed before LookRotation, and the turn eases at
        // deltaTime×speed_rotation.
        if (target != null)
        {
            Vector3 camToHead = target.transform.position - transform.position;
            camToHead.y = 0;
            Quaternion rotationToHead = Quaternion.LookRotation(camToHead);
            transform.rotation = Quaternion.Lerp(transform.rotation, rotationToHead, Time.deltaTime * speed_rotation);
        }
    }

    public GameObject hit_forward()
    {
        RaycastHit hit;
        // Every layer except this object's own, e.g. layer 8 gives ~256, so the ray ignores the
        // character itself.
        int mask = (1 << gameObject.layer);
        mask = ~mask;
        Vector3 origin = transform.position;
        origin.y += 0.35f;
        // A short 0.5-unit probe ahead at 0.35 height; a hit also eases surfaceNormal toward the
        // surface it hit.
        if (Physics.Raycast(origin, transform.forward, out hit, 0.5f, mask))
        {
            ground.surfaceNormal = Vector3.Lerp(ground.surfaceNormal, hit.normal, ground.lerpSpeed * Time.deltaTime);
            return hit.collider.gameObject;
        }
        return null;
    }
        public void hit_ground()
        {
            RaycastHit hit;

            int mask = (1 << gameObject.layer);
            mask = ~mask;
            Debug.DrawLine(transform.position + transform.up * 5f, transform.position - (transform.up * 5f), Color.green, 1f);
            // The ray starts 5 units above the pivot and only hits Layer_Ground, so hit.distance
            // includes that offset: ground 1 unit below the pivot gives 6.
            if (Physics.Raycast(transform.position + (Vector3.up * 5f), -Vector3.up, out hit, 100f, ground.Layer_Ground))
            {

                ground.hit_ground_distance = hit.distance;

                if (hit.distance > ground.hit_ground_distance_set_bool)
                {
                ground.OnGroud = false;
                }
                else
                {
               ground.surfaceNormal = Vector3.Lerp(ground.surfaceNormal, hit.normal, ground.lerpSpeed * Time.deltaTime);

                    ground.last_ground_hit = Time.time;

                    ground.OnGroud = true;
                }

            }
            else
            {
               ground.OnGroud = false;
            }

        }

        /// <summary>
        /// Sets an absolute yaw, not a turn relative to the current rotation, through the Rigidbody
        /// when present.
        /// </summary>
        void MoveOrientation(float angle)
        {
            Quaternion camToUp = Quaternion.AngleAxis(angle, Vector3.up);
            if (rig != null)
            {
                rig.MoveRotation(camToUp);
            }
            else
            {
                transform.rotation = camToUp;
            }
        }

        /// <summary>
        /// Through the Rigidbody when present, otherwise the transform is set directly.
        /// </summary>
        void MovePosition(Vector3 worldPos)
        {
            if (rig != null)
            {
                rig.MovePosition(worldPos);
            }
            else
            {
                transform.position = worldPos;
            }
        }
    }
