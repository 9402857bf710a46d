/*
 * Runs a vehicle's mission flow from physics callbacks. Start resets the shared static flags,
 * trigger and collision handlers change them, and Update acts on them each frame. A "StartPoint"
 * or "EndPoint" trigger hides the HUD icons, swaps the car camera component for a smoothed move
 * toward CameraToMove, and calls GameDesign on the "Scripts" object. Each marine the car touches
 * fills one seat, and after the eighth, Exit restores the camera and HUD. Mines, water, or an
 * empty slider during an enemy alert start a timed Invoke chain that ends in GameDesign.LevelFail.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleScript : MonoBehaviour
{

    /// <summary>
    /// Holds the marines picked up since the last reset and is also the index into the GameDesign
    /// seat arrays. It is static, so every instance shares it.
    /// </summary>
    public static int count;
    public GameObject AutoBrakes;
    private GameObject scripts;

    public GameObject CameraToMove;
    public GameObject Camera;
    /// <summary>
    /// While true, Update eases the camera toward CameraToMove in place of the car camera
    /// component.
    /// </summary>
    public static bool isCamSmooth;
    public static bool isToCamp;
    /// <summary>
    /// Set when an enemy enters the trigger. While it is true, Update turns Enemy toward the car,
    /// and an empty slider destroys the vehicle.
    /// </summary>
    private bool isEnemyAlert = false;
    public GameObject HUD;
    public GameObject Explosive;
    public GameObject FireOnVehice;
    private GameObject Enemy;
    public GameObject MissionFailAnim;
    public Slider slider;
    public static bool IsArmyinCar;
    public AudioSource AudioExplode;
    public static bool isStaying;
    

    // Use this for initialization
    void Start()
    {
        isStaying = false;
        isCamSmooth = false;
        Camera.GetComponent<RCCCarCamera>().enabled = true;
        IsArmyinCar = false;       
        isToCamp = false;
        count = 0;
        // Cached once here. OnCollisionEnter, OnTriggerStay and ReportLevelFail all read
        // components from this object.
        scripts = GameObject.Find("Scripts");
    }
    void Update()
    {
        // Clearing isEnemyAlert inside this block makes the blast happen only once, even though
        // the slider stays at zero on later frames.
        if (slider.value <= 0f && isEnemyAlert)
        {
            FireOnVehice.SetActive(true);
            Explosive.transform.position = this.gameObject.transform.position;
            Explosive.SetActive(true);
            Explosive.GetComponent<ParticleSystem>().Play();
            isEnemyAlert = false;
            // Applies a force of 1500000 centred on the car itself with radius 5000, then
            // LevelFail runs two seconds later.
            this.gameObject.GetComponent<Rigidbody>().AddExplosionForce(1500000, this.transform.position, 5000);
            Invoke("LevelFail", 2f);
        }
        
        if (isCamSmooth)
        {
            // Each frame moves a deltaTime*0.5 share of the remaining gap; at 60 fps that is about
            // 0.0083, so the camera slows as it nears the target.
            Camera.transform.position = Vector3.Lerp(Camera.transform.position,CameraToMove.transform.position, Time.deltaTime * 0.5f);
            Camera.transform.rotation = Quaternion.Lerp(Camera.transform.rotation, CameraToMove.transform.rotation, Time.deltaTime * 0.5f);
        }
        if(isEnemyAlert)
        {
          EnemyFire(Enemy);
        }
    }   
    public void EnemyFire(GameObject enemy)
    {

        Vector3 targetDir = (this.gameObject.transform.position-enemy.transform.position);
        // Turns the enemy's forward vector toward the car by at most deltaTime*5 radians per
        // frame. A magnitude change of 0 keeps the vector unit length for LookRotation.
        Vector3 newDir = Vector3.RotateTowards(enemy.transform.forward, targetDir, Time.deltaTime * 5, 0.0F);
        Debug.DrawRay(enemy.transform.position, newDir, Color.red);
 
        enemy.transform.rotation = Quaternion.LookRotation(newDir);

    }

    void OnCollisionEnter(Collision _objCollision)
    {
        if(_objCollision.gameObject.tag=="Marines")
        {
            Destroy(_objCollision.gameObject);
            // With count at 0 to 7, this shows slot count in both arrays before count increments.
            scripts.GetComponent<GameDesign>().MarinesToEnterAndExitTheVehicle[count].SetActive(true);
            scripts.GetComponent<GameDesign>().MarinesToEnterAndExitTheVehicle2[count].SetActive(true);
             count++;
            print(count);
            // The eighth marine raises count to 8, so count resets and Exit runs one second later.
            if (count >7)
            {
                count = 0;
                Invoke("Exit", 1f);               
            }
        }
        if (_objCollision.gameObject.tag=="enemy")
        {
           
            // Plays the enemy's death state and disables its colliders so it stops interacting.
            // Clearing the alert also stops Update from turning it.
            _objCollision.gameObject.GetComponent<Animator>().SetBool("isDead", true);
            _objCollision.gameObject.GetComponent<Animator>().SetBool("IsWalkBwd", false);
            _objCollision.gameObject.GetComponent<Animator>().SetBool("IsShoot", false);
            _objCollision.gameObject.GetComponent<BoxCollider>().enabled = false;
            _objCollision.gameObject.GetComponent<CharacterController>().enabled = false;
             isEnemyAlert = false;
         }
    }

    /// <summary>
    /// This runs every physics step while the car is inside a trigger, so deactivating the trigger
    /// object below makes each stop run only once.
    /// </summary>
    void OnTriggerStay(Collider _ObjToCollide)
    {
        if (_ObjToCollide.gameObject.tag == "StartPoint")
        {            
            count = 0;
            isToCamp = false;
            isStaying = true;
            // Touches children 0 through 6, so HUD needs at least seven children that have Image
            // components.
            for (int i = 0; i <=6; i++)
            {
                HUD.transform.GetChild(i).GetComponent<Image>().enabled = false;
            }
            _ObjToCollide.gameObject.SetActive(false);            
            scripts.GetComponent<GameDesign>().MarinesToVehicle();
            isCamSmooth = true;
            Camera.GetComponent<RCCCarCamera>().enabled = false;
            // Points the minimap item at the EndPoint object for the next leg.
            scripts.GetComponent<bl_MiniMapItem>().Target = GameObject.FindGameObjectWithTag("EndPoint").transform;
        }
       // Unlike the StartPoint branch, this hides the whole HUD and schedules no Exit.
       if (_ObjToCollide.gameObject.tag == "EndPoint")
        {           
            isToCamp = true;
            isStaying = true;           
            HUD.SetActive(false); 
            for (int i = 0; i <= 6; i++)
            {
                HUD.transform.GetChild(i).GetComponent<Image>().enabled = false;
            }           
          _ObjToCollide.gameObject.SetActive(false);           
            scripts.GetComponent<GameDesign>().MarinesToCamp();
            isCamSmooth = true;
            Camera.GetComponent<RCCCarCamera>().enabled = false;
        }

    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "enemy")
        {          
            col.gameObject.GetComponent<Animator>().SetBool("IsWalkBwd", true);
            col.gameObject.GetComponent<Animator>().SetBool("IsShoot", true);
            Enemy = col.gameObject;
            isEnemyAlert = true;
        }
        if (col.gameObject.tag == "barrier")
        {          
            col.gameObject.GetComponent<Animator>().SetBool("isopening", true);
        }
        if (col.gameObject.tag == "mines")
        {
            Explosive.transform.position = col.gameObject.transform.position;
            // The explosion follows 0.05 seconds later. Disabling the mine's collider keeps it
            // from triggering again.
            Invoke("Explosion", 0.05f);

            col.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        if (col.gameObject.tag == "water")
        {
            MissionFailAnim.SetActive(true);
            HUD.SetActive(false);
            // The fail animation starts at once, and LevelFail activates it again 1.25 seconds
            // later before reporting.
            Invoke("LevelFail", 1.25f);
        }
              


    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "barrier")
        {

            col.gameObject.GetComponent<Animator>().SetBool("isopening", false);
        }
        if (col.gameObject.tag == "enemy")
        {
            col.gameObject.GetComponent<Animator>().SetBool("IsWalkBwd", false);
            col.gameObject.GetComponent<Animator>().SetBool("IsShoot", false);
            isEnemyAlert = false;
        }
    }
    void Exit()
    {
        // Undoes a StartPoint stop by clearing ArmForceBehavior.isOnStop, returning the camera,
        // and re-showing HUD icons 0 to 6.
        ArmForceBehavior.isOnStop = false;
        isCamSmooth = false;
        Camera.GetComponent<RCCCarCamera>().enabled = true;        
        isStaying = false;
        for (int i = 0; i <= 6; i++)
        {
            HUD.transform.GetChild(i).GetComponent<Image>().enabled = true;
        }        
       IsArmyinCar =true;
    }
    void Explosion()
    {
        Explosive.SetActive(true);
        AudioExplode.Play();
        this.gameObject.GetComponent<Rigidbody>().AddExplosionForce(1500000, this.transform.position, 5000);
        FireOnVehice.SetActive(true);
        HUD.SetActive(false);
        // A mine therefore fails the level after about 0.05 + 1.25 + 1.25 = 2.55 seconds.
        Invoke("LevelFail", 1.25f);
    }
   
    void LevelFail()
    {       
        MissionFailAnim.SetActive(true);
        Invoke("ReportLevelFail", 1.25f);

    }
    void ReportLevelFail()
    {
        scripts.GetComponent<GameDesign>().LevelFail();
    }

}
