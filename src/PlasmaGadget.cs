/*
 * Moves a thrown plasma gadget toward a target point, then replaces it with an explosion after one
 * second. Set, called by RPC, or Plasma2, called by message, stores the damage and target,
 * flattens z and starts Explode. Update eases the gadget toward the target in the meantime. On the
 * server, Explode creates the networked explosion and passes the damage on through Plasma2.
 */
using System.Collections;
using UnityEngine;

public class PlasmaGadget : MonoBehaviour
{
    public bool moloch;
    private bool init;
    private int damage;
    private Vector3 target;
    private Transform t;

    private void Awake()
    {
        t = transform;
    }

    [RPC]
    private void Set(Package2 pack)
    {
        // The damage from the package is truncated to an int.
        damage = (int)pack.damage;
        target = new Vector3(pack.dir.x, pack.dir.y, 0f);
        t.position = new Vector3(t.position.x, t.position.y, 0f);
        init = true;
        StartCoroutine(Explode());
    }

    private void Plasma2(PackPlasma pack)
    {
        damage = pack.damage;
        target = new Vector3(pack.target.x, pack.target.y, 0f);
        t.position = new Vector3(t.position.x, t.position.y, 0f);
        init = true;
        StartCoroutine(Explode());
    }

    private IEnumerator Explode()
    {
        yield return new WaitForSeconds(1f);
        if (Network.isServer)
        {
            GameObject g;
            if (moloch)
                g = (GameObject)Network.Instantiate(Resources.Load("proj/explodeMM"), t.position, Quaternion.identity, 0);
            else
                g = (GameObject)Network.Instantiate(Resources.Load("proj/explode"), t.position, Quaternion.identity, 0);
            // Passes the stored damage on to the explosion's own Plasma2.
            g.SendMessage("Plasma2", damage);
        }

        // Each peer destroys its local copy with Destroy, not Network.Destroy.
        Destroy(gameObject);
    }

    private void Update()
    {
        if (init)
        {
            // Each frame closes a 2×deltaTime share of the remaining gap. At 60 fps that is about
            // 3.3%, so the gadget slows as it nears the target.
            t.position = Vector3.Lerp(t.position, target, 2f * Time.deltaTime);
        }
    }
}
