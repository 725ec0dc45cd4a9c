// The start: builds the scene, runs frames at the engine's fixed step and reads commands, one a
// line, from standard input (see README). With the argument "parts" it runs Parts instead.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed for an unknown command and whenever a command's arguments are missing or are not
    /// numbers.
    /// </summary>
    const string mUsage = "commands: wait SECONDS, click NAME, type NAME TEXT, stick X Y, release, back, pause, resume, show, quit";

    /// <summary>
    /// With the argument parts only the Parts demo runs; otherwise the scene is built, and each
    /// nonblank input line is echoed and run until input ends or the engine is quitting.
    /// </summary>
    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "parts")
        {
            Parts.Run();
            return;
        }

        SceneBuilder.Build();
        string tLine;
        // isQuitting is tested before the next read, so after a quit command the loop ends without
        // waiting for more input.
        while (!Engine.isQuitting && (tLine = Console.ReadLine()) != null)
        {
            if (tLine.Trim().Length > 0)
            {
                Console.WriteLine("> " + tLine.Trim());
                try
                {
                    Execute(tLine.Trim());
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
                {
                    Console.WriteLine(mUsage);
                }
            }
        }
        // Input ran out without a quit command, so quitting is requested here as well.
        if (!Engine.isQuitting)
        {
            Application.Quit();
        }
    }

    /// <summary>Runs one command line.</summary>
    public static void Execute(string tLine)
    {
        // At most three words, the third keeping the rest of the line: type NickName Ace Pilot
        // gives type, NickName and Ace Pilot, so typed text may contain spaces.
        string[] tWords = tLine.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        switch (tWords[0])
        {
            case "wait":
                // The invariant culture makes 0.5 parse with a dot whatever the system locale is.
                Engine.Run(float.Parse(tWords[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                Click(tWords[1]);
                break;
            case "type":
                TypeText(tWords[1], tWords.Length > 2 ? tWords[2] : "");
                break;
            case "stick":
                Stick(float.Parse(tWords[1], CultureInfo.InvariantCulture), float.Parse(tWords[2], CultureInfo.InvariantCulture));
                break;
            case "release":
                Release();
                break;
            case "back":
                Input.PressKey(KeyCode.Escape);
                // One step, so a frame sees the Escape key press.
                Engine.Step();
                break;
            case "pause":
                Engine.SendApplicationPause(true);
                break;
            case "resume":
                Engine.SendApplicationPause(false);
                break;
            case "show":
                Show();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine(mUsage);
                break;
        }
    }

    static string PathOf(Transform tTransform)
    {
        // Names from the root down, joined by slashes, for example
        // Scene/CameraRig/InGameCamera/StaticUICanvas/Option.
        return tTransform.parent == null ? tTransform.name : PathOf(tTransform.parent) + "/" + tTransform.name;
    }

    /// <summary>Active components of the type whose object is NAME, or NAME's last part with an object above it named by its first.</summary>
    static List<T> Find<T>(string tName) where T : Component
    {
        string[] tParts = tName.Split('/');
        return Resources.FindObjectsOfTypeAll<T>().Where(tFound => tFound.gameObject.activeInHierarchy
            && tFound.name == tParts[tParts.Length - 1]
            && (tParts.Length == 1 || ("/" + PathOf(tFound.transform.parent) + "/").Contains("/" + tParts[0] + "/"))).ToList();
    }

    static T FindOne<T>(string tName, string tWhat) where T : Component
    {
        // Only an exact single match is returned; none or several print the reason and give null,
        // and the several case lists parent/name pairs the user can type instead.
        List<T> tFound = Find<T>(tName);
        if (tFound.Count == 1)
        {
            return tFound[0];
        }
        Console.WriteLine(tFound.Count > 1
            ? tName + " names more than one " + tWhat + ": " + string.Join(", ", tFound.Select(tEach => tEach.transform.parent.name + "/" + tEach.name))
            : "no " + tWhat + " " + tName + " on screen");
        return null;
    }

    static void Click(string tName)
    {
        Button tButton = FindOne<Button>(tName, "button");
        if (tButton == null)
        {
            // When nothing or too much matched, every active button name is listed so the user can
            // pick one.
            Console.WriteLine("buttons: " + string.Join(", ", Resources.FindObjectsOfTypeAll<Button>().Where(tEach => tEach.gameObject.activeInHierarchy).Select(tEach => tEach.name)));
            return;
        }
        // Press, release, then click, the order of a real tap; with SceneBuilder's buttons the
        // press plays the sound and the click runs the handler.
        var tEvent = new PointerEventData(null);
        tButton.OnPointerDown(tEvent);
        tButton.OnPointerUp(tEvent);
        tButton.OnPointerClick(tEvent);
    }

    static void TypeText(string tName, string tText)
    {
        TMP_InputField tField = FindOne<TMP_InputField>(tName, "input field");
        if (tField != null)
        {
            // The text is set first and onEndEdit then fires with it, as when the user finishes
            // editing, so the field's end-of-edit listeners run here.
            tField.text = tText;
            tField.onEndEdit.Invoke(tText);
        }
    }

    /// <summary>A finger on the joystick, pushed X, Y (each -1 to 1) from its centre.</summary>
    static void Stick(float tX, float tY)
    {
        JoystickController tJoystick = CachedManager.instance.mJoystickController;
        if (!tJoystick.gameObject.activeInHierarchy)
        {
            Console.WriteLine("the joystick is not on screen");
            return;
        }
        // The joystick's centre in screen pixels, taken through the in-game camera; each input
        // unit is 100 px, so stick 1 -0.5 puts the finger 100 px right of the centre and 50 px
        // below it.
        Vector2 tCentre = RectTransformUtility.WorldToScreenPoint(CachedManager.instance.IngameCamera, tJoystick.transform.position);
        var tTouch = new Touch { fingerId = 0, position = tCentre + new Vector2(tX, tY) * 100f };
        // The touch is registered with Input before the pointer-down call and stays there until
        // Release clears it.
        Input.SetTouches(tTouch);
        tJoystick.OnPointerDown(new PointerEventData(null) { position = tTouch.position });
    }

    static void Release()
    {
        JoystickController tJoystick = CachedManager.instance.mJoystickController;
        // The pointer is lifted first, then the touch list is emptied.
        tJoystick.OnPointerUp(new PointerEventData(null));
        Input.SetTouches();
    }

    /// <summary>What a screen reader would say: the open windows, their buttons, texts and images.</summary>
    static void Show()
    {
        // Only windows whose mIsOpen is true are listed, each followed by its visible content
        // indented by two spaces.
        foreach (UIWindow tWindow in Resources.FindObjectsOfTypeAll<UIWindow>().Where(tWindow => tWindow.mIsOpen == true))
        {
            Console.WriteLine("[" + tWindow.name + "]");
            ShowUnder(tWindow.transform, "  ");
        }
        // The player line needs a player object that is also active in the hierarchy; the cast to
        // Vector2 drops z.
        Flight_User tPlayer = GameManager.mPlayerData;
        if (tPlayer != null && tPlayer.gameObject.activeInHierarchy)
        {
            Console.WriteLine("you: " + tPlayer.mObject_NickName + " Lv " + tPlayer.mFlight_Level + ", HP " + tPlayer.mCurrentHP + "/" + tPlayer.mMaxHP
                + ", exp " + tPlayer.mGetTotalExp + ", kills " + tPlayer.mKillCount + ", at " + (Vector2)tPlayer.transform.position);
        }
    }

    /// <summary>
    /// A child that is not itself active is skipped along with everything under it. An input field
    /// prints its text and its children are not visited. Otherwise a button, then a nonempty
    /// enabled text, then an enabled image with a sprite is printed, and the walk goes on into the
    /// child, so a button's label and images still print.
    /// </summary>
    static void ShowUnder(Transform tTransform, string tIndent)
    {
        for (int i = 0; i < tTransform.childCount; i++)
        {
            Transform tChild = tTransform.GetChild(i);
            if (!tChild.gameObject.activeSelf)
            {
                continue;
            }
            var tButton = tChild.GetComponent<Button>();
            var tInput = tChild.GetComponent<TMP_InputField>();
            var tText = tChild.GetComponent<TMP_Text>();
            var tImage = tChild.GetComponent<Image>();
            if (tInput != null)
            {
                Console.WriteLine(tIndent + "input " + tChild.name + ": " + tInput.text);
                continue;
            }
            if (tButton != null)
            {
                Console.WriteLine(tIndent + "button " + tChild.name);
            }
            else if (tText != null && tText.enabled && tText.text.Length > 0)
            {
                // Line breaks become spaces so each element stays on one output line.
                Console.WriteLine(tIndent + tChild.name + ": " + tText.text.Replace("\n", " "));
            }
            else if (tImage != null && tImage.enabled && tImage.sprite != null)
            {
                // The fill shows as a percentage only when it is below full: a fill of 0.25 prints
                // as 25%.
                Console.WriteLine(tIndent + tChild.name + ": " + tImage.sprite.name + (tImage.fillAmount < 1f ? " " + Math.Round(tImage.fillAmount * 100) + "%" : ""));
            }
            ShowUnder(tChild, tIndent + "  ");
        }
    }
}
