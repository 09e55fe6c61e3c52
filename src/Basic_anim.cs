/*
 * Drives one character in a Unity scene, either player or bot: Start finds its components and
 * schedules timed routines, and each LateUpdate turns input or bot steering into the bh/bv values
 * that feed the Animator and a CharacterController move. Bots pick a target by tag, steer toward
 * it and fire random Animator triggers on a timer. Players combine several input sources relative
 * to the main camera and earn energy and distance score. Animation-called methods such as
 * Every_Start, Every_End, Jump_Start, Jump and Jump_end set shared state (onetime, jump_me,
 * velocity_boost_on_impact, can_move) that the LateUpdate movement step reads, and every damage
 * path ends in check_if_life.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System.Linq;

public class Basic_anim : MonoBehaviour {

[SerializeField]
public enum EMenuMode {
no = 0,
Atk,
Jump_Start,
Jump,
Jump_end,
};

[SerializeField]
public enum Imake {
no = 0,
jump,
atk,
shoot,
hit,
bighit,
dash,
Explosion,
atk2,
atk3,
atk4,
dead
}

[SerializeField]
public enum TargetType {
nothing = 0,
Player,
Zone,
RandTag
}
public void no(){
}
public delegate void GUIMethod();
public int iam;
public int team;
public string info;
public string make;
public bool setup;
public GameObject skill;
public info inf;

[Header("GLOBAL OPTION")]
public Vector3 max_speed = new Vector4(5,15,5);
public float max_mount_speed = 15;
/// <summary>
/// x scales the turn rate in lookme, and z is added on top of it; LateUpdate decays z toward zero.
/// </summary>
public Vector3 move_rotation = new Vector4(3,3,5);
public bool can_move = true;
public bool can_atk = true;

/// <summary>
/// A ground ray hit farther than this makes hit_ground set OnGroud to false.
/// </summary>
public float hit_ground_distance_set_bool = 50;

[Header("TARGET")]
public GameObject Target;
public GameObject Target_move;
public GameObject Target_fear;
public GameObject Target_now;
public Transform fake_target;
public float target_distance;

public float boost;
public bool strafe;
public bool invu;

[Header("GLOBAL INFO")]
public bool bot;
public bool boss;
public GameObject Mount;
public bool dead;
public GameObject pos_grenade;
public Transform hand;
public bool OnGroud;
public GameObject cam;
public GameObject hit_forward_obj;
public float Distance;

public Vector3 calcul_velocity;
public float Magnitude;

[Header("Statistique")]
public STAT stat;
public Collider boud;

[System.Serializable]
public class Anim{
public Imake mode;
public AnimationClip animation;
public float flichValue;
public bool speedTuning;
public float speedAnimation = 1;
public GameObject attackFX;
public AudioClip soundFX;
public float attackTimer = 0.5f;
public float multipleDamage =1;
public Direction_vector direct;
public float boost;
public bool ready;
public GameObject shoot;
public GameObject Explosion;
public float Dmg_on_dash;
public float Velo_on_dash;
public bool stop_move;
public float atk_power;
public AnimationCurve curve;
public int Energie_cost;
}
[System.Serializable]
public class STAT{
public int Energie;
public float life = 5;
public float atk = 1;
public float pow_atk = 5;
public int max_life = 5;
}

[Header("JUMP")]
public float jump_power;
public AnimationCurve Jump_curve;
public bool onetime;
public float jump_fake;
[System.Serializable]
public class Controler{
public bool bta;
public bool btb;
public bool btx;
public bool bty;
public bool gravity;
public float jump_start;
public int combo;

}

public List<GameObject> Player;
public float makedmg;
public Vector3 shootpos; 

[Header("CONTROL")]
public Controler control;
public float bh;
public float bv;

[Header("ON HIT")]
public bool see_txt;
public GameObject obj_create_on_hit;

[Header("ON DEAD")]
public bool Bot_Repop;
public bool end_if_player;

[Header("Player Score")]
public bool add_score_by_distance;

[Header("BOT ORDER")]
public Bot_Order bot_action;

public Vector3 Startpos;
[System.Serializable]
public class Bot_Order{
/// <summary>
/// Bots inside this distance stop moving forward and stop turning. Twice this distance is the range
/// at which bot_meca fires an attack trigger.
/// </summary>
public float zone_aggro;
public Tagg auto_target;
public Tagg can_fear;
public Tagg can_random_pos;
public bool can_special_atk;
public bool can_pause;
public bool can_follow_player;
/// <summary>
/// x and y bound the random delay between bot_meca calls. An x of zero means Start never schedules
/// bot_meca.
/// </summary>
public Vector2 bot_time;
/// <summary>
/// Animator bool names: bot_meca clears all of them, then sets one picked at random.
/// </summary>
public string[] bot_trigger;
}

// Player
 public float hit_ground_distance = 50;
// Vector List
[Header("Vector list")]
public Vector3 last_pos;
public Vector3 velocity;
public Vector3 velocity_jump;
public Vector3 new_velocity;
public Vector3 directionVector;
/// <summary>
/// Extra per-frame displacement added in LateUpdate, which shrinks it toward zero by one unit per
/// second.
/// </summary>
public Vector3 velocity_boost_on_impact;
public float Dmg_on_dash;
public float Velo_on_dash;
//mount
[Header("MOUNT")]
public Vector3 mount_offset_rotation;
public Vector3 mount_offset;
public bool isMount;
public Collider Colliderhit;
public Vector3 surfaceNormal;
public float last_hit;
public float lerpSpeed;
public bool pause;
[Header("Script")]
public Animator meca;
public CharacterController car;
public NavMeshAgent nav;
public Rigidbody rig;
public SkinnedMeshRenderer skin;
public AnimatorOverrideController mecaOverrideController;

public Vector3 last_gold;
public AudioSource odio;
[SerializeField]
public enum Direction_vector{
nothing = 0,
forward,
backward,
left,
right,
up,
down,
hit
}

/// <summary>
/// Attack settings that Every_Start reads for effects, sound, shot, dash values and the impact
/// push.
/// </summary>
public Anim toutletemps;

public float jump_me;
public bool fear;
public float fix;

void Awake(){
}


public bool visible;

IEnumerator Start () {
Startpos = transform.position;

// Created here when missing, and destroyed by check_if_life on death.
if(fake_target == null){
fake_target = new GameObject().transform;
fake_target.name = "fake_target"+gameObject.name;
}
// The target is picked before any of the scheduled routines below first run.
check_target();
if(skill != null){
GameObject sk = Instantiate(skill,transform.position,transform.rotation);
sk.transform.localScale = transform.localScale;
sk.transform.parent = this.transform;
sk.SetActive(true);
}
if(gameObject.GetComponentInChildren<info>()!=null){
inf = gameObject.GetComponentInChildren<info>();
}
if(meca == null){
if(gameObject.GetComponentInChildren<Animator>()!=null){
meca = gameObject.GetComponentInChildren<Animator>();
}
}
if(meca != null){
if(mecaOverrideController!=null)
meca.runtimeAnimatorController = mecaOverrideController;
}
if(gameObject.GetComponent<Rigidbody>()!=null){
rig = gameObject.GetComponent<Rigidbody>();
}
if(gameObject.GetComponent<AudioSource>()!=null){
odio = gameObject.GetComponent<AudioSource>();}
if(gameObject.GetComponentInChildren<CharacterController>()!=null){
car = gameObject.GetComponentInChildren<CharacterController>();
}
if(gameObject.GetComponentInChildren<NavMeshAgent>()!=null){
nav = gameObject.GetComponentInChildren<NavMeshAgent>();
}
if(gameObject.GetComponentInChildren<SkinnedMeshRenderer>()!=null){
skin = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
}
// forme une position devant toi
Vector3 vv = transform.position;
vv += transform.forward*10;
vv.y = 1.5f;

// The agent destination is refreshed every 0.1 s.
if(nav!=null){
InvokeRepeating("nav_mesh_update",0.1f,0.1f);
}


if(bot){
if(!this.boss){
}
// bot_action no play at first for let time for pop

InvokeRepeating("botone",1,1);
// Bot routines start at staggered delays, so they don't all fire on the same frame.
InvokeRepeating("bottwo",3,3);
InvokeRepeating("bottree",5,5);
InvokeRepeating("botzero",0.3f,0.3f);
// The first bot_meca call comes 5 s plus a random bot_time delay after start, and bot_meca then
// reschedules itself.
if(bot_action.bot_time.x!=0){
Invoke("bot_meca",5+Random.Range(bot_action.bot_time.x,bot_action.bot_time.y));
}
}
else{
// Player-only routines: Gold runs every 0.33 s and Food every 9 s.
InvokeRepeating("Gold", 0.33f,0.33f);
InvokeRepeating("Food",9,9);
InvokeRepeating("evry3s",3,3);
}

yield return new WaitForSeconds(0.5f);
}

public void evry3s(){


}

/// <summary>
/// Ends the game through easy.me.finish when energy is exactly zero. Gold adds one every 0.33 s, so
/// by the first check at 9 s the value is zero only if it has been lowered somewhere else.
/// </summary>
public void Food(){
if(stat.Energie == 0){
easy.me.finish("Basic Anime Food");
}
}
public void Gold(){
// Clamped to 0..100, so going from 0 to full takes 100 ticks, about 33 s.
stat.Energie = Mathf.Clamp(stat.Energie+1,0,100);
// Displacement since the previous tick. It is truncated to an int for the score, so a 2.7-unit
// step adds 2 and a step under one unit adds nothing.
Vector3 step = (transform.position-last_gold);      // tt les 0.33 verif
last_gold = transform.position;
// add score by distance
if(add_score_by_distance){
easy.me.score_distance += (int)step.magnitude;
}


}



public void bot_do(){

}








public void Move(){






}







/// <summary>
/// Casts a 0.5-unit ray along forward from 0.35 above the pivot and returns the first object hit,
/// which LateUpdate stores in hit_forward_obj.
/// </summary>
public GameObject hit_forward(){
RaycastHit hit;
// The mask ignores this object's own layer. For layer 8, 1<<8 is inverted so that every bit except
// bit 8 is set.
int lm = 1 << this.gameObject.layer;
lm = ~lm;
Vector3 origin = transform.position;
origin.y+=0.35f;
if(Physics.Raycast(origin,transform.forward,out hit, 0.5f, lm)) {       // if you're close to the ground
surfaceNormal = Vector3.Lerp(surfaceNormal, hit.normal, lerpSpeed * Time.deltaTime);
return hit.collider.gameObject; // ground hit and return gameObject
}
return null;
}

/// <summary>
/// Turns the enum into a world direction taken from this transform's axes. The hit case points at
/// Target, normalized, and falls back to forward when there is no target.
/// </summary>
public Vector3 direction_vector(Direction_vector direct){
Vector3 dir = Vector3.zero;
if(direct == Direction_vector.nothing){
dir = Vector3.zero;
}
else if(direct == Direction_vector.backward){
dir = -transform.forward;
}
else if(direct == Direction_vector.down){
dir = -transform.up;
}
else if(direct == Direction_vector.forward){
dir = transform.forward;
}
else if(direct == Direction_vector.hit){
if(Target!=null){
dir = (Target.transform.position-transform.position).normalized;
}
else {
dir = transform.forward;
}
}
else if(direct == Direction_vector.up){
dir = transform.up;
}
else if(direct == Direction_vector.right){
dir = transform.right;
}
else if(direct == Direction_vector.left){
dir = -transform.right;
}
return dir;
}





public void Atk(){
















}

public void OnDestroy(){











}







public void Every_Start(){
// onetime makes an attack's setup run once even if the animation calls this repeatedly. Every_End,
// Jump, Jump_end and Check_animtion clear it.
if(onetime!=true){
onetime = true;
Anim anim = toutletemps;
Debug.Log(gameObject.name+"ATK" + anim.ready);
if(anim.attackFX!=null){
GameObject fx = Instantiate(anim.attackFX,transform.position,transform.rotation);
fx.transform.parent = transform;                    // Attach it to the gameobject so it follows its position
Destroy(fx,1.5f);
}
if(anim.soundFX!=null){
odio.clip = anim.soundFX;
odio.Play();
if(!odio.isPlaying){
Debug.Log("Play Sound");
}
}
if(anim.shoot!=null){
Shoot(anim.shoot);
}
Dmg_on_dash = anim.Dmg_on_dash;
Velo_on_dash = anim.Velo_on_dash;
// BroadcastMessage reaches this object and its children, and raises no error when nothing receives
// it.
gameObject.BroadcastMessage("ready_to_fight",anim.ready,SendMessageOptions.DontRequireReceiver);
if(anim.direct!=Direction_vector.nothing){
// For example, direction forward with boost 3 adds 3 units along forward to every frame's
// displacement. That push then fades by one unit per second.
velocity_boost_on_impact = direction_vector(anim.direct)*anim.boost;
}
// Movement stays frozen until Every_End sets can_move back to true.
if(anim.stop_move){
can_move = false;
if(nav!=null){ nav.Stop(); }
}
}}

public void Every_Update(){
}
public void Every_End(){
onetime = false;
can_move = true;
gameObject.BroadcastMessage("ready_to_fight",false,SendMessageOptions.DontRequireReceiver);


}
public void Explosion(GameObject expl){
Debug.Log("Explosion");
GameObject explo = Instantiate(expl,transform.position,Quaternion.identity);
// Sweeps a radius-15 sphere 15 units upward. Every hit collider that is not on this object gets
// dmg_explo, so an object with several colliders is hit several times.
RaycastHit[] hits = Physics.SphereCastAll(transform.position,15, transform.up, 15);
for(int i = 0; i < hits.Length; i++){
if(hits[i].collider.gameObject != gameObject){
hits[i].collider.gameObject.transform.gameObject.SendMessage("dmg_explo", this,SendMessageOptions.DontRequireReceiver);
}
}
explo.name = "Explosion" +explo.name;
}


public void Shoot(GameObject obj){
// shootpos is added in world space, so it does not turn with the character. The shot object lives
// for 1 s.
GameObject shot = Instantiate(obj,transform.position+shootpos,transform.rotation);
Destroy(shot,1);
}

public void begin_anim(){













}

public void Jump_Start(){
Debug.Log("Jump_Start");
// Jump adds its curve height to this recorded start height.
control.jump_start = transform.position.y;
}



public void setboost(float bb){
boost = bb;
Debug.Log("setboot");
}



public void Jump(){
Debug.Log("Jump");
AnimatorStateInfo currentState = meca.GetCurrentAnimatorStateInfo(0);
// The fractional part of the normalized time gives 0..1 within each loop of the current layer-0
// state.
float t = currentState.normalizedTime % 1;
Vector3 tem = transform.position;
// LateUpdate uses a non-zero jump_me as the vertical motion in place of gravity.
jump_me = Jump_curve.Evaluate(t);
tem.y = control.jump_start+jump_me;
Debug.Log("currentState.length"+jump_me);
// While airborne, or in the first 30% of the clip, onetime is cleared once past 5%.
if(OnGroud == false||t<0.3f){
if(t>0.05f){ 
onetime = false;
}
if(hit_forward_obj!=null){
}
}
if(t >= 0.9){
}
}

public void Jump_end(){
// A zero jump_me hands vertical motion back to gravity in LateUpdate.
jump_me = 0;
Debug.Log("end jump");
onetime = false;
velocity_jump = Vector3.zero;
}

public void push(){
if(hit_forward_obj!=null){
}






}

public void grip_update(){

control.gravity = false;
}

public void dmg_explo(Basic_anim action){
float tem = Vector3.Distance(transform.position,action.gameObject.transform.position);
// Knockback strength is 10 minus distance, clamped to 0..10. At distance 4 it is 6: the push is
// the unit direction times 3, and its y part is multiplied again by 6. Beyond 10 units there is no
// push, but life still drops by 1 and the score gains 25.
tem = Mathf.Clamp(10-tem,0,10);
Vector3 knockback = (transform.position-action.gameObject.transform.position).normalized * tem/2;
knockback.y *=tem;
velocity_boost_on_impact+= knockback;
stat.life-=1;
easy.me.score+= 25;
check_if_life();
}




public void Set_bot(bool bo){
bot = bo;
}
public void Set_boss(bool bo){
boss = bo;
}


public void takedmg_direct(int dmg){
stat.life-=dmg;
// Clamping to 0..max_life means a negative dmg heals, but no higher than max_life.
stat.life = Mathf.Clamp(stat.life,0,stat.max_life);
check_if_life();
}



public void check_if_life(){
// The dead flag makes this block run only once. It removes the nav agent, controller and capsule
// collider so the body stops moving and colliding.
if(stat.life <= 0 && dead == false){
dead = true;
meca.SetBool("dead",true);
if(nav!=null)
Destroy(nav);
if(car!=null)
Destroy(car);
if(gameObject.GetComponent<CapsuleCollider>()!=null)
Destroy(gameObject.GetComponent<CapsuleCollider>());
if(fake_target!=null)
Destroy(fake_target.gameObject);
if(moba.me!=null){
moba.me.dead(this);
}
if(this.bot == false){
if(Time.timeSinceLevelLoad > 60){
}
}
else if(this.bot){
if(GameManager.me.perso.Count!=0){
GameManager.me.perso[GameManager.me.inperso].level++;}
if(boss == true){
// The int overload excludes its upper bound, so a boss adds 2500..4999 points.
easy.me.score+=Random.Range(2500,5000);
GameManager.me.ilvl++;
GameManager.me.fakeloot++;;
}
else{
easy.me.bot_dead();}

// The whole root hierarchy is removed after 3 s, which leaves time for the death animation.
Destroy(gameObject.transform.root.gameObject,3);
}

}





}

public void wakeup(){
// The int Range gives 30..59. The wakeup state is replayed from its start.
stat.life = Random.Range(30,60);
dead = false;
meca.Play("wakeup",0,0);
meca.SetBool("dead",false);
}

public void after_hit(){
invu = false;
}

public void Death(){
























}



public void change_action(string action){
}

public void Move_now(){
if(control.bta){




}
if(control.btb){



}
}

public void check_target(){
if(bot_action.auto_target!= Tagg.nothing){
// Candidates are objects with the chosen tag that carry Basic_anim, excluding this object. Target
// and Target_now are drawn independently, so they may differ. An empty list leaves both fields
// unchanged.
Player = new List<GameObject>(GameObject.FindGameObjectsWithTag(bot_action.auto_target.ToString())).Where(EnemyChar => EnemyChar != this.gameObject && EnemyChar.GetComponent<Basic_anim>() != null).ToList<GameObject>();
if(Player.Count!=0){
Target = Player[Random.Range(0,Player.Count)];
Target_now = Player[Random.Range(0,Player.Count)];
}
}
else{
GameObject[] spawns;
// Without an auto-target tag, Respawn-tagged points serve as the move goals.
spawns = GameObject.FindGameObjectsWithTag("Respawn");
if(spawns.Length!=0)
Target_move = spawns[Random.Range(0,spawns.Length)];

if(spawns.Length!=0)
Target_now = spawns[Random.Range(0,spawns.Length)];
}}
public void bot_now(){
if(bot_action.can_fear!= Tagg.nothing){
Target_fear = GameObject.FindGameObjectWithTag(bot_action.can_fear.ToString());
// A fear source within 300 units sends Target_now to the Respawn point that easy.me.loin returns.
float dist = Vector3.Distance(transform.position,Target_fear.transform.position);
if(dist < 300){
fear = true;
Target_now = easy.me.loin(new List<GameObject>(GameObject.FindGameObjectsWithTag("Respawn")),Target_fear.transform.position);
}
}
if(Target==null){
check_target();
}
if(Target!=null){
Target_now = Target;
}
// Within zone_aggro, Target_now switches to Target_move.
if(Vector3.Distance(transform.position,Target_now.transform.position) < bot_action.zone_aggro){
Target_now = Target_move;
}
GameObject aim = Target!=null ? Target : Target_now;
target_distance = Vector3.Distance(transform.position,aim.transform.position);
Vector3 posVect = (aim.transform.position);
Startpos = transform.position;
posVect.y=0;
bv = 1;
if(target_distance < bot_action.zone_aggro){
bv = 0;
}
float gain = 5;
Vector3 localTarget = transform.InverseTransformPoint(posVect);
// This is the target's bearing in degrees in local space, where positive means to the right. Times
// gain 5 and clamped, a 10° bearing gives 50, so bh becomes 1, and 0.1° gives 0.5. Full turn input
// starts at 0.2°.
float angle = Mathf.Atan2(localTarget.x, localTarget.z) *Mathf.Rad2Deg;
float clamp = Mathf.Clamp( angle * gain, -1, 1) * Mathf.Sign(1);
bh = clamp;
if(target_distance < bot_action.zone_aggro){
bh = 0;
}



// Bot buttons are cleared on every tick.
control.bta = false;
control.btb = false;
control.btx = false;
control.bty = false;
lookme(Target_now);
}

public void FixedUpdate(){
if(!this.bot){
letmount();
}
else{

}
// In FixedUpdate, deltaTime is the fixed step, so this is the world speed over that step.
calcul_velocity = (transform.position - last_pos)/Time.deltaTime;
Magnitude = calcul_velocity.magnitude;
last_pos = transform.position;
if(meca!=null&&meca.isInitialized)
{
// Eases the Animator's magnitude by deltaTime*10 per step, about 20% of the gap at a 0.02 s step.
meca.SetFloat("magnitude",Mathf.Lerp(meca.GetFloat("magnitude"),Magnitude,(Time.deltaTime*10)) );
}
}
public void player_now(){
// Sums the player slot input, touch input and Unity input axes. The slot's vertical axis is
// inverted.
bh = easy.me.inpot[iam].h + ETCInput.GetAxis("Horizontal") + Input.GetAxis("Horizontal"); ;
bv = -easy.me.inpot[iam].v + ETCInput.GetAxis("Vertical") + Input.GetAxis("Vertical");
if(Mathf.Abs(bh)+ Mathf.Abs(bv) != 0){
directionVector = new Vector3(bh, 0, bv);
// Facing is the input direction plus the camera yaw. For example, bh 1 and bv 0 gives 90° plus the
// camera's y angle. With no input, the facing is kept.
Quaternion rotation = Quaternion.LookRotation(directionVector);
Vector3 move = rotation.eulerAngles+new Vector3(0,Camera.main.gameObject.transform.eulerAngles.y,0);
if(!dead)
transform.eulerAngles = move;
}
if(strafe){
}
}
public void hit_ground(){
RaycastHit hit;
int lm = 1 << this.gameObject.layer;
lm = ~lm;
Debug.DrawLine(transform.position +(transform.up*5), transform.position-(transform.up*5),Color.green,1); 
// The ray starts 5 units up, so hit.distance includes those 5. With a threshold of 50, ground
// counts as near when it is within 45 units below the pivot.
if(Physics.Raycast(transform.position +(transform.up*5), -transform.up, out hit, 100, lm)) {       // if you're close to the ground
hit_ground_distance = hit.distance;
if(hit.distance > hit_ground_distance_set_bool){
OnGroud = false;  // near ground test
}
else{
surfaceNormal = Vector3.Lerp(surfaceNormal, hit.normal, lerpSpeed * Time.deltaTime);
last_hit = Time.time;
OnGroud = true;   // near ground test
}}
else{
OnGroud = false;  // near ground test
}
}

public void replace(){
GameObject[] spawns;
spawns = GameObject.FindGameObjectsWithTag("Respawn");
// Teleports to the Respawn point that easy.me.proche returns for the player's position, and clears
// velocity.
GameObject nearest = easy.me.proche(spawns.ToList<GameObject>(), easy.me.iam.transform.position);
transform.position = nearest.transform.position;
velocity = Vector3.zero ;
}
void LateUpdate(){
if(skin!=null)
{
if(skin.isVisible){
visible = true;
}
else{
visible = false;
}
}
else{
}

// A fall below y -150 triggers recovery.
if(transform.position.y < -150){
replace();
}
if(Target==null){
check_target();
}
if(dead==false){
push();}
if(this.bot){
bot_now();
}
else{ 
player_now();
Distance = Vector3.Distance(transform.position,easy.me.hit_pos.transform.position);
if(easy.me.hitscreen){
}
}
// Frozen characters still update the Animator, but with zero input.
if(can_move==false){
bh = 0;
bv = 0;
}
hit_forward_obj = hit_forward();
hit_ground();
if(hit_forward_obj != null&&hit_forward_obj.GetComponent<Rigidbody>()!=null){
}
int hash1 = meca.GetCurrentAnimatorStateInfo(0).fullPathHash;
meca.SetFloat("Horizontal", bh);
meca.SetFloat("Vertical", bv);
// Gravity is off during the jump state, and a grounded result turns it off again below.
if(hash1 == Animator.StringToHash("Base Layer.jump")){
control.gravity = false;
}
else{
control.gravity = true;
}
if(Mathf.Abs(bh)+ Mathf.Abs(bv) != 0){
// Speed eases toward max_speed.y at rate deltaTime*10 and drops to zero as soon as input stops.
max_speed.x = Mathf.Lerp(max_speed.x,max_speed.y,Time.deltaTime*10);
}
else{
max_speed.x = 0;
}

// Per-frame forward displacement. At speed 15, boost 0 and a 0.02 s frame, it is 0.3 units.
new_velocity = transform.forward  *  (max_speed.x+boost*(Mathf.Abs(bh)+ Mathf.Abs(bv))) * Time.deltaTime;
if(strafe){
}

new_velocity+= velocity_boost_on_impact;
new_velocity+= velocity_jump;
if(OnGroud){
control.gravity = false; 
}
Vector3 motion = Vector3.zero;
// The fall is a constant 9.6*dt per frame and does not accelerate. jump_me replaces it.
motion.y -= 9.6f * Time.deltaTime;
if(jump_me!=0){
motion.y = jump_me;
}
float decay = 0.333f * Time.deltaTime;
boost = Mathf.Lerp(boost,0,decay);
move_rotation.z = Mathf.Lerp(move_rotation.z,0,decay);
velocity_boost_on_impact = Vector3.MoveTowards(velocity_boost_on_impact,Vector3.zero,Time.deltaTime);
// Lerp clamps t to 1, so on frames of 0.05 s or longer, velocity jumps straight to new_velocity.
velocity = Vector3.Lerp(velocity,new_velocity,Time.deltaTime*20) ;
if(dead){
// A dead character keeps its vertical motion but loses horizontal velocity.
velocity = Vector3.zero;}
if(!this.bot){
if(car!=null)
car.Move(motion+velocity);
}
else{
if(car!=null)
car.Move(motion+velocity);
}
}

public void Check_animtion(){
int hash1 = meca.GetCurrentAnimatorStateInfo(0).fullPathHash;
if(hash1 == Animator.StringToHash("Base Layer.move")){
onetime = false;
// The int Range picks 0, 1 or 2 as the Animator's Rand value.
meca.SetFloat("Rand",Random.Range(0,3));
}
if(hash1 == Animator.StringToHash("Base Layer.move"))
info = "Move";




if (hash1 == Animator.StringToHash("Base Layer.bta") ||
hash1 == Animator.StringToHash("Base Layer.btb") ||
hash1 == Animator.StringToHash("Base Layer.bty") ||
hash1 == Animator.StringToHash("Base Layer.btx")||
hash1 == Animator.StringToHash("Base Layer.jump"))
{
if(hash1 == Animator.StringToHash("Base Layer.jump")){
info = "Jump";

}
}

if(hash1== Animator.StringToHash("Base Layer.Rifle_Hit_L_1")){
}

}


public void letmount(){
}


public void calcul_move(){

}

public void nav_mesh_update(){
// Skipped when the hit position is missing, when dead, or when there is no target. Within 1 unit,
// the destination is left as it is.
if(easy.me.hit_pos == null){return;}
if(dead)return;
if(Target == null){
return;
}
last_gold.y = 0;
float dist = Vector3.Distance(transform.position,Target.transform.position);
if(dist>1){
nav.SetDestination(Target.transform.position);
}
else{

}}
public void takedmgB(){
Debug.Log("hit");
// Only a player at zero life ends the game here.
if(this.bot == false && stat.life<=0){
easy.me.finish("Basic Anim TakeDmgB");
}
}


public void Go_Mount(){
Debug.Log("Go_Mount");
isMount = true;
Mount.SendMessage("Go_Mount");
can_move = false;
// Mounting and dismounting both leave can_move false. They set the current speed to the mount
// speed or to max_speed.y.
max_speed.x = max_mount_speed;
}
public void Dis_Mount(){
Debug.Log("Dis_Mount");
isMount = false;
Mount.SendMessage("Dis_Mount");
can_move = false;
max_speed.x = max_speed.y;
}
public void lookme(GameObject aim){
if(can_move==false)return;
// lookme needs inf, because it reads inf.dead.
if(aim!=null&&inf.dead==false){
Vector3 lookAtTarget = aim.transform.position - transform.position;
lookAtTarget.y = 0;
Quaternion rot = Quaternion.LookRotation(lookAtTarget);
// The lerp factor is deltaTime*x plus z. With x 3 and z 5 it is over 1, so the turn snaps
// instantly until z decays.
transform.rotation = Quaternion.Lerp(transform.rotation,rot,(Time.deltaTime* move_rotation.x+ move_rotation.z));

Vector3 my_pos = transform.position;
Vector3 aim_pos = aim.transform.position;
my_pos.y=0;
aim_pos.y=0;
target_distance = Vector3.Distance(my_pos,aim_pos);
}}
public void inpout(){




}
/// <summary>
/// Casts up to 100 units against layer 8 only and reports whether anything was hit.
/// </summary>
public bool check_player(Vector3 pos,Vector3 look){
bool hit = false;
RaycastHit ray_hit;
//[ Bit shift the index of the layer (8) to get a bit mask ]
int layerMask = 1 << 8;
// This would cast rays only against colliders in layer 8.
if(Physics.Raycast(pos, look,out ray_hit, 100,layerMask)){
hit  = true;
}
else{
}
return hit;
}

public int select_action(string select){

return -1;
}

public void botone(){

}

public void bot_meca(){
// All triggers are reset first, so at most one stays set after a call.
foreach(string trigger in bot_action.bot_trigger){
meca.SetBool(trigger,false);
}
if(target_distance < bot_action.zone_aggro*2){
if(can_atk){
meca.SetBool(bot_action.bot_trigger[Random.Range(0,bot_action.bot_trigger.Length)],true);
}
else{
}}
// Each call schedules the next one, which keeps a single repeating chain going.
Invoke("bot_meca",Random.Range(bot_action.bot_time.x,bot_action.bot_time.y));
}

public void bottwo(){

// pause is cleared every 3 s.
pause = false;
if(target_distance < 3&&can_atk){



}}

public void bottree(){
if(Random.Range(0,75) > 75){
}

}
public void botzero(){



}

public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
}

public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
}

public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
}

public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
}

public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
}
public void OnStateMachineEnter(Animator animator, int stateMachinePathHash){
}

public void OnStateMachineExit(Animator animator, int stateMachinePathHash){
}



}
