/*
 * Connects on-screen buttons to the race car. Start gives each button press and release callbacks
 * that set the car's tilt or boost flag or fire its weapon. Update then enables or disables the
 * turbo and rocket buttons from the car's module barrel values. The car is fetched lazily through
 * Car, and the isPresed latch makes one rocket press fire only once.
 */
using UnityEngine;

public class ControllsMessenger : MonoBehaviour
{
    /// <summary>
    /// Start and Update index buttonsTurbo and buttonsRocket up to buttonsCount, so both arrays
    /// must hold buttonsCount non-null buttons.
    /// </summary>
    private const int buttonsCount = 4;
    private Car2DController _car;
    /// <summary>
    /// Set by RocketOn after a shot and cleared only in Update, so holding a rocket button down
    /// does not fire again.
    /// </summary>
    public bool isPresed;

    public IGUIControllsButton[] buttonsTurbo = new IGUIControllsButton[buttonsCount];
    public IGUIControllsButton[] buttonsRocket = new IGUIControllsButton[buttonsCount];

    public IGUIControllsButton[] rotateLeft = new IGUIControllsButton[3];
    public IGUIControllsButton[] rotateRight = new IGUIControllsButton[3];

    private Vector3 rot = new Vector3(0.5f, 0.5f, 0);

    /// <summary>
    /// The car is looked up on first use and kept; while the lookup gives null, every access tries
    /// again.
    /// </summary>
    private Car2DController Car 
    {
        get
        {
            if (_car == null)
            {
                _car = RaceManager.instance.carController;
            }
            return _car;
        }
    }

    public void Start() 
	{
        for (int i = 0; i < buttonsCount; i++)
        {
            buttonsTurbo[i].on = TurboOn;
            buttonsTurbo[i].off = TurboOff;
        }

        for (int i = 0; i < buttonsCount; i++)
        {
            buttonsRocket[i].on = RocketOn;
        }

        for (int i = 0; i < rotateLeft.Length; i++)
        {
            AddEvent(rotateLeft[i]);
        }

        for (int i = 0; i < rotateRight.Length; i++)
        {
            AddEvent(rotateRight[i]);
        }
    }

    /// <summary>
    /// The lambdas capture b, so each button passes its own object to Rot. The direction then comes
    /// from that object's name, not from whether the button sits in rotateLeft or rotateRight.
    /// </summary>
    public void AddEvent(IGUIControllsButton b)
    {
        b.on = () =>
        {
            Rot(b.gameObject);
        };
        b.off = () =>
        {
            StopRot();
        };
    }

    public void Rot(GameObject go)
    {
        if (Car != null && Car.Enabled)
        {
            // Names are compared exactly: "Left" gives -1, "Right" gives 1, and any other name
            // leaves rotationUse unchanged.
            if (go.name == "Left")
            {
                Car.rotationUse = -1;
            }
            else if (go.name == "Right")
            {
                Car.rotationUse = 1;
            }
        }
    }

    public void StopRot()
    {
        // A release always stops the tilt, even while the car is switched off, so it does not go
        // on once the car is switched on again.
        if (Car != null)
        {
            Car.rotationUse = 0;
        }
    }

    public void TurboOn()
    {
        // A press while the turbo module is disabled does nothing and is not stored for later.
        if (Car != null && Car.TurboModule.Enabled)
        {
            Car.turboUse = true;
        }
    }

    public void TurboOff()
    {
        // Like StopRot: a release always stops the boost.
        if (Car != null)
        {
            Car.turboUse = false;
        }
    }

    public void RocketOn()
    {
        Debug.Log("RocketOn");
        if (Car != null && Car.WeaponModule.Enabled && !isPresed)
        {
            Car.Fire();
            isPresed = true;
        }
    }

    void Update()
    {
        // Below 1, every turbo button that is not in the Pressed state is disabled in the same
        // frame, so a held button stays active.
        if (Car.TurboModule.barrel.Value < 1)
        {
            for (int i = 0; i < buttonsCount; i++)
            {
                if(buttonsTurbo[i].state != IGUIControllsButton.State.Pressed)
                buttonsTurbo[i].DisableBtn();
            }
        }
        else
        {
            // Once the barrel reaches 1, only the first disabled button is re-enabled each frame.
            // If it is still marked pressed, its onPress is called again without a new touch.
            for (int i = 0; i < buttonsCount; i++)
            {
                if(!buttonsTurbo[i]._enabled)
                {
                    buttonsTurbo[i].EnableBtn();
                    if(buttonsTurbo[i]._isPressed)
                    {
                        buttonsTurbo[i].onPress();
                    }
                    break;
                }
                
            }

        }

        // Rocket buttons change one per frame in both directions. For example, with all four
        // enabled and the barrel below 1, they are disabled over four frames.
        if (Car.WeaponModule.barrel.Value < 1)
        {
            for (int i = 0; i < buttonsCount; i++)
            {
                if(buttonsRocket[i]._enabled)
                {
                    buttonsRocket[i].DisableBtn();
                    break;
                }
                   
            }
        }
        else
        {
            for (int i = 0; i < buttonsCount; i++)
            {
                if(!buttonsRocket[i]._enabled)
                {
                    buttonsRocket[i].EnableBtn();
                    break;
                }
            }
        }

        // Runs after the enable and disable pass and checks only the Pressed state. When no rocket
        // button is held, the latch clears and the next press can fire.
        bool rocketHeld = false;
        for (int i = 0; i < buttonsCount; i++)
        { 
            if(buttonsRocket[i].state == IGUIControllsButton.State.Pressed)
            {
                rocketHeld = true;
                break;
            }
        }
        if(!rocketHeld)
        isPresed = false;
    }

    
}
