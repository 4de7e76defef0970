/*
 * Wraps one path segment. Awake finds the PathBG child and caches that child's collider and
 * renderer, and PathSpawner reads the collider for segment width. Start tints the renderer with a
 * random ColorsHandler color when userRandomColor is set.
 */
using UnityEngine;

public class PathGameObject : MonoBehaviour
{
    public bool userRandomColor;
    public BoxCollider2D boxCollider;
    public SpriteRenderer spriteRenderer;

    private PathBG pathBackground;

    void Awake()
    {
        this.pathBackground = this.GetComponentInChildren<PathBG>();
        this.boxCollider = this.pathBackground.GetComponent<BoxCollider2D>();
        this.spriteRenderer = this.pathBackground.GetComponent<SpriteRenderer>();
    }

    // Use this for initialization
    void Start()
    {
        if (userRandomColor)
        {
            this.spriteRenderer.color = ColorsHandler.instance.GetRandomColor();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
