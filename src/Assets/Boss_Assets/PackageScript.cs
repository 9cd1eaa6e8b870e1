/*
 * Handles a clickable package in a menu: hovering swaps its base material to mat2, plays a hover
 * sound and runs its own animation, and leaving restores mat1 and stops it. Clicky plays one of
 * two clips on e at random. Package3, Package4 and PackPlasma are plain data holders built through
 * their constructors.
 */
using UnityEngine;

public class PackageScript : MonoBehaviour {
    public GameObject b;
    public GameObject e;
    public GameObject packageBase;
    public Material mat1;
    public Material mat2;
    void Clicky()
    {
        // Random.Range(0, 2) returns 0 or 1, a 50/50 pick between the two clips.
        if (Random.Range(0, 2) == 0)
        {
            e.GetComponent<Animation>().Play("pc1");
        }
        else
        {
            e.GetComponent<Animation>().Play("pc2");
        }
    }
    void Awake()
    {
        // The idle clip on b plays at three times normal speed.
        b.GetComponent<Animation>()["i"].speed = 3;
        packageBase.GetComponent<Renderer>().material = mat1;
    }
    
    
    void OnMouseEnter()
    {
        packageBase.GetComponent<Renderer>().material = mat2;
        GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/hover"), Menuu.soundLevel / 10f);
        GetComponent<Animation>().Play();
    }
    void OnMouseExit()
    {
        packageBase.GetComponent<Renderer>().material = mat1;
        GetComponent<Animation>().Stop();
    }
}






public class Package3
{
    public Vector3 dir;
    public Vector3 burst;
    public float damage;
    private int id;
    public float projRange;

    public Package3(Vector3 dir,Vector3 burst, float damage, float projRange)
    {
        this.dir = dir;
        this.damage = damage;
        this.burst = burst;
        this.projRange = projRange;
    }
}
public class Package4
{
    private NetworkPlayer p;
    public float damage;
    private int id;
    public float projRange;

    public Package4(int id, int damage, NetworkPlayer player, float projRange)
    {
        this.id = id;
        this.damage = damage;
        p = player;
        this.projRange = projRange;
    }
}
public class PackPlasma
{
    public int damage;
    public Vector3 target;
    public PackPlasma(int damage, Vector3 target)
    {
        this.damage = damage;
        this.target = target;
    }
}
