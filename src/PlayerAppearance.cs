/*
 * Updates a player's visible equipment from an int array sent by RPC. UA loads each piece's
 * material by building a resource path from the matching slot in ei. In ei, 0 is the weapon, 1 the
 * offhand, 2 the helm, 3 the body and arms, 4 and 5 pick the head variant, 6 is the fallback for
 * body and arms, and 7 is the piece used when no helm is worn. After the materials are set, every
 * special weapon effect is turned off, then weaponMode and the weapon id choose what shows. Last
 * of all, the dead flag can hide the weapons and show the revive object.
 */
using UnityEngine;

public class PlayerAppearance : MonoBehaviour
{
    public GameObject wrathObj;
    public GameObject chaingun;
    public GameObject magma;
    public GameObject stormb;
    public GameObject galaxylance;
    public GameObject ruin;
    public GameObject wings;
    public GameObject particles;
    public GameObject reviveObj;
    public GameObject doomCircle;
    public GameObject particleColossus;
    public GameObject player;
    public GameObject headObj;
    public GameObject weaponObj;
    public GameObject offhandObj;
    public GameObject helmObj;
    public GameObject hairObj;
    public GameObject bodyObj;
    public GameObject arm1Obj;
    public GameObject arm2Obj;
    private MenuScript menuScript;
    private GameScript gameScript;

    private void Awake()
    {
        // Both scripts are looked up by name on the main camera, so that camera must exist and
        // carry them when Awake runs.
        menuScript = (MenuScript)Camera.main.GetComponent("MenuScript");
        gameScript = (GameScript)Camera.main.GetComponent("GameScript");
    }

    [RPC]
    private void UA(int[] ei, int weaponMode, bool dead)
    {
        // Weapon ids from 300 to 1999 load from the ie folder. Ids below 300 or from 2000 up load
        // from i.
        if (ei[0] < 300 || ei[0] >= 2000)
        {
            weaponObj.GetComponent<Renderer>().material = (Material)Resources.Load("i/i" + ei[0]);
        }
        else
        {
            weaponObj.GetComponent<Renderer>().material = (Material)Resources.Load("ie/ie" + ei[0]);
        }

        headObj.GetComponent<Renderer>().material = (Material)Resources.Load("r/r" + ei[6]);
        // An offhand value of 0 or less means no offhand, and the object is hidden.
        if (ei[1] > 0)
        {
            offhandObj.GetComponent<Renderer>().material = (Material)Resources.Load("o/o" + ei[1]);
            offhandObj.SetActive(true);
        }
        else
        {
            offhandObj.SetActive(false);
        }

        // The helm object is shown either way: a positive ei[2] shows the helm, and 0 shows the
        // ei[7] piece from aug. The head material comes from ei[4] and ei[5] in both cases.
        if (ei[2] > 0)
        {
            helmObj.GetComponent<Renderer>().material = (Material)Resources.Load("h/h" + ei[2]);
            helmObj.SetActive(true);
            headObj.GetComponent<Renderer>().material = (Material)Resources.Load("r/r" + ei[4] + "v" + ei[5]);
            headObj.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            headObj.GetComponent<Renderer>().material = (Material)Resources.Load("r/r" + ei[4] + "v" + ei[5]);
            headObj.GetComponent<Renderer>().enabled = true;
            helmObj.GetComponent<Renderer>().material = (Material)Resources.Load("aug/aug" + ei[7]);
            helmObj.SetActive(true);
        }

        // With no body piece, the body and both arms use the ei[6] material instead.
        if (ei[3] > 0)
        {
            bodyObj.GetComponent<Renderer>().material = (Material)Resources.Load("b/b" + ei[3]);
            arm1Obj.GetComponent<Renderer>().material = (Material)Resources.Load("a/a" + ei[3]);
            arm2Obj.GetComponent<Renderer>().material = (Material)Resources.Load("a/a" + ei[3]);
        }
        else
        {
            bodyObj.GetComponent<Renderer>().material = (Material)Resources.Load("b/b" + ei[6]);
            arm1Obj.GetComponent<Renderer>().material = (Material)Resources.Load("a/a" + ei[6]);
            arm2Obj.GetComponent<Renderer>().material = (Material)Resources.Load("a/a" + ei[6]);
        }

        // Every effect is turned off first, so at most one is on after the id check below.
        particleColossus.SetActive(false);
        doomCircle.SetActive(false);
        particles.SetActive(false);
        wings.SetActive(false);
        ruin.SetActive(false);
        galaxylance.SetActive(false);
        stormb.SetActive(false);
        magma.SetActive(false);
        chaingun.SetActive(false);
        wrathObj.SetActive(false);
        // weaponMode 0 hides the weapon and offhand. Mode 1 shows the offhand if there is one, and
        // any other nonzero mode hides it.
        if (weaponMode == 0)
        {
            weaponObj.SetActive(false);
            offhandObj.SetActive(false);
        }
        else
        {
            weaponObj.SetActive(true);
            if (ei[1] > 0)
            {
                if (weaponMode == 1)
                {
                    offhandObj.SetActive(true);
                }
                else
                {
                    offhandObj.SetActive(false);
                }
            }

            // Only these ten exact weapon ids turn on an effect, and only when the weapon is
            // shown.
            if (ei[0] == 302)
            {
                particleColossus.SetActive(true);
            }
            else if (ei[0] == 303)
            {
                doomCircle.SetActive(true);
            }
            else if (ei[0] == 316)
            {
                particles.SetActive(true);
            }
            else if (ei[0] == 322)
            {
                wings.SetActive(true);
            }
            else if (ei[0] == 323)
            {
                ruin.SetActive(true);
            }
            else if (ei[0] == 362)
            {
                galaxylance.SetActive(true);
            }
            else if (ei[0] == 374)
            {
                stormb.SetActive(true);
            }
            else if (ei[0] == 415)
            {
                magma.SetActive(true);
            }
            else if (ei[0] == 416)
            {
                chaingun.SetActive(true);
            }
            else if (ei[0] == 516)
            {
                wrathObj.SetActive(true);
            }
        }

        // Runs last, so being dead hides the weapon and offhand whatever weaponMode set.
        if (dead)
        {
            weaponObj.SetActive(false);
            offhandObj.SetActive(false);
            reviveObj.SetActive(true);
        }
        else
        {
            reviveObj.SetActive(false);
        }
    }
}
