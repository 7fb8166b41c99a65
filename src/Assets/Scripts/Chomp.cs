/*
 * Chases the player whenever the distance checks set isChasing, turning to face the player and
 * moving toward them each frame at MoveSpeed. ReceiveHit lowers hp from maxHp, and at zero it
 * plays pop and destroys the object.
 */
using UnityEngine;

public class Chomp : MonoBehaviour
{
    public GameObject Player;
    public int MoveSpeed = 4;
    public int MinDist = 10;
    public int MaxDist = 15;
    bool isChasing;

    public int maxHp;
    private int hp;
    public AudioSource pop;
    // Start is called before the first frame update
    void Start()
    {
        hp = maxHp;
        isChasing = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Vector3.Distance(transform.position, Player.transform.position) >= MinDist)
        {
            isChasing = false;
        }

        // This check runs after the MinDist check, so it wins where both hold: with defaults 10
        // and 15, a distance of 12 sets false then true, so it chases within 15.
        if(Vector3.Distance(transform.position, Player.transform.position) <= MaxDist)
        {
            isChasing = true;
        }

        if(isChasing == true)
        {
            transform.LookAt(Player.transform);
            transform.position += transform.forward * MoveSpeed * Time.deltaTime;
        }
        
    }

    public void ReceiveHit()
    {
        hp -= 1;
        if(hp <= 0)
        {
            pop.Play();
            Destroy(gameObject);
        }
    }
}
