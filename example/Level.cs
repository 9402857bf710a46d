// Plays Unity's part on the stand-in engine: builds the level's scene, then hands the vehicle the
// events read from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
    /// <summary>
    /// Both fields are replaced by each Build; Handle, Main and the tests (through a static using)
    /// read them.
    /// </summary>
    public static VehicleScript Vehicle;
    public static GameDesign Design;

    /// <summary>
    /// The constructor adds the object to the scene, and an inactive one is neither found by Find
    /// nor ticked by Frame.
    /// </summary>
    private static GameObject Make(string name, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(active);
        return obj;
    }
    /// <summary>
    /// The BoxCollider gives Handle a Collider to pass when an event names this object.
    /// </summary>
    private static GameObject Tagged(string name, string tag) => new GameObject(name) { tag = tag }.AddComponent<BoxCollider>().gameObject;
    /// <summary>
    /// Eight inactive seats, a fresh array on each call, so the two seat rows share no objects.
    /// </summary>
    private static GameObject[] Seats() => Enumerable.Range(0, 8).Select(i => Make("Seat", false)).ToArray();

    /// <summary>Builds the level's scene afresh and runs one frame, so that Start runs.</summary>
    public static void Build()
    {
        // Find returns the first active match in creation order, so objects left by an earlier
        // Build would shadow the new ones of the same name.
        GameObject.Clear();
        GameObject scripts = Make("Scripts");
        scripts.AddComponent<bl_MiniMapItem>();
        Design = scripts.AddComponent<GameDesign>();
        Design.MarinesToEnterAndExitTheVehicle = Seats();
        Design.MarinesToEnterAndExitTheVehicle2 = Seats();
        Design.LevelCompletePanel = Make("LevelCompletePanel", false);
        Design.LevelFailPanel = Make("LevelFailPanel", false);
        GameObject vehicle = Make("Vehicle");
        vehicle.AddComponent<Rigidbody>();
        VehicleScript v = Vehicle = vehicle.AddComponent<VehicleScript>();
        v.AudioExplode = vehicle.AddComponent<AudioSource>();
        v.Camera = Make("Camera");
        v.Camera.AddComponent<RCCCarCamera>();
        v.CameraToMove = Make("CameraToMove");
        v.CameraToMove.transform.position = new Vector3(0, 10, -10);
        v.HUD = Make("HUD");
        // SetParent only appends to the HUD's child list, so GetChild(0) to GetChild(6) return
        // these icons in creation order.
        Enumerable.Range(0, 7).ToList().ForEach(i => Make("Icon").AddComponent<Image>().transform.SetParent(v.HUD.transform));
        v.slider = Make("Health").AddComponent<Slider>();
        // Health starts full; a "health" event line overwrites it.
        v.slider.value = 1;
        v.Explosive = Make("Explosive", false);
        v.Explosive.AddComponent<ParticleSystem>();
        v.FireOnVehice = Make("FireOnVehice", false);
        v.MissionFailAnim = Make("MissionFailAnim", false);
        Tagged("StartPoint", "StartPoint");
        Tagged("EndPoint", "EndPoint");
        // Marine1 to Marine8, matching the eight seats in each row.
        Enumerable.Range(1, 8).ToList().ForEach(i => Tagged("Marine" + i, "Marines"));
        GameObject enemy = Tagged("Enemy", "enemy");
        enemy.AddComponent<Animator>();
        enemy.AddComponent<CharacterController>();
        // With the vehicle at the origin, the way from the enemy to it is (-10, 0, 0), which fits
        // the tests' expected forward X of -1.
        enemy.transform.position = new Vector3(10, 0, 0);
        Tagged("Barrier", "barrier").AddComponent<Animator>();
        // The tests expect the explosion to move to this position.
        Tagged("Mine", "mines").transform.position = new Vector3(0, 0, 30);
        Tagged("Water", "water");
        // One 0.02-second frame runs Start once on every enabled script of the active objects;
        // inactive ones wait until they are shown.
        GameObject.Frame(0.02f);
    }

    /// <summary>Carries out one event line; an unknown line or object is reported.</summary>
    public static void Handle(string line)
    {
        // Only a two-word line supplies a name; any other count gives "", which matches no object
        // and parses as no number.
        string[] word = line.Split(' ');
        string name = word.Length == 2 ? word[1] : "";
        // Hidden or removed objects yield a null collider, and their events are reported as
        // unknown.
        Collider collider = GameObject.Find(name)?.GetComponent<Collider>();
        // The second word is tried both as a number and as an object name; only the branch chosen
        // by the first word uses either one.
        bool isNumber = float.TryParse(name, out float value);
        if (word[0] == "wait" && isNumber)
        {
            // For example, "wait 1" runs 50 frames and "wait 1.26" runs 63.
            for (int i = 0; i < Math.Round(value / 0.02f); i++)
            {
                GameObject.Frame(0.02f);
            }
        }
        else if (word[0] == "health" && isNumber)
        {
            // Only the slider changes here; the vehicle sees the new value on later frames.
            Vehicle.slider.value = value;
        }
        else if (collider != null && word[0] is "OnTriggerEnter" or "OnTriggerStay" or "OnTriggerExit" or "OnCollisionEnter")
        {
            // OnCollisionEnter gets a Collision wrapping the object, while trigger events get the
            // Collider itself; SendMessage calls each vehicle script's method, private or public.
            Vehicle.gameObject.SendMessage(word[0], word[0] == "OnCollisionEnter" ? new Collision { gameObject = collider.gameObject } : collider);
        }
        else
        {
            // For example, "wait x", "jump" or "OnTriggerEnter Nowhere" end here.
            Console.WriteLine("unknown line or object: " + line);
        }
    }

    private static void Main()
    {
        Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Handle(line);
            // Looked up again on each line, since a Build could replace the enemy.
            Transform enemy = GameObject.Find("Enemy").transform;
            // An object is listed as shown only while Find can still see it, that is, while it is
            // active and not destroyed.
            string[] named = { "StartPoint", "EndPoint", "HUD", "Explosive", "FireOnVehice", "MissionFailAnim", "LevelCompletePanel", "LevelFailPanel" };
            Console.WriteLine($"aboard {VehicleScript.count}, seats {Design.MarinesToEnterAndExitTheVehicle.Count(m => m.activeSelf)}, "
                + $"army in car {VehicleScript.IsArmyinCar}, follow camera {Vehicle.Camera.GetComponent<RCCCarCamera>().enabled} "
                + $"at {Vehicle.Camera.transform.position:F2}, icons {Vehicle.HUD.transform.GetChild(0).GetComponent<Image>().enabled}, "
                + $"minimap {GameObject.Find("Scripts").GetComponent<bl_MiniMapItem>().Target?.name}, enemy "
                + $"[{string.Join(" ", new[] { "IsWalkBwd", "IsShoot", "isDead" }.Where(enemy.GetComponent<Animator>().GetBool))}] facing {enemy.forward:F2}, "
                + $"shown [{string.Join(" ", named.Where(name => GameObject.Find(name) != null))}]");
        }
    }
}
