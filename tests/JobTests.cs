/*
 * Plays the built scene through Scene.Run, line by line as typed input would, and checks
 * positions, rotations, animator values, the held item, active objects, cameras and printed
 * sounds. Play builds a fresh Scene, which resets the engine's static objects, triggers and input,
 * so each test starts from spawn. Near compares vectors loosely, and Sounds captures what the
 * audio stub prints. Frame counts in the lines set distances: walking moves 0.24 units a frame, so
 * '10 W' goes 2.4 units.
 */
using UnityEngine;
using Xunit;

// The stand-in's state is static, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    static Scene Play(params string[] lines)
    {
        var scene = new Scene();
        foreach (var line in lines)
            scene.Run(line);
        return scene;
    }

    /// <summary>
    /// This passes when the summed absolute difference is under 0.01, so being off by 0.006 in x
    /// and 0.005 in z fails.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        var d = expected - actual;
        Assert.True(MathF.Abs(d.x) + MathF.Abs(d.y) + MathF.Abs(d.z) < 0.01f, $"expected {expected}, got {actual}");
    }

    /// <summary>
    /// Console.Out is put back in finally, so a failing play does not leave later output captured.
    /// </summary>
    static string Sounds(Action play)
    {
        var screen = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            play();
        }
        finally
        {
            Console.SetOut(screen);
        }
        return output.ToString();
    }

    [Fact]
    public void WalksAlongTheWorldAxesRunsAndTurnsInEighths()
    {
        var scene = Play("10 W");
        Near(new Vector3(0, 1, 2.4f), scene.player.transform.position);
        Assert.Equal(1, scene.animator.GetFloat("Speed"));
        // LeftShift takes effect from the frame after it is read.
        scene.Run("11 LeftShift W");
        Near(new Vector3(0, 1, 2.4f + 0.24f + 10 * 0.48f), scene.player.transform.position);
        scene.Run("40 A");
        // The first frame of A still runs at 0.48, then 39 frames walk at 0.24. z stays at 2.4 +
        // 0.24 + 4.8 = 7.44.
        Near(new Vector3(-0.48f - 39 * 0.24f, 1, 7.44f), scene.player.transform.position);
        Assert.Equal(270, scene.player.transform.eulerAngles.y, 0.1);
        scene.Run("40 W D");
        Assert.Equal(45, scene.player.transform.eulerAngles.y, 0.1);
        scene.Run("D S");
        Assert.True(scene.animator.GetFloat("Speed") > 0);
        var yaw = scene.player.transform.eulerAngles.y;
        scene.Run("");
        Assert.Equal(0, scene.animator.GetFloat("Speed"));
        Assert.Equal(yaw, scene.player.transform.eulerAngles.y);
    }

    [Fact]
    public void JumpsOnlyFromTheGroundAndFallsBack()
    {
        // Both runs press Space, fly 10 frames, then play one more frame. The second presses Space
        // again there, and equal heights show that the mid-air press does nothing.
        var once = Play("Space", "10", "");
        var twice = Play("Space", "10", "Space");
        Assert.True(once.player.transform.position.y > 2);
        Assert.Equal(once.player.transform.position.y, twice.player.transform.position.y);
        twice.Run("100");
        Near(new Vector3(0, 1, 0), twice.player.transform.position);
    }

    [Fact]
    public void ThirdPersonCameraKeepsItsOffset()
    {
        var scene = Play("30 W D", "Space");
        Near(scene.player.transform.position + new Vector3(0, 5, -10), scene.thirdPerson.transform.position);
    }

    [Fact]
    public void FirstPersonCameraSitsAtThePlayerPlusOneAndTurnsWithIt()
    {
        var scene = Play("C", "20 D");
        Near(scene.player.transform.position + new Vector3(1, 1, 1), scene.firstPerson.transform.position);
        Near(scene.player.transform.eulerAngles, scene.firstPerson.transform.eulerAngles);
    }

    [Fact]
    public void CSwitchesCamerasAndEscapeQuits()
    {
        var scene = Play("C");
        Assert.True(scene.firstPerson.enabled && !scene.thirdPerson.enabled);
        scene.Run("");
        // The empty line between makes this C a new press, since GetKeyDown needs the key to be
        // absent the frame before.
        scene.Run("C");
        Assert.True(scene.thirdPerson.enabled && !scene.firstPerson.enabled);
        bool quit = false;
        Application.quitting += () => quit = true;
        scene.Run("Escape");
        Assert.True(quit);
    }

    [Fact]
    public void RespawnsAtTheLastCheckpointFacingAsAtTheSpawn()
    {
        var scene = Play("10 D", "R");
        Near(new Vector3(0, 1, 0), scene.player.transform.position);
        // 40 S walks about 9.6 units to z near -9.6, inside the checkpoint box; 20 D then leaves
        // it before R.
        scene.Run("40 S");
        scene.Run("20 D");
        scene.Run("R");
        Near(new Vector3(0, 1.5f, -10), scene.player.transform.position);
        Near(new Vector3(0, 0, 0), scene.player.transform.eulerAngles);
    }

    [Fact]
    public void PicksUpTheItemInReachAtTheHand()
    {
        var scene = Play("E");
        Assert.Null(scene.pickup.itemInHand);
        // 12 W puts the pickup box's centre at z 3.88. The shovel at z 5 is 1.12 away, within the
        // 1.25 that the two half sizes reach.
        scene.Run("12 W");
        scene.Run("E");
        Assert.Same(scene.shovel, scene.pickup.itemInHand);
        var hand = scene.hand.transform;
        Near(hand.position + hand.up * 0.2f + hand.forward * 0.3f, scene.shovel.transform.position);
        Near(new Vector3(30, 0, 0), scene.shovel.transform.eulerAngles);
    }

    [Fact]
    public void ThrowsTheHeldItemForwardOntoTheGroundToBePickedAgain()
    {
        // The blank line lets the second E be a fresh press; 5 frames later the shovel is still in
        // flight.
        var scene = Play("12 W", "E", "", "E", "5");
        Assert.Null(scene.pickup.itemInHand);
        Assert.True(scene.shovel.transform.position.y > 1.2f && scene.shovel.transform.position.z > 4.3f);
        scene.Run("60");
        // y 0.5 puts a 1-high collider on the ground top, and x 0.5 matches the hand's side
        // offset.
        Near(new Vector3(0.5f, 0.5f, 8.78f), scene.shovel.transform.position);
        scene.Run("20 W");
        scene.Run("E");
        Assert.Same(scene.shovel, scene.pickup.itemInHand);
    }

    // Records each interaction, so that a swing's reach and item type can be seen.
    class Probe : InteractObj
    {
        public List<ItemType> types = new List<ItemType>();

        public override void interact(ItemType type) => types.Add(type);
    }

    [Fact]
    public void SwingInteractsWithEverythingInReachWithTheHeldItem()
    {
        var scene = Play("12 S", "E");
        // The probes, 1.5 and 2 units along -z, lie ahead of the player after S and inside the
        // reach box. Its centre is 1.25 ahead, and with the probe's size it reaches 1.5 either
        // way.
        var probes = new[] { -1.5f, -2 }.Select(z =>
        {
            var thing = new GameObject("Probe") { tag = "Interactible" };
            thing.transform.position = scene.player.transform.position + new Vector3(0, 0, z);
            thing.AddComponent<Collider>().isTrigger = true;
            return thing.AddComponent<Probe>();
        }).ToList();
        // One empty frame lets the probes' trigger enter messages arrive before the swing.
        scene.Run("");
        scene.Run("Mouse1");
        Assert.Empty(probes[0].types);
        scene.Run("");
        Assert.All(probes, p => Assert.Equal(new[] { ItemType.Apple }, p.types));
    }

    [Fact]
    public void ShovelDigsTheVaseOutOfTheDirtPile()
    {
        // Without the shovel, swinging at the pile leaves the vase hidden.
        var empty = Play("33 W", "2 Mouse1");
        Assert.True(empty.pile.activeSelf && !empty.vase.activeSelf);

        Scene scene = null;
        var sounds = Sounds(() => scene = Play("12 W", "E", "20 W", "2 Mouse1"));
        Assert.Equal("sound: digDirt" + Environment.NewLine, sounds);
        Assert.False(scene.pile.activeSelf);
        Assert.True(scene.vase.activeSelf && !scene.vase.GetComponent<Collider>().isTrigger);
        scene.Run("");
        Assert.Empty(Sounds(() => scene.Run("2 Mouse1")));
        scene.Run("E");
        scene.Run("30");
        scene.Run("2 W");
        scene.Run("E");
        Assert.Same(scene.vase, scene.pickup.itemInHand);
    }

    [Fact]
    public void AxeFellsTheTree()
    {
        var scene = Play("12 D", "E", "20 D", "2 Mouse1");
        Assert.True(scene.stump.activeSelf);
        scene.Run("50");
        var tree = scene.tree.transform;
        // Between 271 and 359, the tree has turned part way about z after 50 frames.
        Assert.InRange(tree.eulerAngles.z, 271, 359);
        Assert.True(tree.position.x > 10 && tree.position.y < 2.5f);
    }

    [Fact]
    public void PuzzleOpensTheDoorForTheRightCounts()
    {
        // The fields in the second line are dropped because the panel is still hidden. 33 A then
        // brings the player to x -7.92, short of the puzzle at x -10.
        var scene = Play("", "blue=2 red=2 yellow=2 submit", "33 A");
        Assert.True(scene.closedDoor.activeSelf && !scene.puzzle.canvas.enabled);
        scene.Run("2 Mouse1");
        Assert.True(scene.puzzle.canvas.enabled);
        var sounds = Sounds(() => scene.Run("blue=1 red=2 yellow=2 submit"));
        Assert.True(scene.closedDoor.activeSelf && !scene.openDoor.activeSelf);
        // Only blue changes; red and yellow keep 2 from the line before, since the dropdown values
        // persist.
        sounds += Sounds(() => scene.Run("blue=2 submit"));
        Assert.True(scene.openDoor.activeSelf && !scene.closedDoor.activeSelf);
        Assert.Equal("sound: tlim" + Environment.NewLine, sounds);
        scene.Run("20 D");
        Assert.False(scene.puzzle.canvas.enabled);
    }
}
