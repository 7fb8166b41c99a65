using UnityEngine;

public class DocileEnemy : MonoBehaviour
{
    public int maxHp;
    private int hp;
    public AudioSource pop;
    // Start is called before the first frame update
    void Start()
    {
        hp = maxHp;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each hit removes one point; maxHp of zero or less dies at once.
    /// </summary>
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
