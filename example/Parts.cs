// The run "parts": one short scripted use of the reusable parts that the game's scene does not
// use (RecycleScroll with RecycleScrollSlot, FixedJoystick and FloatingJoystick driving
// Player2DExample and Player3DExample, Joystick_Char and Joystick_Launcher), printing what they do.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Builds a small hierarchy of its own, apart from SceneBuilder's scene, and drives each part by
/// calling its handlers directly, printing every result to the console.
/// </summary>
public static class Parts
{
    public static void Run()
    {
        // Every object below is created under this root while it is inactive, and the root is
        // switched on only once, after all fields are assigned, so the components start up with
        // their wiring in place.
        var tScene = new GameObject("Parts");
        tScene.SetActive(false);
        var tCamera = World(tScene.transform, "Camera").AddComponent<Camera>();
        // The tag lets Camera.main find this camera; the Joystick_Launcher line at the end uses it
        // to turn a screen point into a world point.
        tCamera.gameObject.tag = "MainCamera";
        tCamera.transform.localPosition = new Vector3(0f, 0f, -10f);
        Transform tCanvas = Node(tScene.transform, "Canvas", 0f, 0f, 1f).transform;

        RecycleScroll tScroll = BuildScroll(tCanvas);
        // The background sits at (200, 200), so the press at (300, 200) below is 100 px to its
        // right and the later drag to (200, 250) is 50 px straight above it.
        var tFixed = BuildJoystick<FixedJoystick>(tCanvas, "FixedJoystick", 200f, 200f);
        var tPlayer2D = World(tScene.transform, "Player2D").AddComponent<Player2DExample>();
        tPlayer2D.joystick = tFixed;
        var tFloating = BuildJoystick<FloatingJoystick>(tCanvas, "FloatingJoystick", 0f, 0f);
        var tPlayer3D = World(tScene.transform, "Player3D").AddComponent<Player3DExample>();
        tPlayer3D.joystick = tFloating;
        // Scale 0.5 halves local positions in the world: Joystick_Char's local x of 100 puts it at
        // world x 50, the start point the printed lines refer to.
        Transform tSmallPanel = Node(tCanvas, "SmallPanel", 0f, 0f, 0.5f).transform;
        var tChar = Node(tSmallPanel, "Joystick_Char", 100f, 0f, 1f).AddComponent<Joystick_Char>();
        var tLauncher = Node(tSmallPanel, "Joystick_Launcher", 0f, 0f, 1f).AddComponent<Joystick_Launcher>();
        tScene.SetActive(true);
        Engine.Step();

        // BuildScroll made the view 1000 high and the slot template 200 high; each later
        // PrintSlots call follows a step, so the scroll has a frame to react to the new position.
        tScroll.spawnAllSlots(12);
        PrintSlots("RecycleScroll: 12 entries in a 1000 high view of 200 high slots", tScroll);
        tScroll.content.anchoredPosition = new Vector2(0f, 450f);
        Engine.Step();
        PrintSlots("RecycleScroll: scrolled down 450", tScroll);
        // For 12 slots of 200 (2400) in a 1000 high view, the last slot meets the bottom at 1400,
        // so 2000 lies beyond the end.
        tScroll.content.anchoredPosition = new Vector2(0f, 2000f);
        Engine.Step();
        PrintSlots("RecycleScroll: scrolled to the end", tScroll);
        tScroll.setContentPosition(Vector2.zero);
        Engine.Step();
        PrintSlots("RecycleScroll: back at the top", tScroll);

        tFixed.OnPointerDown(Pointer(300f, 200f));
        // Run advances one second of frames, so Player2DExample can move on the input read from
        // the joystick before its position is printed.
        Engine.Run(1f);
        Console.WriteLine("FixedJoystick pushed right, 1 s: input (" + tFixed.Horizontal + ", " + tFixed.Vertical + "), Player2DExample at " + tPlayer2D.transform.position);
        tFixed.OnDrag(Pointer(200f, 250f));
        Engine.Run(1f);
        Console.WriteLine("FixedJoystick half up, 1 s: input (" + tFixed.Horizontal + ", " + tFixed.Vertical + "), Player2DExample at " + tPlayer2D.transform.position);
        tFixed.OnPointerUp(Pointer(200f, 250f));
        Engine.Run(1f);
        Console.WriteLine("FixedJoystick released, 1 s: Player2DExample stays at " + tPlayer2D.transform.position);

        // The floating background is read right after the touch, before any frame runs, to show
        // where the touch alone placed it.
        tFloating.OnPointerDown(Pointer(600f, 300f));
        Console.WriteLine("FloatingJoystick touched at (600, 300): background shown " + tFloating.background.gameObject.activeSelf + " at " + tFloating.background.position);
        tFloating.OnDrag(Pointer(600f, 500f));
        Engine.Run(1f);
        Console.WriteLine("FloatingJoystick dragged up, 1 s: Player3DExample at " + tPlayer3D.transform.position);
        tFloating.OnPointerUp(Pointer(600f, 500f));
        Console.WriteLine("FloatingJoystick released: background shown " + tFloating.background.gameObject.activeSelf);

        // Joystick_Char and Joystick_Launcher get DoDrag and DragEnd directly, with no frames in
        // between; (70, 0) is 20 px right of the knob's world start at (50, 0).
        tChar.DoDrag(Pointer(70f, 0f));
        Console.WriteLine("Joystick_Char at (50, 0) dragged to (70, 0), radius 50: knob at " + tChar.transform.position);
        // (50, 200) is 200 above the start, well past the radius of 50 named in the printed line.
        tChar.DoDrag(Pointer(50f, 200f));
        Console.WriteLine("Joystick_Char dragged to (50, 200): knob held at " + tChar.transform.position);
        tChar.DragEnd();
        Console.WriteLine("Joystick_Char released: knob back at " + tChar.transform.position);
        // The point is 300 px right of the screen centre; the printed line converts the same point
        // through Camera.main so it can be compared with the knob.
        tLauncher.DoDrag(Pointer(Screen.width / 2f + 300f, Screen.height / 2f));
        Console.WriteLine("Joystick_Launcher dragged 300 px right of the screen centre (" + Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2f + 300f, Screen.height / 2f)) + " in the world): knob at " + tLauncher.transform.position);
        tLauncher.DragEnd();
        Console.WriteLine("Joystick_Launcher released: knob back at " + tLauncher.transform.position);
    }

    static GameObject World(Transform tParent, string tName)
    {
        var tObject = new GameObject(tName);
        tObject.transform.SetParent(tParent, false);
        return tObject;
    }

    static GameObject Node(Transform tParent, string tName, float tX, float tY, float tScale, float tSize = 200f)
    {
        var tObject = new GameObject(tName, typeof(RectTransform));
        tObject.transform.SetParent(tParent, false);
        var tRect = (RectTransform)tObject.transform;
        tRect.localPosition = new Vector3(tX, tY, 0f);
        tRect.localScale = new Vector3(tScale, tScale, tScale);
        tRect.sizeDelta = new Vector2(tSize, tSize);
        return tObject;
    }

    static PointerEventData Pointer(float tX, float tY) => new PointerEventData(null) { position = new Vector2(tX, tY) };

    /// <summary>
    /// Gives each joystick a Background at (tX, tY), 200 square, with an 80 square Handle at its
    /// centre, and assigns both fields before the scene is activated.
    /// </summary>
    static T BuildJoystick<T>(Transform tCanvas, string tName, float tX, float tY) where T : Joystick
    {
        var tJoystick = Node(tCanvas, tName, 0f, 0f, 1f).AddComponent<T>();
        tJoystick.background = (RectTransform)Node(tJoystick.transform, "Background", tX, tY, 1f).transform;
        tJoystick.handle = (RectTransform)Node(tJoystick.background, "Handle", 0f, 0f, 1f, 80f).transform;
        return tJoystick;
    }

    static RecycleScroll BuildScroll(Transform tCanvas)
    {
        var tScroll = Node(tCanvas, "RecycleScroll", 0f, 0f, 1f).AddComponent<RecycleScroll>();
        ((RectTransform)tScroll.transform).sizeDelta = new Vector2(300f, 1000f);
        tScroll.horizontal = false;
        tScroll.content = (RectTransform)Node(tScroll.transform, "Content", 0f, 0f, 1f).transform;
        // The slot template is a separate root object, 300 by 200, registered under the scroll's
        // own slotPrefabName so the scroll can find it by that name.
        var tSlot = new GameObject("@RoomSlot", typeof(RectTransform)).AddComponent<RecycleScrollSlot>();
        ((RectTransform)tSlot.transform).sizeDelta = new Vector2(300f, 200f);
        Resources.Register(tScroll.slotPrefabName, tSlot.gameObject);
        return tScroll;
    }

    /// <summary>
    /// Lists the content height and then every slot from the highest currentSlotPosition to the
    /// lowest; a slot whose object is inactive prints as hidden instead of its entry index.
    /// </summary>
    static void PrintSlots(string tTitle, RecycleScroll tScroll)
    {
        Console.WriteLine(tTitle + ": content " + tScroll.content.sizeDelta.y + " high; slots (entry at y) "
            + string.Join(", ", tScroll.totalSlotList.OrderBy(tSlot => -tSlot.currentSlotPosition)
                .Select(tSlot => (tSlot.gameObject.activeSelf ? tSlot.currentSlotIndex.ToString() : "hidden") + " at " + tSlot.currentSlotPosition)));
    }
}
