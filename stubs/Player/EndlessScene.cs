// The player's builder of the endless-runner scene and of its path prefabs Paths/...: world units,
// a camera of orthographic size 5. Each path holds a PathGameObject with a PathBG child (a solid
// BoxCollider2D and a SpriteRenderer); some carry an obstacle tagged "obstacle".
using UnityEngine;
using static Player.Build;

namespace Player
{
    public static class EndlessScene
    {
        public static void Register()
        {
            Engine.RegisterScene("Endless", Endless);
            Engine.RegisterPrefab("Paths/Path_Plain", () => Path(6, false, false));
            Engine.RegisterPrefab("Paths/Path_Coloured", () => Path(4, true, false));
            Engine.RegisterPrefab("Paths/Path_Obstacle", () => Path(8, false, true));
        }

        static GameObject Path(float width, bool randomColor, bool obstacle)
        {
            GameObject root = Node("Path");
            root.Add<PathGameObject>().userRandomColor = randomColor;
            GameObject bg = Node("PathBG", root.transform, 0, -1);
            bg.Add<PathBG>();
            bg.Add<BoxCollider2D>().size = new Vector2(width, 1);
            bg.Add<SpriteRenderer>();
            if (obstacle)
            {
                GameObject o = Node("Obstacle", root.transform, 0, -0.25f).Tagged("obstacle");
                BoxCollider2D box = o.Add<BoxCollider2D>();
                box.size = new Vector2(0.5f, 0.5f);
                box.isTrigger = true;
                o.Add<SpriteRenderer>();
            }
            return root;
        }

        static void Endless()
        {
            GameScenes.ColorsHandler();
            MainCamera().orthographicSize = 5;

            GameObject player = Node("Player");
            player.Add<Rigidbody2D>();
            player.Add<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            GameObject sprite = Node("Sprite", player.transform);
            sprite.Add<PlayerSprite>();
            sprite.Add<SpriteRenderer>();
            Node("Tail", player.transform, -0.3f).Add<TimedTrailRenderer>();
            GameObject pieces = Node("DeathPieces", player.transform).Inactive();
            for (int i = 0; i < 4; i++)
            {
                GameObject piece = Node("Piece_" + i, pieces.transform, i % 2 * 0.25f - 0.125f, i / 2 * 0.25f - 0.125f);
                piece.Add<Rigidbody2D>();
                piece.Add<SpriteRenderer>();
            }
            PlayerController controller = player.Add<PlayerController>();
            controller.deathPieces = pieces;
            controller.jumpForce = new Vector2(0, 350);
            player.Add<MovingObjects>();

            Node("PathSpawner").Add<PathSpawner>();
            GameObject first = Path(6, false, false);
            first.name = "FirstPath";
            Node("Floor", null, 0, -3).Add<SpriteRenderer>().gameObject.Add<Floor>();

            // Spans 8 units behind the player to 12 ahead: a segment that leaves it behind is gone.
            GameObject bound = Node("OutOfBoundTrigger", null, 2, 0);
            BoxCollider2D trigger = bound.Add<BoxCollider2D>();
            trigger.size = new Vector2(20, 10);
            trigger.isTrigger = true;
            bound.Add<Rigidbody2D>().isKinematic = true;
            bound.Add<MovingObjects>();
        }
    }
}
