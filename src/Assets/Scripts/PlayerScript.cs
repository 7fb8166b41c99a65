/*
 * Drives the player. Each frame it reads movement keys, faces the cursor's point on the ground,
 * fires a cell on left click and closes the current wound on right click. FixedUpdate applies the
 * stored movement as velocity. numWhiteBloodCells counts the child cells that Fire finds by tag.
 * Touching an enemy-tagged object loads LoseScreen, and closing three wounds loads WinScreen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour
{
    public GameObject whiteBloodCell;
    private int numWhiteBloodCells;
    public int playerSpeed;
    private Rigidbody playerRigidbody;
    private Vector3 movement;
    private Camera playerCamera;

    public Transform fireDirection;

    private Ray ray;
    private Plane plane;
    private float rayLength;
    private GameObject wound;
    public AudioSource restock;
    public AudioSource death;
    public AudioSource heal;
    private int woundNumber;
    private bool winCondition;

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag == "Tube" || collision.gameObject.tag == "Orb" || collision.gameObject.tag == "Chomp"
        || collision.gameObject.tag == "MultipleAphendages") {
            death.Play();
            SceneManager.LoadScene("LoseScreen");
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "wound") {
            // Holds the wound trigger the player is inside. OnTriggerExit clears it, so right
            // click only heals while overlapping a wound.
            wound = other.gameObject;
        }
    }
    private void OnTriggerExit (Collider other){
        if(other.gameObject.tag == "wound") {
            wound = null;
        }
    }
    void Start()
    {
        
        numWhiteBloodCells = 0;
        for(int i = 0; i < 5; i++) {
            AddWhiteBloodCell();
        }
        playerRigidbody = GetComponent<Rigidbody>();
        playerCamera = FindObjectOfType<Camera>();
        woundNumber = 3;
        winCondition = false;
    }

    // Update is called once per frame
    void Update()
    {
        movement = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")) * playerSpeed;
        ray = playerCamera.ScreenPointToRay(Input.mousePosition);
        // The ground plane is at y = 0, and the ray hit is the cursor's point on it. Keeping the
        // player's own y turns the player only about the vertical axis.
        plane = new Plane(Vector3.up, Vector3.zero);
        if (plane.Raycast(ray, out rayLength))
        {
            Vector3 point = ray.GetPoint(rayLength);
            transform.LookAt(new Vector3(point.x, transform.position.y, point.z));
        }
        if(Input.GetMouseButtonDown(0)) {
            Fire();
        }

        if(Input.GetMouseButtonDown(1) && wound != null) {
            wound.GetComponent<Animator>().SetBool("close", true);
            heal.Play();
            // Clearing the wound means another right click needs the trigger to be entered again.
            // Since woundNumber starts at 3, the third close sets winCondition.
            wound = null;
            woundNumber -= 1;
            if(woundNumber == 0) {
                winCondition = true;
            }
        }

        if(winCondition == true) {
            SceneManager.LoadScene("WinScreen");
        }
    }

    private void FixedUpdate() {
        playerRigidbody.velocity = movement;
    }

    private void AddWhiteBloodCell() {
        Vector3 spawnLocation = Random.onUnitSphere;
        // Making y non-negative puts the cell on the upper half of a radius-1 sphere around the
        // player.
        spawnLocation.y = Mathf.Abs(spawnLocation.y);
        spawnLocation = spawnLocation + transform.position;
        GameObject cell = Instantiate(whiteBloodCell, spawnLocation, transform.rotation);
        cell.transform.parent = transform;
        numWhiteBloodCells += 1;
    }

    private void Fire() {
        if(numWhiteBloodCells > 0) {
            GameObject[] cells = GameObject.FindGameObjectsWithTag("WhiteBloodCell");
            GameObject cell;
            cell = cells[Random.Range(0, cells.Length)];
            // The new tag starts WhiteBloodBullet's movement, and unparenting stops the cell from
            // following the player.
            cell.tag = "WhiteBloodBullet";
            cell.transform.parent = null;
            numWhiteBloodCells -= 1;
        }
        else {
            // With no cells left, the click restocks five cells instead of firing.
            restock.Play();
            for(int i = 0; i < 5; i++) {
                AddWhiteBloodCell();
            }
        }
    }
}
