/*
 * Plays back precomputed Mars and Jupiter orbit points as an animation. Start and StartSim fetch
 * both position arrays from the JupOld component on the object named "Phyics" and scale each point
 * by 40 into scene units, and StartSim also unpauses playback. Update reads the keyboard each
 * frame. It toggles the control panel and pause, runs one step per frame while playing, scrubs
 * with the arrow keys, and resets when Mars's index reaches the end. Orbit moves both bodies to
 * the shared counters count and countJup, writes the time and energy text, drops a marker and
 * advances the counters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Random=UnityEngine.Random;



public class MovmentofSystem : MonoBehaviour
{
    [SerializeField]
    Sprite circleSprite;
    [SerializeField]
    Text Energylevel,TimeElapsed,KinEnergyMars;
    private GameObject Jupiter,Mars,Sun,orbitalMotion,Physics;
    private Vector2[] OrbitMars, OrbitJup;
    private int count,countJup;
    private JupOld caller;
    private RectTransform curve;
    private GameObject ControlPanel;
    private List<GameObject> MarsPath = new List<GameObject>();
    /// <summary>
    /// time accumulates frame time, and timer is the playback interval that is replaced in Start
    /// and StartSim.
    /// </summary>
    private float time,timer = 4f;
    private bool pause = true, onoff2 = true;
    
     //initalize everything needed
    void Start()
    {
        curve = transform.Find("Mars").GetComponent<RectTransform>();
        Jupiter = GameObject.Find("Jupiter");
        Mars = GameObject.Find("Mars");
        Sun = GameObject.Find("Sun");
        Physics = GameObject.Find("Phyics");
        caller = Physics.GetComponent<JupOld>();
        OrbitMars = caller.callMars();
        OrbitJup = caller.callJup();
        Mars.transform.position = OrbitMars[count]*40;
        timer = .02f;
        ControlPanel = GameObject.Find("GeneralControls");
        

    }
    public void StartSim()
    {
        count = 0;
        countJup = 0;
        curve = transform.Find("Mars").GetComponent<RectTransform>();
        Jupiter = GameObject.Find("Jupiter");
        Mars = GameObject.Find("Mars");
        Sun = GameObject.Find("Sun");
        Physics = GameObject.Find("Phyics");
        caller = Physics.GetComponent<JupOld>();
        OrbitMars = caller.callMars();
        OrbitJup = caller.callJup();
        Mars.transform.position = OrbitMars[count]*40;
        // Dividing by the point count makes the interval tiny, so in practice a step runs every
        // frame. For example, 300 points gives about 0.0000667 s.
        timer = .02f/OrbitMars.Length;
        ControlPanel = GameObject.Find("GeneralControls");
        pause = false;
    }
   //update every frame
    void Update()
    {
        //this should tigger on and off the control panel
        if (Input.GetKeyDown(KeyCode.Tab)&&onoff2==true) {
            onoff2 = false;
            ControlPanel.SetActive(onoff2);
        }
        else if (Input.GetKeyDown(KeyCode.Tab)&&onoff2==false) {
            onoff2 = true;
            ControlPanel.SetActive(onoff2);
        }
        //this hsould pause the simulation
        if (Input.GetKeyDown(KeyCode.Return)&&pause==true) {
            pause=false;
        }
        else if (Input.GetKeyDown(KeyCode.Return)&&pause==false) {
            pause=true;
            //this updates the current energy level of mars
            Energylevel.text = caller.EnergyMars(count).ToString();
        }
        //when we have not paused the objects move
        if (pause==false) {
            // At most one Orbit step runs per frame, and any surplus stays in time for later
            // frames.
            if (time>=timer){
                Orbit();
                time-=timer;
            }
            time+=Time.deltaTime;
        }
        //this changes the orbits back and forth
        if (Input.GetKey(KeyCode.LeftArrow)&&count>2) {
            // The key can be held. count drops by 2, then Orbit shows that point and adds 1, so
            // count 10 shows point 8 and leaves 9. That is a net step back of one per frame, and
            // Jupiter follows the same index.
            Energylevel.text = caller.EnergyMars(count).ToString();
            pause = true;
            count-=2;
            countJup=count;
            Orbit();
            
        }
        else if (Input.GetKey(KeyCode.RightArrow)&&count<OrbitJup.Length) {
            // With the key held, count 10 becomes 11, Orbit shows point 11 and leaves 12, so
            // playback moves two points forward per frame.
            Energylevel.text = caller.EnergyMars(count).ToString();
            pause = true;
            count+=1;
            countJup=count;
            Orbit();
        }
        //this resets the oribits to the initial orbits
        if (Input.GetKeyDown(KeyCode.Keypad0)||count==OrbitMars.Length) {
            // Reaching count == OrbitMars.Length right after an Orbit step loops playback. Both
            // bodies return to their first points, playback pauses and the cube markers are
            // destroyed.
            count = 0;
            countJup=0;
            Mars.transform.position = OrbitMars[count]*40;
            Jupiter.transform.position = OrbitJup[countJup]*40;
            pause = true;
            foreach(GameObject a in MarsPath)
            {
                Destroy(a);
            }
        }

        
    }
    //Updates all orbital objects, also changes the updates the UI text
    void Orbit()
    {
        // An index past the end parks the counter at -1, which stops that body until Update or
        // StartSim sets the counter back.
        if (count>=OrbitMars.Length) {
            count=-1;
            print("i work");
            
        }
        else if (count!=-1) {
            Mars.transform.position = OrbitMars[count]*40;
            TimeElapsed.text = (count*caller.TimeOrbit()).ToString() + "  Yrs";
            Energylevel.text = caller.EnergyMars(count).ToString();
            KinEnergyMars.text = caller.KineticEnergyMars(count).ToString();
            CreateCircle();
            count++;
        }
        if(countJup>=OrbitJup.Length) {
            
            countJup=-1;
            
        }

        else if (countJup!=-1) {
            Jupiter.transform.position = OrbitJup[countJup]*40;
            countJup++;
        }
    }
    //this marks the current position of mars along its path around the sun
    void CreateCircle() 
    {
        
        // This runs before count++, so the marker sits where Mars was just placed. It is parented
        // to the Sun and kept in MarsPath so the reset can destroy it.
        GameObject dot = GameObject.CreatePrimitive(PrimitiveType.Cube);
        dot.transform.SetParent(Sun.transform);
	    dot.transform.position = OrbitMars[count]*40;
        MarsPath.Add(dot);
    }

    
}
