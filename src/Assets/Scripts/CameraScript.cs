using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public float cameraHeight;
    private GameObject playerCharacter;

    private float zOffset;

    // Start is called before the first frame update
    void Start()
    {
        playerCharacter = GameObject.FindWithTag("Player");
        // The offset is fixed once at start, e.g. a camera starting at z = -10 keeps the player 30
        // units ahead.
        zOffset = transform.position.z - 20;
    }

    // Update is called once per frame
    void Update()
    {
        // Stays put if no object tagged "Player" was found.
        if(playerCharacter != null)
        {
            transform.position = new Vector3(playerCharacter.transform.position.x, cameraHeight, 
                                            playerCharacter.transform.position.z + zOffset);
        }
    }
}
