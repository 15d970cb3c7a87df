/*
 * Static input layer that other code reads by name through GetAxis, GetButton and GetButtonDown.
 * Values come from the arrow, space and N keys when PC is set, and otherwise from on-screen button
 * callbacks and device tilt. All values live in static fields, so every instance shares them and
 * the last write wins. Awake copies the inspector pc flag into the static PC before Start and
 * Update run. Boost, Reset and CameraPos are only ever set to true in this class.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MobileController : MonoBehaviour
{
    static float brake;
    static float gas;
    static float ebrake;
    static bool boost;
    static bool reset;
    static float horizontal;

    /// <summary>
    /// Inspector switch for keyboard control, copied into the static PC in Awake.
    /// </summary>
    public bool pc;    
    public static bool PC;

    public static bool CameraPos;

    public VehicleParent Car;
    public bool sound;
    static bool ebrakedown;
    static Dictionary<string, int> k;
    void Awake()
    {
        PC = pc;
    }
    void Start()
    {
        Car = GameObject.FindWithTag("Player").GetComponent<VehicleParent>();
    }

    void Update()
    {
        // Runs once: after a "Sound" object is found, its AudioSource volume is set and the flag
        // is cleared.
        if (sound)
            if (GameObject.Find("Sound"))
            {
                sound = false;
                GameObject.Find("Sound").GetComponent<AudioSource>().volume = 10;
            }
        if (PC)
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                Horizontal = -1;
            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                Horizontal = 1;
            }
            else
            {
                Horizontal = 0;
            }
            // Brake is cleared every frame and set only together with Gas -1 while Down is held.
            brake = 0;
            if (Input.GetKey(KeyCode.UpArrow))
            {
                Gas = 1;
            }
            
            else if (Input.GetKey(KeyCode.DownArrow))
            {
                Gas = -1;
                brake = 1;
            }
            else
            {
                Gas = 0;
            }
            if (Input.GetKey(KeyCode.Space))
            {
                Ebrake = 1;
            }
            else
            {
                Ebrake = 0;
            }
            // N only ever sets Boost to true here.
            if (Input.GetKey(KeyCode.N))
            {
                Boost = true;
            }
        }
        // The Nitro button is enabled again once boost reaches 0.05, while OnStayNitro disables it
        // below 0.01; the gap keeps it from toggling around a single threshold.
        if(Car.boost>=0.05)
        if (GameObject.Find("Nitro"))
        {
            GameObject.Find("Nitro").GetComponent<EasyButton>().enabled = true;
        }
    }
    public static bool Reset
    {
        get
        {
            return reset;
        }
        set
        {
            reset = value;
        }
    }
    public static float Horizontal
    {
        get
        {
            // Without PC, every read replaces the stored value with tilt x * 3, unclamped, so
            // values set from outside are lost; a tilt of 0.2 gives 0.6.
            if (!PC)
            {
                horizontal = Input.acceleration.x * 3;
            }
            return horizontal;
        }
        set
        {
            horizontal=value;
        }
    }
    public static bool Boost 
    {
        get 
        { 
            return boost; 
        } 
        set 
        { 
            boost = value; 
        } 
    }
    public static bool EbrakeDown
    { 
        get 
        {
            return ebrakedown; 
        } 
        set 
        {
            ebrakedown = value; 
        } 
    }
    public static float Ebrake
    {
        get
        {
            return ebrake;
        }
        set
        {
            ebrake = value;
        }
    }
    public static float Brake
    {
        get
        {
            return brake;
        }
        set
        {
            brake = value;
        }
    }
    public static float Gas
    {
        get
        {
            return gas;
        }
        set
        {
            gas = value;
        }
    }
    // `OnStay` for each button
    public void OnStayGas()
    {
        Gas = 1;
    }
    public void OnStayBrake()
    {
        Gas = -1;
    }
    public void OnStayEBrake()
    {
        Ebrake = 1;
    }
    public void OnStayNitro()
    {
        
        // With boost nearly empty the button is disabled instead of setting Boost.
        if (Car.boost < 0.01f)
        { 
            GameObject.Find("Nitro").GetComponent<EasyButton>().enabled = false; 
        }
        else
        {
            Boost = true;
        }
    }
    /// <summary>
    /// Both "Gas" and "Accel" return the Gas value, and "Brake" returns the separate brake field.
    /// </summary>
    public static float GetAxis(string axis)
    {          
        switch (axis)
        {
            //gas
            case "Gas":
                return Gas;
            case "Accel":
                {
                    return Gas;
                }
            case "Brake":
                return Brake;
            case "Horizontal":
                return Horizontal;
            case "EBrake":
                return Ebrake;
        }

        // NOTE: it will return 0 if none of the axis names matches.
        return 0;
    }

    public static bool GetButton(string axis)
    {
        if (String.Equals(axis, "EBrake"))
        {
            // Counts as pressed only when ebrake is exactly 1 or -1; partial values return false.
            return ebrake == 1 || ebrake == -1;
        }
        else if (String.Equals(axis, "Boost"))
        {
            return Boost;
        }

        return false;
    }
    /// <summary>
    /// Returns the current stored flags rather than detecting the frame a press happened.
    /// </summary>
    public static bool GetButtonDown(string axis)
    {
        if (String.Equals(axis, "EBrake"))
        {
            return ebrakedown;
        }
        else if (String.Equals(axis, "Boost"))
        {
            return Boost;
        }
        else if (String.Equals(axis, "Reset"))           
        {
            return Reset;            
        }
        else if (String.Equals(axis, "Camera Pos"))           
        {
            return CameraPos;
        }
        return false;
    }
    public static bool GetButtonUp(string axis)
    {
        // Button release is never reported for any name.
        return false;
    }
    public static void SetReset()
    {
        Reset = true;
    }

    public void CameraPosChanger()
    {
        CameraPos = true;
    }
}
