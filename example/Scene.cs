/*
 * Builds in code the whole scene the scripts expect, then plays it frame by frame from text. The
 * constructor resets the engine's static state, makes each object with Make, gives it colliders
 * through Box or item parts through Item, and wires the scripts' public fields to one another. Run
 * turns one input line into puzzle-panel changes and held keys, advances Host.Frame that many
 * times and returns Show's summary line. Show reads the scene back through the public fields, the
 * roots list and the frames counter.
 */
using UnityEngine;
using UnityEngine.UI;

// The host's part: the scene that Unity would load, built in code, and its frames.
public class Scene
{
    /// <summary>
    /// Each frame sets Time.deltaTime to this, so the t shown is frames times 0.02: 50 frames print
    /// t=1.00.
    /// </summary>
    const float FrameTime = 0.02f;
    public GameObject player, hand, shovel, pile, vase, tree, stump, closedDoor, openDoor;
    public Animator animator;
    public PickupItems pickup;
    public Interactable puzzle;
    public Camera thirdPerson, firstPerson;
    readonly List<GameObject> roots = new List<GameObject>();
    int frames;

    public Scene()
    {
        // This must come first: it empties the engine's global object list, the trigger pairs and
        // both input frames, so objects from an earlier Scene, such as the previous test's, stop
        // getting frames.
        Host.NewScene();
        var ground = Make("Ground", 0, -0.5f, 0);
        // Layer 8 is the bit in groundMask below: 1 << 8 is 256, and CheckSphere tests (256 >> 8)
        // & 1.
        ground.layer = 8;
        Box<Collider>(ground, 100, 1, 100, false);

        player = Make("Player", 0, 1, 0);
        var controller = Box<CharacterController>(player, 1, 2, 1, false);
        var movement = player.AddComponent<playerMovement>();
        animator = player.AddComponent<Animator>();
        movement.animator = animator;
        movement.controller = controller;
        movement.groundCheck = Make("GroundCheck", 0, -1, 0, player).transform;
        movement.groundMask = 1 << 8;
        hand = Make("Hand", 0.5f, 0, 0.8f, player);
        // Children take x, y, z relative to the player, so this box stays one unit ahead as the
        // player turns. Physics counts it as moving through the player's CharacterController.
        pickup = Box<Collider>(Make("Pickup", 0, 0, 1, player), 1.5f, 2, 1.5f, true).gameObject.AddComponent<PickupItems>();
        pickup.hand = hand.transform;
        // Centred 1.25 ahead and 2 deep, the reach box covers 0.25 to 2.25 units in front, further
        // than the pickup box.
        var swing = Box<Collider>(Make("Reach", 0, 0, 1.25f, player), 1.5f, 2, 2, true).gameObject.AddComponent<Swing>();
        swing.animator = animator;
        swing.itemPickupScript = pickup;
        var stop = player.AddComponent<stopSwing>();
        stop.animator = animator;
        stop.swingScript = swing;
        // SwingClip's SendMessage reaches only scripts on Player itself, not the Swing on the
        // Reach child.
        player.AddComponent<SwingClip>().animator = animator;

        shovel = Item("Shovel", ItemType.Shovel, 0, 0.5f, 5, new Vector3(0, 0.2f, 0.3f), new Vector3(30, 0, 0));
        Item("Axe", ItemType.Axe, 5, 0.5f, 0, new Vector3(0, 0.2f, 0.3f), new Vector3(0, 0, 20));
        Item("Apple", ItemType.Apple, 0, 0.5f, -5, new Vector3(0, 0, 0.2f), new Vector3(0, 0, 0));

        pile = Make("DirtPile", 0, 0.5f, 10, null, "Interactible");
        Box<Collider>(pile, 1, 1, 1, true);
        // The vase is a root item at the pile's spot. Physics.Step lands only non-trigger bodies,
        // so while isTrigger stays set it would not come to rest on the ground.
        vase = Item("Vase", ItemType.Hand, 0, 0.5f, 10, new Vector3(0, 0, 0.3f), new Vector3(0, 0, 0));
        vase.GetComponent<Collider>().isTrigger = true;
        pile.AddComponent<dirtPile>().vase = vase;

        tree = Make("Tree", 10, 2.5f, 0, null, "Interactible");
        Box<Collider>(tree, 1, 5, 1, true);
        stump = Make("Stump", 10, 0.25f, 0);
        Box<Collider>(stump, 1, 0.5f, 1, true);
        var felled = tree.AddComponent<tree>();
        felled.stump = stump;
        felled.finalposition = new Vector3(12.5f, 0.5f, 0);
        felled.finalRotation = new Vector3(0, 0, 270);

        var puzzleObject = Make("Puzzle", -10, 1, 0, null, "Interactible");
        Box<Collider>(puzzleObject, 2, 2, 2, true);
        puzzle = puzzleObject.AddComponent<Interactable>();
        var panel = Make("Canvas", 0, 0, 0, puzzleObject);
        puzzle.canvas = panel.AddComponent<Canvas>();
        // There are three Dropdowns on one object. GetComponent<Dropdown> would return only blue,
        // so each is handed to the puzzle directly.
        puzzle.blueDropdown = panel.AddComponent<Dropdown>();
        puzzle.redDropdown = panel.AddComponent<Dropdown>();
        puzzle.yellowDropdown = panel.AddComponent<Dropdown>();
        puzzle.submitPuzzle = panel.AddComponent<Button>();
        puzzle.closedDoor = closedDoor = Make("ClosedDoor", -12, 1, 0);
        puzzle.openDoor = openDoor = Make("OpenDoor", -12, 1, 1);

        Box<Collider>(Make("Checkpoint", 0, 1.5f, -10), 2, 1, 2, true).gameObject.AddComponent<UpdateCheckpoint>();
        var managers = Make("Managers", 0, 0, 0);
        managers.AddComponent<CountdownTimer>().player = controller;
        managers.AddComponent<AudioSource>();
        managers.AddComponent<SoundManagerScript>();
        var camera = Make("ThirdPersonCamera", 0, 5, -10);
        thirdPerson = camera.AddComponent<Camera>();
        camera.AddComponent<FollowPlayer>().player = player;
        camera = Make("FirstPersonCamera", 0, 0, 0);
        firstPerson = camera.AddComponent<Camera>();
        camera.AddComponent<FirstPersonView>().player = controller;
        var switcher = managers.AddComponent<SwitchBetweenCameras>();
        switcher.cam1 = thirdPerson;
        switcher.cam2 = firstPerson;
    }

    /// <summary>
    /// Parenting comes before localPosition because the parent setter keeps the world pose. Only
    /// after that are x, y, z relative to the parent, so Hand at (0.5, 0, 0.8) under the player at
    /// (0, 1, 0) sits at (0.5, 1, 0.8).
    /// </summary>
    GameObject Make(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        if (parent == null)
            roots.Add(made);
        else
            made.transform.parent = parent.transform;
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    /// <summary>
    /// Size is the full extent; overlap tests halve it.
    /// </summary>
    static T Box<T>(GameObject owner, float x, float y, float z, bool trigger) where T : Collider, new()
    {
        var box = owner.AddComponent<T>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    GameObject Item(string name, ItemType type, float x, float y, float z, Vector3 offset, Vector3 rotation)
    {
        var item = Make(name, x, y, z, null, "Item");
        item.AddComponent<Collider>();
        item.AddComponent<Rigidbody>();
        var info = item.AddComponent<ItemInfo>();
        info.itemType = type;
        info.pickOffset = offset;
        info.pickRotation = rotation;
        return item;
    }

    // One line of input: [N] then the keys held through N frames, and the puzzle panel's fields.
    public string Run(string line)
    {
        // '5 W D' gives count 5 and keys W, D. An empty line runs one frame with no keys. A count
        // of 0 or less runs no frame but still returns Show.
        var tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int count = 1;
        if (tokens.Count > 0 && int.TryParse(tokens[0], out int n))
        {
            count = n;
            tokens.RemoveAt(0);
        }
        var keys = new List<KeyCode>();
        foreach (var token in tokens)
        {
            var field = token.Split('=');
            // Fields apply only while the panel is shown. When it is hidden, 'blue=2' and 'submit'
            // fall to the key parse, which fails, so they are dropped. Key names match
            // case-sensitively, so 'w' is ignored.
            if (puzzle.canvas.enabled && field.Length == 2 && int.TryParse(field[1], out int value))
            {
                var dropdown = field[0] switch { "blue" => puzzle.blueDropdown, "red" => puzzle.redDropdown, "yellow" => puzzle.yellowDropdown, _ => null };
                if (dropdown != null)
                    dropdown.value = value;
            }
            else if (puzzle.canvas.enabled && token == "submit")
                puzzle.submitPuzzle.onClick.Invoke();
            else if (Enum.TryParse(token, out KeyCode key))
                keys.Add(key);
        }
        // The same keys are held for all count frames. GetKeyDown is true only on the first, so '2
        // Mouse1' is one press, then one hold.
        for (int i = 0; i < count; i++, frames++)
            Host.Frame(FrameTime, keys);
        return Show();
    }

    string Show()
    {
        var camera = thirdPerson.enabled ? thirdPerson : firstPerson;
        var held = pickup.itemInHand;
        return FormattableString.Invariant($"t={frames * FrameTime:F2} player={player.transform.position} yaw={player.transform.eulerAngles.y:F1} ")
            + $"speed={animator.GetFloat("Speed")} hand={(held == null ? "empty" : held.name)} camera={camera.gameObject.name}{camera.transform.position} "
            + $"panel={(puzzle.canvas.enabled ? "shown" : "hidden")} | "
            + string.Join(" ", roots.Where(r => r.activeSelf).Select(r => r.name + r.transform.position));
    }
}

// The Animator controller's part: once Swing is set, the swing clip's events StartSwinging, then StopSwing a frame later.
public class SwingClip : MonoBehaviour
{
    public Animator animator;

    /// <summary>
    /// This runs after every Update of the frame. Swinging is tested before Swing, so while both
    /// are set only StopSwing is sent.
    /// </summary>
    void LateUpdate()
    {
        if (animator.GetBool("Swinging"))
            gameObject.SendMessage("StopSwing");
        else if (animator.GetBool("Swing"))
            gameObject.SendMessage("StartSwinging");
    }
}
