/*
 * Runs the player in the endless path scene. Awake sets the static instance that PathSpawner reads
 * and caches the body, sprite, tail and starting position. Each mouse press resets velocity and
 * applies jumpForce. Touching a trigger tagged obstacle hides the sprite and tail and scatters the
 * death pieces.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;
    public Rigidbody2D rigid;
    public GameObject deathPieces;
    public SpriteRenderer playerSprite;
    public TimedTrailRenderer tail;
    

    public Vector3 originalPos;
    public Vector2 jumpForce = new Vector2(0, 1f);

    void Awake()
    {
        instance = this;
        this.rigid = GetComponent<Rigidbody2D>();
        // Needs a PlayerSprite child that carries a SpriteRenderer on the same object, or this
        // line throws.
        this.playerSprite = GetComponentInChildren<PlayerSprite>().GetComponent<SpriteRenderer>();
        this.tail = GetComponentInChildren<TimedTrailRenderer>();
        this.originalPos = transform.position;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            this.Jump();
        }
    }

    public void Jump()
    {
        Debug.Log("跳");
        rigid.velocity = Vector3.zero;
        rigid.AddForce(this.jumpForce);
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "obstacle")
        {
            this.Explode();
        }
    }

    public IEnumerator CountScore()
    {
        while (true)
        {
            yield return new WaitForSeconds(.5f);
        }
    }

    private void Explode()
    {
        this.playerSprite.gameObject.SetActive(false);
        this.tail.gameObject.SetActive(false);
        this.deathPieces.SetActive(true);

        int childCount = this.deathPieces.transform.childCount;

        for (int i = 0; i < childCount; i++)
        {
            // The x force is fixed at 1 and y ranges from 1 to 2, both multiplied by 100, so every
            // piece goes up and to the right.
            Vector2 force = new Vector2(1, 0);
            force.y = Random.Range(1f, 2f);
            GameObject child = this.deathPieces.transform.GetChild(i).gameObject;
            child.GetComponent<Rigidbody2D>().AddForce(force * 100);
        }
    }

    public IEnumerator DOFloat()
    {
        // The body gets an upward velocity of 3 only when it has sunk more than 0.1 below
        // originalPos; the coroutine makes this check once and then ends.
        if (this.originalPos.y - this.transform.position.y > .1f)
        {
            this.rigid.velocity = Vector2.up * 3f;
        }

        yield return new WaitForEndOfFrame();
    }

}
