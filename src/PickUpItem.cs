/*
 * A collectable passenger or fuel item that picks a random sprite on start and animates once the
 * game has started. It is collected while the player is stopped inside it with the doors open.
 * Collection reports to TrainGame by tag, plays a sound and hides the item through its spawner.
 */
using UnityEngine;


public class PickUpItem : MonoBehaviour {

    private TrainGame trainGame;
    public bool useGlobalVariants = true;
    public Sprite[] variants;
    public SpriteRenderer renderer;
    public PickUpItemsSpawn ItemSpawn;

    public string tagForFuel;
    public string tagForPickUpItems;
    public float speed;

    private Vector3 direction = Vector3.up;
    public bool isBillBoard = false;
    public bool isRotate = false;
    public bool isMoved = false;

    Train trainScript;
    Camera mainCamera;

	void Start ()
    {
        trainGame = TrainGame.Instance;
        trainScript = Train.Instance;
        if (useGlobalVariants)
        {
            variants = trainGame.passangers;
        }

        // Integer Random.Range excludes its upper bound, so every index is valid, but variants
        // needs at least one sprite.
        renderer.sprite = variants[Random.Range(0, variants.Length)];
	}
	
    void Update()
    {
        if (trainGame.isStart)
        {
            if (mainCamera == null)
            {
                // Fetched lazily after the game starts, because the billboard needs it.
                mainCamera = Camera.main;
            }
            
            AnimationSprite2d();
        }
    }

    void AnimationSprite2d()
    {
        if (isBillBoard)
        {
            renderer.transform.LookAt(mainCamera.transform);
        }
        else
        {
            // Bobs between heights 1.3 and 1.8 in world space, rising first.
            if (isMoved)
            {
                if (transform.position.y <= 1.3)
                {
                    direction = Vector3.up;
                }
                else if (transform.position.y >= 1.8)
                {
                    direction = Vector3.down;
                }

                transform.Translate(direction * Time.deltaTime * speed);
            }

            if (isRotate)
            {
                // Turns the item 100 degrees per second, scaled by speed, around its local up
                // axis.
                transform.Rotate(Vector3.up, 100 * Time.deltaTime * speed);
            }
        }
    }

    void OnTriggerStay (Collider col)
    {
        // Collection requires carSpeed to be exactly 0 and the doors to be open, and is checked on
        // every physics step while the colliders overlap.
        if (col.CompareTag ("Player") && trainGame.carSpeed == 0 && trainScript.isDoorOpen)
        {
            PickItem();
        }
    }

    void PickItem ()
    {
        // A tag that matches neither field still plays the sound and unspawns the item.
        if (gameObject.tag == tagForFuel)
        {
            trainGame.IncraseFuel ();
        }
        else if (gameObject.tag == tagForPickUpItems)
        {
            trainGame.IncraseCountPickUpItems ();
        }

        AudioPlayer.Instance.PlaySound(trainGame.pickUpItemSound);

        ItemSpawn.UnSpawnItem ();
    }
}
