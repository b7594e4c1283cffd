/*
 * Switches an exit between its "active" and "inactive" child objects and registers the exit with
 * GameLogic on Start. A setter call with the current value does nothing, so the children keep
 * their scene state until the first change.
 */
using CaldeLia.Maps.Cells.Cave;
using UnityEngine;

public class ExitBehavior : MonoBehaviour {

    GameObject activesystem;
    GameObject inactivesystem;
    bool isActive;

    public void Start() {
        activesystem = transform.Find("active").gameObject;
        inactivesystem = transform.Find("inactive").gameObject;

        GameObject.Find("/game").GetComponent<GameLogic>().RegisterExit(this);
    }

    public bool IsActive {
        get { return isActive; }
        set {
            if (isActive == value)
                return;
            isActive = value;
            inactivesystem.SetActive(!isActive);
            activesystem.SetActive(isActive);
        }
    }

    public bool HasExited {
        get; set;
    }

}
