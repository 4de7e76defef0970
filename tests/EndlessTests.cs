/*
 * Plays the Endless runner scene and the LV_1 level scene to check running, jumping, obstacle
 * deaths, segment spawning and removal, and the moving level obstacles. Segments() returns every
 * path segment sorted by x, which the spawner checks compare pairwise. One test registers a small
 * hand-built scene, so the out-of-bounds trigger rule is tested in isolation. The last test runs
 * CubeAnim_MoveRF alone on a bare object to time its turning points.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The endless runner and the levels' obstacle animations.</summary>
    public class EndlessTests : TestBase
    {
        static PathGameObject[] Segments()
        {
            // Ordering by x makes neighbours in the array neighbours on the track.
            return Object.FindObjectsOfType<PathGameObject>().OrderBy(p => p.transform.position.x).ToArray();
        }

        [Fact]
        public void RunnerMovesJumpsSpawnsDropsAndBreaks()
        {
            Load("Endless");
            Frames(30);
            Transform player = Obj("/Player").transform;
            Assert.Equal(1, player.position.x, 1);
            // The out-of-bounds trigger stays two units ahead of the player, and the floor stays
            // under it.
            Assert.Equal(player.position.x + 2, Obj("/OutOfBoundTrigger").transform.position.x, 3);
            Assert.Equal(player.position.x, Obj("/Floor").transform.position.x, 1);
            Run("click /Player");
            Assert.True(Get<Rigidbody2D>("/Player").velocity.y > 0);

            GameObject path = Object.Instantiate(Resources.Load<GameObject>("Paths/Path_Obstacle"));
            // Places an obstacle segment on the player, slightly raised; on the next frame the
            // player's sprite is swapped for death pieces that fly off forward.
            path.transform.position = player.position + new Vector3(0, 0.25f, 0);
            Frames(1);
            Assert.True(Active("/Player/DeathPieces"));
            Assert.False(Active("/Player/Sprite"));
            Frames(20);
            Assert.True(Get<Rigidbody2D>("/Player/DeathPieces/Piece_0").velocity.x > 0);
            Object.Destroy(path);

            // After six seconds the first segment has left the out-of-bounds trigger and been
            // destroyed with a log, and spawning keeps more than four units of track ahead.
            Seconds(6);
            Assert.Null(GameObject.Find("FirstPath"));
            Assert.True(Logged("PATH OUT OF BOUND"));
            Assert.True(Segments().Last().transform.position.x > player.position.x + 4);
            PathGameObject coloured = Object.Instantiate(Resources.Load<PathGameObject>("Paths/Path_Coloured"));
            Frames(1);
            // A coloured segment takes its colour from the handler's palette when it starts.
            Assert.Contains(coloured.spriteRenderer.color, ColorsHandler.instance.pathsColor);
        }

        [Fact]
        public void SpawnerPlacesSegmentsHalfOfEachWidthApart()
        {
            Load("Endless");
            Seconds(3);
            PathGameObject[] s = Segments();
            for (int i = 1; i < s.Length; i++)
                Assert.Equal(s[i - 1].boxCollider.bounds.size.x / 2 + s[i].boxCollider.bounds.size.x / 2, s[i].transform.position.x - s[i - 1].transform.position.x, 3);
        }

        [Fact]
        public void PathIsDestroyedOnlyWhenLeavingTheOutOfBoundTrigger()
        {
            Engine.RegisterScene("Bounds", () =>
            {
                GameObject bg = new GameObject("PathBG");
                // PathBG sits under a parent named Path, and it is that parent the trigger exit is
                // expected to remove.
                bg.transform.SetParent(new GameObject("Path").transform);
                bg.AddComponent<BoxCollider2D>();
                bg.AddComponent<PathBG>();
                GameObject trigger = new GameObject("Other");
                trigger.AddComponent<BoxCollider2D>().isTrigger = true;
                // Unity raises 2D trigger events only when one of the colliders has a Rigidbody2D;
                // a kinematic body keeps the trigger still.
                trigger.AddComponent<Rigidbody2D>().isKinematic = true;
            });
            Load("Bounds");
            Frames(1);
            Obj("/Path").transform.position = new Vector3(5, 0, 0);
            Frames(2);
            // Overlapping and then leaving a trigger with another name leaves the path alone.
            Assert.NotNull(GameObject.Find("Path"));
            Obj("/Other").name = "OutOfBoundTrigger";
            Obj("/Path").transform.position = Vector3.zero;
            Frames(1);
            Obj("/Path").transform.position = new Vector3(5, 0, 0);
            // Once the trigger is named OutOfBoundTrigger, entering and then leaving it destroys
            // the Path object.
            Frames(2);
            Assert.Null(GameObject.Find("Path"));
        }

        [Fact]
        public void LevelObstaclesBobSwingSpinAndFaceTheCamera()
        {
            Load("LV_1");
            const string panel = "/Canvas/LvPager/LvPage/Cell5/Mask_Bg/MovePanel/";
            Transform bob = Obj(panel + "Bar_0_Top").transform, swing = Obj(panel + "Bar_2_Top").transform, spin = Obj(panel + "Bar_1_Bottom").transform;
            float y = bob.localPosition.y, x = swing.localPosition.x;
            Seconds(1.5f);
            // At 1.5 s the bobbing bar is 100 up and the spinner at -135°, so it turns 90° a
            // second; at 3 s the bar is back at its start.
            Assert.Equal(y + 100, bob.localPosition.y, 1);
            Assert.Equal(-135, spin.localRotation.zAngle, 0);
            // The swinging bar is about 50 right at 1.5 s and about 100 left at 3 s, so the bounds
            // allow ±5 around each point.
            Assert.InRange(swing.localPosition.x, x + 45, x + 55);
            Seconds(1.5f);
            Assert.Equal(y, bob.localPosition.y, 1);
            Assert.InRange(swing.localPosition.x, x - 105, x - 95);

            Camera.main.transform.rotation = Quaternion.AngleAxis(30, Vector3.forward);
            Frames(1);
            // The finish marker copies the camera's 30° roll on the next frame.
            Assert.Equal(30, Obj(panel + "Finish").transform.rotation.zAngle, 2);
        }

        [Fact]
        public void MoveRFTurnsAtOneHundredUnits()
        {
            GameObject bar = new GameObject("Bar");
            CubeAnim_MoveRF swing = bar.AddComponent<CubeAnim_MoveRF>();
            swing.speed = 60;
            swing.moveDir = AllEnum.MoveDirection.right;
            // With speed 60 the bar is still moving right after 99 frames and has turned left by
            // 101, which matches 100 units.
            Frames(99);
            Assert.Equal(AllEnum.MoveDirection.right, swing.moveDir);
            Frames(2);
            Assert.Equal(AllEnum.MoveDirection.left, swing.moveDir);
            // Going left takes 200 units, from +100 back past 0 to -100, where the bar turns right
            // again.
            Frames(199);
            Assert.Equal(AllEnum.MoveDirection.right, swing.moveDir);
            Assert.Equal(-100, bar.transform.localPosition.x, 0);
        }
    }
}
