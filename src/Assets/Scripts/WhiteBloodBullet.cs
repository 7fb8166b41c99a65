/*
 * Moves a cell forward at bulletSpeed only once it is tagged WhiteBloodBullet, and passes trigger
 * hits on enemy tags to DocileEnemy or Chomp.
 */
using UnityEngine;

public class WhiteBloodBullet : MonoBehaviour
{
    public float bulletSpeed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Cells still tagged as held cells are not moved here.
        if(gameObject.tag == "WhiteBloodBullet") {
            transform.Translate(Vector3.forward * bulletSpeed * Time.deltaTime);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Tube" || other.tag == "Orb" || other.tag == "MultipleAphendages") {
            other.GetComponent<DocileEnemy>().ReceiveHit();
        } else if(other.tag == "Chomp") {
            other.GetComponent<Chomp>().ReceiveHit();
        }
    }
}
